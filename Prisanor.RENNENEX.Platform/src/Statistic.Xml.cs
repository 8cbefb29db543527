/*
 * Writes a statistic into XML through a caller-supplied XmlTextWriter, in three forms: a full
 * export, a short form that carries only the ID, and a form for value entry that has one child per
 * period in a date range. Each method opens a Statistic element and ends it before returning, so
 * the caller decides where in the document it goes. The full export loads the equations for the
 * requesting user before reading them, and hands the same user on to the condition writeup
 * history. The value-entry form walks period end dates from the parent company's calendars. For
 * each date it writes the stored entry or an empty placeholder.
 */
using System;
using System.Xml;
using System.Security;

using Prisanor.RENNENEX.Localization;

namespace Prisanor.RENNENEX.Platform
{
	public partial class Statistic : IComparable, IDatabaseConsumer
	{
		#region ToXML
        /// <summary>
        /// Writes the complete Statistic element: its core attributes, then a Scales block, then
        /// Combination or Equation details chosen by GraphType, then the condition writeup history
        /// as the last child. Numbers are written with parameterless ToString, so decimal
        /// separators follow the current thread culture. Booleans come out as "True" or "False",
        /// and enums as their member names.
        /// </summary>
        public void ExportToXML(XmlTextWriter xmlTool, User RequestingUser)
        {
            xmlTool.WriteStartElement("Statistic");
            xmlTool.WriteAttributeString("StatisticID", m_statisticID.ToString());
            xmlTool.WriteAttributeString("Abbr", Abbreviation);
            xmlTool.WriteAttributeString("Name", Name);
            xmlTool.WriteAttributeString("Desc", Description);
            // Post is always written, so a reader can rely on it being present. It holds the
            // assigned post's title only when PostID is positive and m_assignedPost is loaded. If
            // PostID is zero or negative, or the post object is null, the value is an empty
            // string.
            if (PostID > 0)
            {
                if (m_assignedPost != null)
                    xmlTool.WriteAttributeString("Post", m_assignedPost.Title);
                else
                    xmlTool.WriteAttributeString("Post", "");
            }
            else
            {
                xmlTool.WriteAttributeString("Post", "");
            }
            xmlTool.WriteAttributeString("GraphType", GraphType.ToString());
            xmlTool.WriteAttributeString("Period", Period.ToString());
            xmlTool.WriteAttributeString("Format", UnitType.ToString());
            xmlTool.WriteAttributeString("Decimals", NumDecPlaces.ToString());
            xmlTool.WriteAttributeString("IsActive", IsActive.ToString());
            xmlTool.WriteAttributeString("IsPrivate", IsPrivate.ToString());
            xmlTool.WriteAttributeString("InformationCenter", InformationCenter.ToString());
            xmlTool.WriteAttributeString("EntryOrder", EntryOrder.ToString());
            xmlTool.WriteAttributeString("DisplayOrder", DisplayOrder.ToString());
            xmlTool.WriteAttributeString("Upsidedown", UpsideDown.ToString());
            xmlTool.WriteAttributeString("AddValues", AddsValues.ToString());
            xmlTool.WriteAttributeString("Category", Category);
            // SumByCategory is written only for that graph type, so a reader must treat it as
            // optional. Category, written just above, appears for every graph type.
            if (GraphType == StatGraphType.SumByCategory)
            {
                xmlTool.WriteAttributeString("SumByCategory", SumByCategory);
            }
            // Scales always holds seven children in a fixed order: Daily, Weekly, BiWeekly,
            // SemiMonthly, Monthly, Quarterly, Yearly. Each child carries the same five
            // attributes, read from the matching member of ScaleSetting.
            xmlTool.WriteStartElement("Scales");
            xmlTool.WriteStartElement("Daily");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.DailyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.DailyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.DailyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.DailyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.DailyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("Weekly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.WeeklyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.WeeklyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.WeeklyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.WeeklyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.WeeklyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("BiWeekly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.BiWeeklyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.BiWeeklyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.BiWeeklyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.BiWeeklyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.BiWeeklyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("SemiMonthly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.SemiMonthlyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.SemiMonthlyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.SemiMonthlyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.SemiMonthlyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("Monthly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.MonthlyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.MonthlyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.MonthlyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.MonthlyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.MonthlyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("Quarterly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.QuarterlyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.QuarterlyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.QuarterlyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.QuarterlyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.QuarterlyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();

            xmlTool.WriteStartElement("Yearly");
            xmlTool.WriteAttributeString("IsAutoScale", ScaleSetting.YearlyScaleSetting.IsAutoScale.ToString());
            xmlTool.WriteAttributeString("Top", ScaleSetting.YearlyScaleSetting.Top.ToString());
            xmlTool.WriteAttributeString("Bottom", ScaleSetting.YearlyScaleSetting.Bottom.ToString());
            xmlTool.WriteAttributeString("VerticalDivisions", ScaleSetting.YearlyScaleSetting.VerticalDivisions.ToString());
            xmlTool.WriteAttributeString("UnitsPerYDivision", ScaleSetting.YearlyScaleSetting.UnitsPerYDivision.ToString());
            xmlTool.WriteEndElement();
            // This WriteEndElement closes Scales, not Statistic. The six lines above each closed
            // their own period element.
            xmlTool.WriteEndElement();

            // The CombinationGraphSettings element is written for every Combination graph. If the
            // settings object is null, the element is left empty with no attributes.
            if (GraphType == StatGraphType.Combination)
            {
                xmlTool.WriteStartElement("CombinationGraphSettings");
                if (CombinationGraphSettings != null)
                {
                    xmlTool.WriteAttributeString("GraphType", CombinationGraphSettings.CombinationGraphType.ToString());
                    xmlTool.WriteAttributeString("MatchScales", CombinationGraphSettings.MatchScales.ToString());

                    // Each of the four members is written only when the member, its Statistic and
                    // a non-empty Abbreviation are all present. Skipped members leave no
                    // placeholder, so a child's position does not give its slot number. For
                    // example, if only members 1 and 3 are set, two Statistic children are written
                    // and the second one is member 3.
                    if (CombinationGraphSettings.CombinationGraphMember1 != null)
                    {
                        if (CombinationGraphSettings.CombinationGraphMember1.Statistic != null)
                        {
                            if (CombinationGraphSettings.CombinationGraphMember1.Statistic.Abbreviation != "")
                            {
                                xmlTool.WriteStartElement("Statistic");
                                // A member statistic is identified by its company name and
                                // statistic name, not by ID, so a reader has to resolve it by
                                // those names. ParentCompany is used here without a null check.
                                xmlTool.WriteAttributeString("Company", CombinationGraphSettings.CombinationGraphMember1.Statistic.ParentCompany.Name);
                                xmlTool.WriteAttributeString("Name", CombinationGraphSettings.CombinationGraphMember1.Statistic.Name);
                                xmlTool.WriteAttributeString("ShiftLeftDays", CombinationGraphSettings.CombinationGraphMember1.ShiftLeftDays.ToString());
                                xmlTool.WriteEndElement();
                            }
                        }
                    }
                    
                    if (CombinationGraphSettings.CombinationGraphMember2 != null)
                    {
                        if (CombinationGraphSettings.CombinationGraphMember2.Statistic != null)
                        {
                            if (CombinationGraphSettings.CombinationGraphMember2.Statistic.Abbreviation != "")
                            {
                                xmlTool.WriteStartElement("Statistic");
                                xmlTool.WriteAttributeString("Company", CombinationGraphSettings.CombinationGraphMember2.Statistic.ParentCompany.Name);
                                xmlTool.WriteAttributeString("Name", CombinationGraphSettings.CombinationGraphMember2.Statistic.Name);
                                xmlTool.WriteAttributeString("ShiftLeftDays", CombinationGraphSettings.CombinationGraphMember2.ShiftLeftDays.ToString());
                                xmlTool.WriteEndElement();
                            }
                        }
                    }

                    if (CombinationGraphSettings.CombinationGraphMember3 != null)
                    {
                        if (CombinationGraphSettings.CombinationGraphMember3.Statistic != null)
                        {
                            if (CombinationGraphSettings.CombinationGraphMember3.Statistic.Abbreviation != "")
                            {
                                xmlTool.WriteStartElement("Statistic");
                                xmlTool.WriteAttributeString("Company", CombinationGraphSettings.CombinationGraphMember3.Statistic.ParentCompany.Name);
                                xmlTool.WriteAttributeString("Name", CombinationGraphSettings.CombinationGraphMember3.Statistic.Name);
                                xmlTool.WriteAttributeString("ShiftLeftDays", CombinationGraphSettings.CombinationGraphMember3.ShiftLeftDays.ToString());
                                xmlTool.WriteEndElement();
                            }
                        }
                    }

                    if (CombinationGraphSettings.CombinationGraphMember4 != null)
                    {
                        if (CombinationGraphSettings.CombinationGraphMember4.Statistic != null)
                        {
                            if (CombinationGraphSettings.CombinationGraphMember4.Statistic.Abbreviation != "")
                            {
                                xmlTool.WriteStartElement("Statistic");
                                xmlTool.WriteAttributeString("Company", CombinationGraphSettings.CombinationGraphMember4.Statistic.ParentCompany.Name);
                                xmlTool.WriteAttributeString("Name", CombinationGraphSettings.CombinationGraphMember4.Statistic.Name);
                                xmlTool.WriteAttributeString("ShiftLeftDays", CombinationGraphSettings.CombinationGraphMember4.ShiftLeftDays.ToString());
                                xmlTool.WriteEndElement();
                            }
                        }
                    }
                }

                xmlTool.WriteEndElement();
            }

            // Equations.Load runs with the requesting user and this statistic before the loop
            // reads the collection, so the export reflects what that load returns.
            if (GraphType == StatGraphType.Equation)
            {
                xmlTool.WriteStartElement("Equations");
                Equations.Load(RequestingUser, this);
                foreach (Equation equation in Equations)
                {
                    xmlTool.WriteStartElement("Equation");
                    // Start and end dates use the invariant eight-digit yyyyMMdd pattern, so they
                    // do not depend on culture, unlike the numeric attributes.
                    xmlTool.WriteAttributeString("StartDate", equation.StartDate.ToString("yyyyMMdd"));
                    xmlTool.WriteAttributeString("EndDate", equation.EndDate.ToString("yyyyMMdd"));
                    xmlTool.WriteStartElement("Elements");
                    foreach (Equation.EquationElement element in equation.Elements)
                    {
                        xmlTool.WriteStartElement("Element");
                        // An element is either a statistic reference, written with its company,
                        // name and PeriodsPrior, or an operator written as Operation. No element
                        // gets both sets of attributes.
                        if (element.IsStatistic())
                        {
                            xmlTool.WriteAttributeString("Company", element.Statistic.ParentCompany.Name);
                            xmlTool.WriteAttributeString("Name", element.Statistic.Name);
                            xmlTool.WriteAttributeString("PeriodsPrior", element.PeriodsPrior.ToString());
                        }
                        else
                        {
                            xmlTool.WriteAttributeString("Operation", element.Operator);
                        }
                        xmlTool.WriteEndElement();
                    }
                    // The first WriteEndElement closes Elements and the second closes the
                    // Equation. Reversing or dropping either one would nest the next Equation
                    // inside the previous one.
                    xmlTool.WriteEndElement();
                    xmlTool.WriteEndElement();
                }
                xmlTool.WriteEndElement();
            }

            // The history is written before the closing WriteEndElement, so its output becomes a
            // child of this Statistic element.
            ConditionWriteupHistory.ToXML(xmlTool, RequestingUser);

            xmlTool.WriteEndElement();
        }

        /// <summary>
        /// Writes an empty Statistic element whose only attribute is StatisticID. RequestingUser is
        /// accepted but not read.
        /// </summary>
        public void ExportToXMLShort(XmlTextWriter xmlTool, User RequestingUser)
        {
            xmlTool.WriteStartElement("Statistic");
            xmlTool.WriteAttributeString("StatisticID", m_statisticID.ToString());
            xmlTool.WriteEndElement();
        }

        /// <summary>
        /// Writes a Statistic element with Abbr, Period and EntryOrder, then a Values child with
        /// one entry per period end date that the calendar yields over the range.
        /// </summary>
        public void ToXMLForValueEntry(XmlTextWriter xmlTool, DateTime startDate, DateTime endDate)
        {
            xmlTool.WriteStartElement("Statistic");
            xmlTool.WriteAttributeString("Abbr", Abbreviation);
            xmlTool.WriteAttributeString("Period", this.Period.ToString());
            xmlTool.WriteAttributeString("EntryOrder", EntryOrder.ToString());
            xmlTool.WriteStartElement("Values");
            // The upper bound is the period end that NextPeriodEndDate gives for endDate, and the
            // loop includes it. The loop ends only if NextPeriodEndDate moves the iterator
            // strictly forward each time.
            DateTime LastDate = ParentCompany.Calendars.NextPeriodEndDate(endDate, Period);
            // Iteration starts from the period end that PreviousPeriodEndDate gives for startDate,
            // not from startDate itself. Depending on the calendar, the output can therefore begin
            // before the requested start.
            DateTime Iterator = ParentCompany.Calendars.PreviousPeriodEndDate(startDate, Period);
            for (; Iterator <= LastDate;
                Iterator = ParentCompany.Calendars.NextPeriodEndDate(Iterator, Period))
            {
                // Entries are looked up by the exact period end date. Every date visited therefore
                // produces one child: either the entry's own XML or a placeholder.
                Entry CurrentEntry = Entries.FindByDate(Iterator);
                if (CurrentEntry == null)
                {
                    // The placeholder Value keeps x as the yyyyMMdd date and leaves y and note
                    // empty. This lets a reader show a blank slot for a period with no stored
                    // entry.
                    xmlTool.WriteStartElement("Value");
                    xmlTool.WriteAttributeString("x", Iterator.ToString("yyyyMMdd"));
                    xmlTool.WriteAttributeString("y", "");
                    xmlTool.WriteAttributeString("note", "");
                    xmlTool.WriteEndElement();
                }
                else
                {
                    CurrentEntry.ToXML(xmlTool);
                }
            }
            // The first call closes Values and the second closes the Statistic element opened at
            // the top of this method.
            xmlTool.WriteEndElement();
            xmlTool.WriteEndElement();
        }
		#endregion

    }
}
