/*
 * Loads a statistic's entries for a date window, works them into per-period collections from daily
 * to yearly, and picks the vertical axis scale for graphing one period type. It also builds lists
 * of period slots that have no value, and it loads quota records. Both load-and-calculate methods
 * branch first on GraphType and then on the period. A Standard graph loads raw entries through
 * Entries and calculates them into the matching period collection. SumByCategory and Equation
 * graphs load entries with the period type passed to the load. The state these methods share is
 * the seven period collections, the entry collections Entries and m_entries, the scale settings
 * and m_quotas, all of which these calls fill.
 */
using System;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
    /// <summary>
    /// <para>LEGACY (1.x)</para>
    /// <para>The Statistic class models the Statistics table in the database. Statistics are used for 
    /// reporting on the major processes in the RENNENEX. Each Statistic may contain a variety of entries 
    /// based on the period used to gather the statistic. The table below describes the relation between the period type and the unit.</para>
    /// <pre>
    ///     Period Type     Default Unit
    ///     ----------------------------
    ///     Yearly              Year
    ///     Quarterly           Quarter
    ///     Monthly             Month
    ///     Semi-Monthly        Semi-Month
    ///     Bi-Weekly           Every two weeks
    ///     Weekly              Week
    ///     Daily               Day
    /// </pre>
    /// </summary>
    public partial class Statistic : System.IComparable, IDatabaseConsumer
    {
        /// <summary>
        /// Returns the quota collection that LoadAllQuotas and the LoadQuotas overloads fill for
        /// this statistic.
        /// </summary>
        public Quotas Quotas
        {
            get { return m_quotas; }
        }

        /// <summary>
        /// Loads and calculates one period type's values for startDate..endDate and returns the
        /// vertical scale to graph them with. The result starts as a default chosen by UnitType. It
        /// is then replaced by the user's stored scale for that period, or by ComputeAutoScale's
        /// result when the stored scale is marked auto-scale or returnAutoScaleOnly is true.
        /// </summary>
        public Statistic.GraphScaleSetting.PeriodScaleSetting LoadAndCalcValuesByPeriod(User RequestingUser,
                                                                                          Statistic.StatPeriodType period,
                                                                                          System.DateTime startDate,
                                                                                          System.DateTime endDate, bool returnAutoScaleOnly)
        {
            int              entriesCalculated = 0;
            // Starts as a new setting that is filled with defaults below. The caller gets it back
            // whenever no later branch replaces it, for example for a Combination graph or for a
            // GraphType or period that no branch matches.
            GraphScaleSetting.PeriodScaleSetting returnSetting = new GraphScaleSetting.PeriodScaleSetting();

            // Without a requesting user with a positive UserID, nothing is loaded and the setting
            // is returned with only its constructor values, before the unit-based defaults below
            // are applied.
            if (RequestingUser == null || RequestingUser.UserID <= 0)
                return returnSetting;

            // Scale settings are loaded for this user and statistic before any branch reads
            // ScaleSetting's per-period settings, so each branch below reads settings that were
            // loaded for this user.
            ScaleSetting.Load(RequestingUser, this);

            // Default axis for hours-and-minutes values runs from 0 to 600 in 10 divisions of 60
            // units each (600 / 10 = 60).
            if (this.UnitType == StatUnitType.HoursMinutes)
            {
                returnSetting.Bottom = 0;
                returnSetting.Top = 600;
                returnSetting.VerticalDivisions = 10;
                returnSetting.UnitsPerYDivision = 60;
                returnSetting.PeriodType = period;
            }
            else
            {
                // Default axis for every other unit type runs from 0 to 10 in 10 divisions of 1
                // unit each.
                returnSetting.Bottom = 0;
                returnSetting.Top = 10;
                returnSetting.VerticalDivisions = 10;
                returnSetting.UnitsPerYDivision = 1;
                returnSetting.PeriodType = period;
            }


            // For Combination graphs nothing is loaded or calculated, so the default axis chosen
            // above by unit type is returned.
            if (GraphType == StatGraphType.Combination)
            {

            }
            else if (GraphType == StatGraphType.Standard)
            {
                // The Standard graph loads from a window that starts some days before the period
                // containing startDate, so entries of earlier periods are loaded as well. If
                // period matches no case, startRange stays equal to startDate.
                System.DateTime startRange = startDate;
                // The lookback grows with the period length: 2, 14, 28, 30, 60, 92 or 367 days
                // before the start of the period that contains startDate.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        // Example: if the daily period containing startDate starts on the 10th,
                        // loading begins on the 8th.
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-2);
                        break;

                    case StatPeriodType.Weekly:
                        // Example: if the weekly period containing startDate starts on the 15th,
                        // loading begins 14 days earlier, on the 1st.
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-14);
                        break;

                    case StatPeriodType.BiWeekly:
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-28);
                        break;

                    case StatPeriodType.SemiMonthly:
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-30);
                        break;

                    case StatPeriodType.Monthly:
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-60);
                        break;

                    case StatPeriodType.Quarterly:
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-92);
                        break;

                    case StatPeriodType.Yearly:
                        // When yearly periods are calendar years, going back 367 days from the
                        // start of the current one lands before the start of the previous year,
                        // even after a leap year of 366 days. The whole previous year is therefore
                        // loaded.
                        startRange = this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, period).AddDays(-367);
                        break;
                }
                // Loads raw entries from startRange to 7 days past endDate. For example, an
                // endDate on the 24th extends the load to the 31st. The period calculations below
                // work from this loaded set.
                this.Entries.LoadByDateRange(RequestingUser, this, startRange, endDate.AddDays(7));
                // Each case calculates the requested period's values from the loaded entries over
                // startDate..endDate only. It then returns either the user's stored scale for that
                // period or one computed by ComputeAutoScale from that stored scale.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        entriesCalculated = DailyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                         period, startDate, endDate);
                        // The stored setting is returned only when it is not marked auto-scale and
                        // the caller did not ask for auto-scale only. If either flag is set, the
                        // auto-scaled result is returned. Example: IsAutoScale false with
                        // returnAutoScaleOnly true gives the auto-scaled setting.
                        if (!this.ScaleSetting.DailyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                        {
                            returnSetting = this.ScaleSetting.DailyScaleSetting;
                        }
                        else
                        {
                            // ComputeAutoScale takes the period's stored setting as its input, so
                            // auto-scaling starts from the user's own setting for that period.
                            returnSetting = ComputeAutoScale(this.ScaleSetting.DailyScaleSetting);
                        }

                        break;

                    case StatPeriodType.Weekly:
                        entriesCalculated = WeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                          period, startDate, endDate);
                        if (!ScaleSetting.WeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.WeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.WeeklyScaleSetting);
                        }

                        break;

                    case StatPeriodType.BiWeekly:
                        entriesCalculated = BiWeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                            period, startDate, endDate);
                        if (!ScaleSetting.BiWeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.BiWeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.BiWeeklyScaleSetting);
                        }
                        break;

                    case StatPeriodType.SemiMonthly:
                        entriesCalculated = SemiMonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                               period, startDate, endDate);
                        if (!ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.SemiMonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.SemiMonthlyScaleSetting);
                        }
                        break;

                    case StatPeriodType.Monthly:
                        entriesCalculated = MonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                           period, startDate, endDate);

                        if (!ScaleSetting.MonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.MonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.MonthlyScaleSetting);
                        }
                        break;

                    case StatPeriodType.Quarterly:
                        entriesCalculated = QuarterlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                             period, startDate, endDate);
                        if (!ScaleSetting.QuarterlyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.QuarterlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.QuarterlyScaleSetting);
                        }

                        break;

                    case StatPeriodType.Yearly:
                        entriesCalculated = YearlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                                                                          period, startDate, endDate);
                        if (!ScaleSetting.YearlyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.YearlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.YearlyScaleSetting);
                        }
                        break;
                }
            }
            else if (GraphType == StatGraphType.SumByCategory)
            {
                // SumByCategory graphs use the same lookback per period as the Standard branch and
                // the same 7-day pad past endDate. Unlike Standard, they pass the period type to
                // the load and calculate through the period collection fields directly.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        // Loads entries for the Daily period from 2 days before the start of the
                        // daily period containing startDate to 7 days after endDate.
                        m_entries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Daily).AddDays(-2), 
                            endDate.AddDays(7),
                            StatPeriodType.Daily);
                        // The calculation is asked for startDate..endDate only. The extra days
                        // loaded before and after sit in m_entries, outside the requested range.
                        entriesCalculated = m_dailyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Daily, startDate, endDate);
                        // Same rule as the Standard branch: the stored daily setting is returned
                        // only when it is not auto-scale and only-auto was not requested.
                        if (!ScaleSetting.DailyScaleSetting.IsAutoScale && !returnAutoScaleOnly)
                            returnSetting = ScaleSetting.DailyScaleSetting;
                        else 
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.DailyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Weekly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Weekly).AddDays(-14),
                            endDate.AddDays(7),
                            StatPeriodType.Weekly);
                        entriesCalculated = m_weeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Weekly, startDate, endDate);
                        if (!ScaleSetting.WeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.WeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.WeeklyScaleSetting);
                        }
                      break;
                    case StatPeriodType.BiWeekly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.BiWeekly).AddDays(-28),
                            endDate.AddDays(7),
                            StatPeriodType.BiWeekly);
                        entriesCalculated = m_biWeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.BiWeekly, startDate, endDate);
                        if (!ScaleSetting.BiWeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.BiWeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.BiWeeklyScaleSetting);
                        }
                      break;

                    case StatPeriodType.SemiMonthly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.SemiMonthly).AddDays(-30),
                            endDate.AddDays(7),
                            StatPeriodType.SemiMonthly);
                        entriesCalculated = m_semiMonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.SemiMonthly, startDate, endDate);
                        if (!ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.SemiMonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.SemiMonthlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Monthly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Monthly).AddDays(-60),
                            endDate.AddDays(7),
                            StatPeriodType.Monthly);
                        entriesCalculated = m_monthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Monthly, startDate, endDate);
                        if (!ScaleSetting.MonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.MonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.MonthlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Quarterly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Quarterly).AddDays(-92),
                            endDate.AddDays(7),
                            StatPeriodType.Quarterly);
                        entriesCalculated = m_quarterlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Quarterly, startDate, endDate);
                        if (!ScaleSetting.QuarterlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.QuarterlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.QuarterlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Yearly:
                        // Going back 367 days from the start of the yearly period containing
                        // startDate loads at least the whole previous yearly period when yearly
                        // periods are calendar years.
                        m_entries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Yearly).AddDays(-367),
                            endDate.AddDays(7),
                            StatPeriodType.Yearly);
                        entriesCalculated = m_yearlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Yearly, startDate, endDate);
                        if (!ScaleSetting.YearlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.YearlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.YearlyScaleSetting);
                        }
                      break;
                }
            }

            else if (GraphType == StatGraphType.Equation)
            {
                // Equation graphs follow the same load, calculate and scale steps as
                // SumByCategory, case for case, with the same lookback days, the same 7-day pad
                // and the same scale selection.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Daily).AddDays(-2),
                            endDate.AddDays(7),
                            StatPeriodType.Daily);
                        entriesCalculated = m_dailyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Daily, startDate, endDate);
                        if (!ScaleSetting.DailyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.DailyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.DailyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Weekly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Weekly).AddDays(-14),
                            endDate.AddDays(7),
                            StatPeriodType.Weekly);
                        entriesCalculated = m_weeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Weekly, startDate, endDate);
                        if (!ScaleSetting.WeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.WeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.WeeklyScaleSetting);
                        }
                      break;
                    case StatPeriodType.BiWeekly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.BiWeekly).AddDays(-28),
                            endDate.AddDays(7),
                            StatPeriodType.BiWeekly);
                        entriesCalculated = m_biWeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.BiWeekly, startDate, endDate);
                        if (!ScaleSetting.BiWeeklyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.BiWeeklyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.BiWeeklyScaleSetting);
                        }
                      break;
                    case StatPeriodType.SemiMonthly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.SemiMonthly).AddDays(-30),
                            endDate.AddDays(7),
                            StatPeriodType.SemiMonthly);
                        entriesCalculated = m_semiMonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.SemiMonthly, startDate, endDate);
                        if (!ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.SemiMonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.SemiMonthlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Monthly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Monthly).AddDays(-60),
                            endDate.AddDays(7),
                            StatPeriodType.Monthly);
                        entriesCalculated = m_monthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Monthly, startDate, endDate);
                        if (!ScaleSetting.MonthlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.MonthlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.MonthlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Quarterly:
                        m_entries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Quarterly).AddDays(-92),
                            endDate.AddDays(7),
                            StatPeriodType.Quarterly);
                        entriesCalculated = m_quarterlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Quarterly, startDate, endDate);
                        if (!ScaleSetting.QuarterlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.QuarterlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.QuarterlyScaleSetting);
                        }
                      break;
                    case StatPeriodType.Yearly:
                        m_entries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Yearly).AddDays(-367),
                            endDate.AddDays(7),
                            StatPeriodType.Yearly);
                        entriesCalculated = m_yearlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, m_entries, StatPeriodType.Yearly, startDate, endDate);
                        if (!ScaleSetting.YearlyScaleSetting.IsAutoScale && !returnAutoScaleOnly) 
                            returnSetting = ScaleSetting.YearlyScaleSetting;
                        else
                        {
                            returnSetting = ComputeAutoScale(this.ScaleSetting.YearlyScaleSetting);
                        }
                      break;
                }
            }

            // The result is a stored per-period setting, an auto-computed one, or the default axis
            // chosen by unit type at the top.
            return returnSetting;
        }
        /// <summary>
        /// <para>LEGACY (1.x)</para>
        /// <para>Loads and calculates all the values of entries that belong to this Statistic and are between the given ranges.</para>
        /// <remarks>The entries and associated period entries get loaded via this method.</remarks>
        /// </summary>
        /// <param name="period">Period type of the entries needed.</param>
        /// <param name="startDate">The start date for the entries.</param>
        /// <param name="endDate">The end date for the entries.</param>
        public void LoadAndCalcAllValues(User RequestingUser, Statistic.StatPeriodType period, System.DateTime startDate, System.DateTime endDate)
        {
            // Each of the seven period collections and the raw entry collection has this statistic
            // set as its parent before any load, whichever graph-type branch runs below.
            DailyEntries.ParentStatistic = this;
            WeeklyEntries.ParentStatistic = this;
            BiWeeklyEntries.ParentStatistic = this;
            SemiMonthlyEntries.ParentStatistic = this;
            MonthlyEntries.ParentStatistic = this;
            QuarterlyEntries.ParentStatistic = this;
            YearlyEntries.ParentStatistic = this;
            Entries.ParentStatistic = this;

            // Combination graphs load and calculate nothing in this method.
            if (GraphType == StatGraphType.Combination)
            {

            }
            else if (GraphType == StatGraphType.Standard)
            {
                // Raw entries are loaded from the start of the period containing startDate, using
                // this statistic's own Period rather than the requested period. The load runs
                // through endDate with no pad on either side.
                this.Entries.LoadByDateRange(RequestingUser, this, 
                    this.ParentCompany.Calendars.ThisPeriodStartDate(startDate, this.Period), endDate);
                // The requested period's collection is calculated from those entries. Daily
                // calculates up to endDate as given. Every longer period extends the end to the
                // end of its period containing endDate; for example, a weekly request ending
                // mid-week is calculated through the end of that week.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        DailyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries, 
                            StatPeriodType.Daily, startDate, endDate);
                        break;

                    case StatPeriodType.Weekly:
                        WeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.Weekly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.Weekly));
                        break;

                    case StatPeriodType.BiWeekly:
                        BiWeeklyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.BiWeekly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.BiWeekly));
                        break;

                    case StatPeriodType.SemiMonthly:
                        SemiMonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.SemiMonthly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.SemiMonthly));
                        break;

                    case StatPeriodType.Monthly:
                        MonthlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.Monthly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.Monthly));
                        break;

                    case StatPeriodType.Quarterly:
                        QuarterlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.Quarterly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.Quarterly));
                        break;
                    case StatPeriodType.Yearly:
                        // Yearly calculation runs through the end of the yearly period containing
                        // endDate. An endDate in March, for example, is extended to the end of
                        // that yearly period.
                        YearlyEntries.CalculationValuesFromBasePeriod(RequestingUser, this, this.Entries,
                            StatPeriodType.Yearly, startDate, 
                            ParentCompany.Calendars.ThisPeriodEndDate(endDate, StatPeriodType.Yearly));
                        break;
                }
            }
            else if (GraphType == StatGraphType.Equation || GraphType == StatGraphType.SumByCategory)
            {
                // Equation and SumByCategory graphs load stored values straight into the requested
                // period's collection, from the start of the period containing startDate through
                // endDate. No calculation step follows for these graph types.
                switch (period)
                {
                    case StatPeriodType.Daily:
                        m_dailyEntries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Daily),
                            endDate, StatPeriodType.Daily);
                        break;
                    case StatPeriodType.Weekly:
                        m_weeklyEntries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Weekly),
                            endDate, StatPeriodType.Weekly);
                        break;
                    case StatPeriodType.BiWeekly:
                        m_biWeeklyEntries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.BiWeekly),
                            endDate, StatPeriodType.BiWeekly);
                        break;

                    case StatPeriodType.SemiMonthly:
                        m_semiMonthlyEntries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.SemiMonthly),
                            endDate, StatPeriodType.SemiMonthly);
                        break;
                    case StatPeriodType.Monthly:
                        m_monthlyEntries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Monthly),
                             endDate, StatPeriodType.Monthly);
                        break;

                    case StatPeriodType.Quarterly:
                        m_quarterlyEntries.LoadByDateRange(RequestingUser, this,
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Quarterly),
                              endDate, StatPeriodType.Quarterly);
                        break;
                    case StatPeriodType.Yearly:
                        m_yearlyEntries.LoadByDateRange(RequestingUser, this, 
                            ParentCompany.Calendars.ThisPeriodStartDate(startDate, StatPeriodType.Yearly),
                            endDate, StatPeriodType.Yearly);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills each of the seven period collections with those period slots around
        /// startDate..endDate whose entry has no StatisticValue. Each such entry is stamped with
        /// this statistic's ID, its period type and its period end date. Only SumByCategory and
        /// Equation graphs are handled. For any other graph type, a missing requesting user or
        /// missing calendars, nothing is cleared or loaded.
        /// </summary>
        public void LoadBlankValuesAllPeriodsForSync(User RequestingUser, System.DateTime startDate, System.DateTime endDate)
        {
            // Returns before touching any collection when there is no user or when its UserID is
            // zero or negative.
            if (RequestingUser == null || RequestingUser.UserID <= 0)
                return;

            // These start as the caller's dates. Below, they are replaced with a padded range
            // aligned to period boundaries, once for each period type in turn.
            System.DateTime rangeStart = startDate;
            System.DateTime rangeEnd = endDate;
            if (this.GraphType == StatGraphType.SumByCategory || this.GraphType == StatGraphType.Equation)
            {
                System.DateTime tempDate;
                System.DateTime dateHolder;
                // The company calendars define every period boundary used below. Without them, all
                // seven collections are left as they were.
                Calendars tempCalendars = ParentCompany.Calendars;
                if (tempCalendars != null)
                {
                    // All seven collections are emptied first, so after this call each holds only
                    // the blank slots found in this call.
                    m_dailyEntries.Clear();
                    m_weeklyEntries.Clear();
                    m_biWeeklyEntries.Clear();
                    m_semiMonthlyEntries.Clear();
                    m_monthlyEntries.Clear();
                    m_quarterlyEntries.Clear();
                    m_yearlyEntries.Clear();
                    // Daily range: 7 days before startDate to 7 days after endDate, aligned to the
                    // start and end of the daily periods containing those dates. If daily periods
                    // are calendar days, startDate on the 10th and endDate on the 20th give a
                    // range from the 3rd to the end of the 27th, so the walk below visits 25 days.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-7), StatPeriodType.Daily);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(7), StatPeriodType.Daily);
                    // m_entries is loaded for this period type and range before its walk, and
                    // loaded again for the next period type before that period's walk. Each
                    // block's lookups therefore follow the load made just before them.
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.Daily);
                    tempDate = rangeStart;
                    // Walks period end dates from the end of the first period in range, advancing
                    // with NextPeriodEndDate. The loop stops once an end date passes rangeEnd, so
                    // the last period visited is the one ending at or before rangeEnd.
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.Daily);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3), dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.Daily))
                    {
                        // Looks up the loaded entry for this period end date. A null
                        // StatisticValue on it marks the slot as blank.
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        // Only blank slots are stamped and added. Slots that already have a value
                        // are not added to the period collection.
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.Daily;
                            // EntryDate is set to the period end date, so every added slot is
                            // dated at the end of its period.
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_dailyEntries.Add(tempEvalEntry);
                        }
                    }
                    // Weekly pass pads 14 days on each side and aligns to weekly period
                    // boundaries. Otherwise it works the same way as the daily pass.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-14), StatPeriodType.Weekly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(14), StatPeriodType.Weekly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.Weekly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.Weekly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3), dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.Weekly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.Weekly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_weeklyEntries.Add(tempEvalEntry);
                        }
                    }

                    // Bi-weekly pass pads 28 days on each side, aligned to bi-weekly period
                    // boundaries.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-28),
                        StatPeriodType.BiWeekly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(28),
                        StatPeriodType.BiWeekly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.BiWeekly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.BiWeekly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3),
                        dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.BiWeekly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.BiWeekly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_biWeeklyEntries.Add(tempEvalEntry);
                        }
                    }

                    // Semi-monthly pass pads 32 days on each side, aligned to semi-monthly period
                    // boundaries.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-32), StatPeriodType.SemiMonthly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(32), StatPeriodType.SemiMonthly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.SemiMonthly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.SemiMonthly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3),
                        dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.SemiMonthly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.SemiMonthly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_semiMonthlyEntries.Add(tempEvalEntry);
                        }
                    }

                    // Monthly pass pads 62 days on each side, aligned to monthly period
                    // boundaries.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-62), StatPeriodType.Monthly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(62), StatPeriodType.Monthly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.Monthly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.Monthly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3), 
                        dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.Monthly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.Monthly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_monthlyEntries.Add(tempEvalEntry);
                        }
                    }

                    // Quarterly pass pads 130 days on each side, aligned to quarterly period
                    // boundaries.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-130), StatPeriodType.Quarterly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(130), StatPeriodType.Quarterly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.Quarterly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.Quarterly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3), 
                        dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.Quarterly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.Quarterly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_quarterlyEntries.Add(tempEvalEntry);
                        }
                    }

                    // Yearly pass pads 367 days before startDate and 370 days after endDate, then
                    // aligns to yearly period boundaries. When yearly periods are calendar years
                    // and both dates fall in the same year, the range covers the previous, the
                    // current and the following year, so the walk visits three yearly end dates.
                    rangeStart = tempCalendars.ThisPeriodStartDate(startDate.AddDays(-367), StatPeriodType.Yearly);
                    rangeEnd = tempCalendars.ThisPeriodEndDate(endDate.AddDays(370), StatPeriodType.Yearly);
                    this.m_entries.LoadByDateRange(RequestingUser, this, rangeStart, rangeEnd, StatPeriodType.Yearly);
                    tempDate = rangeStart;
                    for (dateHolder = this.ParentCompany.Calendars.ThisPeriodEndDate(tempDate, StatPeriodType.Yearly);
                        dateHolder <= rangeEnd;
                        tempDate = dateHolder.AddMilliseconds(3), dateHolder = tempCalendars.NextPeriodEndDate(dateHolder, StatPeriodType.Yearly))
                    {
                        Entry tempEvalEntry = this.m_entries.FindByDate(dateHolder);
                        if (tempEvalEntry.StatisticValue == null)
                        {
                            tempEvalEntry.StatisticID = this.StatisticID;
                            tempEvalEntry.Period = StatPeriodType.Yearly;
                            tempEvalEntry.EntryDate = dateHolder;
                            this.m_yearlyEntries.Add(tempEvalEntry);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Fills m_quotas with every quota stored for this StatisticID, with no period or date
        /// filter.
        /// </summary>
        public void LoadAllQuotas(User RequestingUser)
        {
            m_quotas.LoadByStatistic(RequestingUser, StatisticID);
        }

        /// <summary>
        /// Loads only the quotas of this StatisticID for one period type.
        /// </summary>
        public void LoadQuotas(User RequestingUser, Statistic.StatPeriodType period)
        {
            m_quotas.LoadByStatisticByPeriod(RequestingUser, StatisticID, period);
        }

        /// <summary>
        /// Loads only the quotas of this StatisticID for one period type within startDate..endDate.
        /// </summary>
        public void LoadQuotas(User RequestingUser, Statistic.StatPeriodType period, DateTime startDate, DateTime endDate)
        {
            m_quotas.LoadByStatisticByPeriodDateRange(RequestingUser, StatisticID, period, startDate, endDate);
        }
    }
}
