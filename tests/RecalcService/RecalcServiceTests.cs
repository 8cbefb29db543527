/*
 * Runs the recalc service's queue work against PlatformWorld's provider and checks the provider
 * calls it records. One test takes a pending queue item, narrows its statistics to the user's
 * companies, calculates them and deletes the item. Another scans changed entries and queues the
 * statistics calculated from them, each from its earliest change. The last checks that
 * ProgramOptions refuses malformed and wrongly summed licence keys.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.Platform.Security;
using Prisanor.Tests.Platform;
using Xunit;
using St = Prisanor.RENNENEX.Platform.Statistic;

namespace Prisanor.Tests.RecalcService
{
	//-----------------------------------------------------------------------------------------
	// The recalc service worker's Platform jobs over the in-memory provider of PlatformWorld, and
	// the licence key reading that gates its auto-sync
	//-----------------------------------------------------------------------------------------
	public class RecalcServiceTests
	{
		/// <summary>
		/// These days are at midnight, while PlatformWorld.Entry stores each entry at the day plus
		/// EOD, so expected dates add EOD.
		/// </summary>
		static readonly DateTime Tue = new DateTime(2024, 3, 5), Wed = new DateTime(2024, 3, 6);

		[Fact]
		public void QueueItem_CalculatesTheStatisticsItListsThenLeavesTheQueue()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(3, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			// Statistic 3 is statistic 1 minus statistic 2, so Tuesday's 10 and 4 give 6.
			w.Equation(3, 30, 1, "-", 2);
			w.Entry(1, Tue, St.StatPeriodType.Daily, 10);
			w.Entry(2, Tue, St.StatPeriodType.Daily, 4);
			dsCalculationQueue queued = new dsCalculationQueue();
			queued.EnforceConstraints = false;
			// Queue 5 belongs to account 9, the account of company 1. It lists statistic 3 and
			// statistic 99, and no statistic row exists for 99.
			PlatformWorld.Row(queued.CalculationQueue, "QueueID", 5, "RecalcAll", false, "AccountID", 9, "RecalcFromDate", new DateTime(2024, 3, 1), "StartTime", null, "CompletionTime", null);
			PlatformWorld.Row(queued.CalculationQueueStatistic, "QueueID", 5, "Sequence", 1, "StatisticID", 3, "RecalcFromDate", new DateTime(2024, 3, 4));
			PlatformWorld.Row(queued.CalculationQueueStatistic, "QueueID", 5, "Sequence", 2, "StatisticID", 99, "RecalcFromDate", null);
			dsCompany companies = new dsCompany();
			PlatformWorld.Row(companies.Company, "CompanyID", 1, "AccountID", 9, "CompanyName", "North", "IsActive", true);
			// One dataset answers both the pending-list call and the queue-statistic call, since
			// it holds both tables.
			w.Answers["CalculationQueueGetPendingList"] = a => queued;
			w.Answers["CalculationQueueStatisticGetListByQueueID"] = a => queued;
			w.Answers["CompanyGetListForSystemUser"] = a => companies;
			w.Answers["EntryGetLastEntryDateByStatisticID"] = a => Tue;
			// Calls that return a value during the run are answered here, while CommitTransaction
			// and other calls that return nothing need no answer.
			w.Answers["StatisticSetLastRecalcTime"] = a => 3L;
			w.Answers["CalculationQueueItemSetStartTime"] = a => 1L;
			w.Answers["CalculationQueueDelete"] = a => 1;

			RecalcQueue queue = new RecalcQueue();
			queue.myDataProvider = w.Provider;
			queue.GetPendingItems(w.User);
			RecalcQueueItem item = queue.Cast<RecalcQueueItem>().Single();
			// The user's companies are loaded for the item's account before its statistic list is
			// built from them.
			w.User.Companies.LoadForSystemUser(w.User, item.AccountID, item.QueueID);

			// Statistic 99 is in none of the user's companies.
			Assert.Equal(1, item.BuildListOfStatisticsFromUserCompanies(w.User));
			Assert.Equal("", item.CalculateStatisticsInThisItem(w.User));
			Statistic equation = item.StatisticsToRecalculate.Cast<Statistic>().Single();
			Assert.Equal(3L, equation.StatisticID);
			Assert.Equal(6m, equation.DailyEntries.FindByDate(Tue + PlatformWorld.EOD).StatisticValue);
			// The recorded arguments are user 7, account 9 and queue 5 for the company list, and
			// user 7 and queue 5 for the delete.
			Assert.Equal(new object[] { 7L, 9L, 5L }, w.CallsOf("CompanyGetListForSystemUser").Single());
			Assert.Equal(new object[] { 7L, 5L }, w.CallsOf("CalculationQueueDelete").Single());
			Assert.True(w.Calls.FindIndex(c => c.Key == "CommitTransaction") < w.Calls.FindIndex(c => c.Key == "CalculationQueueDelete"));
		}

		[Fact]
		public void ChangedValuesScan_QueuesTheStatisticsCalculatedFromThemFromTheEarliestChange()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(3, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			w.Stat(6, St.StatGraphType.SumByCategory, St.StatPeriodType.Daily, true);
			// Statistic 1's Wednesday entry is added before its Tuesday one, so the earliest
			// change must be found by date rather than by order.
			w.Entry(1, Wed, St.StatPeriodType.Daily, 7);
			w.Entry(1, Tue, St.StatPeriodType.Daily, 10);
			w.Entry(2, Wed, St.StatPeriodType.Daily, 2);
			w.Answers["EntriesGetChangedSinceTime"] = a => w.Entries;
			// 3 uses 1 and 2; 6 adds up the category of 2.
			w.Answers["StatisticGetDependentEquationStatistics"] = a => StatsOf(w, (long)a[1] <= 2 ? 3 : 0);
			w.Answers["StatisticGetDependentSumByCategoryStatistics"] = a => StatsOf(w, (long)a[1] == 2 ? 6 : 0);
			w.Answers["CalculationQueueSet"] = a => 12L;
			w.Answers["CalculationQueueStatisticSet"] = a => 1;

			RecalcQueueItem scan = new RecalcQueueItem();
			scan.myDataProvider = w.Provider;
			scan.BuildListOfStatisticsNeedingRecalculation2(w.User, new DateTime(2024, 1, 1), 9);

			// One queue row is written for user 7 and account 9, starting Tuesday, the earliest
			// changed date. The 12 returned by CalculationQueueSet becomes the queue ID of its
			// statistics.
			Assert.Equal(new object[] { 7L, 0L, false, 9L, Tue + PlatformWorld.EOD }, w.CallsOf("CalculationQueueSet").Single());
			// Statistic 3 depends on 1 and 2 and starts from Tuesday, the earlier of their
			// changes. Statistic 6 depends on 2 alone and starts from Wednesday.
			Assert.Equal(new[] { "12 1 3 " + (Tue + PlatformWorld.EOD), "12 2 6 " + (Wed + PlatformWorld.EOD) },
				w.CallsOf("CalculationQueueStatisticSet").Select(a => a[1] + " " + a[2] + " " + a[3] + " " + a[4]));
			Assert.Contains("CommitTransaction", w.Calls.ConvertAll(c => c.Key));

			// Nothing changed: nothing queued.
			w.Entries.Clear();
			new RecalcQueueItem { myDataProvider = w.Provider }.BuildListOfStatisticsNeedingRecalculation2(w.User, Wed, 9);
			// The second scan finds no changed entries and adds no CalculationQueueSet call, so
			// the one recorded is still from the first scan.
			Assert.Single(w.CallsOf("CalculationQueueSet"));
		}

		[Fact]
		public void ProgramOptions_RefusesMalformedKeyAndWrongChecksum()
		{
			Assert.False(new ProgramOptions("ABCDE!GHIJKLMNOPQRSTUVWXYZABCDEF", 1).WebEnabled);
			// A key with a non-Base64 character and a null key both leave the web disabled.
			Assert.False(new ProgramOptions(null, 1).WebEnabled);

			// Product, edition with the web and marker byte right, checksum off by one.
			byte[] plain = new byte[23];
			plain[3] = 10; plain[6] = (byte)'S'; plain[13] = (byte)'S'; plain[19] = 66;
			// Bytes 0 to 21 XOR to 72 in byte 22, and flipping its low bit on the next line makes
			// the checksum 73, one off.
			for (int i = 0; i < 22; i++) plain[22] ^= plain[i];
			plain[22] ^= 1;
			byte[] cipher;
			using (RC2CryptoServiceProvider rc2 = new RC2CryptoServiceProvider())
				cipher = rc2.CreateEncryptor(new byte[16], new byte[8]).TransformFinalBlock(plain, 0, plain.Length);
			string key = Convert.ToBase64String(cipher);
			// The key is passed with a dash after its first five characters.
			Assert.False(new ProgramOptions(key.Substring(0, 5) + "-" + key.Substring(5), 1).WebEnabled);
		}

		/// <summary>
		/// Copies the statistic rows with the given ID into a new dataset with constraints off; an
		/// ID with no row gives an empty dataset.
		/// </summary>
		static dsStatistic StatsOf(PlatformWorld w, int statID)
		{
			dsStatistic ds = new dsStatistic();
			ds.EnforceConstraints = false;
			foreach (dsStatistic.StatisticRow row in w.Stats.Statistic.Select("StatisticID = " + statID))
				ds.Statistic.ImportRow(row);
			return ds;
		}
	}
}
