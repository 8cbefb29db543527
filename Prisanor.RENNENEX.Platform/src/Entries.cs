using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The entries of one statistic: either its stored values or the values calculated for one
	/// period type. FindByDate looks an entry up by the date it had when it was added.
	/// </summary>
	public class Entries : CollectionBase, IDatabaseConsumer
	{
		private Statistic m_parentStatistic;
		private Hashtable m_byDate = new Hashtable();
		private IDataProvider _dataProvider;

		public Entries() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// The statistic the entries belong to. Its AddsValues decides how values are combined.
		/// </summary>
		public Statistic ParentStatistic { get { return m_parentStatistic; } set { m_parentStatistic = value; } }

		public void Add(Entry entry)
		{
			this.InnerList.Add(entry);
			if (!m_byDate.ContainsKey(entry.EntryDate))
				m_byDate[entry.EntryDate] = entry;
		}

		protected override void OnClear()
		{
			m_byDate.Clear();
		}

		/// <summary>
		/// The entry dated exactly EntryDate, or null.
		/// </summary>
		public Entry FindByDate(DateTime EntryDate)
		{
			return (Entry)m_byDate[EntryDate];
		}

		#region Database
		/// <summary>
		/// Loads the stored entries of the statistic in the date range, of every period type.
		/// </summary>
		public void LoadByDateRange(User RequestingUser, Statistic stat, DateTime StartDate, DateTime EndDate)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Fill(myDataProvider.EntryGetListByStatisticIDDateRange(RequestingUser.UserID, stat.StatisticID, StartDate, EndDate));
		}

		/// <summary>
		/// Loads the stored entries of one period type in the date range, and adds an entry without
		/// a value for every period end of the range that has none, so each period can be found by
		/// its end date.
		/// </summary>
		public void LoadByDateRange(User RequestingUser, Statistic stat, DateTime StartDate, DateTime EndDate, Statistic.StatPeriodType Period)
		{
			LoadRawEntries(RequestingUser, stat, Period, StartDate, EndDate);
			Calendars cal = stat.ParentCompany.Calendars;
			for (DateTime periodEnd = cal.ThisPeriodEndDate(StartDate, Period); periodEnd <= EndDate; periodEnd = cal.NextPeriodEndDate(periodEnd, Period))
			{
				if (FindByDate(periodEnd) == null)
					Add(new Entry(stat.StatisticID, null, periodEnd, Period, "", ""));
			}
		}

		/// <summary>
		/// Loads the stored entries of one period type in the date range, as they are stored.
		/// </summary>
		public void LoadRawEntries(User RequestingUser, Statistic stat, Statistic.StatPeriodType Period, DateTime StartDate, DateTime EndDate)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Fill(myDataProvider.EntryGetListByStatisticIDDateRangeByPeriod(RequestingUser.UserID, stat.StatisticID, StartDate, EndDate, (int)Period));
		}

		/// <summary>
		/// Loads the stored entries of ParentStatistic in the date range: only those of its own
		/// period type when OnlyOwnPeriod is set, otherwise all.
		/// </summary>
		public void LoadEntries(User RequestingUser, DateTime StartDate, DateTime EndDate, bool OnlyOwnPeriod)
		{
			if (OnlyOwnPeriod)
				LoadRawEntries(RequestingUser, m_parentStatistic, m_parentStatistic.Period, StartDate, EndDate);
			else
				LoadByDateRange(RequestingUser, m_parentStatistic, StartDate, EndDate);
		}

		/// <summary>
		/// Loads the entries of the account's statistics not yet sent to the web.
		/// </summary>
		public void GetEntriesGetNotSynced(User RequestingUser, long AccountID)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Fill(myDataProvider.EntriesGetNotSynced(RequestingUser.UserID, AccountID));
		}

		private void Fill(dsEntry ds)
		{
			foreach (dsEntry.EntryRow row in ds.Entry)
			{
				Entry entry = new Entry();
				entry.Fill(row);
				this.Add(entry);
			}
		}

		/// <summary>
		/// Writes every entry held with EntrySet.
		/// </summary>
		public void Save(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			foreach (Entry curr in this.InnerList)
			{
				myDataProvider.EntrySet(RequestingUser.UserID, curr.StatisticID, curr.EntryDate, curr.CreateDate, (int)curr.Period, curr.StatisticValue, curr.Note);
			}
		}
		#endregion

		#region Calculations
		/// <summary>
		/// The value of the entries dated from StartDate to EndDate: their sum when the parent
		/// statistic adds values, otherwise the value of the latest one. Entries without a value are
		/// left out; null when none has one.
		/// </summary>
		public object GetValueOverRangeOfDates(DateTime StartDate, DateTime EndDate, ref string MultipleUnit, ref string Unit, Statistic.StatPeriodType Period)
		{
			object result = null;
			DateTime latest = DateTime.MinValue;
			foreach (Entry curr in this.InnerList)
			{
				if (curr.StatisticValue == null || curr.EntryDate < StartDate || curr.EntryDate > EndDate)
					continue;
				if (m_parentStatistic.AddsValues)
				{
					result = (result == null ? 0m : (decimal)result) + Convert.ToDecimal(curr.StatisticValue);
				}
				else if (result == null || curr.EntryDate >= latest)
				{
					result = Convert.ToDecimal(curr.StatisticValue);
					latest = curr.EntryDate;
				}
			}
			return result;
		}

		/// <summary>
		/// Replaces the contents with one entry per period of the given type, from the period that
		/// holds StartDate to the last one ending by EndDate, each valued from the base entries of
		/// that period (see GetValueOverRangeOfDates). Returns the number of periods given a value.
		/// </summary>
		public int CalculationValuesFromBasePeriod(User RequestingUser, Statistic stat, Entries baseEntries, Statistic.StatPeriodType Period, DateTime StartDate, DateTime EndDate)
		{
			int valued = 0;
			this.Clear();
			Calendars cal = stat.ParentCompany.Calendars;
			for (DateTime periodEnd = cal.ThisPeriodEndDate(StartDate, Period); periodEnd <= EndDate; periodEnd = cal.NextPeriodEndDate(periodEnd, Period))
			{
				string multipleUnit = "";
				string unit = "";
				object value = baseEntries.GetValueOverRangeOfDates(cal.ThisPeriodStartDate(periodEnd, Period), periodEnd, ref multipleUnit, ref unit, Period);
				this.Add(new Entry(stat.StatisticID, value, periodEnd, Period, multipleUnit, unit));
				if (value != null)
					valued++;
			}
			return valued;
		}

		/// <summary>
		/// Replaces the contents with the totals of a SumByCategory statistic: for each period of
		/// the given type in the range, the sum of the values its sub-statistics' Entries give for
		/// that period. Periods where no sub-statistic has a value get no entry.
		/// </summary>
		public void CalculationValuesForSumByPeriodSubStats(User RequestingUser, Statistic stat, Statistic.StatPeriodType Period, DateTime StartDate, DateTime EndDate)
		{
			this.Clear();
			Calendars cal = stat.ParentCompany.Calendars;
			for (DateTime periodEnd = cal.ThisPeriodEndDate(StartDate, Period); periodEnd <= EndDate; periodEnd = cal.NextPeriodEndDate(periodEnd, Period))
			{
				DateTime periodStart = cal.ThisPeriodStartDate(periodEnd, Period);
				object total = null;
				foreach (Statistic subStat in stat.SubStats)
				{
					string multipleUnit = "";
					string unit = "";
					object value = subStat.Entries.GetValueOverRangeOfDates(periodStart, periodEnd, ref multipleUnit, ref unit, Period);
					if (value != null)
						total = (total == null ? 0m : (decimal)total) + (decimal)value;
				}
				if (total != null)
					this.Add(new Entry(stat.StatisticID, total, periodEnd, Period, "", ""));
			}
		}
		#endregion
	}
}
