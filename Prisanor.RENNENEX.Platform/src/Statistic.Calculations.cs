/*
 * Recalculates a statistic's derived entries for seven periods (daily, weekly, bi-weekly,
 * semi-monthly, monthly, quarterly and yearly) and stores them, and also checks for circular
 * statistics. CalculateValues does nothing for Standard and Combination statistics. For Equation
 * statistics it first recalculates every referenced statistic, and rebuilds those from another
 * company on this company's calendar. It then evaluates the equations period by period and copies
 * coarse results down into finer periods. For SumByCategory statistics it loads sub-statistic
 * entries in stages and has each period collection compute from them. Both paths share
 * m_dailyEntries through m_yearlyEntries, which are cleared first and written in one transaction
 * at the end.
 */
using System;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Localization;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
    public partial class Statistic
    {
        #region Public Methods
        /// <summary>
        /// Rebuilds entries from StartingDate up to the end of the year covering today or
        /// LastEntryDate, whichever is later, then replaces the stored entries. RequestingUser
        /// supplies the data provider for every load, delete and save, and the language for error
        /// text. It returns without writing anything for a Standard or Combination type, when no
        /// equation is in range, or when an equation element refers to this statistic itself. An
        /// invalid equation throws ApplicationException. A failure while saving rolls back and
        /// rethrows.
        /// </summary>
        public void CalculateValues(User RequestingUser, DateTime StartingDate)
        {
            //if its of type standard or combination it doesn't get recalculated
            if (m_graphType == StatGraphType.Standard || m_graphType == StatGraphType.Combination)
            {
                // Leaving here also leaves the in-memory collections untouched, because they are
                // cleared only further down.
                return;
            }
            //keep track of when this stat is done recalculating
            DateTime currentTime = DateTime.Now;

            DateTime endingDate;
            DateTime maxAllowedDate = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
            DateTime endRecalc;
            DateTime currentPeriodStart = StartingDate;
            DateTime calcStartTime;
            StatPeriodType lowestPeriod;
            // Holds the largest look-back, in days, needed by any equation element seen so far. It
            // is never reset between elements or between equations, so it only grows.
            Int32 daysPrior = 0;
            // lowestPeriod starts as this statistic's own period, with RealTime and Hourly treated
            // as Daily. The Equation branch raises it to the coarsest period of any referenced
            // statistic. Every period at or coarser than it is then evaluated directly, and finer
            // periods get copied values.
            if (Period == StatPeriodType.RealTime || Period == StatPeriodType.Hourly)
                lowestPeriod = StatPeriodType.Daily;
            else
                lowestPeriod = Period;
            // These are placeholder period starts. The Equation branch overwrites them for each
            // statistic element, and the SumByCategory branch sets them from StartingDate.
            DateTime curDayStart = new DateTime(1900, 1, 1);
            DateTime curWeekStart = new DateTime(1900, 1, 1);
            DateTime curBiWeekStart = new DateTime(1900, 1, 1);
            DateTime curSemiMonthStart = new DateTime(1900, 1, 1);
            DateTime curMonthStart = new DateTime(1900, 1, 1);
            DateTime curQuarterStart = new DateTime(1900, 1, 1);
            DateTime curYearStart = new DateTime(1900, 1, 1);
            //get the day that the current periods start date is on
            DateTime thisDayStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Daily);
            DateTime thisWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Weekly);
            DateTime thisBiWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.BiWeekly);
            DateTime thisSemiMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.SemiMonthly);
            DateTime thisMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Monthly);
            DateTime thisQuarterStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Quarterly);
            DateTime thisYearStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Yearly);

            // The transaction, the deletes and every new Entries collection below read
            // myDataProvider, so it must be set before either branch runs.
            myDataProvider = RequestingUser.myDataProvider;

            //figure out if its the yearly, quarterly, monthly, weekly or daily
            //stat to recalculate
            if ((LastEntryDate) < DateTime.Today)
            {
                // The end starts from today, or from LastEntryDate when that is later, so entries
                // already dated in the future stay inside the range.
                endingDate = DateTime.Today;
            }
            else
            {
                endingDate = LastEntryDate;
            }
            // The end widens to the end of that date's year on the company calendar. Every period
            // loop below stops at this bound.
            endingDate = m_parentCompany.Calendars.ThisPeriodEndDate(endingDate, StatPeriodType.Yearly);
            // When the week containing the year end finishes after it, the bound moves to the end
            // of the following year so that final week is covered. Example: if the year ends
            // mid-week and that week ends three days into the new year, AddDays(1) lands in the
            // new year, and endingDate becomes that new year's end.
            if (m_parentCompany.Calendars.ThisPeriodEndDate(endingDate, StatPeriodType.Weekly) > endingDate)
            {
                endingDate = m_parentCompany.Calendars.ThisPeriodEndDate(endingDate.AddDays(1), StatPeriodType.Yearly);
            }
            // endRecalc keeps this bound. The Equation branch uses it to cap each equation's end,
            // and the SumByCategory branch passes it to every load and calculation.
            endRecalc = endingDate;
            // A StartingDate at or below the SQL Server minimum is replaced by 1 January 1800 for
            // the calculation loops. The delete keys above were already computed from the original
            // value.
            if (StartingDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
            {
                StartingDate = new DateTime(1800, 1, 1);
                currentPeriodStart = StartingDate;
            }

            //make sure all the 'child' entities are empty
            m_dailyEntries.Clear();
            // All seven collections are emptied before filling, so the save writes only what this
            // call computed. An early return after this point leaves them empty in memory but does
            // not touch the database.
            m_weeklyEntries.Clear();
            m_biWeeklyEntries.Clear();
            m_semiMonthlyEntries.Clear();
            m_monthlyEntries.Clear();
            m_quarterlyEntries.Clear();
            m_yearlyEntries.Clear();

            #region Equation Statistic Calculations
            //do a check to see if the stat type is equation
            if (m_graphType == StatGraphType.Equation)
            {
                //retrieve the time periods that this stat is defined for and sort the
                //list so that the earliest period is first
                m_equations.Load(RequestingUser, this);
                // Only the equations GetEquationsInDateRange returns for StartingDate to
                // endingDate take part. All seven period loops below evaluate against this same
                // set.
                Equations calculationEquations = m_equations.GetEquationsInDateRange(StartingDate, endingDate);

                if (calculationEquations.Count < 1)
                {
                    // With no equation in range, nothing is calculated, deleted or saved, and the
                    // stored entries stay as they were.
                    return;
                }

                //figure out the lowest period types so the sub stats can be
                //recalculated appropriately
                foreach (Equation newEquation in calculationEquations)
                {
                    // Validation happens per equation inside this loop, before any period value is
                    // computed. One invalid equation aborts the whole call with a localized
                    // message naming the parent statistic and the equation's start date.
                    if (!newEquation.Elements.Validate())
                    {
                        throw new ApplicationException("Statistic.CalculateValues() - " + string.Format(LocalizationFunctions.GetLocalizedText(RequestingUser.Language, "Error", "EquationNotValid"), newEquation.ParentStatistic.Name, newEquation.StartDate));
                    }
                    calcStartTime = newEquation.StartDate;
                    // calcEndTime is the equation's own end date, capped at endRecalc. Referenced
                    // statistics are recalculated and rebuilt only up to this point.
                    DateTime calcEndTime = newEquation.EndDate;
                    if (endRecalc < newEquation.EndDate)
                        calcEndTime = endRecalc;
                    foreach (Equation.EquationElement newElement in newEquation.Elements)
                    {
                        // Only statistic elements are prepared here. Other element kinds are
                        // skipped by this loop.
                        if (newElement.IsStatistic())
                        {
                            // A direct reference to this same statistic ends the call at once,
                            // with no calculation and no save. Only this one-step self-reference
                            // is caught here.
                            if (newElement.Statistic.StatisticID == m_statisticID)
                            {
                                return;
                            }

                            // A RealTime element never raises lowestPeriod. Any other element
                            // whose period is numerically greater replaces it, so lowestPeriod
                            // tracks the coarsest period seen so far. The loops below treat a
                            // larger enum value as a coarser period.
                            if (newElement.Statistic.Period != StatPeriodType.RealTime
                                && newElement.Statistic.Period > lowestPeriod)
                                lowestPeriod = newElement.Statistic.Period;

                            Int32 deviation = 0;
                            // The switch is on this statistic's Period, not the element's. The
                            // element's PeriodsPrior is converted to days at this statistic's
                            // period length. Example: a Monthly statistic with an element of
                            // PeriodsPrior 2 gives 2 × 31 = 62 days. A later element with
                            // PeriodsPrior 1 gives 31 and leaves daysPrior at 62. Periods with no
                            // case, such as Hourly, leave deviation at 0.
                            switch (Period)
                            {
                                // Daily and RealTime statistics use PeriodsPrior directly as days.
                                // PeriodsPrior 5 looks back 5 days.
                                case Statistic.StatPeriodType.Daily:
                                case Statistic.StatPeriodType.RealTime:
                                    deviation = newElement.PeriodsPrior;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.Weekly:
                                    deviation = newElement.PeriodsPrior * 7;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.BiWeekly:
                                    deviation = newElement.PeriodsPrior * 14;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.SemiMonthly:
                                    // Each period is a fixed day count, not the calendar's real
                                    // length. A semi-month counts as 15 days, so PeriodsPrior 3
                                    // looks back 45 days.
                                    deviation = newElement.PeriodsPrior * 15;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.Monthly:
                                    deviation = newElement.PeriodsPrior * 31;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.Quarterly:
                                    // A quarter counts as 92 days, so PeriodsPrior 2 looks back
                                    // 184 days.
                                    deviation = newElement.PeriodsPrior * 92;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                                case Statistic.StatPeriodType.Yearly:
                                    deviation = newElement.PeriodsPrior * 365;
                                    if (deviation > daysPrior)
                                        daysPrior = deviation;
                                    break;
                            }

                            calcStartTime = calcStartTime.AddDays(-daysPrior);
                            // Each start is StartingDate moved back by daysPrior, then snapped to
                            // the start of the containing period on the company calendar. This
                            // gives the referenced statistic values as far back as the equations
                            // may look. Example: a mid-March StartingDate with daysPrior 62 lands
                            // in mid-January, so curMonthStart becomes the start of the month
                            // containing that January date.
                            curDayStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.Daily);
                            curWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.Weekly);
                            curBiWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.BiWeekly);
                            curSemiMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.SemiMonthly);
                            curMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.Monthly);
                            curQuarterStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.Quarterly);
                            curYearStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate.AddDays(-daysPrior), StatPeriodType.Yearly);

                            // The referenced statistic is recalculated for all seven periods,
                            // whatever lowestPeriod is. Each run goes from its own snapped start
                            // to calcEndTime, and all of them finish before any of its values are
                            // read below.
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.Daily, curDayStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.Weekly, curWeekStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.BiWeekly, curBiWeekStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.SemiMonthly, curSemiMonthStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.Monthly, curMonthStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.Quarterly, curQuarterStart, calcEndTime);
                            newElement.Statistic.LoadAndCalcAllValues(RequestingUser, StatPeriodType.Yearly, curYearStart, calcEndTime);

                            // For a statistic whose CompanyID differs from this one, the period
                            // collections are rebuilt by walking this company's calendar periods.
                            // Each period's value is aggregated from the statistic's existing
                            // entries, so the results are dated at this company's period ends.
                            if (newElement.Statistic.CompanyID != this.CompanyID)
                            {
                                string newUnit = "";
                                string newMultipleUnit = "";
                                Entries newEntries;
                                object newValue;
                                DateTime next;
                                DateTime prev;
                                Entry newEntry;

                                // Which collections get rebuilt depends on lowestPeriod as it
                                // stands at this element. A later element that raises it does not
                                // undo rebuilds already done. Daily is rebuilt only while
                                // lowestPeriod is below Weekly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.Weekly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curDayStart, StatPeriodType.Daily);
                                    prev = curDayStart;
                                    // The loop walks whole days. The first range runs from
                                    // curDayStart to the end of that day, and each later range
                                    // starts 1 ms after the previous end, so ranges never overlap.
                                    // A day ending after calcEndTime is left out.
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        // GetValueOverRangeOfDates returns the value for the range
                                        // and sets the unit strings through the ref arguments.
                                        // newUnit is cleared before each call.
                                        newValue = newElement.Statistic.DailyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.Daily);
                                        // The rebuilt entry is dated at the period end, the same
                                        // dating the rest of this method uses.
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.Daily, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.Daily);
                                    }
                                    // This replaces the referenced statistic's daily collection in
                                    // memory only. This method never saves the referenced
                                    // statistic's collections.
                                    newElement.Statistic.DailyEntries = newEntries;
                                }
                                // The same rebuild runs for weekly periods while lowestPeriod is
                                // below BiWeekly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.BiWeekly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curWeekStart, StatPeriodType.Weekly);
                                    prev = curWeekStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.WeeklyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.Weekly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.Weekly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.Weekly);
                                    }
                                    newElement.Statistic.WeeklyEntries = newEntries;
                                }
                                // Bi-weekly periods are rebuilt while lowestPeriod is below
                                // SemiMonthly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.SemiMonthly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curBiWeekStart, StatPeriodType.BiWeekly);
                                    prev = curBiWeekStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.BiWeeklyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.BiWeekly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.BiWeekly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.BiWeekly);
                                    }
                                    newElement.Statistic.BiWeeklyEntries = newEntries;
                                }
                                // Semi-monthly periods are rebuilt while lowestPeriod is below
                                // Monthly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.Monthly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curSemiMonthStart, StatPeriodType.SemiMonthly);
                                    prev = curSemiMonthStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.SemiMonthlyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.SemiMonthly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.SemiMonthly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.SemiMonthly);
                                    }
                                    newElement.Statistic.SemiMonthlyEntries = newEntries;
                                }
                                // Monthly periods are rebuilt while lowestPeriod is below
                                // Quarterly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.Quarterly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curMonthStart, StatPeriodType.Monthly);
                                    prev = curMonthStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.MonthlyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.Monthly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.Monthly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.Monthly);
                                    }
                                    newElement.Statistic.MonthlyEntries = newEntries;
                                }
                                // Quarterly periods are rebuilt while lowestPeriod is below
                                // Yearly.
                                if ((Int32)lowestPeriod < (Int32)StatPeriodType.Yearly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curQuarterStart, StatPeriodType.Quarterly);
                                    prev = curQuarterStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.QuarterlyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.Quarterly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.Quarterly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.Quarterly);
                                    }
                                    newElement.Statistic.QuarterlyEntries = newEntries;
                                }
                                // Yearly uses <=, so it is also rebuilt when lowestPeriod is
                                // Yearly itself.
                                if ((Int32)lowestPeriod <= (Int32)StatPeriodType.Yearly)
                                {
                                    newEntries = new Entries();
                                    newEntries.myDataProvider = myDataProvider;
                                    next = m_parentCompany.Calendars.ThisPeriodEndDate(curYearStart, StatPeriodType.Yearly);
                                    prev = curYearStart;
                                    while (next <= calcEndTime)
                                    {
                                        newUnit = "";
                                        newValue = newElement.Statistic.YearlyEntries.GetValueOverRangeOfDates(prev, next, ref newMultipleUnit, ref newUnit, StatPeriodType.Yearly);
                                        newEntry = new Entry(newElement.Statistic.StatisticID, newValue, next, StatPeriodType.Yearly, newMultipleUnit, newUnit);
                                        newEntries.Add(newEntry);

                                        prev = next.AddMilliseconds(1);
                                        next = m_parentCompany.Calendars.NextPeriodEndDate(next, StatPeriodType.Yearly);
                                    }
                                    newElement.Statistic.YearlyEntries = newEntries;
                                }
                            }
                        }
                    }
                }

                    #region Calculate Entry Values
                    // Each period from lowestPeriod up to Yearly is evaluated directly, and finer
                    // ones are skipped here. Example: with lowestPeriod Monthly, the daily,
                    // weekly, bi-weekly and semi-monthly loops do not run, while the monthly,
                    // quarterly and yearly loops do.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.Weekly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.Daily); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.Daily))
                        {
                            // Only the daily loop catches errors. A day whose evaluation throws
                            // simply gets no entry, and the loop moves on. An exception in any
                            // coarser loop leaves the method before the save step, so nothing is
                            // deleted or written.
                            try
                            {
                                // Each evaluation covers one whole period, from its calendar start
                                // to dtime, its end.
                                DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.Daily);
                                object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.Daily);
                                // A null result adds no entry, so that period is missing from the
                                // saved collection rather than stored as empty.
                                if (newValue != null)
                                {
                                    // Entries calculated from equations are stored with blank unit
                                    // strings.
                                    Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.Daily, "", "");
                                    m_dailyEntries.Add(newEntry);
                                }
                            }
                            catch (Exception) // Catch whatever errors pop up
                            {
                            }
                        }
                    // Weekly values are evaluated directly unless lowestPeriod is BiWeekly or
                    // coarser. In that case they are copied down further below.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.BiWeekly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.Weekly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.Weekly))
                        {
                            DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.Weekly);
                            object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.Weekly);
                            if (newValue != null)
                            {
                                Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.Weekly, "", "");
                                m_weeklyEntries.Add(newEntry);
                            }
                        }
                    // Bi-weekly values are evaluated directly unless lowestPeriod is SemiMonthly
                    // or coarser.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.SemiMonthly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.BiWeekly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.BiWeekly))
                        {
                            DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.BiWeekly);
                            object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.BiWeekly);
                            if (newValue != null)
                            {
                                Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.BiWeekly, "", "");
                                m_biWeeklyEntries.Add(newEntry);
                            }
                        }
                    // Semi-monthly values are evaluated directly unless lowestPeriod is Monthly or
                    // coarser.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.Monthly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.SemiMonthly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.SemiMonthly))
                        {
                            DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.SemiMonthly);
                            object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.SemiMonthly);
                            if (newValue != null)
                            {
                                Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.SemiMonthly, "", "");
                                m_semiMonthlyEntries.Add(newEntry);
                            }
                        }
                    // Monthly values are evaluated directly unless lowestPeriod is Quarterly or
                    // coarser.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.Quarterly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.Monthly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.Monthly))
                        {
                            DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.Monthly);
                            object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.Monthly);
                            if (newValue != null)
                            {
                                Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.Monthly, "", "");
                                m_monthlyEntries.Add(newEntry);
                            }
                        }
                    // Quarterly values are evaluated directly unless lowestPeriod is Yearly.
                    if ((Int32)lowestPeriod < (Int32)StatPeriodType.Yearly)
                        for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.Quarterly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.Quarterly))
                        {
                            DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.Quarterly);
                            object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.Quarterly);
                            if (newValue != null)
                            {
                                Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.Quarterly, "", "");
                                m_quarterlyEntries.Add(newEntry);
                            }
                        }
                    // The yearly loop has no condition, so yearly values are evaluated directly
                    // whatever lowestPeriod is.
                    for (DateTime dtime = ParentCompany.Calendars.ThisPeriodEndDate(StartingDate, StatPeriodType.Yearly); dtime <= endingDate; dtime = ParentCompany.Calendars.NextPeriodEndDate(dtime, StatPeriodType.Yearly))
                    {
                        DateTime pDate = ParentCompany.Calendars.ThisPeriodStartDate(dtime, StatPeriodType.Yearly);
                        object newValue = EquationCalculateInternal(RequestingUser, calculationEquations, pDate, dtime, StatPeriodType.Yearly);
                        if (newValue != null)
                        {
                            Entry newEntry = new Entry(m_statisticID, newValue, dtime, StatPeriodType.Yearly, "", "");
                            m_yearlyEntries.Add(newEntry);
                        }
                    }
                    #endregion
                    #region Create all the data for the periods that the user wants
                    // Periods finer than lowestPeriod get no direct calculation. Each coarse value
                    // is copied down to them instead, a new entry for each period. Each copy is
                    // dated at the end of the finer period that contains the coarse entry's date.
                    if (lowestPeriod == StatPeriodType.Weekly)
                    {
                        // Each weekly entry gives one daily entry that keeps the weekly entry's
                        // own date. That is one daily entry per week, not one per day.
                        foreach (Entry weekEntry in m_weeklyEntries)
                        {
                            Entry newEntry = new Entry(m_statisticID, weekEntry.StatisticValue, weekEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                        }
                    }
                    else if (lowestPeriod == StatPeriodType.BiWeekly)
                    {
                        foreach (Entry biWeekEntry in m_biWeeklyEntries)
                        {
                            // In the BiWeekly case, both the daily copy and the weekly copy keep
                            // the bi-weekly entry's date unchanged.
                            Entry newEntry = new Entry(m_statisticID, biWeekEntry.StatisticValue, biWeekEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, biWeekEntry.StatisticValue, biWeekEntry.EntryDate, StatPeriodType.Weekly, "", "");
                            m_weeklyEntries.Add(newEntry);
                        }
                    }
                    else if (lowestPeriod == StatPeriodType.SemiMonthly)
                    {
                        foreach (Entry semiMonthEntry in m_semiMonthlyEntries)
                        {
                            // The daily copy keeps the semi-monthly entry's date. The weekly and
                            // bi-weekly copies are redated to the ends of the periods that contain
                            // it.
                            Entry newEntry = new Entry(m_statisticID, semiMonthEntry.StatisticValue, semiMonthEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, semiMonthEntry.StatisticValue, semiMonthEntry.EntryDate, StatPeriodType.Weekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(semiMonthEntry.EntryDate, StatPeriodType.Weekly);
                            m_weeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, semiMonthEntry.StatisticValue, semiMonthEntry.EntryDate, StatPeriodType.BiWeekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(semiMonthEntry.EntryDate, StatPeriodType.BiWeekly);
                            m_biWeeklyEntries.Add(newEntry);
                        }
                    }
                    else if (lowestPeriod == StatPeriodType.Monthly)
                    {
                        foreach (Entry monthEntry in m_monthlyEntries)
                        {
                            // Example: a monthly entry dated at a month end yields one daily entry
                            // on that same date. It also yields one weekly entry at the end of the
                            // week containing that date, and likewise one bi-weekly and one
                            // semi-monthly entry. Days and weeks that contain no month end get no
                            // entry.
                            Entry newEntry = new Entry(m_statisticID, monthEntry.StatisticValue, monthEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, monthEntry.StatisticValue, monthEntry.EntryDate, StatPeriodType.Weekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(monthEntry.EntryDate, StatPeriodType.Weekly);
                            m_weeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, monthEntry.StatisticValue, monthEntry.EntryDate, StatPeriodType.BiWeekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(monthEntry.EntryDate, StatPeriodType.BiWeekly);
                            m_biWeeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, monthEntry.StatisticValue, monthEntry.EntryDate, StatPeriodType.SemiMonthly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(monthEntry.EntryDate, StatPeriodType.SemiMonthly);
                            m_semiMonthlyEntries.Add(newEntry);
                        }
                    }
                    else if (lowestPeriod == StatPeriodType.Quarterly)
                    {
                        foreach (Entry quarterEntry in m_quarterlyEntries)
                        {
                            // Quarterly results go into all five finer collections. Only the daily
                            // copy keeps the quarter's date unchanged.
                            Entry newEntry = new Entry(m_statisticID, quarterEntry.StatisticValue, quarterEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, quarterEntry.StatisticValue, quarterEntry.EntryDate, StatPeriodType.Weekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(quarterEntry.EntryDate, StatPeriodType.Weekly);
                            m_weeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, quarterEntry.StatisticValue, quarterEntry.EntryDate, StatPeriodType.BiWeekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(quarterEntry.EntryDate, StatPeriodType.BiWeekly);
                            m_biWeeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, quarterEntry.StatisticValue, quarterEntry.EntryDate, StatPeriodType.SemiMonthly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(quarterEntry.EntryDate, StatPeriodType.SemiMonthly);
                            m_semiMonthlyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, quarterEntry.StatisticValue, quarterEntry.EntryDate, StatPeriodType.Monthly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(quarterEntry.EntryDate, StatPeriodType.Monthly);
                            m_monthlyEntries.Add(newEntry);
                        }
                    }
                    else if (lowestPeriod == StatPeriodType.Yearly)
                    {
                        foreach (Entry yearEntry in m_yearlyEntries)
                        {
                            // Yearly results fill all six finer collections. When a yearly element
                            // has pushed lowestPeriod to Yearly, only the yearly loop above ran,
                            // so every other period gets its values from these copies.
                            Entry newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.Daily, "", "");
                            m_dailyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.Weekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(yearEntry.EntryDate, StatPeriodType.Weekly);
                            m_weeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.BiWeekly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(yearEntry.EntryDate, StatPeriodType.BiWeekly);
                            m_biWeeklyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.SemiMonthly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(yearEntry.EntryDate, StatPeriodType.SemiMonthly);
                            m_semiMonthlyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.Monthly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(yearEntry.EntryDate, StatPeriodType.Monthly);
                            m_monthlyEntries.Add(newEntry);
                            newEntry = new Entry(m_statisticID, yearEntry.StatisticValue, yearEntry.EntryDate, StatPeriodType.Quarterly, "", "");
                            newEntry.EntryDate = m_parentCompany.Calendars.ThisPeriodEndDate(yearEntry.EntryDate, StatPeriodType.Quarterly);
                            m_quarterlyEntries.Add(newEntry);
                        }
                    }

                    #endregion
            }
            #endregion
            #region Sum By Category Calculations
            else if (m_graphType == StatGraphType.SumByCategory)
            {
                //recalculate the sub equations first
                SubStats.myDataProvider = RequestingUser.myDataProvider;
                // SubStats is loaded from m_sumbycategory using the requesting user's provider.
                // Each sub-statistic's Entries is then loaded again before each group of period
                // calculations below.
                SubStats.LoadSumByCategorySubStatistics(RequestingUser, m_parentCompany, m_sumbycategory);

                foreach (Statistic currentSubStat in SubStats)
                {
                    if (StartingDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
                    {
                        DateTime curStart = currentSubStat.FirstEntryDate;
                        if (maxAllowedDate > curStart)
                            maxAllowedDate = curStart;
                    }
                    else
                    {
                        maxAllowedDate = StartingDate;
                    }
                }

                if (StartingDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE && FirstEntryDate < maxAllowedDate)
                    maxAllowedDate = FirstEntryDate;
                endingDate = m_parentCompany.Calendars.ThisPeriodStartDate(currentPeriodStart, StatPeriodType.Yearly);
                if (endingDate < currentPeriodStart)
                    currentPeriodStart = endingDate;
                // endRecalc is extended to its year's end when that is later. Every sub-statistic
                // load and period calculation below runs up to endRecalc.
                endingDate = m_parentCompany.Calendars.ThisPeriodEndDate(endRecalc, StatPeriodType.Yearly);
                if (endingDate > endRecalc)
                    endRecalc = endingDate;

                // Unlike the Equation branch, there is no look-back here: each start is the start
                // of the period containing StartingDate.
                curDayStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Daily);
                curWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Weekly);
                curBiWeekStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.BiWeekly);
                curSemiMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.SemiMonthly);
                curMonthStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Monthly);
                curQuarterStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Quarterly);
                curYearStart = m_parentCompany.Calendars.ThisPeriodStartDate(StartingDate, StatPeriodType.Yearly);

                foreach (Statistic currentSubStat in SubStats)
                {
                    // Standard sub-statistics are read with LoadEntries. Other types are read by
                    // date range in their own Period.
                    if (currentSubStat.GraphType == StatGraphType.Standard)
                        currentSubStat.Entries.LoadEntries(RequestingUser, curWeekStart, endRecalc, false);
                    else
                        currentSubStat.Entries.LoadByDateRange(RequestingUser, currentSubStat, curWeekStart, endRecalc, currentSubStat.Period);
                }
                // Weekly values are computed right after the load from curWeekStart, before the
                // next load changes what the sub-statistics hold.
                m_weeklyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.Weekly, curWeekStart, endRecalc);
                foreach (Statistic currentSubStat in SubStats)
                {
                    if (currentSubStat.GraphType == StatGraphType.Standard)
                        currentSubStat.Entries.LoadEntries(RequestingUser, curBiWeekStart, endRecalc, false);
                    else
                        currentSubStat.Entries.LoadByDateRange(RequestingUser, currentSubStat, curBiWeekStart, endRecalc, currentSubStat.Period);
                }
                // Bi-weekly values are computed from the entries loaded from curBiWeekStart, again
                // before the next reload.
                m_biWeeklyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.BiWeekly, curBiWeekStart, endRecalc);
                // This last load starts at the year start, and the five remaining period
                // calculations all read from it.
                foreach (Statistic currentSubStat in SubStats)
                {
                    if (currentSubStat.GraphType == StatGraphType.Standard)
                        currentSubStat.Entries.LoadEntries(RequestingUser, curYearStart, endRecalc, false);
                    else
                        currentSubStat.Entries.LoadByDateRange(RequestingUser, currentSubStat, curYearStart, endRecalc, currentSubStat.Period);
                }

                // Daily, semi-monthly, monthly, quarterly and yearly each fill their own
                // collection from the shared load, each starting at its own period start and
                // ending at endRecalc.
                m_dailyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.Daily, curDayStart, endRecalc);
                m_semiMonthlyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.SemiMonthly, curSemiMonthStart, endRecalc);
                m_monthlyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.Monthly, curMonthStart, endRecalc);
                m_quarterlyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.Quarterly, curQuarterStart, endRecalc);
                m_yearlyEntries.CalculationValuesForSumByPeriodSubStats(RequestingUser, this, StatPeriodType.Yearly, curYearStart, endRecalc);
            }
            #endregion

            //Save all data to database
            try
            {
                // The deletes, the saves and the recalculation time all run inside one
                // transaction, so a failure at any step rolls all of them back together.
                myDataProvider.BeginTransaction();

                // Old entries are removed for each period, keyed by the start of the period
                // containing the caller's original StartingDate. The freshly built collections are
                // written after that.
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisDayStart, (Int32)StatPeriodType.Daily);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisWeekStart, (Int32)StatPeriodType.Weekly);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisBiWeekStart, (Int32)StatPeriodType.BiWeekly);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisSemiMonthStart, (Int32)StatPeriodType.SemiMonthly);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisMonthStart, (Int32)StatPeriodType.Monthly);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisQuarterStart, (Int32)StatPeriodType.Quarterly);
                myDataProvider.EntriesDeleteByPeriod(RequestingUser.UserID, m_statisticID, thisYearStart, (Int32)StatPeriodType.Yearly);

                // All seven collections are saved, including any left empty by early-skipped
                // periods or null results.
                m_dailyEntries.Save(RequestingUser);
                m_weeklyEntries.Save(RequestingUser);
                m_biWeeklyEntries.Save(RequestingUser);
                m_semiMonthlyEntries.Save(RequestingUser);
                m_monthlyEntries.Save(RequestingUser);
                m_quarterlyEntries.Save(RequestingUser);
                m_yearlyEntries.Save(RequestingUser);

                // Records currentTime, read at the start of the call, as this statistic's last
                // recalculation time.
                myDataProvider.StatisticSetLastRecalcTime(RequestingUser.UserID, m_statisticID, currentTime);

                myDataProvider.CommitTransaction();
            }
            catch (Exception e)
            {
                // After the rollback, the error is rethrown as a plain Exception carrying only the
                // message. The original exception type and stack trace are not passed on to
                // callers.
                myDataProvider.RollbackTransaction();
                throw new Exception(e.Message);
            }

            //if we are here then we have completely recalculated the selected
            //stat and the sub stats that it is based off of.
        }

        /// <summary>
        /// Returns true only when the check for this statistic's graph type reports true. Equation
        /// statistics use RecursiveCheckCircularEq and SumByCategory statistics use
        /// RecursiveCheckCircularEqCat, both starting from this statistic. Every other type returns
        /// false without any check.
        /// </summary>
        public bool CheckForCircularStats()
        {
            bool returnVal = false;

            if (GraphType == StatGraphType.Equation)
            {
                if (RecursiveCheckCircularEq(this))
                {
                    returnVal = true;
                }
            }
            else if (GraphType == StatGraphType.SumByCategory)
            {
                if (RecursiveCheckCircularEqCat(this))
                {
                    returnVal = true;
                }
            }

            return returnVal;
        }
        #endregion
    }
}
