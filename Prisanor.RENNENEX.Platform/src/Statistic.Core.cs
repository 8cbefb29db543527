using System;
using System.Globalization;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// Core part of Statistic: the fields and properties the other parts work on, the constructor,
	/// the loaders by ID and the automatic graph scale.
	/// </summary>
	public partial class Statistic : IComparable, IDatabaseConsumer
	{
		#region private vars
		private long m_statisticID;
		private long m_companyID;
		private Company m_parentCompany;
		private long m_postID;
		private Post m_assignedPost;
		private string m_abbreviation;
		private string m_name;
		private string m_description;
		private StatGraphType m_graphType;
		private StatUnitType m_unitType;
		private int m_numDecPlaces;
		private string m_numberPrefix;
		private string m_measurement;
		private StatPeriodType m_period;
		private string m_sumbycategory;
		private string m_category;
		private bool m_informationCenter;
		private bool m_upsideDown;
		private bool m_addsValues;
		private bool m_randomPeriod;
		private int m_entryOrder;
		private int m_displayOrder;
		private DateTime m_lastRecalcTime;
		private DateTime m_lastUpdateDate;
		private DateTime m_entryClosedDate;
		private bool m_isPrivate;
		private bool m_isActive;
		private bool m_isSynced;
		private bool m_enableWebAccess;
		private long m_statisticWebID;
		private CombinationGraph m_combinationGraphSettings;
		private GraphScaleSetting m_scaleSetting;
		private Equations m_equations;
		private Entries m_entries;
		private Entries m_dailyEntries;
		private Entries m_weeklyEntries;
		private Entries m_biWeeklyEntries;
		private Entries m_semiMonthlyEntries;
		private Entries m_monthlyEntries;
		private Entries m_quarterlyEntries;
		private Entries m_yearlyEntries;
		private Quotas m_quotas;
		private Statistics m_subStats;
		private ConditionWriteups m_conditionWriteupHistory;
		private IDataProvider _dataProvider;

		// Rights of the requesting user, set by PopulateRightsProperties*.
		private bool m_CanCreate;
		private bool m_CanView;
		private bool m_CanEdit;
		private bool m_CanDelete;
		private bool m_CanTakeOwnership;
		private bool m_CanEnterValue;
		private bool m_CanEditQuota;
		private bool m_CanCreateCondition;
		private bool m_CanEditCondition;
		private bool mUserCanCreateNote;
		private bool mUserCanViewNote;
		private bool mUserCanEditNote;
		private bool mUserCanDeleteNote;
		#endregion

		#region constructor
		/// <summary>
		/// A new statistic is a Standard, Unformatted, Weekly one with empty texts, an empty
		/// combination setting and empty child collections, so nothing the other parts read is null.
		/// </summary>
		public Statistic()
		{
			m_abbreviation = "";
			m_name = "";
			m_description = "";
			m_numberPrefix = "";
			m_measurement = "";
			m_category = "";
			m_sumbycategory = "";
			m_graphType = StatGraphType.Standard;
			m_unitType = StatUnitType.Unformatted;
			m_period = StatPeriodType.Weekly;
			m_isActive = true;
			m_lastRecalcTime = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			m_lastUpdateDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			m_entryClosedDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			m_combinationGraphSettings = new CombinationGraph();
			m_scaleSetting = new GraphScaleSetting(this);
			m_equations = new Equations();
			m_entries = NewEntries();
			m_dailyEntries = NewEntries();
			m_weeklyEntries = NewEntries();
			m_biWeeklyEntries = NewEntries();
			m_semiMonthlyEntries = NewEntries();
			m_monthlyEntries = NewEntries();
			m_quarterlyEntries = NewEntries();
			m_yearlyEntries = NewEntries();
			m_quotas = new Quotas();
			m_subStats = new Statistics();
			m_conditionWriteupHistory = new ConditionWriteups();
			m_conditionWriteupHistory.ParentStatistic = this;
		}

		private Entries NewEntries()
		{
			Entries entries = new Entries();
			entries.ParentStatistic = this;
			return entries;
		}
		#endregion

		#region properties
		[XmlIgnore]
		public IDataProvider myDataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				_dataProvider = value;
				// The statistic and everything it holds share one provider.
				SetChildDataProviders(_dataProvider);
			}
		}

		private void SetChildDataProviders(IDataProvider dp)
		{
			m_scaleSetting.myDataProvider = dp;
			m_equations.myDataProvider = dp;
			m_entries.myDataProvider = dp;
			m_dailyEntries.myDataProvider = dp;
			m_weeklyEntries.myDataProvider = dp;
			m_biWeeklyEntries.myDataProvider = dp;
			m_semiMonthlyEntries.myDataProvider = dp;
			m_monthlyEntries.myDataProvider = dp;
			m_quarterlyEntries.myDataProvider = dp;
			m_yearlyEntries.myDataProvider = dp;
			m_quotas.myDataProvider = dp;
			m_subStats.myDataProvider = dp;
			m_conditionWriteupHistory.myDataProvider = dp;
		}

		public long StatisticID { get { return m_statisticID; } }
		public long CompanyID { get { return m_companyID; } }
		public Company ParentCompany { get { return m_parentCompany; } set { m_parentCompany = value; } }
		public long PostID { get { return m_postID; } }
		public string Abbreviation { get { return m_abbreviation; } }
		public string Name { get { return m_name; } }
		public string Description { get { return m_description; } }
		public StatGraphType GraphType { get { return m_graphType; } }
		public StatUnitType UnitType { get { return m_unitType; } }
		public int NumDecPlaces { get { return m_numDecPlaces; } }
		public StatPeriodType Period { get { return m_period; } }
		public string Category { get { return m_category; } }
		public string SumByCategory { get { return m_sumbycategory; } }
		public bool InformationCenter { get { return m_informationCenter; } }
		public bool UpsideDown { get { return m_upsideDown; } }
		public bool AddsValues { get { return m_addsValues; } }
		public int EntryOrder { get { return m_entryOrder; } }
		public int DisplayOrder { get { return m_displayOrder; } }
		public bool IsPrivate { get { return m_isPrivate; } }
		public bool IsActive { get { return m_isActive; } }
		public bool EnableWebAccess { get { return m_enableWebAccess; } }
		public long StatisticWebID { get { return m_statisticWebID; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }
		public string NumberPrefix { get { return m_numberPrefix; } }
		public string Measurement { get { return m_measurement; } }
		public Post AssignedPost { get { return m_assignedPost; } }
		public DateTime EntryClosedDate { get { return m_entryClosedDate; } set { m_entryClosedDate = value; } }
		public CombinationGraph CombinationGraphSettings { get { return m_combinationGraphSettings; } set { m_combinationGraphSettings = value; } }
		public GraphScaleSetting ScaleSetting { get { return m_scaleSetting; } set { m_scaleSetting = value; } }
		public Equations Equations { get { return m_equations; } }
		public Statistics SubStats { get { return m_subStats; } }
		public ConditionWriteups ConditionWriteupHistory { get { return m_conditionWriteupHistory; } }

		public Entries Entries { get { return m_entries; } }
		public Entries DailyEntries { get { return m_dailyEntries; } set { m_dailyEntries = value; } }
		public Entries WeeklyEntries { get { return m_weeklyEntries; } set { m_weeklyEntries = value; } }
		public Entries BiWeeklyEntries { get { return m_biWeeklyEntries; } set { m_biWeeklyEntries = value; } }
		public Entries SemiMonthlyEntries { get { return m_semiMonthlyEntries; } set { m_semiMonthlyEntries = value; } }
		public Entries MonthlyEntries { get { return m_monthlyEntries; } set { m_monthlyEntries = value; } }
		public Entries QuarterlyEntries { get { return m_quarterlyEntries; } set { m_quarterlyEntries = value; } }
		public Entries YearlyEntries { get { return m_yearlyEntries; } set { m_yearlyEntries = value; } }

		/// <summary>
		/// Date of the earliest stored entry of this statistic, read from the database on each call.
		/// </summary>
		public DateTime FirstEntryDate
		{
			get { return myDataProvider.EntryGetFirstEntryDateByStatisticID(m_statisticID); }
		}

		/// <summary>
		/// Date of the latest stored entry of this statistic, read from the database on each call.
		/// </summary>
		public DateTime LastEntryDate
		{
			get { return myDataProvider.EntryGetLastEntryDateByStatisticID(m_statisticID); }
		}
		#endregion

		#region loading
		/// <summary>
		/// Loads the statistic with the given ID through FillProperties. The statistic's own provider
		/// is used, or the user's when it has none. Nothing changes when no row comes back.
		/// </summary>
		public void Load(User RequestingUser, long StatisticID, Company parentCompany)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Common.dsStatistic ds = myDataProvider.StatisticGet(RequestingUser.UserID, StatisticID);
			if (ds.Statistic.Count > 0)
				FillProperties(RequestingUser, ds.Statistic[0], null, parentCompany);
		}

		/// <summary>
		/// Loads the statistic with the given ID through FillPropertiesRaw: no post and no equations.
		/// </summary>
		public void LoadRaw(User RequestingUser, long StatisticID, Company parentCompany)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Common.dsStatistic ds = myDataProvider.StatisticGet(RequestingUser.UserID, StatisticID);
			if (ds.Statistic.Count > 0)
				FillPropertiesRaw(RequestingUser, ds.Statistic[0], parentCompany);
		}
		#endregion

		#region automatic scale
		/// <summary>
		/// Works out a vertical scale for the values now calculated for the setting's period. The
		/// settings DefaultScaleTopExclusionFactor and DefaultScaleBottomExclusionFactor give the share
		/// of the scale kept free of values above the highest and below the lowest one. The step per
		/// division is the smallest of the NiceRoundNumbers that fits the values in the setting's number
		/// of divisions, and the bottom is a whole number of steps, never below 0 when no value is
		/// negative. Hours-and-minutes values are scaled in hours, so steps are whole multiples of 60
		/// minutes times a nice number. With no values the scale is 0 to one unit per division.
		/// </summary>
		private GraphScaleSetting.PeriodScaleSetting ComputeAutoScale(GraphScaleSetting.PeriodScaleSetting setting)
		{
			short divisions = setting.VerticalDivisions > 0 ? setting.VerticalDivisions : (short)10;
			decimal unit = (m_unitType == StatUnitType.HoursMinutes) ? 60 : 1;
			decimal topFactor = decimal.Parse(ConfigurationManager.GetValue(ConfigurationKeys.DefaultScaleTopExclusionFactor), CultureInfo.InvariantCulture);
			decimal bottomFactor = decimal.Parse(ConfigurationManager.GetValue(ConfigurationKeys.DefaultScaleBottomExclusionFactor), CultureInfo.InvariantCulture);

			bool found = false;
			decimal min = 0;
			decimal max = 0;
			foreach (Entry entry in PeriodEntries(setting.PeriodType))
			{
				if (entry.StatisticValue == null)
					continue;
				decimal val = Convert.ToDecimal(entry.StatisticValue) / unit;
				if (!found || val < min)
					min = val;
				if (!found || val > max)
					max = val;
				found = true;
			}

			decimal step = 1;
			decimal bottom = 0;
			if (found)
			{
				// A flat line is shown between 0 and its value.
				if (min == max)
				{
					if (max > 0)
						min = 0;
					else if (max < 0)
						max = 0;
					else
						max = divisions;
				}
				decimal span = (max - min) / (1 - topFactor - bottomFactor);
				decimal low = min - span * bottomFactor;
				decimal high = max + span * topFactor;
				if (min >= 0 && low < 0)
					low = 0;
				step = GraphScaleSetting.NiceRoundNumbers[GraphScaleSetting.NiceRoundNumbers.Length - 1];
				foreach (decimal nice in GraphScaleSetting.NiceRoundNumbers)
				{
					if (Math.Floor(low / nice) * nice + nice * divisions >= high)
					{
						step = nice;
						break;
					}
				}
				bottom = Math.Floor(low / step) * step;
			}

			GraphScaleSetting.PeriodScaleSetting result = new GraphScaleSetting.PeriodScaleSetting(setting.PeriodType,
				(bottom + step * divisions) * unit, bottom * unit, step * unit, setting.Viable, divisions);
			result.IsAutoScale = true;
			return result;
		}

		private Entries PeriodEntries(StatPeriodType period)
		{
			switch (period)
			{
				case StatPeriodType.Daily:
					return m_dailyEntries;
				case StatPeriodType.BiWeekly:
					return m_biWeeklyEntries;
				case StatPeriodType.SemiMonthly:
					return m_semiMonthlyEntries;
				case StatPeriodType.Monthly:
					return m_monthlyEntries;
				case StatPeriodType.Quarterly:
					return m_quarterlyEntries;
				case StatPeriodType.Yearly:
					return m_yearlyEntries;
				default:
					return m_weeklyEntries;
			}
		}
		#endregion
	}
}
