/*
 * Builds delimited text commands for the web upload service, submits local statistic values and
 * quotas to it, and reads values and quotas back. Every command starts with a header of key‡‡value
 * fields separated by §§, holding the command name, the upload password as Base64 of its UTF-16
 * bytes and the web account ID, closed by ©©. Submit commands then add ®® and one ¶¶-prefixed row
 * per item. Replies starting with "ERROR:" become exceptions, and "SUCCESS:" replies carry a
 * count. The methods share the class's localaccount, RequestingUser, WebService, serverProvider
 * and split fields rather than passing them.
 */
namespace Prisanor.RENNENEX.WebConnect
{
	using System;
	using System.Globalization;
	using System.Text;
	using Prisanor.RENNENEX.Platform;
	using Prisanor.RENNENEX.WebConnect.PrisanorAppsServer;
	using System.Collections.Generic;
	
	
	/// <summary>
	/// Synchronizes statistic values and quotas with the web upload service.
	/// </summary>
	public partial class WebConnect : IDisposable
	{
		/// <summary>
		/// Uploads changed and blank statistic values and returns the sum of the counts the service
		/// reports. It gathers unsynced entries, adds blank entries for deleted values and empty
		/// periods, and turns each entry into a row. Rows are split into chunks whenever the buffer
		/// passes uploadsizelimit, and each chunk is submitted behind the same header. Returns 0
		/// when nothing was gathered.
		/// </summary>
		public long UpdateValuesSync(Prisanor.RENNENEX.Platform.Companies localcompanies, DateTime lastuploadtime)
		{
			long retval = -1;
			long totalupdated = 0;
			string theReturn = "";
			// Buffer for the current chunk; it is replaced with a new one after each flush.
			StringBuilder commandsofar = new StringBuilder(60000);
			// Chunks are keyed by commands.Count, so keys run 0, 1, 2 and so on, which lets the
			// send loop below index them in order.
			Dictionary<int, string> commands = new Dictionary<int, string>();
			string preamble = "";
			DateTime BeforeTime = DateTime.UtcNow;
			string methodname = "UpdateValuesSync";

			try
			{
				preamble =
					"ACT‡‡SUB§§" + 
					"CMD‡‡" + methodname + "§§" +
					"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
					"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©";
				// ®® ends the header; rows follow directly after it.
				preamble += "®®";
				
				// Unsynced entries for the account form the base list; deleted and blank entries
				// are appended to it, so one loop below serializes all three kinds.
				Entries changedvalues = new Entries();
				changedvalues.myDataProvider = RequestingUser.myDataProvider;
				changedvalues.GetEntriesGetNotSynced(RequestingUser, localaccount.AccountID);
				
				DeletedItems deleteditems = new DeletedItems();
				deleteditems.myDataProvider = RequestingUser.myDataProvider;
				// Deleted statistic values since lastuploadtime become entries with a null value,
				// so they go out as blank rows.
				deleteditems.GetItemsNotSynced(RequestingUser, (int)DeletedItem.DeletedItemType.Statistic, lastuploadtime);
				foreach (Prisanor.RENNENEX.Platform.DeletedItem delitem in deleteditems)
				{				
					Prisanor.RENNENEX.Platform.Statistic stat = localcompanies.FindStatByIDForWebEnabledCompanies(delitem.ItemID);
					// Skipped when the statistic is not found among web-enabled companies or has
					// no period.
					if (stat != null && delitem.Period != Statistic.StatPeriodType.NoPeriod)
					{
						Prisanor.RENNENEX.Platform.Entry entry = new Entry();
						entry.myDataProvider = RequestingUser.myDataProvider;
						entry.StatisticID = delitem.ItemID;
						entry.EntryDate = delitem.EntryDate;
						entry.CreateDate = delitem.CreateDate;
						entry.Period = delitem.Period;
						entry.StatisticValue = null;
						entry.Note = "";
						entry.LastUpdateDate = delitem.LastUpdateDate;
						changedvalues.Add(entry);
					}
				}
					
				foreach (Prisanor.RENNENEX.Platform.Company company in localcompanies)
				{
					if (company.EnableWebAccess)
					{
						foreach (Prisanor.RENNENEX.Platform.Statistic stat in company.StatisticsAll)
						{
							// Only active, web-enabled statistics with a web ID and one of these
							// two graph types get blank-period rows.
							if (stat.EnableWebAccess && stat.StatisticWebID > 0 && stat.IsActive &&	(stat.GraphType == Statistic.StatGraphType.AreaUnFilled || stat.GraphType == Statistic.StatGraphType.Bar))
							{
								// Loads entries for each period range that covers today. Any entry
								// whose value is still null is queued as a blank row, and the six
								// loops below differ only in which period list they read.
								stat.LoadBlankValuesAllPeriodsForSync(RequestingUser, DateTime.Today, DateTime.Today);
								foreach (Entry entry in stat.DailyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
								foreach (Entry entry in stat.WeeklyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
								foreach (Entry entry in stat.SemiMonthlyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
								foreach (Entry entry in stat.MonthlyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
								foreach (Entry entry in stat.QuarterlyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
								foreach (Entry entry in stat.YearlyEntries)
								{
									if (entry.StatisticValue == null) changedvalues.Add(entry);
								}
							}
						}
					}
				}
				
				if (changedvalues.Count > 0)
				{	
					foreach (Prisanor.RENNENEX.Platform.Entry entry in changedvalues)
					{	
						// Looked up across all companies, unlike the deleted-item lookup above, so
						// the web checks are repeated here.
						Prisanor.RENNENEX.Platform.Statistic stat = localcompanies.FindStatByID(entry.StatisticID);
						if (stat != null)
						{
							if ((stat.EnableWebAccess && stat.StatisticWebID > 0 && stat.Period != Statistic.StatPeriodType.NoPeriod))
							{
								string thevalue = "";
								// thevalue stays empty for a null value, which selects the short
								// row form below.
								if (entry.StatisticValue != null) thevalue = entry.Value.ToString(serverProvider);
								// Blank rows carry only the ids, date and period, with V empty.
								// Rows with a value also carry the create and update dates and the
								// note.
								if (thevalue == "")
								{
									commandsofar.Append
									(
										"¶¶" +
										"SID‡‡" + stat.StatisticWebID.ToString() + "§§" +
										"SCID‡‡" + stat.StatisticID.ToString() + "§§" +
										"VD‡‡" + entry.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
										"P‡‡" + ((int)entry.Period).ToString() + "§§" +
										"V‡‡" + thevalue
									);
								}
								else
								{
									commandsofar.Append
									(
										"¶¶" +
										"SID‡‡" + stat.StatisticWebID.ToString() + "§§" +
										"SCID‡‡" + stat.StatisticID.ToString() + "§§" +
										"VD‡‡" + entry.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
										"CD‡‡" + entry.CreateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
										"UD‡‡" + entry.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
										"P‡‡" + ((int)entry.Period).ToString() + "§§" +
										"V‡‡" + thevalue + "§§" +
										"N‡‡" + entry.Note
									);
								}
							}
						}
						// Checked after every entry, even one that added no row, so a chunk can
						// pass the limit by one row before it is flushed. For example, with a
						// limit of 50000, a buffer at 49990 that gains a 120-character row is
						// flushed at 50110.
						if (commandsofar.Length > uploadsizelimit)
						{
							commands.Add(commands.Count, commandsofar.ToString());
							commandsofar = new StringBuilder(60000);
						}
					}
				
					// Flushes the last partial chunk; an empty buffer adds nothing.
					if (commandsofar.Length > 0) commands.Add(commands.Count, commandsofar.ToString());
				
					for (int i = 0; i < commands.Count; i++)
					{
						string fullcommand = preamble + commands[i];
						// Each chunk is sent separately. An ERROR reply stops the loop, and the
						// earlier chunks stay submitted.
						theReturn = WebService.SubmitCommand(fullcommand);
						if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
						if (theReturn.StartsWith("SUCCESS:"))
						{
							string strResult = theReturn.Substring("SUCCESS:".Length);
							// A count that does not parse sets retval to 0, so that chunk adds
							// nothing. Replies with neither prefix also add nothing.
							long.TryParse(strResult, out retval);
							totalupdated += retval;
						}
						// Progress mark, one per chunk.
						showmessage(".","","");
					}
				}
				else
				{
					totalupdated = 0;
				}
			}
			catch (Exception ex)
			{
				// Records the failure in the shared error counter and error text before passing
				// the exception on.
				totalErrorCount++;
				errorText += (methodname + ": " + ex.Message + "\r\n");
				throw ex;
			}
			return totalupdated;
		}

		/// <summary>
		/// Fetches values changed on the web up to BeforeTime, saves each matching one locally
		/// through SaveForSync and returns how many were saved. Returns 0 without calling the
		/// service when the account has no web ID.
		/// </summary>
		private int RequestChangedValues(DateTime BeforeTime)
		{
			Prisanor.RENNENEX.Platform.Entries entries = new Prisanor.RENNENEX.Platform.Entries();
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "GetChangedValues";
					// BeforeTime is written with serverProvider's default date format, not the
					// fixed millisecond pattern used elsewhere in these commands.
					fullcommand =	"ACT‡‡" + "REQ§§" +
							"CMD‡‡" + methodname + "§§" +
							"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
							"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
							"BT‡‡" + BeforeTime.ToString(serverProvider); 
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
					// Reply rows are split by split0, fields by split1, and each field into key
					// and value by splitvalues.
					string[] rows = theReturn.Split(split0, System.StringSplitOptions.RemoveEmptyEntries);
					foreach (string row in rows)
					{
						Prisanor.RENNENEX.Platform.Entry entry = new Prisanor.RENNENEX.Platform.Entry();
						long scid = 0;
						long swid = 0;
						// Defaults when a key is absent: period 1, dates DateTime.MinValue, value
						// null and note empty.
						int period = 1;
						DateTime entrydate = new DateTime();
						decimal dcValue = 0;
						object thevalue = null;
						string Note = "";
						DateTime CreateDate = new DateTime();
						DateTime LastUpdateDate = new DateTime();
						string[] values = row.Split(split1, System.StringSplitOptions.RemoveEmptyEntries);
						foreach (string value in values)
						{
							// Empty pieces are dropped, so a field such as V with nothing after
							// the separator yields one piece. The length check then skips it,
							// leaving the default.
							string[] keyvalues = value.Split(splitvalues, System.StringSplitOptions.RemoveEmptyEntries);
							if(keyvalues.Length > 1)
							{
								switch(keyvalues[0])
								{
									case "SCID":
										long.TryParse(keyvalues[1], out scid);
										break;
									case "SWID":
										long.TryParse(keyvalues[1], out swid);
										break;
									case "VD":
										// NoCurrentDateDefault makes a time-only string take
										// 1/1/0001 rather than today; a failed parse leaves
										// MinValue.
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out entrydate);
										break;
									case "CD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out CreateDate);
										break;
									case "UD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LastUpdateDate);
										break;
									case "P":
										int.TryParse(keyvalues[1], out period);
										break;
									case "V":
											if (keyvalues[1] != "")
											{
												// Text that does not parse leaves thevalue null, so
												// the entry is saved blank.
												if (decimal.TryParse(keyvalues[1], NumberStyles.Any, serverProvider, out dcValue))
													thevalue = dcValue;
											}
											break;
									case "N":
											Note = keyvalues[1].Trim();
											break;
								}
							}
						}
						// Rows without a positive statistic id, or with a period outside 1–7, are
						// dropped.
						if (scid>0 && period > 0 && period <= 7)
						{
							Prisanor.RENNENEX.Platform.Statistic localstat = localcompanies.FindStatByID(scid);
							// The row's SWID must equal the local statistic's web ID; otherwise
							// the row is ignored.
							if (localstat != null && localstat.StatisticWebID == swid)
							{
								entry.StatisticID		= scid;
								entry.Period			= (Prisanor.RENNENEX.Platform.Statistic.StatPeriodType)period;
								entry.EntryDate			= entrydate;
								entry.CreateDate		= CreateDate;
								entry.StatisticValue	= thevalue;
								entry.Note				= Note;
								entry.LastUpdateDate	= LastUpdateDate;
								// Saves locally before adding to the result list; the list is used
								// only for its count.
								entry.SaveForSync(RequestingUser, localstat);
								entries.Add(entry);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return entries.Count;
		}
		

		/// <summary>
		/// Sends the RemoveChangedValues request with the same BeforeTime form as
		/// RequestChangedValues. It throws on an ERROR reply and otherwise ignores the reply. Does
		/// nothing when there is no web account ID.
		/// </summary>
		private void RemoveSyncValues(DateTime BeforeTime)
		{
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "RemoveChangedValues";
					fullcommand =	"ACT‡‡" + "REQ§§" +
						"CMD‡‡" + methodname + "§§" +
						"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
						"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
						"BT‡‡" + BeforeTime.ToString(serverProvider); 
					
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		
		
		/// <summary>
		/// Fetches values for one company changed since a given time and returns them as entries,
		/// without saving them or checking them against local statistics. Returns an empty
		/// collection when there is no web account ID.
		/// </summary>
		public Prisanor.RENNENEX.Platform.Entries RequestValuesSince(SyncCompany company, DateTime changedsince)
		{
			Prisanor.RENNENEX.Platform.Entries entries = new Prisanor.RENNENEX.Platform.Entries();
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "ValuesChangedSince";
					// DS uses the same fixed millisecond pattern as the dates in submitted rows.
					fullcommand =	"ACT‡‡" + "REQ§§" +
							"CMD‡‡" + methodname + "§§" +
							"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
							"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
							"CWID‡‡" + company.CompanyWebID.ToString() + "§§" + 
							"DS‡‡" + changedsince.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider); 
					
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
					string[] rows = theReturn.Split(split0, System.StringSplitOptions.RemoveEmptyEntries);
					foreach (string row in rows)
					{
						Prisanor.RENNENEX.Platform.Entry entry = new Prisanor.RENNENEX.Platform.Entry();
						long sid = 0;
						int period = 1;
						DateTime entrydate = new DateTime();
						decimal dcValue = 0;
						string Note = "";
						DateTime CreateDate = new DateTime();
						DateTime LastUpdateDate = new DateTime();
						string[] values = row.Split(split1, System.StringSplitOptions.RemoveEmptyEntries);
						foreach (string value in values)
						{
							string[] keyvalues = value.Split(splitvalues, System.StringSplitOptions.RemoveEmptyEntries);
							if(keyvalues.Length > 1)
							{
								switch(keyvalues[0])
								{
									case "SID":
										long.TryParse(keyvalues[1], out sid);
										break;
									case "VD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out entrydate);
										break;
									case	"CD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out CreateDate);
										break;
									case "UD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LastUpdateDate);
										break;
									case "P":
										int.TryParse(keyvalues[1], out period);
										break;
									case "V":
											// A missing or unparseable value leaves dcValue at 0,
											// so entries here always get a number, never null as
											// in RequestChangedValues.
											decimal.TryParse(keyvalues[1], NumberStyles.Any, serverProvider, out dcValue);
											break;
									case "N":
										Note = keyvalues[1].Trim();
										break;
								}
							}
						}
						// Same row filter as RequestChangedValues, but with no local statistic or
						// SWID check.
						if (sid>0 && period >0 && period <= 7)
						{
							entry.StatisticID		= sid;
							entry.EntryDate			= entrydate;
							entry.Period			= (Prisanor.RENNENEX.Platform.Statistic.StatPeriodType)period;
							entry.StatisticValue	= dcValue;
							entry.Note				= Note;
							entry.CreateDate		= CreateDate;
							entry.LastUpdateDate	= LastUpdateDate;
							entries.Add(entry);
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return entries;
		}
		
		
		/// <summary>
		/// Sends the BlankValueSince request for one company and returns the raw reply, or an empty
		/// string when there is no web account ID. The reply is not parsed here.
		/// </summary>
		public string RequestBlankValuesSince(SyncCompany company, DateTime changedsince)
		{
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "BlankValueSince";
					fullcommand =	"ACT‡‡" + "REQ§§" +
							"CMD‡‡" + methodname + "§§" +
							"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
							"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
							"CWID‡‡" + company.CompanyWebID.ToString() + "§§" + 
							"DS‡‡" + changedsince.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider); 
					
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return theReturn;
		}
		
		
		/// <summary>
		/// Sends every quota of one statistic in a single command whose header names the company,
		/// the statistic's web and local ids, and sets CLRQS to 1. Returns 0 without sending when
		/// the statistic has no quotas or is inactive. Otherwise it returns the count from a
		/// SUCCESS reply, or -1 for a reply with neither prefix.
		/// </summary>
		public long UpdateQuotasAll(Prisanor.RENNENEX.Platform.Statistic stat)
		{

			long retval = -1;
			string theReturn = "";
			try
			{
				string preamble = "";
				string methodname = "";
				methodname = "UpdateQuotasAll";
				// This header carries the company and statistic ids itself, so each row holds only
				// date, period, value and update date.
				preamble =	"ACT‡‡" + "SUB§§" +
					"CMD‡‡" + methodname + "§§" +
					"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
					"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
					"CWID‡‡" + stat.ParentCompany.CompanyWebID.ToString() + "§§" + 
					"SWID‡‡" + stat.StatisticWebID.ToString() + "§§" + 
					"SCID‡‡" + stat.StatisticID.ToString() + "§§" +
					"CLRQS‡‡" + "1";
				preamble += "®®";
				
				// Quotas are loaded by statistic id before the empty check, so the check sees the
				// loaded set.
				stat.Quotas.LoadByStatistic(RequestingUser, stat.StatisticID);
				
				if (stat.Quotas.Count == 0 || !stat.IsActive)
				{
					retval = 0;
				}
				else
				{
					foreach (Quota quota in stat.Quotas)
					{
						// Null quotas, and quotas for another statistic, are skipped.
						if (quota != null && quota.StatisticID == stat.StatisticID)
						{
							preamble +=
								"¶¶" +
								"QD‡‡" + quota.EndingDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
								"P‡‡" + ((int)quota.Period).ToString() + "§§" +
								"V‡‡" + quota.Value.ToString(serverProvider) + "§§" +
								"UD‡‡" + quota.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);
						}
					}
					
					theReturn = WebService.SubmitCommand(preamble);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
					
					if (theReturn.StartsWith("SUCCESS:"))
					{
						string strResult = theReturn.Substring("SUCCESS:".Length);
						long.TryParse(strResult, out retval);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return retval;
		}
		
		
		/// <summary>
		/// Uploads unsynced quotas and quota deletions in one command. Returns the count from a
		/// SUCCESS reply, or -1 when nothing was added or the reply has neither prefix. Rows are
		/// built only for active, web-enabled statistics with a web ID in web-enabled companies.
		/// </summary>
		public long UpdateQuotasSync(Prisanor.RENNENEX.Platform.Companies localcompanies, DateTime lastuploadtime)
		{
			long retval = -1;
			string theReturn = "";
			bool somethingadded = false;

			DateTime BeforeTime = DateTime.UtcNow;
			try
			{
				string preamble = "";
				string methodname = "";
				methodname = "UpdateQuotasSync";
				preamble =
					"ACT‡‡" + "SUB§§" +
					"CMD‡‡" + methodname + "§§" +
					"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
					"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©";
				preamble += "®®";
				
				Quotas changedquotas = new Quotas();
				changedquotas.myDataProvider = RequestingUser.myDataProvider;
				changedquotas.LoadNotSynced(RequestingUser, localaccount.AccountID);
				
				DeletedItems deleteditems = new DeletedItems();
				deleteditems.myDataProvider = RequestingUser.myDataProvider;
				// Quota deletions since lastuploadtime; they are matched to statistics by ItemID
				// below.
				deleteditems.GetItemsNotSynced(RequestingUser, (int)DeletedItem.DeletedItemType.Quota, lastuploadtime);
					
				foreach (Prisanor.RENNENEX.Platform.Company company in localcompanies)
				{
					if (company.EnableWebAccess)
					{
						foreach (Prisanor.RENNENEX.Platform.Statistic stat in company.Statistics)
						{
							if (stat.EnableWebAccess && stat.IsActive && stat.StatisticWebID>0)
							{
								// When the reset flag is set, this statistic's quota changes and
								// deletions are left out of this upload. The else branch then
								// clears the flag, so a later call no longer skips the statistic.
								bool bResetByModule = RequestingUser.myDataProvider.StatQuotaResetGet(RequestingUser.UserID, stat.StatisticID);
								if (!bResetByModule)
								{
									foreach (Quota quota in changedquotas)
									{
										if (quota.StatisticID == stat.StatisticID && stat.StatisticWebID>0)
										{
											preamble +=
												"¶¶" +
												"SID‡‡" + stat.StatisticWebID.ToString() + "§§" +
												"CID‡‡" + company.CompanyWebID.ToString() + "§§" +
												"QD‡‡" + quota.EndingDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
												"P‡‡" + ((int)quota.Period).ToString() + "§§" +
												"V‡‡" + quota.Value.ToString(serverProvider) + "§§" +
												"UD‡‡" + quota.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);
											somethingadded = true;
										}
									}
									foreach (DeletedItem deleteditem in deleteditems)
									{
										if (deleteditem.ItemID == stat.StatisticID && stat.StatisticWebID>0)
										{
											// Deletion rows also carry SCID, and an empty V.
											preamble +=
												"¶¶" +
												"SID‡‡" + stat.StatisticWebID.ToString() + "§§" +
												"SCID‡‡" + stat.StatisticID.ToString() + "§§" +
												"CID‡‡" + company.CompanyWebID.ToString() + "§§" +
												"QD‡‡" + deleteditem.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) + "§§" +
												"P‡‡" + ((int)deleteditem.Period).ToString() + "§§" +
												"V‡‡§§" + //value passed is an empty string, for deleting, locally and on the web
												"UD‡‡" + deleteditem.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);
											somethingadded = true;
										}
									}							
								}
								else
								{
									RequestingUser.myDataProvider.StatQuotaResetSet(RequestingUser.UserID, stat.StatisticID, false);
								}
							}
						}
					}
				}


				// No request is sent when no row was appended, which leaves retval at -1.
				if (somethingadded)
				{
					theReturn = WebService.SubmitCommand(preamble);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
					
					if (theReturn.StartsWith("SUCCESS:"))
					{
						string strResult = theReturn.Substring("SUCCESS:".Length);
						long.TryParse(strResult, out retval);
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return retval;
		}

		/// <summary>
		/// Fetches quotas changed on the web up to BeforeTime, saves each matching one locally and
		/// returns how many were saved. Rows use ED for the ending date and QV for the value.
		/// </summary>
		private int RequestChangedQuotas(DateTime BeforeTime)
		{
			Prisanor.RENNENEX.Platform.Quotas quotas = new Prisanor.RENNENEX.Platform.Quotas();
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "GetChangedQuotas";
					fullcommand =	"ACT‡‡" + "REQ§§" +
							"CMD‡‡" + methodname + "§§" +
							"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
							"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
							"BT‡‡" + BeforeTime.ToString(serverProvider);
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
					string[] rows = theReturn.Split(split0, System.StringSplitOptions.RemoveEmptyEntries);
					foreach (string row in rows)
					{
						Prisanor.RENNENEX.Platform.Quota quota = new Prisanor.RENNENEX.Platform.Quota();
						long sid = 0;
						long swid = 0;
						int period = 1;
						DateTime enddate = new DateTime();
						decimal dcValue = 0;
						object thevalue = null;
						DateTime lastupdate = new DateTime();
						string[] values = row.Split(split1, System.StringSplitOptions.RemoveEmptyEntries);
						foreach (string value in values)
						{
							string[] keyvalues = value.Split(splitvalues, System.StringSplitOptions.RemoveEmptyEntries);
							if(keyvalues.Length > 1)
							{
								switch(keyvalues[0])
								{
									case "SCID":
										long.TryParse(keyvalues[1], out sid);
										break;
									case "SWID":
										long.TryParse(keyvalues[1], out swid);
										break;
									case "ED":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out enddate);
										break;
									case "UD":
										DateTime.TryParse(keyvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out lastupdate);
										break;
									case "P":
										int.TryParse(keyvalues[1], out period);
										break;
									case "QV":
												if (keyvalues[1] != "")
												{
													if (decimal.TryParse(keyvalues[1], NumberStyles.Any, serverProvider, out dcValue))
														thevalue = dcValue;
												}
											break;
								}
							}
						}
						if (sid>0 && period > 0 && period <=7)
						{
							Prisanor.RENNENEX.Platform.Statistic localstat = localcompanies.FindStatByID(sid);
							// As with values, a row is kept only when the local statistic exists
							// and its web ID equals SWID.
							if (localstat != null && localstat.StatisticWebID == swid)
							{
								quota.StatisticID		= sid;
								quota.Period			= (Prisanor.RENNENEX.Platform.Statistic.StatPeriodType)period;
								quota.EndingDate		= enddate;
								quota.LastUpdateDate	= lastupdate;
								// A missing or unparseable QV is stored as the constant -9999999
								// rather than null.
								if (thevalue == null)
									quota.Value		= -9999999m;
								else
									quota.Value		= (decimal)thevalue;
								quota.SaveForSync(RequestingUser);
								quotas.Add(quota);
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return quotas.Count;
		}

		/// <summary>
		/// Sends RemoveChangedQuotas with the BeforeTime form used by RequestChangedQuotas and
		/// throws on an ERROR reply. Does nothing without a web account ID.
		/// </summary>
		private void RemoveSyncQuotas(DateTime BeforeTime)
		{
			string theReturn = "";
			string fullcommand = "";
			try
			{
				if(localaccount.WebAccountID > 0)
				{
					string methodname = "RemoveChangedQuotas";
					fullcommand =	"ACT‡‡" + "REQ§§" +
						"CMD‡‡" + methodname + "§§" +
						"AU‡‡" + System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword), Base64FormattingOptions.None) + "§§" +
						"AWID‡‡" + localaccount.WebAccountID.ToString() + "©©" +
						"BT‡‡" + BeforeTime.ToString(serverProvider); 
					
					theReturn = WebService.RequestCommand(fullcommand);
					if (theReturn.StartsWith("ERROR:")) throw new Exception(theReturn);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
}
