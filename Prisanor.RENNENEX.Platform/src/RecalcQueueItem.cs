using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// One request in the calculation queue: the statistics of an account to recalculate, each from
	/// a date on. An item that lists no statistics, or is marked RecalcAll, stands for every
	/// calculated statistic of the account.
	/// </summary>
	public class RecalcQueueItem : IDatabaseConsumer
	{
		private long m_queueID;
		private long m_accountID;
		private bool m_recalcAll;
		private DateTime m_recalcFromDate;
		private Statistics m_statisticsToRecalculate;
		private Hashtable m_statisticRecalcFromDates;
		private IDataProvider _dataProvider;

		public RecalcQueueItem()
		{
			m_recalcFromDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			m_statisticsToRecalculate = new Statistics();
			m_statisticRecalcFromDates = new Hashtable();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long QueueID { get { return m_queueID; } }
		public long AccountID { get { return m_accountID; } }

		/// <summary>
		/// The statistics BuildListOfStatisticsFromUserCompanies found, in the order they are
		/// calculated.
		/// </summary>
		public Statistics StatisticsToRecalculate { get { return m_statisticsToRecalculate; } }

		internal void Fill(dsCalculationQueue.CalculationQueueRow row)
		{
			m_queueID = row.QueueID;
			m_accountID = row.IsAccountIDNull() ? 0 : row.AccountID;
			m_recalcAll = row.IsRecalcAllNull() ? false : row.RecalcAll;
			if (!row.IsRecalcFromDateNull())
				m_recalcFromDate = row.RecalcFromDate;
		}

		/// <summary>
		/// Builds StatisticsToRecalculate from the statistics the item lists, each given the
		/// company of the requesting user's Companies it belongs to (see
		/// Companies.LoadForSystemUser). Returns how many listed statistics were not found there.
		/// </summary>
		public int BuildListOfStatisticsFromUserCompanies(User RequestingUser)
		{
			int missing = 0;
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			m_statisticsToRecalculate.Clear();
			m_statisticRecalcFromDates.Clear();

			dsCalculationQueue ds = myDataProvider.CalculationQueueStatisticGetListByQueueID(RequestingUser.UserID, m_queueID);
			if (m_recalcAll || ds.CalculationQueueStatistic.Count == 0)
			{
				// Everything calculated in the account: RecalcAll from the beginning, otherwise
				// from the item's date.
				DateTime fromDate = m_recalcAll ? ProjectConstants.SQL_SERVER_MINIMUM_DATE : m_recalcFromDate;
				foreach (Statistic.StatGraphType graphType in new Statistic.StatGraphType[] { Statistic.StatGraphType.Equation, Statistic.StatGraphType.SumByCategory })
				{
					dsStatistic stats = myDataProvider.StatisticGetListByAccountIDGraphType(m_accountID, (int)graphType);
					foreach (dsStatistic.StatisticRow row in stats.Statistic)
					{
						Company company = RequestingUser.Companies.Find(row.CompanyID);
						if (company != null)
							AddStatistic(RequestingUser, row, company, fromDate);
					}
				}
				return missing;
			}

			// The rows come in the order they were queued (Sequence).
			foreach (dsCalculationQueue.CalculationQueueStatisticRow queued in ds.CalculationQueueStatistic)
			{
				dsStatistic stats = queued.IsStatisticIDNull() ? null : myDataProvider.StatisticGet(RequestingUser.UserID, queued.StatisticID);
				Company company = (stats == null || stats.Statistic.Count == 0) ? null : RequestingUser.Companies.Find(stats.Statistic[0].CompanyID);
				if (company == null)
				{
					missing++;
					continue;
				}
				AddStatistic(RequestingUser, stats.Statistic[0], company, queued.IsRecalcFromDateNull() ? m_recalcFromDate : queued.RecalcFromDate);
			}
			return missing;
		}

		/// <summary>
		/// Recalculates each statistic of StatisticsToRecalculate from its date on, then takes the
		/// item out of the queue. Returns the errors of the statistics that failed, one a line, or
		/// "" when all were calculated.
		/// </summary>
		public string CalculateStatisticsInThisItem(User RequestingUser)
		{
			string status = "";
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;

			myDataProvider.CalculationQueueItemSetStartTime(RequestingUser.UserID, m_queueID, DateTime.Now);
			foreach (Statistic stat in m_statisticsToRecalculate)
			{
				try
				{
					stat.CalculateValues(RequestingUser, (DateTime)m_statisticRecalcFromDates[stat.StatisticID]);
				}
				catch (Exception ex)
				{
					status += "QueueID " + m_queueID.ToString() + ", statistic '" + stat.Name + "': " + ex.Message + "\r\n";
				}
			}
			myDataProvider.CalculationQueueDelete(RequestingUser.UserID, m_queueID);
			return status;
		}

		/// <summary>
		/// The scan for changed values: finds the values of the account changed since the given
		/// time and queues the statistics calculated from them (equations using them, sums of their
		/// category) as one new item, each from the earliest changed date it depends on. Values
		/// these calculations write are found by the next scan, which queues the statistics
		/// calculated from those in turn.
		/// </summary>
		public void BuildListOfStatisticsNeedingRecalculation2(User RequestingUser, DateTime ChangedSince, long AccountID)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			m_accountID = AccountID;

			// The earliest changed entry date of each changed statistic.
			ArrayList changedStats = new ArrayList();
			Hashtable changedFrom = new Hashtable();
			dsEntry changed = myDataProvider.EntriesGetChangedSinceTime(RequestingUser.UserID, ChangedSince, AccountID);
			foreach (dsEntry.EntryRow row in changed.Entry)
			{
				long statisticID = row.StatisticID;
				if (!changedFrom.ContainsKey(statisticID))
				{
					changedStats.Add(statisticID);
					changedFrom[statisticID] = row.EntryDate;
				}
				else if (row.EntryDate < (DateTime)changedFrom[statisticID])
					changedFrom[statisticID] = row.EntryDate;
			}

			ArrayList dependents = new ArrayList();
			Hashtable dependentFrom = new Hashtable();
			foreach (long statisticID in changedStats)
			{
				DateTime fromDate = (DateTime)changedFrom[statisticID];
				AddDependents(myDataProvider.StatisticGetDependentEquationStatistics(RequestingUser.UserID, statisticID, fromDate), fromDate, dependents, dependentFrom);
				AddDependents(myDataProvider.StatisticGetDependentSumByCategoryStatistics(RequestingUser.UserID, statisticID), fromDate, dependents, dependentFrom);
			}
			if (dependents.Count == 0)
				return;

			DateTime earliest = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
			foreach (DateTime fromDate in dependentFrom.Values)
			{
				if (fromDate < earliest)
					earliest = fromDate;
			}
			myDataProvider.BeginTransaction();
			try
			{
				m_queueID = myDataProvider.CalculationQueueSet(RequestingUser.UserID, 0, false, AccountID, earliest);
				for (int i = 0; i < dependents.Count; i++)
					myDataProvider.CalculationQueueStatisticSet(RequestingUser.UserID, (int)m_queueID, i + 1, (int)(long)dependents[i], (DateTime)dependentFrom[dependents[i]]);
				myDataProvider.CommitTransaction();
			}
			catch
			{
				myDataProvider.RollbackTransaction();
				throw;
			}
		}

		//----------------------
		private static void AddDependents(dsStatistic stats, DateTime fromDate, ArrayList dependents, Hashtable dependentFrom)
		//----------------------
		{
			foreach (dsStatistic.StatisticRow row in stats.Statistic)
			{
				long statisticID = row.StatisticID;
				if (!dependentFrom.ContainsKey(statisticID))
				{
					dependents.Add(statisticID);
					dependentFrom[statisticID] = fromDate;
				}
				else if (fromDate < (DateTime)dependentFrom[statisticID])
					dependentFrom[statisticID] = fromDate;
			}
		}

		//----------------------
		private void AddStatistic(User RequestingUser, dsStatistic.StatisticRow row, Company company, DateTime fromDate)
		//----------------------
		{
			long statisticID = row.StatisticID;
			if (m_statisticRecalcFromDates.ContainsKey(statisticID))
			{
				if (fromDate < (DateTime)m_statisticRecalcFromDates[statisticID])
					m_statisticRecalcFromDates[statisticID] = fromDate;
				return;
			}
			Statistic stat = new Statistic();
			stat.myDataProvider = this.myDataProvider;
			stat.FillPropertiesRaw(RequestingUser, row, company);
			m_statisticsToRecalculate.Add(stat);
			m_statisticRecalcFromDates[statisticID] = fromDate;
		}
	}
}
