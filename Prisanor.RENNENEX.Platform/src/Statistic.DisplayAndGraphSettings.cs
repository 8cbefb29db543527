/*
 * Formats, parses and gathers dependencies for statistics, and stores the per-period axis scale
 * settings used when they are graphed. Display and parsing switch on the statistic's unit type.
 * Fixed and unformatted values go through decimal format strings, while hours-and-minutes values
 * are held as a count of minutes and shown as H:MM. Combination and equation graphs are walked to
 * collect every statistic they draw on into a caller-supplied collection, and each equation
 * statistic's equations are loaded before recursing into it. GraphScaleSetting keeps one
 * PeriodScaleSetting per period type, filled from a dsStatistic row through the data provider or
 * reset to auto-scale defaults when no row exists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Localization;

/*****
 **   Statistic
 ****/

namespace Prisanor.RENNENEX.Platform
{
	public partial class Statistic : IComparable, IDatabaseConsumer
	{
		#region GraphDisplaySetting
		/// <summary>
		/// Holds a dash style and two line colours, LineColorUp and LineColorDown; the
		/// parameterless constructor starts them at Solid, Black and Red.
		/// </summary>
		[Serializable]
		public class GraphDisplaySetting
		{
			#region private vars
			private System.Drawing.Drawing2D.DashStyle _lineDashStyle;
			private System.Drawing.Color _lineColorUp;
			private System.Drawing.Color _lineColorDown;
			#endregion

			#region constructors
			public GraphDisplaySetting() 
			{
				_lineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				_lineColorUp = System.Drawing.Color.Black;
				_lineColorDown = System.Drawing.Color.Red;
			}
			#endregion

			#region Properties

			public System.Drawing.Drawing2D.DashStyle LineDashStyle
			{
				get
				{
					return _lineDashStyle;
				}
				set
				{
					_lineDashStyle = value;
				}
			}

			public System.Drawing.Color LineColorUp
			{
				get
				{
					return _lineColorUp;
				}
				set
				{
					_lineColorUp = value;
				}
			}

			public System.Drawing.Color LineColorDown
			{
				get
				{
					return _lineColorDown;
				}
				set
				{
					_lineColorDown = value;
				}
			}
			#endregion
		}
		#endregion

		#region Formatting functions
		/// <summary>
		/// Renders a stored value as text according to m_unitType, using the current culture;
		/// ForGraphScale selects shorter formats. A null value yields an empty string. Values go
		/// through Convert.ToDecimal, so numeric types and numeric strings are accepted and
		/// anything that cannot be converted throws.
		/// </summary>
		public string FormatEntryValue(object EntryValue, bool ForGraphScale)
		{
			int i = 0;
			string format = "";
			string strRet = "";

			if (EntryValue != null)
			{
				decimal temp = Convert.ToDecimal(EntryValue);
				if (m_unitType == StatUnitType.Fixed)
				{
					if (!ForGraphScale)
					{
						// Builds one mandatory decimal digit per configured place: m_numDecPlaces
						// = 2 gives "#,#0.00", so 1234.5 prints as "1,234.50".
						format = "#,#0.";
						for (i = 1; i <= m_numDecPlaces; i++)
							format = format + "0";
					}
					else
					{
						// On a graph scale the decimals are optional and at most four are kept:
						// 1234.5 prints as "1,234.5" and 1234 as "1,234".
						format = "#,#0.####";
					}
					strRet = temp.ToString(format);
				}
				else if (m_unitType == StatUnitType.Unformatted)
				{
					if (!ForGraphScale)
					{
						// Small magnitudes keep more precision: 3.14159 gives "3.1416", while
						// 1234.567 gives "1,234.57" because its absolute value is at least 10.
						if (Math.Abs(temp) < new decimal(10))
							format = "#,#0.####";
						else
							format = "#,#0.##";
					}
					else
					{
						// Up to six optional decimals, so 0.0000125 still shows as "0.000013"
						// instead of rounding to zero.
						format = "#,#0.######";
					}
					strRet = temp.ToString(format);
				}
				else
				{
					// The value is a count of minutes. The sign is removed here and put back as a
					// leading "-" at the end, so -135 prints as "-2:15" rather than "-2:-15".
					decimal calcTemp = Math.Abs(temp);
					// The decimal constructor here builds 60.0 (600 with scale 1), so hours is the
					// truncated whole number of hours: 135 minutes gives 2.
					long hours = (long)(calcTemp / new decimal(600, 0, 0, false, 1));
					// Remaining minutes, truncated: 135 - 120 = 15, and a fractional value such as
					// 135.7 also gives 15.
					long min = (long)(calcTemp - (decimal)(hours * 60));
					if (ForGraphScale)
					{
						// Whole hours drop the minutes when ForGraphScale is true: 120 prints as
						// "2", while 135 prints as "2:15".
						if (min != 0)
							strRet = hours.ToString("#0") + ":" + min.ToString("00");
						else
							strRet = hours.ToString("#0");
					}
					else
					{
						// Outside a graph scale the minutes are always shown with two digits, so
						// 120 prints as "2:00".
						strRet = hours.ToString("#0") + ":" + min.ToString("00");
					}
					if (temp < ((decimal)0))
						strRet = "-" + strRet;
				}
			}
			return strRet;
		}
		/// <summary>
		/// Works like the two-argument overload, but numbers are formatted with the caller's
		/// IFormatProvider, so group and decimal separators follow that culture. It differs in two
		/// cases: a fixed-unit scale keeps at most two optional decimals, and unformatted values
		/// always allow six optional decimals whatever ForGraphScale says. Hours-and-minutes output
		/// is built the same way and does not use the provider.
		/// </summary>
		public string FormatEntryValue(object EntryValue, bool ForGraphScale, System.IFormatProvider clientProvider)
		{
			int i = 0;
			string format = "";
			string strRet = "";

			if (EntryValue != null)
			{
				decimal temp = Convert.ToDecimal(EntryValue);
				if (m_unitType == StatUnitType.Fixed)
				{
					if (!ForGraphScale)
					{
						format = "#,#0.";
						for (i = 1; i <= m_numDecPlaces; i++)
							format = format + "0";
					}
					else
					{
						format = "#,#0.##";
					}
					strRet = temp.ToString(format, clientProvider);
				}
				else if (m_unitType == StatUnitType.Unformatted)
				{
					format = "#,#0.######";
					strRet = temp.ToString(format, clientProvider);
				}
				else
				{
					decimal calcTemp = Math.Abs(temp);
					long hours = (long)(calcTemp / new decimal(600, 0, 0, false, 1));
					long min = (long)(calcTemp - (decimal)(hours * 60));
					if (ForGraphScale)
					{
						if (min != 0)
							strRet = hours.ToString("#0") + ":" + min.ToString("00");
						else
							strRet = hours.ToString("#0");
					}
					else
					{
						strRet = hours.ToString("#0") + ":" + min.ToString("00");
					}
					if (temp < ((decimal)0))
						strRet = "-" + strRet;
				}
			}
			return strRet;
		}

		/// <summary>
		/// Converts user input into the stored decimal for this statistic's unit type. When the
		/// text cannot be read, it throws an Exception whose message is localized into the user's
		/// language. Fixed and unformatted input goes through decimal.TryParse with the current
		/// culture; hours-and-minutes text goes through Utilities.HoursMinutesStringToDecimal. Any
		/// other unit type returns 0 without reading val. user is only dereferenced on a failure
		/// path.
		/// </summary>
		public decimal ParseValue(User user, string val)
		{

			decimal result = 0;
			switch (this.UnitType)
			{
				case StatUnitType.Unformatted:
				case StatUnitType.Fixed:
					if (!decimal.TryParse(val, out result))
					{
						throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(user.Language, "Exception", "EntryNotNumeric"), val));
					}
					break;
				case StatUnitType.HoursMinutes:
					try
					{
						result = Utilities.HoursMinutesStringToDecimal(val);
					}
					catch (Exception ex)
					{
						// The converter reports failures through the exception message. The two
						// known messages become localized user-facing text with the offending
						// input inserted, and any other exception propagates.
						if (ex.Message == "EntryNotNumeric")
							throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(user.Language, "Exception", "EntryNotNumeric"), val));
						else if (ex.Message == "TooManyParts")
							throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(user.Language, "Exception", "EntryHoursMinutesNotInCorrectFormat"), val));
						else
							throw ex;
					}
					break;
				default:
					break;
			}
			return result;
		}



		/// <summary>
		/// Non-throwing counterpart of ParseValue. It returns false whenever ParseValue would
		/// reject the input, leaving decval at 0. An unrecognised unit type returns true with
		/// decval 0.
		/// </summary>
		public bool TryParseValue(User user, string val, out decimal decval)
		{
			decval = 0;
			switch (this.UnitType)
			{
				case StatUnitType.Unformatted:
				case StatUnitType.Fixed:
					if (!decimal.TryParse(val, out decval))
					{
						return false;
					}
					break;
				case StatUnitType.HoursMinutes:
					try
					{
						decval = Utilities.HoursMinutesStringToDecimal(val);
					}
					catch (Exception)
					{
						// Every exception from the hours-minutes converter counts as a parse
						// failure, whatever its message.
						return false;
					}
					break;
				default:
					break;
			}
			return true;
		}
	
		#endregion

		#region Calculation Order functions
		/// <summary>
		/// Returns seniorCount as passed; the ref argument is not changed.
		/// </summary>
		public long GetCalculationOrder(ref long seniorCount)
		{
			return seniorCount;
		}
		#endregion

		#region Combinations
		/// <summary>
		/// Collects the statistics that a combination graph's four member slots point to into
		/// ParentCollection, expanding equation members into their own sub-statistics. It logs and
		/// throws ApplicationException in three cases: this is not a combination graph, it has no
		/// combination settings, or no member has a statistic. Results arrive through
		/// ParentCollection, which must be non-null; the returned collection only carries this
		/// statistic's data provider.
		/// </summary>
		public Statistics GetCombinationSubStatistics(User RequestingUser, DateTime StartingDate, DateTime EndingDate, Statistics ParentCollection)
		{
			Statistics stats = new Statistics();
			stats.myDataProvider = myDataProvider;
			try
			{
				//Sanity checks
				if (m_graphType != StatGraphType.Combination)
				{
					string msg = "this is not Combination Graph.";
					throw new ApplicationException(msg);
				}
				if (m_combinationGraphSettings == null)
				{
					string msg = "there is no CombinationGraphSettings object.";
					throw new ApplicationException(msg);
				}
				// The first check rejects settings where all four slots are empty. The second also
				// rejects slots that exist but have no attached Statistic.
				if (m_combinationGraphSettings.CombinationGraphMember1 == null && m_combinationGraphSettings.CombinationGraphMember2 == null
					&& m_combinationGraphSettings.CombinationGraphMember3 == null && m_combinationGraphSettings.CombinationGraphMember4 == null)
				{
					string msg = "all the combinationGraphMembers are null.";
					throw new ApplicationException(msg);
				}
				if ((m_combinationGraphSettings.CombinationGraphMember1 == null || m_combinationGraphSettings.CombinationGraphMember1.Statistic == null)
					&& (m_combinationGraphSettings.CombinationGraphMember2 == null || m_combinationGraphSettings.CombinationGraphMember2.Statistic == null)
					&& (m_combinationGraphSettings.CombinationGraphMember3 == null || m_combinationGraphSettings.CombinationGraphMember3.Statistic == null)
					&& (m_combinationGraphSettings.CombinationGraphMember4 == null || m_combinationGraphSettings.CombinationGraphMember4.Statistic == null))
				{
					string msg = "all the combinationGraphMembers' statistics are null. Was the statistic loaded properly?";
					throw new ApplicationException(msg);
				}


				// s is shared across the four blocks and is only reassigned when a slot has a
				// statistic, so an empty slot re-examines the previous member. The Contains check
				// then stops that member from being added twice.
				Statistic s = null;

				// Combination Member 1
				if (m_combinationGraphSettings.CombinationGraphMember1 != null && m_combinationGraphSettings.CombinationGraphMember1.Statistic != null)
					s = m_combinationGraphSettings.CombinationGraphMember1.Statistic;
				// Only saved statistics (ID above 0) that are not already collected are added. The
				// Contains check also keeps the equation expansion from running twice for the same
				// statistic.
				if (s != null && s.StatisticID > 0)
					if (!ParentCollection.Contains(s))
					{
						ParentCollection.Add(s);
						if (s.GraphType == StatGraphType.Equation)
						{
							// Equations are loaded before expansion so GetEquationSubStatistics
							// has equations to filter by date. The expansion adds its
							// sub-statistics into the same ParentCollection.
							s.Equations.Load(RequestingUser, s);
							s.GetEquationSubStatistics(RequestingUser, StartingDate, EndingDate, ParentCollection);
						}
					}

				// Combination Member 2
				if (m_combinationGraphSettings.CombinationGraphMember2 != null && m_combinationGraphSettings.CombinationGraphMember2.Statistic != null)
					s = m_combinationGraphSettings.CombinationGraphMember2.Statistic;
				if (s != null && s.StatisticID > 0)
					if (!ParentCollection.Contains(s))
					{
						ParentCollection.Add(s);
						if (s.GraphType == StatGraphType.Equation)
						{
							s.Equations.Load(RequestingUser, s);
							s.GetEquationSubStatistics(RequestingUser, StartingDate, EndingDate, ParentCollection);
						}
					}

				// Combination Member 3
				if (m_combinationGraphSettings.CombinationGraphMember3 != null && m_combinationGraphSettings.CombinationGraphMember3.Statistic != null)
					s = m_combinationGraphSettings.CombinationGraphMember3.Statistic;
				if (s != null && s.StatisticID > 0)
					if (!ParentCollection.Contains(s))
					{
						ParentCollection.Add(s);
						if (s.GraphType == StatGraphType.Equation)
						{
							s.Equations.Load(RequestingUser, s);
							s.GetEquationSubStatistics(RequestingUser, StartingDate, EndingDate, ParentCollection);
						}
					}

				// Combination Member 4
				if (m_combinationGraphSettings.CombinationGraphMember4 != null && m_combinationGraphSettings.CombinationGraphMember4.Statistic != null)
					s = m_combinationGraphSettings.CombinationGraphMember4.Statistic;
				if (s != null && s.StatisticID > 0)
					if (!ParentCollection.Contains(s))
					{
						ParentCollection.Add(s);
						if (s.GraphType == StatGraphType.Equation)
						{
							s.Equations.Load(RequestingUser, s);
							s.GetEquationSubStatistics(RequestingUser, StartingDate, EndingDate, ParentCollection);
						}
					}
			}
			catch (Exception ex)
			{
				// Every failure is logged with the method name and rethrown, so callers still see
				// it.
				Logger.Log("Statistic.GetCombinationSubStatistics() - " + ex.Message, (int)LogPriority.Priority.Error);
				throw ex;
			}
			return stats;
		}
		#endregion

		#region Equations
		/// <summary>
		/// Returns the distinct statistics that this statistic's equations reference within
		/// StartDate..EndDate, including those reached through nested equation statistics. Standard
		/// statistics are added directly. Equation statistics are added, have their equations
		/// loaded, and are expanded recursively, with their results merged without duplicates.
		/// Elements whose statistic has any other graph type are left out.
		/// </summary>
		public Statistics GetEquationSubStatistics(User RequestingUser, DateTime StartDate, DateTime EndDate)
		{
			Statistics stats = new Statistics();
			stats.myDataProvider = myDataProvider;

			// Only the equations that GetEquationsInDateRange returns for this window are scanned,
			// so the result can change with the dates.
			Equations equations = m_equations.GetEquationsInDateRange(StartDate, EndDate);

			foreach (Equation e in equations)
			{
				foreach (Equation.EquationElement ee in e.Elements)
				{
					if (ee.IsStatistic())
					{
						Statistic s = ee.Statistic;
						// A statistic already collected is skipped entirely, which also prevents
						// expanding the same equation statistic twice within this call.
						if (!stats.Contains(s))
						{
							if (s.GraphType == StatGraphType.Standard)
							{
								stats.Add(s);
							}
							else if (s.GraphType == StatGraphType.Equation)
							{
								stats.Add(s);
								s.Equations.Load(RequestingUser, s);
								// Each recursive call builds a fresh collection, so duplicates
								// from the nested result are filtered here before merging.
								Statistics subStats = s.GetEquationSubStatistics(RequestingUser, StartDate, EndDate);
								foreach (Statistic ss in subStats)
								{
									if (!stats.Contains(ss))
										stats.Add(ss);
								}
							}
						}
					}
				}
			}

			return stats;
		}


		/// <summary>
		/// Go through the equations of this statistic within the given timeframe, get the statistics
		///   for each of the equation elements and add them to the list if they are not already in it.
		///   Statistics of equation elements are also added to the parent collection, and equation statistics are followed recursively.
		/// </summary>
		/// <param name="RequestingUser">logged in user</param>
		/// <returns>Statistics collection that represents the statistics to populate equations for</returns>
		public Statistics GetEquationSubStatistics(User RequestingUser, DateTime StartingDate, DateTime EndingDate, Statistics ParentCollection)
		{
			//initialize the collections
			Statistics stats = new Statistics();
			stats.myDataProvider = myDataProvider;
			try
			{
				Equations equations = m_equations.GetEquationsInDateRange(StartingDate, EndingDate);
				foreach (Equation e in equations)
				{
					foreach (Equation.EquationElement ee in e.Elements)
					{
						if (ee.IsStatistic())
						{
							Statistic s = ee.Statistic;
							// Every referenced statistic is added regardless of graph type. The
							// three-argument overload, by contrast, keeps only Standard and
							// Equation statistics.
							if (!stats.Contains(s))
								stats.Add(ee.Statistic);
							// ParentCollection is the accumulator shared across the whole
							// recursion; the local stats only lists this statistic's direct
							// references.
							if (!ParentCollection.Contains(s))
								ParentCollection.Add(s);
							// Equation statistics are expanded each time they are referenced, even
							// when ParentCollection already holds them. The nested call adds what
							// it finds to ParentCollection, which is why its return value is not
							// merged into stats.
							if (s.GraphType == StatGraphType.Equation)
							{
								s.Equations.Load(RequestingUser, s);
								Statistics subStats = s.GetEquationSubStatistics(RequestingUser, StartingDate, EndingDate, ParentCollection);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Logged with the method name and rethrown to the caller.
				Logger.Log("Statistic.GetEquationSubSatistics() - " + ex.Message, (int)LogPriority.Priority.Error);
				throw ex;
			}
			return stats;
		}

		public Equations GetEquationCollection(User RequestingUser)
		{
			Equations retEquations = new Equations();
			retEquations.myDataProvider = myDataProvider;

			return retEquations;
		}

		public Equation GetEquation(User RequestingUser, long equationID)
		{
			Equation eResult = null;
			return eResult;
		}

		#endregion

		/// <summary>
		/// Returns m_name, so converting a Statistic to a string yields its name.
		/// </summary>
		public override string ToString()
		{
			return m_name;
		}

		#region GraphScaleSetting

		[Serializable]
		public partial class GraphScaleSetting : IDatabaseConsumer
		{
			#region private vars
			/// <summary>
			/// One scale setting per period type. The constructor creates each with its own period
			/// type, and PeriodSettingSet routes a replacement into the slot named by its
			/// PeriodType.
			/// </summary>
			private PeriodScaleSetting _dailyScaleSetting;
			private PeriodScaleSetting _weeklyScaleSetting;
			private PeriodScaleSetting _biWeeklyScaleSetting;
			private PeriodScaleSetting _semiMonthlyScaleSetting;
			private PeriodScaleSetting _monthlyScaleSetting;
			private PeriodScaleSetting _quarterlyScaleSetting;
			private PeriodScaleSetting _yearlyScaleSetting;
			private Statistic m_parentStatistic;
			/// <summary>
			/// Key of the stored row. It is kept in step with m_parentStatistic when the parent is
			/// set through the constructor or the ParentStatistic property, but Fill and the
			/// StatisticID setter write it directly.
			/// </summary>
			private long m_statisticID;
			private DateTime m_lastUpdateDate;
			#endregion

			#region Constructors and/or Initialization
			public GraphScaleSetting()
			{
				_dailyScaleSetting = new PeriodScaleSetting(StatPeriodType.Daily);
				_weeklyScaleSetting = new PeriodScaleSetting(StatPeriodType.Weekly);
				_biWeeklyScaleSetting = new PeriodScaleSetting(StatPeriodType.BiWeekly);
				_semiMonthlyScaleSetting = new PeriodScaleSetting(StatPeriodType.SemiMonthly);
				_monthlyScaleSetting = new PeriodScaleSetting(StatPeriodType.Monthly);
				_quarterlyScaleSetting = new PeriodScaleSetting(StatPeriodType.Quarterly);
				_yearlyScaleSetting = new PeriodScaleSetting(StatPeriodType.Yearly);
				m_parentStatistic = null;
				m_statisticID = 0;
				// Starts at the SQL Server minimum date, the same value Load gives its defaults
				// when no row exists.
				m_lastUpdateDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
				IsSynced = false;
			}
			/// <summary>
			/// Chains to the parameterless constructor for the defaults, then takes the parent's
			/// ID; a null parent leaves the ID at 0.
			/// </summary>
			public GraphScaleSetting(Statistic ParentStat)
				: this()
			{
				m_parentStatistic = ParentStat;
				if (ParentStat != null)
					m_statisticID = ParentStat.StatisticID;
			}
			#endregion

			#region Business Rules
			/// <summary>
			/// Picks the setting for the given period. An unrecognised period falls back to the
			/// weekly setting, as PeriodSettingGet does.
			/// </summary>
			public Prisanor.RENNENEX.Platform.Statistic.GraphScaleSetting.PeriodScaleSetting GetTheGraphScaleSettings(Prisanor.RENNENEX.Platform.Statistic.StatPeriodType period, DateTime endDate, int numOfPeriods)
			{
				switch (period)
				{
					case StatPeriodType.Daily:
						return this.DailyScaleSetting;
					case StatPeriodType.Weekly:
						return this.WeeklyScaleSetting;
					case StatPeriodType.BiWeekly:
						return this.BiWeeklyScaleSetting;
					case StatPeriodType.SemiMonthly:
						return this.SemiMonthlyScaleSetting;
					case StatPeriodType.Monthly:
						return this.MonthlyScaleSetting;
					case StatPeriodType.Quarterly:
						return this.QuarterlyScaleSetting;
					case StatPeriodType.Yearly:
						return this.YearlyScaleSetting;
					default:
						return this.WeeklyScaleSetting;
				}
			}
			#endregion

			#region Public Functions
			/// <summary>
			/// Excluded from XML serialization; setting it also passes the provider on through
			/// SetChildDataProviders.
			/// </summary>
			[System.Xml.Serialization.XmlIgnore]
			public IDataProvider myDataProvider
			{
				get
				{
					return _dataProvider;
				}
				set
				{
					_dataProvider = value;
					SetChildDataProviders(_dataProvider);
				}
			}


			private void SetChildDataProviders(IDataProvider dp)
			{
			}

			public PeriodScaleSetting DailyScaleSetting { get { return _dailyScaleSetting; } set { _dailyScaleSetting = value; } }
			public PeriodScaleSetting WeeklyScaleSetting { get { return _weeklyScaleSetting; } set { _weeklyScaleSetting = value; } }
			public PeriodScaleSetting BiWeeklyScaleSetting { get { return _biWeeklyScaleSetting; } set { _biWeeklyScaleSetting = value; } }
			public PeriodScaleSetting SemiMonthlyScaleSetting { get { return _semiMonthlyScaleSetting; } set { _semiMonthlyScaleSetting = value; } }
			public PeriodScaleSetting MonthlyScaleSetting { get { return _monthlyScaleSetting; } set { _monthlyScaleSetting = value; } }
			public PeriodScaleSetting QuarterlyScaleSetting { get { return _quarterlyScaleSetting; } set { _quarterlyScaleSetting = value; } }
			public PeriodScaleSetting YearlyScaleSetting { get { return _yearlyScaleSetting; } set { _yearlyScaleSetting = value; } }


			/// <summary>
			/// Same lookup as GetTheGraphScaleSettings but by field. The weekly setting is the
			/// starting value, so any period type not listed returns it.
			/// </summary>
			public PeriodScaleSetting PeriodSettingGet(Statistic.StatPeriodType PeriodType)
			{
				PeriodScaleSetting returnPeriodSetting = this._weeklyScaleSetting;
				switch (PeriodType)
				{
					case Statistic.StatPeriodType.Daily:
						returnPeriodSetting = _dailyScaleSetting;
						break;
					case Statistic.StatPeriodType.Weekly:
						returnPeriodSetting = _weeklyScaleSetting;
						break;

					case Statistic.StatPeriodType.BiWeekly:
						returnPeriodSetting = _biWeeklyScaleSetting;
						break;
					case Statistic.StatPeriodType.SemiMonthly:
						returnPeriodSetting = _semiMonthlyScaleSetting;
						break;
					case Statistic.StatPeriodType.Monthly:
						returnPeriodSetting = _monthlyScaleSetting;
						break;

					case Statistic.StatPeriodType.Quarterly:
						returnPeriodSetting = _quarterlyScaleSetting;
						break;
					case Statistic.StatPeriodType.Yearly:
						returnPeriodSetting = _yearlyScaleSetting;
						break;
				}
				return returnPeriodSetting;
			}

			/// <summary>
			/// Stores the value in the slot matching its own PeriodType, replacing that period's
			/// setting object. A null argument throws NullReferenceException when its PeriodType is
			/// read, and an unlisted period throws ArgumentOutOfRangeException.
			/// </summary>
			public void PeriodSettingSet(PeriodScaleSetting PeriodScaleSettingValue)
			{
				switch (PeriodScaleSettingValue.PeriodType)
				{
					case Statistic.StatPeriodType.Daily:
						_dailyScaleSetting = PeriodScaleSettingValue;
						break;
					case Statistic.StatPeriodType.Weekly:
						_weeklyScaleSetting = PeriodScaleSettingValue;
						break;

					case Statistic.StatPeriodType.BiWeekly:
						_biWeeklyScaleSetting = PeriodScaleSettingValue;
						break;
					case Statistic.StatPeriodType.SemiMonthly:
						_semiMonthlyScaleSetting = PeriodScaleSettingValue;
						break;
					case Statistic.StatPeriodType.Monthly:
						_monthlyScaleSetting = PeriodScaleSettingValue;
						break;

					case Statistic.StatPeriodType.Quarterly:
						_quarterlyScaleSetting = PeriodScaleSettingValue;
						break;
					case Statistic.StatPeriodType.Yearly:
						_yearlyScaleSetting = PeriodScaleSettingValue;
						break;
					default:
						throw new ArgumentOutOfRangeException("Unknown PeriodType value.");
				}
			}

			/// <summary>
			/// Setting a non-null parent also copies its StatisticID; setting null leaves the last
			/// ID in place.
			/// </summary>
			public Statistic ParentStatistic
			{
				get
				{
					return m_parentStatistic;
				}
				set
				{
					m_parentStatistic = value;
					if (m_parentStatistic != null)
						m_statisticID = m_parentStatistic.StatisticID;
				}
			}

			/// <summary>
			/// Writable on its own, so it can differ from ParentStatistic.StatisticID until the
			/// parent is set again.
			/// </summary>
			public long StatisticID
			{
				get
				{
					return m_statisticID;
				}
				set
				{
					m_statisticID = value;
				}
			}

			public DateTime LastUpdateDate
			{
				get
				{
					return m_lastUpdateDate;
				}
				set
				{
					m_lastUpdateDate = value;
				}
			}

			/// <summary>
			/// Deletes the parent statistic's stored scale settings through the data provider and
			/// returns 0, or returns -300 when no user is given. The user's data provider, when
			/// present, replaces this instance's. A missing parent statistic or parent company is
			/// logged and raised as NullReferenceException before anything is deleted. The row is
			/// identified by the requesting user's ID and the parent statistic's ID.
			/// </summary>
			public int Delete(User RequestingUser, long StatisticID)
			{
				if (RequestingUser == null)
					return -300;

				if (RequestingUser.myDataProvider != null)
					myDataProvider = RequestingUser.myDataProvider;
				if (m_parentStatistic == null)
				{
					String strErr = "Statistic.GraphScaleSetting.Delete() - There is no ParentStatistic object.";
					Logger.Log(strErr, (int)LogPriority.Priority.Error);
					throw new NullReferenceException(strErr);
				}
				if (m_parentStatistic.ParentCompany == null)
				{
					String strErr = "Statistic.GraphScaleSetting.Delete() - the ParentStatistic does NOT have a ParentCompany object.";
					Logger.Log(strErr, (int)LogPriority.Priority.Error);
					throw new NullReferenceException(strErr);
				}

				myDataProvider.GraphScaleSettingDelete(RequestingUser.UserID, m_parentStatistic.StatisticID);
				return 0;
			}

			/// <summary>
			/// Copies the row first and then attaches the parent by field, so m_statisticID keeps
			/// the row's value rather than the parent's.
			/// </summary>
			public void Fill(dsStatistic.GraphScaleSettingRow thisGraphScaleSettingRow, Statistic ParentStatistic)
			{
				Fill(thisGraphScaleSettingRow);
				m_parentStatistic = ParentStatistic;
			}
			/// <summary>
			/// For each of the seven periods, copies six values from the matching row columns into
			/// the existing setting objects: the auto-scale flag, vertical divisions, top, bottom,
			/// units per division and Viable. It then copies the update date and sync flag. The
			/// parent statistic is left as it was.
			/// </summary>
			public void Fill(dsStatistic.GraphScaleSettingRow thisGraphScaleSettingRow)
			{
				m_statisticID = thisGraphScaleSettingRow.StatisticID;
				_dailyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.DailyIsAutoScale;
				_dailyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.DailyVerticalDivisions;
				_dailyScaleSetting.Top = thisGraphScaleSettingRow.DailyTop;
				_dailyScaleSetting.Bottom = thisGraphScaleSettingRow.DailyBottom;
				_dailyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.DailyUnitsPerYDivision;
				_dailyScaleSetting.Viable = thisGraphScaleSettingRow.DailyViable;


				_weeklyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.WeeklyIsAutoScale;
				_weeklyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.WeeklyVerticalDivisions;
				_weeklyScaleSetting.Top = thisGraphScaleSettingRow.WeeklyTop;
				_weeklyScaleSetting.Bottom = thisGraphScaleSettingRow.WeeklyBottom;
				_weeklyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.WeeklyUnitsPerYDivision;
				_weeklyScaleSetting.Viable = thisGraphScaleSettingRow.WeeklyViable;

				_biWeeklyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.BiWeeklyIsAutoScale;
				_biWeeklyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.BiWeeklyVerticalDivisions;
				_biWeeklyScaleSetting.Top = thisGraphScaleSettingRow.BiWeeklyTop;
				_biWeeklyScaleSetting.Bottom = thisGraphScaleSettingRow.BiWeeklyBottom;
				_biWeeklyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.BiWeeklyUnitsPerYDivision;
				_biWeeklyScaleSetting.Viable = thisGraphScaleSettingRow.BiWeeklyViable;

				_semiMonthlyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.SemiMonthlyIsAutoScale;
				_semiMonthlyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.SemiMonthlyVerticalDivisions;
				_semiMonthlyScaleSetting.Top = thisGraphScaleSettingRow.SemiMonthlyTop;
				_semiMonthlyScaleSetting.Bottom = thisGraphScaleSettingRow.SemiMonthlyBottom;
				_semiMonthlyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.SemiMonthlyUnitsPerYDivision;
				_semiMonthlyScaleSetting.Viable = thisGraphScaleSettingRow.SemiMonthlyViable;

				_monthlyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.MonthlyIsAutoScale;
				_monthlyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.MonthlyVerticalDivisions;
				_monthlyScaleSetting.Top = thisGraphScaleSettingRow.MonthlyTop;
				_monthlyScaleSetting.Bottom = thisGraphScaleSettingRow.MonthlyBottom;
				_monthlyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.MonthlyUnitsPerYDivision;
				_monthlyScaleSetting.Viable = thisGraphScaleSettingRow.MonthlyViable;

				_quarterlyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.QuarterlyIsAutoScale;
				_quarterlyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.QuarterlyVerticalDivisions;
				_quarterlyScaleSetting.Top = thisGraphScaleSettingRow.QuarterlyTop;
				_quarterlyScaleSetting.Bottom = thisGraphScaleSettingRow.QuarterlyBottom;
				_quarterlyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.QuarterlyUnitsPerYDivision;
				_quarterlyScaleSetting.Viable = thisGraphScaleSettingRow.QuarterlyViable;

				_yearlyScaleSetting.IsAutoScale = thisGraphScaleSettingRow.YearlyIsAutoScale;
				_yearlyScaleSetting.VerticalDivisions = thisGraphScaleSettingRow.YearlyVerticalDivisions;
				_yearlyScaleSetting.Top = thisGraphScaleSettingRow.YearlyTop;
				_yearlyScaleSetting.Bottom = thisGraphScaleSettingRow.YearlyBottom;
				_yearlyScaleSetting.UnitsPerYDivision = thisGraphScaleSettingRow.YearlyUnitsPerYDivision;
				_yearlyScaleSetting.Viable = thisGraphScaleSettingRow.YearlyViable;

				m_lastUpdateDate = thisGraphScaleSettingRow.LastUpdateDate;
				IsSynced = thisGraphScaleSettingRow.IsSynced;
			}

			/// <summary>
			/// Reads this statistic's scale settings through the data provider and fills from the
			/// first returned row, or resets every period to defaults when there is none; both
			/// outcomes return 1. A null user returns 0 and changes nothing. ParentStatistic must
			/// be non-null because its ID is read for the query.
			/// </summary>
			public int Load(User RequestingUser, Statistic ParentStatistic)
			{
				int res = 0;
				if (RequestingUser == null)
					return res;

				// The user's provider takes precedence. Without one, the provider already set on
				// this instance is used and must exist.
				if (RequestingUser.myDataProvider != null)
					myDataProvider = RequestingUser.myDataProvider;
				dsStatistic ds = myDataProvider.GraphScaleSettingGet(RequestingUser.UserID, ParentStatistic.StatisticID);
				if (ds.GraphScaleSetting.Count > 0)
				{
					Fill(ds.GraphScaleSetting[0], ParentStatistic);
					res = 1;
				}
				else
				{
					// Defaults for a statistic with no saved row: auto-scale on, 10 vertical
					// divisions, and zero for top, bottom, units per division and Viable, repeated
					// for each period.
					_dailyScaleSetting.IsAutoScale = true;
					_dailyScaleSetting.VerticalDivisions = 10;
					_dailyScaleSetting.Top = 0;
					_dailyScaleSetting.Bottom = 0;
					_dailyScaleSetting.UnitsPerYDivision = 0;
					_dailyScaleSetting.Viable = 0;

					_weeklyScaleSetting.IsAutoScale = true;
					_weeklyScaleSetting.VerticalDivisions = 10;
					_weeklyScaleSetting.Top = 0;
					_weeklyScaleSetting.Bottom = 0;
					_weeklyScaleSetting.UnitsPerYDivision = 0;
					_weeklyScaleSetting.Viable = 0;

					_biWeeklyScaleSetting.IsAutoScale = true;
					_biWeeklyScaleSetting.VerticalDivisions = 10;
					_biWeeklyScaleSetting.Top = 0;
					_biWeeklyScaleSetting.Bottom = 0;
					_biWeeklyScaleSetting.UnitsPerYDivision = 0;
					_biWeeklyScaleSetting.Viable = 0;

					_semiMonthlyScaleSetting.IsAutoScale = true;
					_semiMonthlyScaleSetting.VerticalDivisions = 10;
					_semiMonthlyScaleSetting.Top = 0;
					_semiMonthlyScaleSetting.Bottom = 0;
					_semiMonthlyScaleSetting.UnitsPerYDivision = 0;
					_semiMonthlyScaleSetting.Viable = 0;

					_monthlyScaleSetting.IsAutoScale = true;
					_monthlyScaleSetting.VerticalDivisions = 10;
					_monthlyScaleSetting.Top = 0;
					_monthlyScaleSetting.Bottom = 0;
					_monthlyScaleSetting.UnitsPerYDivision = 0;
					_monthlyScaleSetting.Viable = 0;

					_quarterlyScaleSetting.IsAutoScale = true;
					_quarterlyScaleSetting.VerticalDivisions = 10;
					_quarterlyScaleSetting.Top = 0;
					_quarterlyScaleSetting.Bottom = 0;
					_quarterlyScaleSetting.UnitsPerYDivision = 0;
					_quarterlyScaleSetting.Viable = 0;

					_yearlyScaleSetting.IsAutoScale = true;
					_yearlyScaleSetting.VerticalDivisions = 10;
					_yearlyScaleSetting.Top = 0;
					_yearlyScaleSetting.Bottom = 0;
					_yearlyScaleSetting.UnitsPerYDivision = 0;
					_yearlyScaleSetting.Viable = 0;

					// Marked unsynced with the minimum date, as a new instance would be. The
					// parent is set through the property so m_statisticID follows it.
					IsSynced = false;
					this.ParentStatistic = ParentStatistic;
					LastUpdateDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
					res = 1;
				}
				return res;
			}

			/// <summary>
			/// Provider used by Load and Delete; it is replaced by the requesting user's provider
			/// whenever that user has one.
			/// </summary>
			private IDataProvider _dataProvider;
			private bool _isSynced;
			/// <summary>
			/// Gets or sets a value indicating whether this instance is synced.
			/// </summary>
			/// <value><c>true</c> if this instance is synced; otherwise, <c>false</c>.</value>
			public bool IsSynced
			{
				get
				{
					return _isSynced;
				}
				set
				{
					_isSynced = value;
				}
			}
			#endregion
		}
		#endregion
	}
}
