using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Security;
using System.Text;
using System.Xml;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Platform;
using Prisanor.Tests.Platform;
using Xunit;
using WC = Prisanor.RENNENEX.WebConnect.WebConnect;

namespace Prisanor.Tests.WebConnect
{
	//-----------------------------------------------------------------------------------------
	// The upload service played by an HttpListener on 127.0.0.1: a GET gets the discovery document
	// that Discover reads, a POST the SOAP reply the test's Reply function gives for the method and
	// the string sent. The proxy's URL setting is pointed at it. The database is PlatformWorld's
	// in-memory provider, where a call it has no answer for returns an empty result. The class runs
	// apart from the others: under Mono, reading the proxy's and System.Net's configuration while
	// another test reads appSettings for the first time can leave those appSettings empty.
	//-----------------------------------------------------------------------------------------
	[CollectionDefinition("WebConnect", DisableParallelization = true)]
	public class WebConnectCollection { }

	[Collection("WebConnect")]
	public class WebConnectTests : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly string url;
		readonly List<string> sent = new List<string>();
		Func<string, string, string> Reply = (method, data) => "";
		readonly EmptyDatabase db = new EmptyDatabase();
		readonly Account account = new Account();

		public WebConnectTests()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			url = "http://127.0.0.1:" + port + "/UploadService.asmx";
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			listener.BeginGetContext(Serve, null);
			ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(WC).Assembly
				.GetType("Prisanor.RENNENEX.WebConnect.Properties.Settings").GetProperty("Default").GetValue(null);
			settings["WebConnect_PrisanorAppsServer2_UploadService"] = url;
			dsAccount ds = new dsAccount();
			PlatformWorld.Row(ds.Account, "AccountID", 3, "BusinessName", "Acme", "WebAccountID", 77, "EnableWebAccess", true, "WebUploadPassword", "pw", "UserLimit", 5);
			account.Fill(ds.Account[0]);
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Serve(IAsyncResult ar)
		{
			HttpListenerContext ctx;
			try { ctx = listener.EndGetContext(ar); listener.BeginGetContext(Serve, null); }
			catch (Exception) { return; }
			string body;
			if (ctx.Request.HttpMethod == "GET")
				body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><discovery xmlns=\"http://schemas.xmlsoap.org/disco/\"><soap address=\"" + url +
					"\" xmlns:q1=\"http://tempuri.org/\" binding=\"q1:UploadServiceSoap\" xmlns=\"http://schemas.xmlsoap.org/disco/soap/\" /></discovery>";
			else
			{
				XmlDocument request = new XmlDocument();
				request.Load(ctx.Request.InputStream);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
				string data = call.InnerText;
				string reply;
				lock (sent)
				{
					sent.Add(call.LocalName + " " + data);
					reply = Reply(call.LocalName, data);
				}
				body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" +
					call.LocalName + "Response xmlns=\"http://tempuri.org/\"><" + call.LocalName + "Result>" + SecurityElement.Escape(reply) + "</" +
					call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			ctx.Response.ContentType = "text/xml; charset=utf-8";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		// The command name of each request sent, after the method ("SubmitCommand UpdateAccount").
		List<string> Commands()
		{
			return sent.ConvertAll(s => s.Split(' ')[0] + (s.Contains("CMD‡‡") ? " " + s.Split(new[] { "CMD‡‡" }, 0)[1].Split('§')[0] : ""));
		}

		WC Connected()
		{
			WC wc = new WC(db.World.User, account);
			Assert.True(wc.Connect("test"));
			return wc;
		}

		[Fact]
		public void AutoSyncConnectsGetsTheTimeDifferenceAndSyncsTheAccount()
		{
			// The server's clock is two minutes behind.
			Reply = (m, d) => m == "GetTimeDiff" ? "1.5" : m == "InitTransfer" ? "^120" : m == "GetServerWaitTime" ? "60000|x"
				: d.Contains("CMD‡‡UpdateAccount") ? "SUCCESS:77" : d.Contains("CMD‡‡CompanyLimit") ? "SUCCESS:10" : "";
			db.World.Answers["GetDBVersion"] = a => 3535;
			// The local data has changed since the last upload, so the server is not asked.
			db.World.Answers["SyncNeededByAccount"] = a => (long)a[0] == 3;
			using (WC wc = Connected())
			{
				Assert.Equal(TimeSpan.FromMilliseconds(1500), wc.GetTimeDiff());
				// As 005's Worker calls it.
				DateTime start = DateTime.UtcNow;
				Assert.False(wc.SyncAccount(false, true, TimeSpan.Zero));
				// Values changed on the server are asked for up to the server's own time.
				DateTime before = DateTime.Parse(sent.Find(s => s.Contains("CMD‡‡GetChangedValues")).Split(new[] { "BT‡‡" }, 0)[1]);
				Assert.InRange(before, start.AddSeconds(-121), DateTime.UtcNow.AddSeconds(-119));
				Assert.Equal(60000, wc.GetServerWaitTime());
			}
			Assert.Equal(new[] { "GetTimeDiff", "SubmitCommand UpdateAccount", "InitTransfer", "RequestCommand CompanyList", "RequestCommand UserList",
				"RequestCommand CompanyLimit", "RequestCommand GetChangedValues", "RequestCommand GetChangedQuotas", "RequestCommand GetChangedScales",
				"RequestCommand GetChangedConditions", "RequestCommand GetChangedBattlePlans", "EndTransfer2", "GetServerWaitTime" }, Commands());
			// The password travels as Base64 of its UTF-16 bytes.
			Assert.StartsWith("SubmitCommand ACT‡‡SUB§§CMD‡‡UpdateAccount§§AU‡‡cAB3AA==§§AWID‡‡77©©ACID‡‡3§§AWID‡‡77§§AN‡‡Acme", sent[1]);
			Assert.StartsWith("InitTransfer Init§§AU‡‡cAB3AA==§§AWID‡‡77§§UN‡‡§§T‡‡", sent[2]);
			Assert.Single(db.World.CallsOf("SetLastUploadTime"));
			Assert.Single(db.World.CallsOf("DeletedItemSetSynced"));
		}

		[Fact]
		public void ValueUploadCountsEverySavedValueAndBlanksADeletedValueInItsOwnPeriod()
		{
			Reply = (m, d) => "SUCCESS:2";
			db.World.Stat(1, Statistic.StatGraphType.Standard, Statistic.StatPeriodType.Daily, true, "EnableWebAccess", true, "StatisticWebID", 500, "IsActive", true);
			db.World.Company.SetCompanyEnableWebAccess(db.World.User, true);
			db.World.Company.StatisticsAll.Add(db.World.Load(1));
			Companies companies = new Companies();
			((System.Collections.IList)companies).Add(db.World.Company);
			dsEntry changed = new dsEntry();
			PlatformWorld.Row(changed.Entry, "StatisticID", 1, "EntryDate", new DateTime(2024, 3, 5), "Period", (byte)Statistic.StatPeriodType.Daily, "EntryValue", 4m);
			db.World.Answers["EntriesGetNotSynced"] = a => changed;
			dsDeletedItem deleted = new dsDeletedItem();
			PlatformWorld.Row(deleted.DeletedItem, "ItemID", 1, "EntryDate", new DateTime(2024, 3, 10), "Period", (int)Statistic.StatPeriodType.Weekly);
			db.World.Answers["DeletedItemGetItemsNotSynced"] = a => deleted;
			using (WC wc = Connected())
				Assert.Equal(2, wc.UpdateValuesSync(companies, DateTime.MinValue));
			Assert.Contains("SID‡‡500§§SCID‡‡1§§VD‡‡2024-03-05 00:00:00.000§§CD‡‡", sent[0]);
			// A weekly value of a daily statistic is deleted as a weekly value.
			Assert.EndsWith("SID‡‡500§§SCID‡‡1§§VD‡‡2024-03-10 00:00:00.000§§P‡‡2§§V‡‡", sent[0]);
		}

		[Fact]
		public void AddAccountCreatesTheWebAccountAndSavesItsID()
		{
			dsAccount ds = new dsAccount();
			PlatformWorld.Row(ds.Account, "AccountID", 4, "BusinessName", "New", "WebUploadPassword", "pw");
			Account fresh = new Account();
			fresh.Fill(ds.Account[0]);
			Reply = (m, d) => "SUCCESS:88";
			using (WC wc = new WC(db.World.User, fresh))
			{
				wc.Connect("test");
				Assert.Equal(88, wc.AddAccount());
			}
			Assert.Contains("CMD‡‡CreateAccount", sent[0]);
			Assert.Contains("§§EW‡‡True§§WPSWD‡‡cAB3AA==", sent[0]);
			object[] saved = db.World.CallsOf("AccountSet")[0];
			Assert.Equal(88L, saved[19]);
			Assert.Equal(true, saved[23]);
		}

		[Fact]
		public void ErrorRepliesAndRefusals()
		{
			using (WC wc = Connected())
			{
				// An ERROR reply to a list request throws and is counted with its command.
				Reply = (m, d) => "ERROR:no such account";
				Exception e = Assert.Throws<Exception>(() => wc.RequestCompanyList());
				Assert.Equal("ERROR:no such account", e.Message);
				Assert.Equal(1, wc.TotalErrorCount);
				Assert.Equal("CompanyList: ERROR:no such account\r\n", wc.ErrorText);
				Assert.Throws<Exception>(() => wc.GetTimeDiff());

				// A server that no longer knows the account stops the sync.
				Reply = (m, d) => "SUCCESS:0";
				e = Assert.Throws<Exception>(() => wc.SyncAccount(false, false, TimeSpan.Zero));
				Assert.Contains("The account was not found on the server", e.Message);

				// Refused credentials turn auto-sync off instead of throwing.
				Reply = (m, d) => "ERROR:Authentication failed";
				Assert.Equal("ERROR:Authentication failed", wc.InitTransfer());
				Assert.Equal(false, db.World.CallsOf("AutoSyncSet")[0][0]);
				Reply = (m, d) => "soon";
				Assert.Throws<Exception>(() => wc.GetServerWaitTime());
			}
		}

		[Fact]
		public void ListRepliesKeepOnlyRowsWithBothIDs()
		{
			Reply = (m, d) => "CCID,5©©CWID,50©©UD,2024-01-31 15:04:05^CCID,6^CCID,7©©CWID,70©©NOTE,x,y";
			using (WC wc = Connected())
			{
				var companies = wc.RequestCompanyList();
				Assert.Equal(2, companies.Count);
				Assert.Equal(50, companies.Find(5).CompanyWebID);
				Assert.Equal(new DateTime(2024, 1, 31, 15, 4, 5), companies.Find(5).LastUpdateDate);
				Assert.Null(companies.Find(6));
				Assert.Equal(DateTime.MinValue, companies.Find(7).LastUpdateDate);
			}
			Assert.Equal("RequestCommand ACT‡‡REQ§§CMD‡‡CompanyList§§AU‡‡cAB3AA==§§AWID‡‡77©©", sent[0]);
		}
	}

	/// <summary>
	/// PlatformWorld's provider, answering a call it has no answer for with an empty result: an
	/// empty DataSet, false, 0 or the earliest date.
	/// </summary>
	public class EmptyDatabase : PlatformWorld
	{
		public PlatformWorld World { get { return this; } }

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			Type type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
			if (!Answers.ContainsKey(call.MethodName) && type != typeof(void))
				Answers[call.MethodName] = a => Activator.CreateInstance(type);
			return base.Invoke(msg);
		}
	}
}
