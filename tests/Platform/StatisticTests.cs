/*
 * Runs Statistic and related platform classes over PlatformWorld, which builds statistics,
 * equations and entries in memory, answers provider calls from its Answers table and records each
 * call with its arguments. Each test builds a world, loads statistics from it, then checks both
 * the computed values and the provider calls made. The tests cover equation recalculation and how
 * coarse values are copied down, cycle detection, choice of graph scale, formatting and parsing of
 * values, saving a combination graph, and finding battle plans.
 */
using System;
using System.Globalization;
using System.Linq;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Platform;
using Xunit;
using St = Prisanor.RENNENEX.Platform.Statistic;

namespace Prisanor.Tests.Platform
{
	//-----------------------------------------------------------------------------------------
	// Statistic's jobs over the in-memory provider of PlatformWorld
	//-----------------------------------------------------------------------------------------
	public class StatisticTests
	{
		/// <summary>
		/// Tuesday 5 and Wednesday 6 March 2024 fall in the week ending Sunday 10 March, so their
		/// values sum into one weekly entry.
		/// </summary>
		static readonly DateTime Tue = new DateTime(2024, 3, 5), Wed = new DateTime(2024, 3, 6);

		[Fact]
		public void CalculateValues_EquationFromTheStatisticsItNames()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(3, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			// Statistic 3 is statistic 1 minus statistic 2: 10 − 4 = 6 on Tuesday and 7 − 2 = 5 on
			// Wednesday.
			w.Equation(3, 30, 1, "-", 2);
			w.Entry(1, Tue, St.StatPeriodType.Daily, 10);
			w.Entry(1, Wed, St.StatPeriodType.Daily, 7);
			w.Entry(2, Tue, St.StatPeriodType.Daily, 4);
			w.Entry(2, Wed, St.StatPeriodType.Daily, 2);
			w.Answers["EntryGetLastEntryDateByStatisticID"] = a => Wed;
			w.Answers["StatisticSetLastRecalcTime"] = a => 3L;

			Statistic equation = w.Load(3);
			equation.CalculateValues(w.User, new DateTime(2024, 3, 1));

			Assert.Equal(6m, equation.DailyEntries.FindByDate(Tue + PlatformWorld.EOD).StatisticValue);
			Assert.Equal(5m, equation.DailyEntries.FindByDate(Wed + PlatformWorld.EOD).StatisticValue);
			// The weekly and yearly entries both hold Tuesday plus Wednesday: 6 + 5 = 11.
			Assert.Equal(11m, equation.WeeklyEntries.FindByDate(new DateTime(2024, 3, 10) + PlatformWorld.EOD).StatisticValue);
			Assert.Equal(11m, equation.YearlyEntries.FindByDate(new DateTime(2024, 12, 31) + PlatformWorld.EOD).StatisticValue);
			// One value per period type, written in one transaction after the old ones are removed.
			Assert.Equal(7, w.CallsOf("EntriesDeleteByPeriod").Count);
			// Eight writes, two daily rows plus one for each of the six other period types; the
			// first is Tuesday's daily row for statistic 3.
			Assert.Equal(8, w.CallsOf("EntrySet").Count);
			Assert.Equal(new object[] { 7L, 3L, Tue + PlatformWorld.EOD }, w.CallsOf("EntrySet")[0].Take(3));
			// Only one StatisticSet call appears, and it sits between the begin and the commit of
			// a single transaction.
			Assert.Equal(new[] { "BeginTransaction", "StatisticSetLastRecalcTime", "CommitTransaction" },
				w.Calls.ConvertAll(c => c.Key).FindAll(m => m.EndsWith("Transaction") || m.StartsWith("StatisticSet")));

			// From a monthly statistic, each month's value is copied down to every finer period,
			// dated at the end of the finer period holding the month's end (30 April 2024: Tuesday).
			w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Monthly, true);
			w.Stat(3, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			// The string "2" is a constant, since this world has no statistic 2, so April's 10
			// becomes 20.
			w.Equation(3, 30, 1, "*", "2");
			w.Entry(1, new DateTime(2024, 4, 30), St.StatPeriodType.Monthly, 10);
			w.Answers["EntryGetLastEntryDateByStatisticID"] = a => new DateTime(2024, 4, 30);
			w.Answers["StatisticSetLastRecalcTime"] = a => 3L;
			equation = w.Load(3);
			equation.CalculateValues(w.User, new DateTime(2024, 4, 1));

			Assert.Equal(St.StatPeriodType.Daily, equation.DailyEntries.FindByDate(new DateTime(2024, 4, 30) + PlatformWorld.EOD).Period);
			// The week ending Sunday 5 May holds 30 April, so it carries the month's doubled
			// value.
			Entry week = equation.WeeklyEntries.FindByDate(new DateTime(2024, 5, 5) + PlatformWorld.EOD);
			Assert.Equal(new object[] { St.StatPeriodType.Weekly, 20m }, new object[] { week.Period, week.StatisticValue });
			Assert.Equal(new DateTime(2024, 4, 30) + PlatformWorld.EOD, equation.SemiMonthlyEntries.FindByDate(new DateTime(2024, 4, 30) + PlatformWorld.EOD).EntryDate);
		}

		[Fact]
		public void CheckForCircularStats_RefusesAnEquationLeadingBackToItself()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(3, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			w.Stat(4, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			w.Stat(5, St.StatGraphType.Equation, St.StatPeriodType.Daily, false);
			w.Equation(3, 30, 4, "*", "2");
			w.Equation(4, 40, 1, "+", 3);
			w.Equation(5, 50, 1, "+", "1");

			Statistic circular = w.Load(3);
			// Loads the equations of each statistic that statistic 3 names, so the check can
			// follow 3 to 4 and back to 3.
			foreach (Equation eq in circular.Equations)
				foreach (Equation.EquationElement el in eq.Elements)
					if (el.IsStatistic())
						el.Statistic.Equations.Load(w.User, el.Statistic);
			Assert.True(circular.CheckForCircularStats());
			// Statistic 5 names only statistic 1 and a constant, and statistic 1 is standard with
			// no equations.
			Assert.False(w.Load(5).CheckForCircularStats());
			Assert.False(w.Load(1).CheckForCircularStats());
			// Category sums: 6 adds up category Y, which holds 7, which adds up category X, which holds 6.
			w.Stat(6, St.StatGraphType.SumByCategory, St.StatPeriodType.Daily, true, "Category", "X", "SumByCategory", "Y");
			w.Stat(7, St.StatGraphType.SumByCategory, St.StatPeriodType.Daily, true, "Category", "Y", "SumByCategory", "X");
			Statistic sum = w.Load(6);
			// Both statistics go into the company's list before the check, because this cycle runs
			// through category membership rather than equation elements.
			w.Company.Statistics.Add(sum);
			w.Company.Statistics.Add(w.Load(7));
			Assert.True(sum.CheckForCircularStats());
		}

		[Fact]
		public void LoadAndCalcValuesByPeriod_UsersScaleElseAutomaticScale()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Entry(1, new DateTime(2024, 3, 4), St.StatPeriodType.Daily, 12);
			w.Entry(1, Tue, St.StatPeriodType.Daily, 30);
			w.Entry(1, Wed, St.StatPeriodType.Daily, 47);
			Statistic stat = w.Load(1);

			// No saved setting: the scale leaves a tenth free above and below the values, in steps of 5.
			St.GraphScaleSetting.PeriodScaleSetting scale = stat.LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Daily, new DateTime(2024, 3, 4), Wed + PlatformWorld.EOD, false);
			Assert.True(scale.IsAutoScale);
			Assert.Equal(new[] { 5m, 55m, 5m }, new[] { scale.Bottom, scale.Top, scale.UnitsPerYDivision });
			Assert.Equal(47m, stat.DailyEntries.FindByDate(Wed + PlatformWorld.EOD).StatisticValue);

			PlatformWorld.Row(w.Stats.GraphScaleSetting, "StatisticID", 1, "DailyTop", 100m, "DailyVerticalDivisions", (short)4, "DailyUnitsPerYDivision", 25m);
			// With a saved row, the same call returns the user's scale instead of computing one.
			scale = stat.LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Daily, new DateTime(2024, 3, 4), Wed + PlatformWorld.EOD, false);
			Assert.False(scale.IsAutoScale);
			Assert.Equal(100m, scale.Top);
			// The automatic scale asked for keeps the user's number of divisions.
			scale = stat.LoadAndCalcValuesByPeriod(w.User, St.StatPeriodType.Daily, new DateTime(2024, 3, 4), Wed + PlatformWorld.EOD, true);
			// Four divisions of 15 span 0 to 60 around the values 12 to 47.
			Assert.Equal(new[] { 0m, 60m, 15m }, new[] { scale.Bottom, scale.Top, scale.UnitsPerYDivision });
		}

		[Fact]
		public void FormatAndParseEntryValues()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true, "UnitType", (int)St.StatUnitType.HoursMinutes);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Daily, true, "UnitType", (int)St.StatUnitType.Fixed, "NumDecPlaces", 2);
			Statistic hours = w.Load(1), money = w.Load(2);

			// HoursMinutes values are held as minutes: −135 formats as −2:15, and 2:15 parses back
			// to 135.
			Assert.Equal("-2:15", hours.FormatEntryValue(-135m, false));
			Assert.Equal("1,234.50", money.FormatEntryValue(1234.5m, false, CultureInfo.InvariantCulture));
			Assert.Equal(135m, hours.ParseValue(w.User, "2:15"));
			Assert.Equal(-90m, hours.ParseValue(w.User, "-1:30"));
			Assert.Equal(12m, money.ParseValue(w.User, "12"));
			// Refused values come back as the localized texts (here their keys: no strings are loaded).
			Assert.Equal("EntryHoursMinutesNotInCorrectFormat", Assert.Throws<Exception>(() => hours.ParseValue(w.User, "1:2:3")).Message);
			Assert.Equal("EntryNotNumeric", Assert.Throws<Exception>(() => hours.ParseValue(w.User, "1:xx")).Message);
			Assert.Equal("EntryNotNumeric", Assert.Throws<Exception>(() => money.ParseValue(w.User, "twelve")).Message);
			decimal parsed;
			// TryParseValue reports the same refusal as false instead of throwing.
			Assert.False(hours.TryParseValue(w.User, "1:2:3", out parsed));
		}

		[Fact]
		public void Save_CombinationGraphAndRefusesOneContainingItself()
		{
			PlatformWorld w = new PlatformWorld();
			w.Stat(1, St.StatGraphType.Standard, St.StatPeriodType.Daily, true);
			w.Stat(2, St.StatGraphType.Standard, St.StatPeriodType.Weekly, true);
			// Combines statistic 1 with statistic 2 shifted left 7 days, matching scales, with
			// members 3 and 4 left empty.
			w.Stat(6, St.StatGraphType.Combination, St.StatPeriodType.Daily, false, "CombinationStat1ID", 1, "CombinationStat2ID", 2,
				"CombinationStat2ShiftLeftDays", (short)7, "CombinationStat3ID", null, "CombinationStat4ID", null, "CombinationMatchScales", true,
				"CombinationGraphType", (int)St.StatCombinationGraphType.Overlay);
			w.Answers["StatisticSet"] = a => 6L;
			Statistic combination = w.Load(6);

			Assert.Equal(0, combination.Save(w.User, false));
			object[] set = w.CallsOf("StatisticSet")[0];
			// From argument 22 come the match-scales flag, one further value, then an ID and shift
			// for each of four members, empty ones sent as 0L and 0.
			Assert.Equal(new object[] { true, 1, 1L, 0, 2L, 7, 0L, 0, 0L, 0 }, set.Skip(22).Take(10));

			// Makes the combination its own third member.
			combination.CombinationGraphSettings.CombinationGraphMember3 = new CombinationGraph.CombinationGraphMember(combination, 0);
			Assert.Equal("ComboStatCannotHaveComboStat", Assert.Throws<ApplicationException>(() => combination.Save(w.User, false)).Message);
			// The refusal happens before the provider is called.
			Assert.Single(w.CallsOf("StatisticSet"));
		}

		[Fact]
		public void BattlePlans_LoadedForAPostAndFoundByDateAndName()
		{
			PlatformWorld w = new PlatformWorld();
			dsEmployee posts = new dsEmployee();
			PlatformWorld.Row(posts.Post, "PostID", 5, "CompanyID", 1, "Title", "Sales");
			dsBattlePlan plans = new dsBattlePlan();
			// Plans 1 and 2 share 1 March; plans 2 and 3 share the name Stock.
			PlatformWorld.Row(plans.BattlePlan, "BattlePlanID", 1, "PostID", 5, "Name", "Spring", "WrittenDate", new DateTime(2024, 3, 1));
			PlatformWorld.Row(plans.BattlePlan, "BattlePlanID", 2, "PostID", 5, "Name", "Stock", "WrittenDate", new DateTime(2024, 3, 1));
			PlatformWorld.Row(plans.BattlePlan, "BattlePlanID", 3, "PostID", 5, "Name", "Stock", "WrittenDate", new DateTime(2024, 4, 1));
			w.Answers["PostGet"] = a => posts;
			w.Answers["BattlePlanGetListByPostID"] = a => plans;
			Post post = new Post();
			post.Load(w.User, 5, w.Company);

			BattlePlans list = new BattlePlans();
			list.myDataProvider = w.Provider;
			list.Load(w.User, post, true);

			// Post 5 and the flag given to Load reach the provider call.
			Assert.Equal(new object[] { 7L, 5L, true }, w.CallsOf("BattlePlanGetListByPostID")[0]);
			Assert.Equal("Spring", list.Find(new DateTime(2024, 3, 1)).Name);
			// list[2] is the third row, plan 3, so name and date together select the later Stock
			// plan.
			Assert.Same(list[2], list.Find("Stock", new DateTime(2024, 4, 1)));
			// A time of day on the date finds no plan.
			Assert.Null(list.Find(new DateTime(2024, 3, 1, 9, 0, 0)));
			Assert.Null(list.Find("Spring", new DateTime(2024, 4, 1)));
		}
	}
}
