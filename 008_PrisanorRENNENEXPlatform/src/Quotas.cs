using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The quota (target value) of a statistic for the period ending on EndingDate.
	/// </summary>
	public class Quota
	{
		private long m_statisticID;
		private Statistic.StatPeriodType m_period;
		private DateTime m_endingDate;
		private object m_quotaValue;

		public Quota() {}

		public long StatisticID { get { return m_statisticID; } }
		public Statistic.StatPeriodType Period { get { return m_period; } }
		public DateTime EndingDate { get { return m_endingDate; } }
		public object QuotaValue { get { return m_quotaValue; } }

		public void Fill(dsQuota.QuotaRow row)
		{
			m_statisticID = row.StatisticID;
			m_period = (Statistic.StatPeriodType)row.Period;
			m_endingDate = row.EndingDate;
			m_quotaValue = row.IsQuotaNull() ? null : (object)row.Quota;
		}
	}

	public class Quotas : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Quotas() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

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
