using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// One calendar of a company: the rules that decide where each period ends. Periods start at
	/// 00:00:00.000 and end at 23:59:59.997, the last SQL Server datetime of a day, so the start of
	/// a period is 3 ms after the end of the one before. Hourly and real-time statistics use days.
	/// </summary>
	public class Calendar
	{
		private DateTime m_calendarStart;
		private DayOfWeek m_weekEndingDay;
		private DateTime m_biWeeklyFirstEndingDate;
		private int m_semiMonthlyDay1;
		private int m_semiMonthlyDay2;
		private int m_monthEndingDay;
		private int m_yearEndingDay;
		private int m_yearEndingMonth;
		private int m_daysOpen;
		// The first and last period bounds the calendar was set up with, as the database keeps them.
		private DateTime m_calendarEnd;
		private DateTime m_firstWeekStart;
		private DateTime m_firstWeekEnd;
		private DateTime m_lastWeekEnd;
		private DateTime m_firstBiWeekStart;
		private DateTime m_firstBiWeekEnd;
		private DateTime m_lastBiWeekEnd;
		private DateTime m_firstSemiMonthStart;
		private DateTime m_firstSemiMonthEnd;
		private DateTime m_lastSemiMonthEnd;
		private DateTime m_firstMonthStart;
		private DateTime m_firstMonthEnd;
		private DateTime m_lastMonthEnd;
		private DateTime m_firstQuarterStart;
		private DateTime m_firstQuarterEnd;
		private DateTime m_lastQuarterEnd;
		private DateTime m_firstYearStart;
		private DateTime m_firstYearEnd;
		private DateTime m_lastYearEnd;
		private DateTime m_lastUpdateDate;

		public Calendar() {}

		public DateTime CalendarStart { get { return m_calendarStart; } }
		public int DaysOpen { get { return m_daysOpen; } }
		public DayOfWeek WeekEndingDay { get { return m_weekEndingDay; } }
		public DateTime BiWeeklyFirstEndingDate { get { return m_biWeeklyFirstEndingDate; } }
		public int SemiMonthlyDay1 { get { return m_semiMonthlyDay1; } }
		public int SemiMonthlyDay2 { get { return m_semiMonthlyDay2; } }
		public int MonthEndingDay { get { return m_monthEndingDay; } }
		public int YearEndingMonth { get { return m_yearEndingMonth; } }
		public int YearEndingDay { get { return m_yearEndingDay; } }
		public DateTime CalendarEnd { get { return m_calendarEnd; } }
		public DateTime FirstWeekStart { get { return m_firstWeekStart; } }
		public DateTime FirstWeekEnd { get { return m_firstWeekEnd; } }
		public DateTime LastWeekEnd { get { return m_lastWeekEnd; } }
		public DateTime FirstBiWeekStart { get { return m_firstBiWeekStart; } }
		public DateTime FirstBiWeekEnd { get { return m_firstBiWeekEnd; } }
		public DateTime LastBiWeekEnd { get { return m_lastBiWeekEnd; } }
		public DateTime FirstSemiMonthStart { get { return m_firstSemiMonthStart; } }
		public DateTime FirstSemiMonthEnd { get { return m_firstSemiMonthEnd; } }
		public DateTime LastSemiMonthEnd { get { return m_lastSemiMonthEnd; } }
		public DateTime FirstMonthStart { get { return m_firstMonthStart; } }
		public DateTime FirstMonthEnd { get { return m_firstMonthEnd; } }
		public DateTime LastMonthEnd { get { return m_lastMonthEnd; } }
		public DateTime FirstQuarterStart { get { return m_firstQuarterStart; } }
		public DateTime FirstQuarterEnd { get { return m_firstQuarterEnd; } }
		public DateTime LastQuarterEnd { get { return m_lastQuarterEnd; } }
		public DateTime FirstYearStart { get { return m_firstYearStart; } }
		public DateTime FirstYearEnd { get { return m_firstYearEnd; } }
		public DateTime LastYearEnd { get { return m_lastYearEnd; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }

		public void Fill(DsCalendar.CalendarRow row)
		{
			m_calendarStart = row.CalendarStart;
			m_weekEndingDay = (DayOfWeek)row.WeekEndingDay;
			m_biWeeklyFirstEndingDate = row.BiWeeklyFirstEndingDate;
			m_semiMonthlyDay1 = row.SemiMonthlyDay1;
			m_semiMonthlyDay2 = row.SemiMonthlyDay2;
			m_monthEndingDay = row.MonthEndingDay;
			m_yearEndingDay = row.YearEndingDay;
			m_yearEndingMonth = row.YearEndingMonth;
			m_daysOpen = row.IsDaysOpenNull() ? 0 : row.DaysOpen;
			m_calendarEnd = row.IsCalendarEndNull() ? DateTime.MinValue : row.CalendarEnd;
			m_firstWeekStart = row.IsFirstWeekStartNull() ? DateTime.MinValue : row.FirstWeekStart;
			m_firstWeekEnd = row.IsFirstWeekEndNull() ? DateTime.MinValue : row.FirstWeekEnd;
			m_lastWeekEnd = row.IsLastWeekEndNull() ? DateTime.MinValue : row.LastWeekEnd;
			m_firstBiWeekStart = row.IsFirstBiWeekStartNull() ? DateTime.MinValue : row.FirstBiWeekStart;
			m_firstBiWeekEnd = row.IsFirstBiWeekEndNull() ? DateTime.MinValue : row.FirstBiWeekEnd;
			m_lastBiWeekEnd = row.IsLastBiWeekEndNull() ? DateTime.MinValue : row.LastBiWeekEnd;
			m_firstSemiMonthStart = row.IsFirstSemiMonthStartNull() ? DateTime.MinValue : row.FirstSemiMonthStart;
			m_firstSemiMonthEnd = row.IsFirstSemiMonthEndNull() ? DateTime.MinValue : row.FirstSemiMonthEnd;
			m_lastSemiMonthEnd = row.IsLastSemiMonthEndNull() ? DateTime.MinValue : row.LastSemiMonthEnd;
			m_firstMonthStart = row.IsFirstMonthStartNull() ? DateTime.MinValue : row.FirstMonthStart;
			m_firstMonthEnd = row.IsFirstMonthEndNull() ? DateTime.MinValue : row.FirstMonthEnd;
			m_lastMonthEnd = row.IsLastMonthEndNull() ? DateTime.MinValue : row.LastMonthEnd;
			m_firstQuarterStart = row.IsFirstQuarterStartNull() ? DateTime.MinValue : row.FirstQuarterStart;
			m_firstQuarterEnd = row.IsFirstQuarterEndNull() ? DateTime.MinValue : row.FirstQuarterEnd;
			m_lastQuarterEnd = row.IsLastQuarterEndNull() ? DateTime.MinValue : row.LastQuarterEnd;
			m_firstYearStart = row.IsFirstYearStartNull() ? DateTime.MinValue : row.FirstYearStart;
			m_firstYearEnd = row.IsFirstYearEndNull() ? DateTime.MinValue : row.FirstYearEnd;
			m_lastYearEnd = row.IsLastYearEndNull() ? DateTime.MinValue : row.LastYearEnd;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
		}

		/// <summary>
		/// End of the period of the given type that holds TargetDate.
		/// </summary>
		public DateTime ThisPeriodEndDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			DateTime day = TargetDate.Date;
			DateTime end;
			switch (PeriodType)
			{
				case Statistic.StatPeriodType.Weekly:
					end = day.AddDays(((int)m_weekEndingDay - (int)day.DayOfWeek + 7) % 7);
					break;
				case Statistic.StatPeriodType.BiWeekly:
					// Bi-weekly periods end every 14 days counted from the first ending date.
					int daysPast = ((day - m_biWeeklyFirstEndingDate.Date).Days % 14 + 14) % 14;
					end = day.AddDays((14 - daysPast) % 14);
					break;
				case Statistic.StatPeriodType.SemiMonthly:
					end = DayOfMonth(day.Year, day.Month, m_semiMonthlyDay1);
					if (end < day)
						end = DayOfMonth(day.Year, day.Month, m_semiMonthlyDay2);
					if (end < day)
						end = DayOfMonth(day.AddMonths(1).Year, day.AddMonths(1).Month, m_semiMonthlyDay1);
					break;
				case Statistic.StatPeriodType.Monthly:
					end = DayOfMonth(day.Year, day.Month, m_monthEndingDay);
					if (end < day)
						end = DayOfMonth(day.AddMonths(1).Year, day.AddMonths(1).Month, m_monthEndingDay);
					break;
				case Statistic.StatPeriodType.Quarterly:
					// Quarters end in the year's ending month and every third month before it.
					DateTime month = new DateTime(day.Year, day.Month, 1);
					while (true)
					{
						if (((month.Month - m_yearEndingMonth) % 3 + 3) % 3 == 0)
						{
							end = DayOfMonth(month.Year, month.Month, m_yearEndingDay);
							if (end >= day)
								break;
						}
						month = month.AddMonths(1);
					}
					break;
				case Statistic.StatPeriodType.Yearly:
					end = DayOfMonth(day.Year, m_yearEndingMonth, m_yearEndingDay);
					if (end < day)
						end = DayOfMonth(day.Year + 1, m_yearEndingMonth, m_yearEndingDay);
					break;
				default:
					end = day;
					break;
			}
			return end + ProjectConstants.ENDOFDAY_TIME;
		}

		/// <summary>
		/// Start of the period of the given type that holds TargetDate: the first day whose period
		/// ends where TargetDate's does.
		/// </summary>
		public DateTime ThisPeriodStartDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			DateTime end = ThisPeriodEndDate(TargetDate, PeriodType);
			DateTime start = end.Date;
			while (ThisPeriodEndDate(start.AddDays(-1), PeriodType) == end)
				start = start.AddDays(-1);
			return start;
		}

		/// <summary>
		/// A day of a month, moved back to the month's last day when the month is shorter.
		/// </summary>
		private static DateTime DayOfMonth(int year, int month, int day)
		{
			return new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
		}
	}

	/// <summary>
	/// The calendars of a company, each in force from its CalendarStart on.
	/// </summary>
	public class Calendars : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Calendars() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads the company's calendars in the order they start.
		/// </summary>
		public void Load(User RequestingUser, Company parentCompany)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			DsCalendar ds = myDataProvider.CalendarGetListByCompanyID(RequestingUser.UserID, parentCompany.CompanyID);
			foreach (DsCalendar.CalendarRow row in ds.Calendar.Select("", "CalendarStart"))
			{
				Calendar cal = new Calendar();
				cal.Fill(row);
				this.InnerList.Add(cal);
			}
		}

		/// <summary>
		/// The last calendar started on or before the date; the first one for earlier dates.
		/// </summary>
		private Calendar CalendarFor(DateTime TargetDate)
		{
			Calendar found = (Calendar)this.InnerList[0];
			foreach (Calendar curr in this.InnerList)
			{
				if (curr.CalendarStart <= TargetDate)
					found = curr;
			}
			return found;
		}

		public DateTime ThisPeriodStartDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			return CalendarFor(TargetDate).ThisPeriodStartDate(TargetDate, PeriodType);
		}

		public DateTime ThisPeriodEndDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			return CalendarFor(TargetDate).ThisPeriodEndDate(TargetDate, PeriodType);
		}

		/// <summary>
		/// End of the period after the one that holds TargetDate.
		/// </summary>
		public DateTime NextPeriodEndDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			DateTime nextStart = ThisPeriodEndDate(TargetDate, PeriodType).Date.AddDays(1);
			return ThisPeriodEndDate(nextStart, PeriodType);
		}

		/// <summary>
		/// End of the period before the one that holds TargetDate.
		/// </summary>
		public DateTime PreviousPeriodEndDate(DateTime TargetDate, Statistic.StatPeriodType PeriodType)
		{
			DateTime lastDayBefore = ThisPeriodStartDate(TargetDate, PeriodType).AddDays(-1);
			return ThisPeriodEndDate(lastDayBefore, PeriodType);
		}
	}
}
