/*
 * Checks the date and value rules that Statistic's calculations rest on, using PlatformWorld's
 * in-memory provider and its single company calendar. Each test adds statistics and entries as
 * rows and loads statistics through the provider. It then reads back period boundaries, values per
 * period, formula results or the scale chosen for a graph.
 */
using System;
using Prisanor.RENNENEX.Platform;
using Xunit;
using St = Prisanor.RENNENEX.Platform.Statistic;

namespace Prisanor.Tests.Platform
{
	//-----------------------------------------------------------------------------------------
	// The rules under Statistic's jobs: calendar periods, period values, formulas, the automatic scale
	//-----------------------------------------------------------------------------------------
	public class PlatformRulesTests
	{
		/// <summary>
		/// A period end here is the date plus PlatformWorld.EOD, the same time of day that
		/// PlatformWorld.Entry gives every entry.
		/// </summary>
		static DateTime End(int y, int m, int d) { return new DateTime(y, m, d) + PlatformWorld.EOD; }

		[Fact]
		public void Calendars_PeriodsStartAndEndByTheCompanyCalendar()
		{
			Calendars cal = new PlatformWorld().Company.Calendars;
			DateTime tue = new DateTime(2024, 3, 5, 14, 0, 0);
			// Tuesday 5 March 2024 falls in the week Monday 4 to Sunday 10 March. Its bi-week,
			// counted in 14-day steps from Sunday 9 January 2000, runs from 4 to 17 March.
			Assert.Equal(End(2024, 3, 5), cal.ThisPeriodEndDate(tue, St.StatPeriodType.Daily));
			Assert.Equal(new DateTime(2024, 3, 4), cal.ThisPeriodStartDate(tue, St.StatPeriodType.Weekly));
			Assert.Equal(End(2024, 3, 10), cal.ThisPeriodEndDate(tue, St.StatPeriodType.Weekly));
			Assert.Equal(new DateTime(2024, 3, 4), cal.ThisPeriodStartDate(tue, St.StatPeriodType.BiWeekly));
			Assert.Equal(End(2024, 3, 17), cal.ThisPeriodEndDate(tue, St.StatPeriodType.BiWeekly));
			// Half-months end on the 15th and at month end, so 5 March lies in 1 to 15 March and
			// 20 March in 16 to 31 March.
			Assert.Equal(End(2024, 3, 15), cal.ThisPeriodEndDate(tue, St.StatPeriodType.SemiMonthly));
			Assert.Equal(new DateTime(2024, 3, 16), cal.ThisPeriodStartDate(new DateTime(2024, 3, 20), St.StatPeriodType.SemiMonthly));
			// A month shorter than the ending day ends on its last day.
			Assert.Equal(End(2024, 2, 29), cal.ThisPeriodEndDate(new DateTime(2024, 2, 10), St.StatPeriodType.Monthly));
			// 5 May lies in the quarter from 1 April to 30 June.
			Assert.Equal(new DateTime(2024, 4, 1), cal.ThisPeriodStartDate(new DateTime(2024, 5, 5), St.StatPeriodType.Quarterly));
			Assert.Equal(End(2024, 6, 30), cal.ThisPeriodEndDate(new DateTime(2024, 5, 5), St.StatPeriodType.Quarterly));
			Assert.Equal(new DateTime(2024, 1, 1), cal.ThisPeriodStartDate(tue, St.StatPeriodType.Yearly));
			// Next and previous periods are counted from the period that holds the date, so from
			// March they end on 30 April and 29 February.
			Assert.Equal(End(2024, 4, 30), cal.NextPeriodEndDate(tue, St.StatPeriodType.Monthly));
			Assert.Equal(End(2024, 2, 29), cal.PreviousPeriodEndDate(tue, St.StatPeriodType.Monthly));
			// A date already at a period end belongs to that period, so the week after the end of
			// 3 March ends on 10 March.
			Assert.Equal(End(2024, 3, 10), cal.NextPeriodEndDate(End(2024, 3, 3), St.StatPeriodType.Weekly));
		}

		[Fact]
		public void PeriodValues_AddedUpOrLatestAndBlankWithoutEntries()
		{
			PlatformWorld w = new PlatformWorld();
			// Statistic 1 adds up its values over a longer period, while statistic 2 takes the
			// latest one. Both get 12 on 4 March and 47 on 6 March.
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Daily, false);
			foreach (int id in new[] { 1, 2 })
			{
				w.Entry(id, new DateTime(2024, 3, 4), St.StatPeriodType.Daily, 12);
				w.Entry(id, new DateTime(2024, 3, 6), St.StatPeriodType.Daily, 47);
			}
			Statistic adding = w.Load(1), latest = w.Load(2);
			foreach (Statistic stat in new[] { adding, latest })
			{
				stat.LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Weekly, new DateTime(2024, 3, 4), End(2024, 3, 10), false);
				stat.LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Daily, new DateTime(2024, 3, 4), End(2024, 3, 10), false);
			}
			// For the week of 4 to 10 March, adding gives 12 + 47 = 59, and the latest-value
			// statistic gives 47.
			Assert.Equal(59m, adding.WeeklyEntries.FindByDate(End(2024, 3, 10)).StatisticValue);
			Assert.Equal(47m, latest.WeeklyEntries.FindByDate(End(2024, 3, 10)).StatisticValue);
			// The daily list has one entry for each of the seven days asked for, and a day without
			// an entry has a null value.
			Assert.Equal(7, adding.DailyEntries.Count);
			Assert.Null(adding.DailyEntries.FindByDate(End(2024, 3, 5)).StatisticValue);
		}

		[Fact]
		public void Formulas_PrecedenceParenthesesPeriodsPriorAndStartDates()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Entry(1, new DateTime(2024, 3, 5), St.StatPeriodType.Daily, 10);
			w.Entry(1, new DateTime(2024, 3, 6), St.StatPeriodType.Daily, 7);
			w.Entry(2, new DateTime(2024, 3, 5), St.StatPeriodType.Daily, 4);
			w.Entry(2, new DateTime(2024, 3, 6), St.StatPeriodType.Daily, 2);
			// These two calls are answered because PlatformWorld throws NotImplementedException
			// for any unanswered call that returns a value.
			w.Answers["EntryGetLastEntryDateByStatisticID"] = a => new DateTime(2024, 3, 6);
			w.Answers["StatisticSetLastRecalcTime"] = a => 0L;
			// Statistic 1 holds 10 on Tuesday and 7 on Wednesday, and statistic 2 holds 4 and 2.
			// The formulas are 1 + 2 * 2, then (1 + 2) * 2, then statistic 1 one period prior
			// minus statistic 2, and last an incomplete 1 +.
			object[][] formulas = {
				new object[] { 1, "+", 2, "*", "2" },
				new object[] { "(", 1, "+", 2, ")", "*", "2" },
				new object[] { new[] { 1, 1 }, "-", 2 },
				new object[] { 1, "+" } };
			for (int i = 0; i < formulas.Length; i++)
			{
				w.Stat(10 + i, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
				w.Equation(10 + i, 100 + i, formulas[i]);
			}
			// From 6 March statistic 10 is worked out by a second formula.
			w.Equation(10, 200, new DateTime(2024, 3, 6), 2);

			decimal?[] tuesday = new decimal?[4], wednesday = new decimal?[4];
			for (int i = 0; i < 4; i++)
			{
				Statistic eq = w.Load(10 + i);
				// The fourth formula ends in an operator and fails when calculated, so no values
				// are read for it.
				if (i == 3)
				{
					Assert.Equal("Statistic.CalculateValues() - EquationNotValid", Assert.Throws<ApplicationException>(() => eq.CalculateValues(w.User, new DateTime(2024, 3, 1))).Message);
					break;
				}
				eq.CalculateValues(w.User, new DateTime(2024, 3, 1));
				// On Tuesday, 10 + 4 * 2 = 18 shows * taken before +, and (10 + 4) * 2 = 28. The
				// prior-period formula finds no Monday value for statistic 1, so it gives null.
				tuesday[i] = (decimal?)eq.DailyEntries.FindByDate(End(2024, 3, 5))?.StatisticValue;
				// On Wednesday, statistic 10 switches to its second formula, statistic 2 alone,
				// giving 2. The others give (7 + 2) * 2 = 18 and Tuesday's 10 minus 2 = 8.
				wednesday[i] = (decimal?)eq.DailyEntries.FindByDate(End(2024, 3, 6))?.StatisticValue;
			}
			Assert.Equal(new decimal?[] { 18m, 28m, null, null }, tuesday);
			Assert.Equal(new decimal?[] { 2m, 18m, 8m, null }, wednesday);
		}

		[Fact]
		public void AutomaticScale_FlatNegativeHoursAndEmpty()
		{
			PlatformWorld w = new PlatformWorld();
			// The first three statistics get values on 4 and 5 March, and the fourth gets none.
			decimal[][] values = { new[] { 50m, 50m }, new[] { -20m, 30m }, new[] { 90m, 150m }, new decimal[0] };
			for (int i = 0; i < values.Length; i++)
			{
				// Only the third statistic has the hours-and-minutes unit type, passed as an extra
				// column value.
				w.Stat(i + 1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true, "UnitType", (int)(i == 2 ? St.StatUnitType.HoursMinutes : St.StatUnitType.Fixed));
				for (int v = 0; v < values[i].Length; v++)
					w.Entry(i + 1, new DateTime(2024, 3, 4 + v), St.StatPeriodType.Daily, values[i][v]);
			}
			// Each scale read here spans ten steps: 75 / 7.5, (45 + 30) / 7.5, (171 - 81) / 9 and
			// 10 / 1.
			decimal[][] scales = new decimal[4][];
			for (int i = 0; i < 4; i++)
			{
				St.GraphScaleSetting.PeriodScaleSetting s = w.Load(i + 1).LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Daily, new DateTime(2024, 3, 4), End(2024, 3, 5), true);
				scales[i] = new[] { s.Bottom, s.Top, s.UnitsPerYDivision };
			}
			// A flat line starts at 0; hours-and-minutes steps are nice numbers of hours (0.15 h = 9 min).
			Assert.Equal(new[] { 0m, 75m, 7.5m }, scales[0]);
			Assert.Equal(new[] { -30m, 45m, 7.5m }, scales[1]);
			Assert.Equal(new[] { 81m, 171m, 9m }, scales[2]);
			Assert.Equal(new[] { 0m, 10m, 1m }, scales[3]);
		}
	}
}
