using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The quota (target value) of a statistic for the period ending on EndingDate. A quota without
	/// a value holds -9999999, the sync's mark for "no value"; it is stored as NULL.
	/// </summary>
	public class Quota
	{
		private const decimal NoValue = -9999999m;

		private long m_statisticID;
		private Statistic.StatPeriodType m_period;
		private DateTime m_endingDate;
		private decimal m_value = NoValue;
		private DateTime m_lastUpdateDate;

		public Quota() {}

		public long StatisticID { get { return m_statisticID; } set { m_statisticID = value; } }
		public Statistic.StatPeriodType Period { get { return m_period; } set { m_period = value; } }
		public DateTime EndingDate { get { return m_endingDate; } set { m_endingDate = value; } }
		public decimal Value { get { return m_value; } set { m_value = value; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }

		public void Fill(dsQuota.QuotaRow row)
		{
			m_statisticID = row.StatisticID;
			m_period = (Statistic.StatPeriodType)row.Period;
			m_endingDate = row.EndingDate;
			m_value = row.IsQuotaNull() ? NoValue : row.Quota;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
		}

		/// <summary>
		/// Writes the quota as the web copy has it, keeping its last update date.
		/// </summary>
		public void SaveForSync(User RequestingUser)
		{
			RequestingUser.myDataProvider.QuotaSetForSync(RequestingUser.UserID, m_statisticID, (int)m_period, m_endingDate,
				m_value == NoValue ? DBNull.Value : (object)m_value, m_lastUpdateDate);
		}

		/// <summary>
		/// Deletes the quota because the web copy deleted it.
		/// </summary>
		public void DeleteForSync(User RequestingUser)
		{
			RequestingUser.myDataProvider.QuotaDeleteForSync(RequestingUser.UserID, m_statisticID, (int)m_period, m_endingDate);
		}
	}

	public class Quotas : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Quotas() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public void Add(Quota quota)
		{
			this.InnerList.Add(quota);
		}

		/// <summary>
		/// Loads the quotas of the account's statistics not yet sent to the web.
		/// </summary>
		public void LoadNotSynced(User RequestingUser, long AccountID)
		{
			Fill(Provider(RequestingUser).QuotaGetNotSynced(RequestingUser.UserID, AccountID));
		}

		public void LoadByStatistic(User RequestingUser, long StatisticID)
		{
			Fill(Provider(RequestingUser).QuotaGetByStatistic(RequestingUser.UserID, StatisticID));
		}

		public void LoadByStatisticByPeriod(User RequestingUser, long StatisticID, Statistic.StatPeriodType Period)
		{
			Fill(Provider(RequestingUser).QuotaGetByStatisticByPeriod(RequestingUser.UserID, StatisticID, (int)Period));
		}

		public void LoadByStatisticByPeriodDateRange(User RequestingUser, long StatisticID, Statistic.StatPeriodType Period, DateTime StartDate, DateTime EndDate)
		{
			Fill(Provider(RequestingUser).QuotaGetByStatisticByPeriodDateRange(RequestingUser.UserID, StatisticID, (int)Period, StartDate, EndDate));
		}

		private IDataProvider Provider(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			return this.myDataProvider;
		}

		private void Fill(dsQuota ds)
		{
			this.Clear();
			foreach (dsQuota.QuotaRow row in ds.Quota)
			{
				Quota q = new Quota();
				q.Fill(row);
				this.InnerList.Add(q);
			}
		}
	}
}
