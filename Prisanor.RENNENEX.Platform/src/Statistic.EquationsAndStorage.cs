/*
 * Part of the Statistic class that evaluates equation statistics, guards against circular
 * references and persists statistic records. Equation values come from EquationCalculateInternal,
 * which walks each equation in postfix order and reads referenced statistics' entries for shifted
 * period dates. It combines operands through EvaluateBinaryOperation. The two recursive checks
 * detect whether equation or sum-by-category references lead back to this statistic. The rest
 * moves data between the object, the data provider and dsStatistic rows, and sets permission flags
 * from role data.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.Localization;

using System.Linq;
using Prisanor.RENNENEX.Platform;

namespace Prisanor.RENNENEX.Platform
{
	public partial class Statistic : IComparable, IDatabaseConsumer
	{
		#region Methods

		/// <summary>
		/// Returns true if any equation element of stat, directly or through nested equation
		/// statistics, refers to this instance's StatisticID. Only Equation-type statistics are
		/// descended into. Example: calling on A with A, where A refers to B and B refers to A,
		/// finds B is not A, recurses into B and finds A, so it returns true.
		/// </summary>
		private bool RecursiveCheckCircularEq(Statistic stat)
		{
			bool retVal = false;

			if (stat.GraphType == StatGraphType.Equation)
			{
				foreach (Equation eq in stat.Equations)
				{
					foreach (Equation.EquationElement el in eq.Elements)
					{
						if (el.IsStatistic())
						{
							if (el.Statistic != null)
							{
								if (el.Statistic.StatisticID == StatisticID)
								{
									retVal = true;
									// Leaves only the element loop; the retVal check after it also
									// leaves the equation loop.
									break;
								}

								if (RecursiveCheckCircularEq(el.Statistic))
								{
									retVal = true;
									break;
								}
							}
						}
					}

					if (retVal)
					{
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Sum-by-category version of the cycle check. It scans every statistic of stat's parent
		/// company whose Category equals stat.SumByCategory. It returns true if one of them is this
		/// statistic, or if a nested SumByCategory statistic among them leads back here. An empty
		/// SumByCategory ends the search with false.
		/// </summary>
		private bool RecursiveCheckCircularEqCat(Statistic stat)
		{
			bool retVal = false;

			if (stat.GraphType == StatGraphType.SumByCategory && stat.SumByCategory != "")
			{
				foreach (Statistic s in stat.ParentCompany.Statistics)
				{
					if (s.Category == stat.SumByCategory)
					{
						if (s.StatisticID == StatisticID)
						{
							retVal = true;
							break;
						}

						// retVal is still false here, so overwriting it with the recursive result
						// loses nothing.
						if (s.GraphType == StatGraphType.SumByCategory)
							retVal = RecursiveCheckCircularEqCat(s);

						if (retVal)
						{
							break;
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Evaluates each equation whose date range covers periodEndingDate, using a stack over its
		/// postfix elements. When AddsValues is set, results of several matching equations are
		/// summed; otherwise the last matching equation with a non-null result wins. A null
		/// statistic value anywhere returns null for the whole call, discarding results from
		/// earlier equations.
		/// </summary>
		private object EquationCalculateInternal(User RequestingUser, Equations equations, DateTime periodStartingDate, DateTime periodEndingDate, StatPeriodType period)
		{
			object retVal = null;
			Stack st;

			foreach (Equation eq in equations)
			{
				if (eq.StartDate <= periodEndingDate && eq.EndDate >= periodEndingDate)
				{
					// A fresh stack per equation keeps leftovers from one equation out of the
					// next.
					st = new EquationElementStack();
					try
					{
						EquationElementStack stack = eq.Elements.ToPostFix();
						foreach (Equation.EquationElement node in stack.ToPostFixArray())
						{
							if (node.IsStatistic())
							{
								DateTime effectiveDate = periodEndingDate;
								// PeriodsPrior shifts the lookup date by whole periods. Example: 2
								// calls PreviousPeriodEndDate twice, then snaps the date to the
								// end of its period for the requested period type.
								if (node.PeriodsPrior > 0)
								{
									for (int i = 1; i <= node.PeriodsPrior; i++)
									{
										effectiveDate = ParentCompany.Calendars.PreviousPeriodEndDate(effectiveDate, Period);
									}
									// Make sure this date falls on the actual end of the period
									effectiveDate = ParentCompany.Calendars.ThisPeriodEndDate(effectiveDate, period);
								}
								else if (node.PeriodsPrior < 0)
								{
									// A negative count steps forward instead; -2 calls
									// NextPeriodEndDate twice.
									for (int i = -1; i >= node.PeriodsPrior; i--)
									{
										effectiveDate = ParentCompany.Calendars.NextPeriodEndDate(effectiveDate, Period);
									}
									// Make sure this date falls on the actual end of the period
									effectiveDate = ParentCompany.Calendars.ThisPeriodEndDate(effectiveDate, period);
								}

								object nodeVal = null;
								// The period argument picks which entry collection is searched. A
								// period value not listed here leaves nodeVal null, so the method
								// returns null.
								switch (period)
								{
									case (StatPeriodType.Daily):
										nodeVal = node.Statistic.DailyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.Weekly):
										nodeVal = node.Statistic.WeeklyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.BiWeekly):
										nodeVal = node.Statistic.BiWeeklyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.SemiMonthly):
										nodeVal = node.Statistic.SemiMonthlyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.Monthly):
										nodeVal = node.Statistic.MonthlyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.Quarterly):
										nodeVal = node.Statistic.QuarterlyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
									case (StatPeriodType.Yearly):
										nodeVal = node.Statistic.YearlyEntries.FindByDate(effectiveDate).StatisticValue;
										break;
								}

								// Once we find one null value we must end - can't calculate anything if one element is null.
								if (nodeVal == null)
									return null;

								st.Push(nodeVal);
							}
							else if (Utilities.IsOperator(node.Operator))
							{
								// Right is popped first because postfix pushes the left operand
								// earlier. For "a b -", a is pushed, then b, so b is the right
								// operand and the result is a - b.
								object right = st.Pop();
								object left = st.Pop();

								// The result may be null, for example on division by zero. It is
								// pushed as is.
								object internalResult = EvaluateBinaryOperation(left, right, node.Operator);

								st.Push(internalResult);
							}
							else if (Utilities.IsNumeric(node.Operator))
							{
								double val = double.Parse(node.Operator.ToString());
								st.Push(val);
							}
						}
					}
					catch (Exception ex)
					{
						// Any failure in the walk, such as popping an empty stack from a malformed
						// equation, is logged at level 4 and rethrown with the same message.
						string str = "Entries.EquationCalculateInternal() - " + ex.Message;
						Logger.Log(str, 4);
						throw new ApplicationException(str);
					}

					// Should only be one item on the stack now
					try
					{
						decimal tempDecimal = new decimal(0);
						// Exactly one value should remain. A null final value leaves retVal as it
						// was from earlier equations.
						object result = st.Pop();
						if (result != null)
						{
							tempDecimal = System.Convert.ToDecimal(result);
							// Example: two matching equations yield 5 and 7; with AddsValues the
							// result is 12, otherwise 7.
							if (this.AddsValues && (retVal != null))
								tempDecimal = System.Convert.ToDecimal(retVal) + tempDecimal;

							// A magnitude above SCALEMAX turns the result to null, including any
							// sum already accumulated.
							if (Math.Abs(tempDecimal) > ProjectConstants.SCALEMAX)
								retVal = null;
							else
								retVal = tempDecimal;
						}
					}
					catch (Exception)
					{
						// Conversion failures, such as an empty stack or a double too large for
						// decimal, also give null.
						retVal = null;
					}
				}
			}

			// Null when no equation's date range covers periodEndingDate.
			return retVal;

		}

		/// <summary>
		/// Applies +, -, * or / to operands that are rendered with ToString and parsed with
		/// Double.TryParse. A null or unparsable operand counts as absent, not as zero. An unknown
		/// operator, or two absent operands, give null.
		/// </summary>
		public object EvaluateBinaryOperation(object LeftOperand, object RightOperand, string Operator)
		{
			object retVal = null;

			double dLeftOperand = 0;
			double dRightOperand = 0;
			bool isLeftOperandNumberic = false;
			bool isRightOperandNumberic = false;

			if (LeftOperand != null)
			{
				isLeftOperandNumberic = Double.TryParse(LeftOperand.ToString(), out dLeftOperand);
			}

			if (RightOperand != null)
			{
				isRightOperandNumberic = Double.TryParse(RightOperand.ToString(), out dRightOperand);
			}

			if (isLeftOperandNumberic && isRightOperandNumberic)
			{
				switch (Operator)
				{
					case ("*"):
						retVal = dLeftOperand * dRightOperand;
						break;
					case ("/"):
						// Division by zero yields null instead of infinity.
						if (dRightOperand != 0)
						{
							retVal = dLeftOperand / dRightOperand;
						}
						else
						{
							retVal = null;
						}
						break;
					case ("+"):
						retVal = dLeftOperand + dRightOperand;
						break;
					case ("-"):
						retVal = dLeftOperand - dRightOperand;
						break;
				}
			}
			else if (isLeftOperandNumberic)
			{
				// With only the left operand, + and - return it unchanged, while * and / give
				// null. Example: 5 - null gives 5.
				switch (Operator)
				{
					case ("*"):
						retVal = null;
						break;
					case ("/"):
						retVal = null;
						break;
					case ("+"):
						retVal = dLeftOperand;
						break;
					case ("-"):
						retVal = dLeftOperand;
						break;
				}
			}
			else if (isRightOperandNumberic)
			{
				// With only the right operand, + and - return it unchanged and not negated.
				// Example: null - 5 gives 5, not -5.
				switch (Operator)
				{
					case ("*"):
						retVal = null;
						break;
					case ("/"):
						retVal = null;
						break;
					case ("+"):
						retVal = dRightOperand;
						break;
					case ("-"):
						retVal = dRightOperand;
						break;
				}
			}

			return retVal;

		}

		private void CalendarFixForEntries(Calendar newCalendar, DateTime startDate, DateTime endDate)
		{
			try
			{
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Loads all properties from database.
		/// </summary>
		/// <param name="RequestingUser">The user requesting the load.</param>
		public void LoadAll(User RequestingUser)
		{
			// Check that the user account and statistic number is the same.  If not, this could potentially become a security problem.
			if (RequestingUser.ParentAccount.AccountID != this.ParentCompany.ParentAccount.AccountID)
			{
				string Message = "Platform::Statistic.LoadAll - The user account and company account do not match.";
				Logger.Log(Message, 4);
				throw new RENNENEXSecurityException(Message);
			}
			// Loads equations and the scale setting, then every raw entry of the statistic's
			// Period from the SQL Server minimum date up to DateTime.MaxValue.
			m_equations.Load(RequestingUser, this);
			m_scaleSetting.Load(RequestingUser, this);

			m_entries.LoadRawEntries(RequestingUser, this, Period, ProjectConstants.SQL_SERVER_MINIMUM_DATE, DateTime.MaxValue);
		}

		/// <summary>
		/// Saves all properties to database.
		/// </summary>
		/// <param name="RequestingUser">The user requesting the save.</param>
		/// <returns>integer</returns>
		public int Save(User RequestingUser, bool SaveEquations)
		{
			
			int retVal = -1;

			// Saving requires a saved parent company plus non-empty abbreviation and name.
			if (m_parentCompany == null || m_parentCompany.CompanyID <= 0 || m_abbreviation == "" || m_name == "")
			{
				throw new ApplicationException("RENNENEX internal error: Could not save statistic. Some properties missing.");
			}

			// Four blank members with zero shift act as placeholders, so the provider call below
			// always has a member statistic to read an ID and shift from. They share this data
			// provider.
			CombinationGraph.CombinationGraphMember cgm1 = new CombinationGraph.CombinationGraphMember(new Statistic(), 0);
			CombinationGraph.CombinationGraphMember cgm2 = new CombinationGraph.CombinationGraphMember(new Statistic(), 0);
			CombinationGraph.CombinationGraphMember cgm3 = new CombinationGraph.CombinationGraphMember(new Statistic(), 0);
			CombinationGraph.CombinationGraphMember cgm4 = new CombinationGraph.CombinationGraphMember(new Statistic(), 0);
			cgm1.Statistic.myDataProvider = this.myDataProvider;
			cgm2.Statistic.myDataProvider = this.myDataProvider;
			cgm3.Statistic.myDataProvider = this.myDataProvider;
			cgm4.Statistic.myDataProvider = this.myDataProvider;

			// A configured member replaces its placeholder only when it actually holds a
			// statistic.
			if (m_combinationGraphSettings.CombinationGraphMember1.Statistic != null)
				cgm1 = m_combinationGraphSettings.CombinationGraphMember1;
			if (m_combinationGraphSettings.CombinationGraphMember2.Statistic != null)
				cgm2 = m_combinationGraphSettings.CombinationGraphMember2;
			if (m_combinationGraphSettings.CombinationGraphMember3.Statistic != null)
				cgm3 = m_combinationGraphSettings.CombinationGraphMember3;
			if (m_combinationGraphSettings.CombinationGraphMember4.Statistic != null)
				cgm4 = m_combinationGraphSettings.CombinationGraphMember4;

			// Each member is rejected if it is this statistic or is itself a combination, with a
			// localized message. The m_statisticID != 0 guard keeps an unsaved statistic from
			// matching members whose ID is also 0.
			if (cgm1.Statistic != null)
			{
				if ((cgm1.Statistic.StatisticID == this.m_statisticID && m_statisticID != 0) ||
					cgm1.Statistic.GraphType == StatGraphType.Combination)
					throw new ApplicationException(LocalizationFunctions.GetLocalizedText(RequestingUser.Language, "Platform", "ComboStatCannotHaveComboStat"));
			}
			if (cgm2.Statistic != null)
			{
				if ((cgm2.Statistic.StatisticID == this.m_statisticID && m_statisticID != 0) ||
					cgm2.Statistic.GraphType == StatGraphType.Combination)
					throw new ApplicationException(LocalizationFunctions.GetLocalizedText(RequestingUser.Language, "Platform", "ComboStatCannotHaveComboStat"));
			}
			if (cgm3.Statistic != null)
			{
				if ((cgm3.Statistic.StatisticID == this.m_statisticID && m_statisticID != 0) ||
					cgm3.Statistic.GraphType == StatGraphType.Combination)
					throw new ApplicationException(LocalizationFunctions.GetLocalizedText(RequestingUser.Language, "Platform", "ComboStatCannotHaveComboStat"));
			}
			if (cgm4.Statistic != null)
			{
				if ((cgm4.Statistic.StatisticID == this.m_statisticID && m_statisticID != 0) ||
					cgm4.Statistic.GraphType == StatGraphType.Combination)
					throw new ApplicationException(LocalizationFunctions.GetLocalizedText(RequestingUser.Language, "Platform", "ComboStatCannotHaveComboStat"));
			}

			// The provider inserts or updates the record and returns its ID. All four combination
			// member IDs and shifts are always sent.
			long NewStatisticID = myDataProvider.StatisticSet(RequestingUser.UserID,
					   m_statisticID,
					   m_parentCompany.CompanyID,
					   m_abbreviation,
					   m_name,
					   m_postID,
					   (long)m_graphType,
					   (int)m_unitType,
					   m_numDecPlaces,
					   m_numberPrefix,
					   m_measurement,
					   (int)m_period,
					   m_sumbycategory,
					   m_category,
					   m_description,
					   m_informationCenter,
					   m_upsideDown,
					   m_addsValues,
					   m_randomPeriod,
					   m_entryOrder,
					   m_displayOrder,
					   m_lastRecalcTime,
					   m_combinationGraphSettings.MatchScales,
					   (int)m_combinationGraphSettings.CombinationGraphType,
					   cgm1.Statistic.m_statisticID,
					   cgm1.ShiftLeftDays,
					   cgm2.Statistic.m_statisticID,
					   cgm2.ShiftLeftDays,
					   cgm3.Statistic.m_statisticID,
					   cgm3.ShiftLeftDays,
					   cgm4.Statistic.m_statisticID,
					   cgm4.ShiftLeftDays,
					   m_isPrivate,
					   m_isActive);

			// The ID is stored before equations are saved, so equations are written against it.
			m_statisticID = NewStatisticID;
			// Equations are written only when the caller asks and at least one exists.
			if (SaveEquations)
			{
				if (this.Equations != null)
				{
					if (this.Equations.Count > 0)
					{
						this.Equations.Save(RequestingUser, this);
					}
				}
			}

			// 0 means the provider returned a positive ID; -1 otherwise.
			if (NewStatisticID > 0)
				retVal = 0;
			else
				retVal = -1;
			return retVal;
		}
		/// <summary>
		/// Set whether to allow this statistic's data to be viewed on the web
		/// </summary>
		/// <param name="RequestingUser"></param>
		/// <param name="EnableWebAccess"></param>
		/// <returns></returns>
		public int SetStatisticEnableWebAccess(User RequestingUser,bool EnableWebAccess)
		{
			// A null user returns -1 without changing anything. A missing data provider is
			// borrowed from the user.
			int retVal = -1;

			if (RequestingUser == null)
				return retVal;
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The in-memory flag is set before the database call, so it changes even if the call
			// reports failure.
			m_enableWebAccess = EnableWebAccess;
			retVal = myDataProvider.SetStatisticEnableWebAccess(RequestingUser.UserID, m_statisticID, m_enableWebAccess);

			return retVal;
		}

		public int SaveStatisticEnableWebAccess(User RequestingUser)
		{
			int retVal = -1;

			if (RequestingUser == null)
				return retVal;
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// Writes back the value the EnableWebAccess property currently reports instead of
			// taking a new one.
			m_enableWebAccess = EnableWebAccess;
			retVal = myDataProvider.SetStatisticEnableWebAccess(RequestingUser.UserID, m_statisticID, m_enableWebAccess);
			return retVal;
		}

		public int SetStatisticWebID(User RequestingUser, long WebID)
		{
			int retVal = -1;

			if (RequestingUser == null)
				return retVal;
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The database is called first; the field is updated whatever the call returns.
			retVal = myDataProvider.SetStatisticWebID(RequestingUser.UserID, m_statisticID, WebID);

			m_statisticWebID = WebID;

			return retVal;
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			// The flag is set before the null check, so a null user updates memory only.
			m_isSynced=issynced;

			if (RequestingUser == null)
				return;

			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			myDataProvider.SetStatIsSyncedFlag(RequestingUser.UserID, m_statisticID, m_isSynced);
			
		}

		/// <summary>
		/// Compares an object to the current object
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>0 if equal, 1 if current object is greater, -1 if current object is less</returns>
		public int CompareTo(object obj)
		{
			int retVal;
			try
			{
				// Orders by m_entryOrder alone. A null argument makes s.m_entryOrder throw, and a
				// non-Statistic fails the cast; both are caught and give -1.
				Statistic s = (Statistic)obj;
				if (this.m_entryOrder == s.m_entryOrder)
					retVal = 0;
				else if (this.m_entryOrder > s.m_entryOrder)
					retVal = 1;
				else
					retVal = -1;
			}
			catch (Exception)
			{
				retVal = -1;
			}

			return retVal;
		}

		/// <summary>
		/// Deletes this object from the database
		/// </summary>
		/// <param name="RequestingUser"></param>
		/// <returns></returns>
		public int Delete(User RequestingUser)
		{
			int retVal = -1;
			try
			{
				int rows = 0;
				// 0 when at least one row was deleted, -1 when none were. Provider errors are
				// wrapped with the statistic's name.
				rows = myDataProvider.StatisticDelete(RequestingUser.UserID, m_statisticID);
				if (rows > 0)
					retVal = 0;
				else
					retVal = -1;
			}
			catch (Exception ex)
			{

				string str = "Statistic.Delete(" + Name + ") - " + ex.Message;
				throw new Exception(str, ex);
			}

			return retVal;
		}

		public void DeleteEntriesNotOfPeriod(User RequestingUser, StatPeriodType period)
		{
			// Only Standard statistics are affected, and only when the user and the user's data
			// provider exist. The stored m_period is what is sent to the provider.
			if (GraphType == StatGraphType.Standard)
			{
				if (RequestingUser != null)
				{
					if (RequestingUser.myDataProvider != null)
					{
						RequestingUser.myDataProvider.EntryDeleteExceptForPeriod(RequestingUser.UserID, m_statisticID, (int)m_period);
					}
				}
			}
		}

		public bool StatisticHasRelationships(User requestingUser)
		{
			// Defaults to true, so a null user or non-positive user ID is answered as if
			// relationships exist.
			bool result = true;
			if (requestingUser == null)
				return result;
			if (requestingUser.UserID <= 0)
				return result;
			if (this.myDataProvider == null)
				this.myDataProvider = requestingUser.myDataProvider;
			result = myDataProvider.StatisticHasRelationships(requestingUser.UserID, m_statisticID);
			return result;
		}

		/// <summary>
		/// Fills the properties of the object with values from a dsStatistic.StatisticRow
		/// </summary>
		/// <param name="StatRow"></param>
		public void FillProperties(User RequestingUser, Common.dsStatistic.StatisticRow StatRow, Post parentPost, Company parentCompany)
		{
			// Copies a dataset row into the object and loads related objects. The given parent
			// company is reused only when its ID matches the row; otherwise the company is loaded
			// fresh through the user's data provider.
			this.m_statisticID = StatRow.StatisticID;
			this.m_companyID = StatRow.CompanyID;
			if (parentCompany == null)
			{
				this.ParentCompany = new Company();
				this.ParentCompany.myDataProvider = RequestingUser.myDataProvider;
				this.ParentCompany.Load(RequestingUser, m_companyID);
			}
			else
			{
				if (parentCompany.CompanyID == m_companyID)
					ParentCompany = parentCompany;
				else
				{
					ParentCompany = new Company();
					ParentCompany.myDataProvider = RequestingUser.myDataProvider;
					ParentCompany.Load(RequestingUser, m_companyID);
				}
			}
			this.m_postID = StatRow.IsPostIDNull() ? 0 : StatRow.PostID;
			this.m_abbreviation = StatRow.Abbreviation;
			this.m_name = StatRow.Name;
			this.m_graphType = (StatGraphType)StatRow.GraphType;
			this.m_unitType = (StatUnitType)StatRow.UnitType;
			this.m_numDecPlaces = StatRow.NumDecPlaces;
			this.m_numberPrefix = StatRow.NumberPrefix;
			this.m_measurement = StatRow.Measurement;
			this.m_period = (StatPeriodType)StatRow.Period;
			this.m_category = StatRow.Category;
			this.m_sumbycategory = StatRow.SumByCategory;
			this.m_description = StatRow.Description;
			this.m_informationCenter = StatRow.InformationCenter;
			this.m_upsideDown = StatRow.UpsideDown;
			this.m_addsValues = StatRow.AddsValues;
			this.m_randomPeriod = StatRow.RandomPeriod;
			this.m_entryOrder = StatRow.EntryOrder;
			// The post is loaded only when the row has a post ID and no parentPost was given.
			// Otherwise parentPost is used as is, which may be null.
			if (this.m_postID > 0 && parentPost == null)
			{
				this.m_assignedPost = new Post();
				this.m_assignedPost.myDataProvider = myDataProvider;
				this.m_assignedPost.Load(RequestingUser, this.m_postID, this.ParentCompany);
			}
			else
			{
				m_assignedPost = parentPost;
			}

			if (!StatRow.IsEntryClosedDateNull())
				EntryClosedDate = StatRow.EntryClosedDate;
			// Each of the four combination members is loaded by ID when present. A member that is
			// itself a combination is replaced by a blank statistic, matching the rule Save
			// enforces. A null ID leaves a blank, unloaded member.
			if (this.m_graphType == StatGraphType.Combination)
			{
				Statistic st;
				st = new Statistic();
				st.myDataProvider = myDataProvider;
				if (!StatRow.IsCombinationStat1IDNull())
					st.Load(RequestingUser, (long)StatRow.CombinationStat1ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm1 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat1ShiftLeftDays);

				st = new Statistic();
				st.myDataProvider = myDataProvider;
				if (!StatRow.IsCombinationStat2IDNull())
					st.Load(RequestingUser, (long)StatRow.CombinationStat2ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm2 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat2ShiftLeftDays);

				st = new Statistic();
				st.myDataProvider = myDataProvider;
				if (!StatRow.IsCombinationStat3IDNull())
					st.Load(RequestingUser, (long)StatRow.CombinationStat3ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm3 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat3ShiftLeftDays);

				st = new Statistic();
				st.myDataProvider = myDataProvider;
				if (!StatRow.IsCombinationStat4IDNull())
					st.Load(RequestingUser, (long)StatRow.CombinationStat4ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm4 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat4ShiftLeftDays);

				this.CombinationGraphSettings = new CombinationGraph(this, cgm1, cgm2, cgm3, cgm4, StatRow.CombinationMatchScales, (StatCombinationGraphType)StatRow.CombinationGraphType);
			}
			GraphScaleSetting gs = new GraphScaleSetting(this);

			gs.myDataProvider = myDataProvider;

			// The loaded scale setting replaces the current one only when Load reports more than
			// zero settings.
			int gsets = gs.Load(RequestingUser, this);
			if (gsets > 0)
				this.ScaleSetting = gs;

			m_isPrivate = StatRow.IsPrivate;
			m_isActive = StatRow.IsActive;
			m_isSynced = StatRow.IsSynced;
			m_lastUpdateDate = StatRow.LastUpdateDate;
			m_enableWebAccess = StatRow.EnableWebAccess;
			m_statisticWebID = StatRow.StatisticWebID;

			// Equations are loaded only for Equation-type statistics.
			if (GraphType == StatGraphType.Equation)
				m_equations.Load(RequestingUser, this);
		}

		/// <summary>
		/// Raw variant of FillProperties. It loads the parent company with its calendar, loads
		/// combination members with LoadRaw and always replaces the scale setting. It leaves the
		/// assigned post blank and does not load equations.
		/// </summary>
		public void FillPropertiesRaw(User RequestingUser, Common.dsStatistic.StatisticRow StatRow, Company parentCompany)
		{
			this.m_statisticID = StatRow.StatisticID;
			this.m_companyID = StatRow.CompanyID;
			this.m_postID = StatRow.IsPostIDNull() ? 0 : StatRow.PostID;
			this.m_abbreviation = StatRow.Abbreviation;
			this.m_name = StatRow.Name;
			this.m_graphType = (StatGraphType)StatRow.GraphType;
			this.m_unitType = (StatUnitType)StatRow.UnitType;
			this.m_numDecPlaces = StatRow.NumDecPlaces;
			this.m_numberPrefix = StatRow.NumberPrefix;
			this.m_measurement = StatRow.Measurement;
			this.m_period = (StatPeriodType)StatRow.Period;
			this.m_sumbycategory = StatRow.SumByCategory;
			this.m_category = StatRow.Category;
			this.m_description = StatRow.Description;
			this.m_informationCenter = StatRow.InformationCenter;
			this.m_upsideDown = StatRow.UpsideDown;
			this.m_addsValues = StatRow.AddsValues;
			this.m_randomPeriod = StatRow.RandomPeriod;
			this.m_entryOrder = StatRow.EntryOrder;

			this.m_isPrivate = StatRow.IsPrivate;
			this.m_isActive = StatRow.IsActive;
			this.m_isSynced = StatRow.IsSynced;
			this.m_lastUpdateDate = StatRow.LastUpdateDate;

			m_statisticWebID = StatRow.StatisticWebID;
			m_enableWebAccess = StatRow.EnableWebAccess;

			if (parentCompany == null)
			{
				this.ParentCompany = new Company();
				this.ParentCompany.myDataProvider = RequestingUser.myDataProvider;
				this.ParentCompany.LoadWithCalendar(RequestingUser, m_companyID);
			}
			else
			{
				if (parentCompany.CompanyID == m_companyID)
					ParentCompany = parentCompany;
				else
				{
					ParentCompany = new Company();
					ParentCompany.myDataProvider = RequestingUser.myDataProvider;
					ParentCompany.LoadWithCalendar(RequestingUser, m_companyID);
				}
			}

			if (!StatRow.IsEntryClosedDateNull())
				EntryClosedDate = StatRow.EntryClosedDate;
			if (this.m_graphType == StatGraphType.Combination)
			{

				Statistic st;
				st = new Statistic();
				st.myDataProvider = RequestingUser.myDataProvider;
				if (!StatRow.IsCombinationStat1IDNull())
					st.LoadRaw(RequestingUser, StatRow.CombinationStat1ID, this.ParentCompany);

				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm1 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat1ShiftLeftDays);


				st = new Statistic();
				st.myDataProvider = RequestingUser.myDataProvider;

				if (!StatRow.IsCombinationStat2IDNull())
					st.LoadRaw(RequestingUser, StatRow.CombinationStat2ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm2 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat2ShiftLeftDays);


				st = new Statistic();
				st.myDataProvider = RequestingUser.myDataProvider;

				if (!StatRow.IsCombinationStat3IDNull())
					st.LoadRaw(RequestingUser, StatRow.CombinationStat3ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm3 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat3ShiftLeftDays);


				st = new Statistic();
				st.myDataProvider = RequestingUser.myDataProvider;

				if (!StatRow.IsCombinationStat4IDNull())
					st.LoadRaw(RequestingUser, StatRow.CombinationStat4ID, this.ParentCompany);
				if (st.GraphType == StatGraphType.Combination)
				{
					st = new Statistic();
				}
				CombinationGraph.CombinationGraphMember cgm4 = new CombinationGraph.CombinationGraphMember(st, (int)StatRow.CombinationStat4ShiftLeftDays);

				CombinationGraphSettings = new CombinationGraph(this, cgm1, cgm2, cgm3, cgm4, StatRow.CombinationMatchScales, (StatCombinationGraphType)StatRow.CombinationGraphType);
			}

			// A blank Post is assigned whatever PostID the row holds.
			m_assignedPost = new Post();

			m_scaleSetting = new GraphScaleSetting();
			m_scaleSetting.myDataProvider = RequestingUser.myDataProvider;
			m_scaleSetting.Load(RequestingUser, this);
		}

		/// <summary>
		/// Fills only the fields a list needs: IDs, company, post ID, abbreviation, name, graph
		/// type and active flag. Everything else is left at its current value.
		/// </summary>
		public void FillForList(User RequestingUser, Common.dsStatistic.StatisticRow StatRow, Company parentCompany)
		{
			this.m_statisticID = StatRow.StatisticID;
			this.m_companyID = StatRow.CompanyID;
			if (parentCompany == null)
			{
				this.ParentCompany = new Company();
				this.ParentCompany.myDataProvider = RequestingUser.myDataProvider;
				this.ParentCompany.Load(RequestingUser, m_companyID);
			}
			else
			{
				if (parentCompany.CompanyID == m_companyID)
					ParentCompany = parentCompany;
				else
				{
					ParentCompany = new Company();
					ParentCompany.myDataProvider = RequestingUser.myDataProvider;
					ParentCompany.Load(RequestingUser, m_companyID);
				}
			}
			this.m_postID = StatRow.IsPostIDNull() ? 0 : StatRow.PostID;
			this.m_abbreviation = StatRow.Abbreviation;
			this.m_name = StatRow.Name;
			this.m_graphType = (StatGraphType)StatRow.GraphType;
			this.m_isActive = StatRow.IsActive;
		}

		/// <summary>
		/// Create a dsStatistic.StatisticRow from the object
		/// </summary>
		/// <returns></returns>
		public Common.dsStatistic.StatisticRow FillRow(Common.dsStatistic statisticData)
		{
			// NewRow creates a row with the table's schema but does not add it to the table; the
			// caller must do that. m_parentCompany must be set. IDs are narrowed from long to int.
			Common.dsStatistic.StatisticRow myNewRow = (Common.dsStatistic.StatisticRow)statisticData.Statistic.NewRow();

			myNewRow.StatisticID = (int)this.m_statisticID;
			myNewRow.CompanyID = (int)this.m_parentCompany.CompanyID;
			// A post ID of zero or less is stored as a database null.
			if (this.m_postID > 0)
				myNewRow.PostID = (int)this.m_postID;
			else
				myNewRow.SetPostIDNull();
			myNewRow.Abbreviation = this.m_abbreviation;
			myNewRow.Name = this.m_name;
			myNewRow.GraphType = (int)this.m_graphType;
			myNewRow.UnitType = (int)this.m_unitType;
			myNewRow.NumDecPlaces = this.m_numDecPlaces;
			myNewRow.NumberPrefix = this.m_numberPrefix;
			myNewRow.Measurement = this.m_measurement;
			myNewRow.Period = (byte)(int)this.m_period;
			myNewRow.Category = this.m_category;
			myNewRow.SumByCategory = this.m_sumbycategory;
			myNewRow.Description = this.m_description;
			myNewRow.InformationCenter = this.m_informationCenter;
			myNewRow.UpsideDown = this.m_upsideDown;
			myNewRow.AddsValues = this.m_addsValues;
			myNewRow.RandomPeriod = this.m_randomPeriod;
			myNewRow.EntryOrder = this.m_entryOrder;
			myNewRow.IsPrivate = this.m_isPrivate;
			myNewRow.IsActive = this.m_isActive;
			myNewRow.IsSynced = this.m_isSynced;
			myNewRow.StatisticWebID = (int)m_statisticWebID;
			myNewRow.EnableWebAccess = m_enableWebAccess;

			return myNewRow;
		}

		public void PopulateRightsProperties(User RequestingUser)
		{
			string roles;
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The provider returns one rights string. Each flag is true only when the exact
			// "Name:true" text appears in it, and false otherwise.
			roles = myDataProvider.UserRightsForObject(RequestingUser.UserID, m_statisticID, ProjectConstants.ObjectTypes.Statistic);
			m_CanCreate = roles.Contains("Create:true");
			m_CanView = roles.Contains("View:true");
			m_CanEdit = roles.Contains("Edit:true");
			m_CanDelete = roles.Contains("Delete:true");
			m_CanTakeOwnership = roles.Contains("TakeOwnership:true");
			m_CanEnterValue = roles.Contains("ValueEntry:true");
			m_CanEditQuota = roles.Contains("QuotaChange:true");
			m_CanCreateCondition = roles.Contains("CreateCondition:true");
			m_CanEditCondition = roles.Contains("EditCondition:true");
			mUserCanCreateNote = roles.Contains ("CreateNote:true");
			mUserCanViewNote = roles.Contains("ViewNote:true");
			mUserCanEditNote = roles.Contains("EditNote:true");
			mUserCanDeleteNote = roles.Contains("DeleteNote:true");
		}

		public void PopulateRightsPropertiesNewForWeb(User RequestingUser, Statistics viewstats, Statistics editstats)
		{
			// Nothing changes without a parent company. Flags are only ever set to true here,
			// never cleared, so earlier values survive.
			if (this.ParentCompany != null)
			{
				// Users in the company's account get their role from the account, with account
				// admin taking precedence, or else from their company role.
				if (RequestingUser.AccountID == this.ParentCompany.AccountID)
				{
					ProjectConstants.Roles rl = ProjectConstants.Roles.No_Role;
					CompanyRole cr = null;
					if (RequestingUser.AccountRole == ProjectConstants.Roles.Account_Admin)
					{
						rl = ProjectConstants.Roles.Account_Admin;

					}
					else
					{
						//check the CompanyRole
						cr = RequestingUser.CompanyRoles.Find(RequestingUser.UserID, this.CompanyID);
						if (cr != null)
						{
							rl = cr.RoleID;

						}

					}
					// Account and company admins may view, enter values and edit quotas.
					// Department admins get view or edit rights only when this statistic is in
					// viewstats or editstats. Any other role changes nothing.
					switch (rl)
					{
						case ProjectConstants.Roles.Account_Admin:
						case ProjectConstants.Roles.Company_Admin:
							m_CanView = true;
							m_CanEnterValue = true;
							m_CanEditQuota = true;
                            break;
						case ProjectConstants.Roles.Dept_Admin:

							//set up permission flags based on what is in the view and edit lists
							if (viewstats.FindByID(this.StatisticID) != null)
							{
								m_CanView = true;

							}
							if (editstats.FindByID(this.StatisticID) != null)
							{
								m_CanEnterValue = true;
								m_CanEditQuota = true;
							}
							break;
					}
				}
				else
				{
					//check if have role of web user
					CompanyRole cr = RequestingUser.CompanyRoles.Find(RequestingUser.UserID, this.CompanyID);
					if (cr != null)
					{
						if (cr.RoleID == ProjectConstants.Roles.Web_User)
						{
							m_CanView = true;
						}
					}
				}
			}

		}

		/// <summary>
		/// Get list of formulas based on the equation implementation
		/// </summary>
		/// <returns>List of formulas</returns>
		public string[] GetEquationList(User RequestingUser)
		{
			System.Array equationList = null;

			try
			{
				// Builds an array of the equation text of each row the provider returns. It
				// returns null when the provider returns null. Errors are logged at level 1 and
				// not rethrown, so the result may be null, or an array filled only up to the
				// failing row.
				Common.dsStatistic equDS = myDataProvider.EquationGetListByStatisticID(RequestingUser.UserID, m_statisticID);
				if (equDS != null)
				{
					equationList = Array.CreateInstance(typeof(System.String), equDS.Equation.Count);

					int i = 0;
					foreach (Common.dsStatistic.EquationRow er in equDS.Equation.Rows)
					{
						string eq = er.Equation;
                        equationList.SetValue(eq.ToString(), i);
						i++;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex.Message, 1);
			}

            return (string[])equationList;
		}

		#endregion
	}
}
