/*
 * Defines the option sets that Statistic uses for reporting periods, graph kinds, page layouts,
 * sizing and line styles. It also holds the part of GraphScaleSetting that saves vertical-scale
 * settings for seven periods through the user's data provider, either as a normal save or as a
 * sync save that keeps the stored update date. The same part records the sync flag and writes one
 * period's scale as XML attributes. Save and SaveScalesForSync run the same guards in the same
 * order before their single database call. A static ascending table of 201 round decimals, eight
 * steps per decade from 0.00001 to 1e20, sits alongside for scale choices.
 */
using System;
using System.Xml;
using System.Drawing.Design;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.Localization;
using System.Windows.Forms;
using System.Web;


namespace Prisanor.RENNENEX.Platform
{
	public partial class Statistic : IComparable, IDatabaseConsumer
	{
		#region enums
		/// <summary>
		/// Hourly through Yearly take positions 0 to 7, then the numbering jumps, so inserting a
		/// member among the first eight renumbers every later implicit member.
		/// </summary>
		public enum StatPeriodType
		{
			Hourly,
			Daily,
			Weekly,
			BiWeekly,
			SemiMonthly,
			Monthly,
			Quarterly,
			Yearly,
			/// <summary>
			/// RealTime is pinned at 99, apart from the calendar periods 0 to 7, and the next two
			/// values are pinned at 100 and 101.
			/// </summary>
			RealTime = 99,
			AllButRealtime = 100,
			All = 101,
			/// <summary>
			/// NoPeriod has no initializer, so it takes one more than All, which is 102.
			/// </summary>
			NoPeriod
		}
		public enum StatGraphType
		{
			Standard,
			Equation,
			Combination,
			SumByCategory,
			AreaUnFilled,
			Bar
		}
		public enum StatCombinationGraphType
		{
			Single,
			Overlay,
			Adjacent
		}
		public enum StatUnitType
		{
			Unformatted,
			Fixed,
			HoursMinutes
		}
		public enum Stat7RPeriodType
		{
			WeeklyByDay,
			BiWeeklyByDay,
			SemiMonthlyByDay,
			MonthlyByDay,
			MonthlyByWeek,
			QuarterlyByDay,
			QuarterlyByWeek,
			QuarterlyByBiWeek,
			QuarterlyBySemiMonth,
			YearlyByWeek,
			YearlyByBiWeek,
			YearlyBySemiMonth,
			YearlyByMonth
		}

		public enum GraphOrientation
		{
			Portrait,
			Landscape,
			FullWidth,
			FullSize
		}
		/// <summary>
		/// Numbering starts at 1, so a default zero value matches no named size; GraphBestFit falls
		/// to 7, then the best-fit sizes jump to 20, 21 and 22.
		/// </summary>
		public enum GraphSizing
		{
			Graph1Row = 1,
			Graph2Rows,
			Graph3Rows,
			Graph1Column,
			Graph2Columns,
			Graph3Columns,
			GraphBestFit,
			GraphBestFitSmall = 20,
			GraphBestFitMedium,
			GraphBestFitLarge
		}
		/// <summary>
		/// The 24 members are numbered 0 to 23 in order: the 12 portrait-paper layouts take 0 to 11
		/// and the 12 landscape-paper layouts take 12 to 23.
		/// </summary>
		public enum GraphLayoutStyle
		{
			PortraitPaperPortraitGraph,
			PortraitPaperPortraitGraph4,
			PortraitPaperPortraitGraph9,
			PortraitPaperLandscapeGraph2,
			PortraitPaperLandscapeGraph8,
			PortraitPaperFullWidthGraph,
			PortraitPaperFullWidthGraph2,
			PortraitPaperFullWidthGraph3,
			PortraitPaperFullWidthGraph4,
			PortraitPaperFullSizeGraph,
			PortraitPaperFullSizeGraph4,
			PortraitPaperFullSizeGraph9,
			LandscapePaperLandscapeGraph,
			LandscapePaperLandscapeGraph4,
			LandscapePaperLandscapeGraph9,
			LandscapePaperPortraitGraph2,
			LandscapePaperPortraitGraph8,
			LandscapePaperFullWidthGraph,
			LandscapePaperFullWidthGraph2,
			LandscapePaperFullWidthGraph3,
			LandscapePaperFullWidthGraph4,
			LandscapePaperFullSizeGraph,
			LandscapePaperFullSizeGraph4,
			LandscapePaperFullSizeGraph9
		}

		public enum GraphGridStyle
		{
			Closed,
			Open
		}
		/// <summary>
		/// Each Fade member sits exactly 4 above its plain form, for example Solid 0 to SolidFade 4
		/// and DashDot 3 to DashDotFade 7, so the two groups of four must keep the same order.
		/// </summary>
		public enum GraphLineType
		{
			Solid,
			Dash,
			Dot,
			DashDot,
			SolidFade,
			DashFade,
			DotFade,
			DashDotFade
		}

		public enum GraphDisplayType
		{
			Normal,
			Quota7R
		}

		#endregion
		#region other classes

		public partial class GraphScaleSetting : IDatabaseConsumer
		{
			#region methods

			/// <summary>
			/// Assumes user has rights, no need to check. Granting permissions in immediately before this call.
			/// </summary>
			public void Save(User RequestingUser)
			{
				// A null user ends the call quietly, with no error and nothing written, so the
				// caller cannot tell that the save was skipped.
				if (RequestingUser == null)
				{
					return;
				}
				// The user's provider replaces the instance's own; if the user has none, whatever
				// provider the instance already holds is used.
				if (RequestingUser.myDataProvider != null)
				{
					this.myDataProvider = RequestingUser.myDataProvider;
				}
				// Both parent checks run before any database call, so a missing parent or a bad ID
				// throws without writing anything.
				if (m_parentStatistic == null)
				{
					string m_errStr = "Statistic.GraphScaleSetting.Save() - There is no ParentStatistic object.";
					throw new NullReferenceException(m_errStr);
				}
				// A StatisticID of 0 or below is rejected with an ApplicationException that quotes
				// the value.
				if (m_parentStatistic.StatisticID < 1)
				{
					string m_errStr = "Statistic.GraphScaleSetting.Save() - the StatisticID (" + m_parentStatistic.StatisticID.ToString() + ") is not valid";
					throw new ApplicationException(m_errStr);
				}

				// The call passes 44 arguments by position: the user ID, the statistic ID, then
				// the same six values for each of seven periods from daily to yearly, so their
				// order must match the provider method's parameters exactly; no hourly setting is
				// passed.
				this.myDataProvider.GraphScaleSettingSet(RequestingUser.UserID
					, m_parentStatistic.StatisticID
					, _dailyScaleSetting.IsAutoScale
					, _dailyScaleSetting.VerticalDivisions
					, _dailyScaleSetting.Top
					, _dailyScaleSetting.Bottom
					, _dailyScaleSetting.UnitsPerYDivision
					, _dailyScaleSetting.Viable
					, _weeklyScaleSetting.IsAutoScale
					, _weeklyScaleSetting.VerticalDivisions
					, _weeklyScaleSetting.Top
					, _weeklyScaleSetting.Bottom
					, _weeklyScaleSetting.UnitsPerYDivision
					, _weeklyScaleSetting.Viable
					, _biWeeklyScaleSetting.IsAutoScale
					, _biWeeklyScaleSetting.VerticalDivisions
					, _biWeeklyScaleSetting.Top
					, _biWeeklyScaleSetting.Bottom
					, _biWeeklyScaleSetting.UnitsPerYDivision
					, _biWeeklyScaleSetting.Viable
					, _semiMonthlyScaleSetting.IsAutoScale
					, _semiMonthlyScaleSetting.VerticalDivisions
					, _semiMonthlyScaleSetting.Top
					, _semiMonthlyScaleSetting.Bottom
					, _semiMonthlyScaleSetting.UnitsPerYDivision
					, _semiMonthlyScaleSetting.Viable
					, _monthlyScaleSetting.IsAutoScale
					, _monthlyScaleSetting.VerticalDivisions
					, _monthlyScaleSetting.Top
					, _monthlyScaleSetting.Bottom
					, _monthlyScaleSetting.UnitsPerYDivision
					, _monthlyScaleSetting.Viable
					, _quarterlyScaleSetting.IsAutoScale
					, _quarterlyScaleSetting.VerticalDivisions
					, _quarterlyScaleSetting.Top
					, _quarterlyScaleSetting.Bottom
					, _quarterlyScaleSetting.UnitsPerYDivision
					, _quarterlyScaleSetting.Viable
					, _yearlyScaleSetting.IsAutoScale
					, _yearlyScaleSetting.VerticalDivisions
					, _yearlyScaleSetting.Top
					, _yearlyScaleSetting.Bottom
					, _yearlyScaleSetting.UnitsPerYDivision
					, _yearlyScaleSetting.Viable
					);
			}

			/// <summary>
			/// this is used only to sync scale settings with server without changing last update date for the scale. if locally there is no scale, but server has settings, we need to insert a record on the client and mark it as synced, so post request does not 
			/// send thi record and last update does not get changed. for now i i create a separate procedure rather than add an extra param for time to be used to the GraphScaleSettingSet
			/// </summary>
			public void SaveScalesForSync(User RequestingUser)
			{
				// The guards match Save one for one, including the silent return on a null user;
				// the only difference is the provider method called at the end.
				if (RequestingUser == null)
				{
					return;
				}
				if (RequestingUser.myDataProvider != null)
				{
					this.myDataProvider = RequestingUser.myDataProvider;
				}
				if (m_parentStatistic == null)
				{
					string m_errStr = "Statistic.GraphScaleSetting.SaveScalesForSync() - There is no ParentStatistic object.";
					throw new NullReferenceException(m_errStr);
				}
				if (m_parentStatistic.StatisticID < 1)
				{
					string m_errStr = "Statistic.GraphScaleSetting.SaveScalesForSync() - the StatisticID (" + m_parentStatistic.StatisticID.ToString() + ") is not valid";
					throw new ApplicationException(m_errStr);
				}
				// The same 42 period values go out in the same order, followed by the instance's
				// own m_lastUpdateDate as the last argument.
				this.myDataProvider.GraphScaleSettingForSyncSet(RequestingUser.UserID
					, m_parentStatistic.StatisticID
					, _dailyScaleSetting.IsAutoScale
					, _dailyScaleSetting.VerticalDivisions
					, _dailyScaleSetting.Top
					, _dailyScaleSetting.Bottom
					, _dailyScaleSetting.UnitsPerYDivision
					, _dailyScaleSetting.Viable
					, _weeklyScaleSetting.IsAutoScale
					, _weeklyScaleSetting.VerticalDivisions
					, _weeklyScaleSetting.Top
					, _weeklyScaleSetting.Bottom
					, _weeklyScaleSetting.UnitsPerYDivision
					, _weeklyScaleSetting.Viable
					, _biWeeklyScaleSetting.IsAutoScale
					, _biWeeklyScaleSetting.VerticalDivisions
					, _biWeeklyScaleSetting.Top
					, _biWeeklyScaleSetting.Bottom
					, _biWeeklyScaleSetting.UnitsPerYDivision
					, _biWeeklyScaleSetting.Viable
					, _semiMonthlyScaleSetting.IsAutoScale
					, _semiMonthlyScaleSetting.VerticalDivisions
					, _semiMonthlyScaleSetting.Top
					, _semiMonthlyScaleSetting.Bottom
					, _semiMonthlyScaleSetting.UnitsPerYDivision
					, _semiMonthlyScaleSetting.Viable
					, _monthlyScaleSetting.IsAutoScale
					, _monthlyScaleSetting.VerticalDivisions
					, _monthlyScaleSetting.Top
					, _monthlyScaleSetting.Bottom
					, _monthlyScaleSetting.UnitsPerYDivision
					, _monthlyScaleSetting.Viable
					, _quarterlyScaleSetting.IsAutoScale
					, _quarterlyScaleSetting.VerticalDivisions
					, _quarterlyScaleSetting.Top
					, _quarterlyScaleSetting.Bottom
					, _quarterlyScaleSetting.UnitsPerYDivision
					, _quarterlyScaleSetting.Viable
					, _yearlyScaleSetting.IsAutoScale
					, _yearlyScaleSetting.VerticalDivisions
					, _yearlyScaleSetting.Top
					, _yearlyScaleSetting.Bottom
					, _yearlyScaleSetting.UnitsPerYDivision
					, _yearlyScaleSetting.Viable, m_lastUpdateDate
					);

			}

			/// <summary>
			/// Set if graph scale setting is synced with server
			/// </summary>
			public void SetIsSyncedFlag(User RequestingUser, bool issynced)
			{
				// The in-memory flag is set before the null check, so a null user still changes
				// IsSynced even though nothing is stored.
				this.IsSynced = issynced;
				if (RequestingUser == null)
					return;
				// Unlike Save, the user's provider is taken only when the instance has none, so an
				// existing provider is kept.
				if (this.myDataProvider == null)
				{
					this.myDataProvider = RequestingUser.myDataProvider;
				}
				// The row is keyed by m_statisticID rather than the parent's StatisticID, and no
				// range check is made on it first.
				this.myDataProvider.SetScaleIsSyncedFlag(RequestingUser.UserID, this.m_statisticID, this.IsSynced);
			}

			/// <summary>
			/// Writes the scale attributes of the PeriodScaleSetting that matches the requested period type
			/// </summary>
			/// <param name="xmlTool">this is a reference</param>
			/// <param name="RequestedPeriodType">being requested</param>
			public void ToGraphXML(XmlTextWriter xmlTool, Statistic.StatPeriodType RequestedPeriodType)
			{
				// Only the setting for the requested period is written; the other six periods add
				// nothing to the element.
				Statistic.GraphScaleSetting.PeriodScaleSetting m_RelatedPeriodScaleSetting = this.PeriodSettingGet(RequestedPeriodType);
				m_RelatedPeriodScaleSetting.ToGraphXML(xmlTool);
			}
			#endregion
			/// <summary>
			/// All fields are an enum, a bool, decimals and a short, which binary serialization can
			/// handle without extra code.
			/// </summary>
			[Serializable]
			public class PeriodScaleSetting
			{
				#region members
				private Statistic.StatPeriodType m_periodType;
				/// <summary>
				/// No constructor assigns this field, so it stays false (user scale) until
				/// IsAutoScale is set.
				/// </summary>
				private bool m_IsAutoScale;
				private decimal m_top;
				private decimal m_bottom;
				private decimal m_unitsPerYDivision;
				private decimal m_viable;
				private short m_verticalDivisions;
				#endregion
				#region constructor / destructor

				public PeriodScaleSetting()
				{
					this.m_periodType = Statistic.StatPeriodType.Weekly;
					this.m_top = 0;
					this.m_bottom = 0;
					this.m_unitsPerYDivision = 0;
					this.m_viable = 0;
					// A fresh setting is for the weekly period with top, bottom, step and Viable
					// at zero and 10 vertical divisions.
					this.m_verticalDivisions = 10;
				}
				/// <summary>
				/// Chaining to the default constructor keeps the zeros and the 10 divisions; only
				/// the period is replaced.
				/// </summary>
				public PeriodScaleSetting(Statistic.StatPeriodType PeriodType) : this()
				{
					m_periodType = PeriodType;
				}
				/// <summary>
				/// This overload does not chain, so every field except the auto-scale flag comes
				/// from the arguments; a VerticalDivisions of 0 is stored as given.
				/// </summary>
				public PeriodScaleSetting(Statistic.StatPeriodType PeriodType, decimal Top, decimal Bottom, decimal UnitsPerYDiv, decimal Viable, short VerticalDivisions)
				{
					m_periodType = PeriodType;
					m_top = Top;
					m_bottom = Bottom;
					m_unitsPerYDivision = UnitsPerYDiv;
					m_viable = Viable;
					m_verticalDivisions = VerticalDivisions;
				}
				#endregion
				#region properties

				public Statistic.StatPeriodType PeriodType { get { return this.m_periodType; } set { this.m_periodType = value; } }
				public decimal Top { get { return this.m_top; } set { this.m_top = value; } }
				public decimal Bottom { get { return this.m_bottom; } set { this.m_bottom = value; } }
				public bool IsAutoScale { get { return this.m_IsAutoScale; } set { m_IsAutoScale = value; } }
				public decimal UnitsPerYDivision { get { return this.m_unitsPerYDivision; } set { this.m_unitsPerYDivision = value; } }
				public short VerticalDivisions { get { return this.m_verticalDivisions; } set { this.m_verticalDivisions = value; } }
				public decimal Viable { get { return this.m_viable; } set { this.m_viable = value; } }
				#endregion
				#region methods
				/// <summary>
				/// Only attributes are written, so the caller must already have an element start
				/// open on the writer; XmlTextWriter throws InvalidOperationException otherwise,
				/// and the caller closes the element.
				/// </summary>
				public void ToGraphXML(XmlTextWriter xmlTool)
				{
					// Top, bottom and divisions are written even when the scale is Auto, so a
					// reader receives all four attributes in either case.
					if (this.IsAutoScale)
						xmlTool.WriteAttributeString("scale", "Auto");
					else
						xmlTool.WriteAttributeString("scale", "User");

					// decimal.ToString() follows the current thread culture and keeps trailing
					// zeros. The invariant culture is passed, so 1.50M is written as "1.50"
					// under every culture.
					xmlTool.WriteAttributeString("top", m_top.ToString(System.Globalization.CultureInfo.InvariantCulture));
					xmlTool.WriteAttributeString("bottom", m_bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
					// The division count is written as a plain integer, and UnitsPerYDivision and
					// Viable are never written to the graph XML.
					xmlTool.WriteAttributeString("div", this.VerticalDivisions.ToString());
				}
				#endregion
			}
			#region statics
			/// <summary>
			/// this is an array of 1, 1.5, 2, 2.5, 3, 4, 5, 7.5 multiples
			/// </summary>
			public static decimal[] NiceRoundNumbers =
			{
				0.00001000000M, 0.00001500000M, 0.00002000000M, 0.00002500000M, 0.00003000000M, 0.00004000000M, 0.00005000000M, 0.00007500000M,
				0.00010000000M, 0.00015000000M, 0.00020000000M, 0.00025000000M, 0.00030000000M, 0.00040000000M, 0.00050000000M, 0.00075000000M,
				0.00100000000M, 0.00150000000M, 0.00200000000M, 0.00250000000M, 0.00300000000M, 0.00400000000M, 0.00500000000M, 0.00750000000M,
				0.01000000000M, 0.01500000000M, 0.02000000000M, 0.02500000000M, 0.03000000000M, 0.04000000000M, 0.05000000000M, 0.07500000000M,
				0.10000000000M, 0.15000000000M, 0.20000000000M, 0.25000000000M, 0.30000000000M, 0.40000000000M, 0.50000000000M, 0.75000000000M,
				1.00000000M, 1.50000000M, 2.00000000M, 2.50000000M, 3.00000000M, 4.00000000M, 5.00000000M, 7.50000000M,
				10.0000000M, 15.0000000M, 20.0000000M, 25.0000000M, 30.0000000M, 40.0000000M, 50.0000000M, 75.0000000M,
				100.000000M, 150.000000M, 200.000000M, 250.000000M, 300.000000M, 400.000000M, 500.000000M, 750.000000M,
				1000.000000M, 1500.000000M, 2000.000000M, 2500.000000M, 3000.000000M, 4000.000000M, 5000.000000M, 7500.000000M,
				10000.000000M, 15000.000000M, 20000.000000M, 25000.000000M, 30000.000000M, 40000.000000M, 50000.000000M, 75000.000000M,
				100000.000000M, 150000.000000M, 200000.000000M, 250000.000000M, 300000.000000M, 400000.000000M, 500000.000000M, 750000.000000M,
				1000000.000000M, 1500000.000000M, 2000000.000000M, 2500000.000000M, 3000000.000000M, 4000000.000000M, 5000000.000000M, 7500000.000000M, //1M
				10000000.000000M, 15000000.000000M, 20000000.000000M, 25000000.000000M, 30000000.000000M, 40000000.000000M, 50000000.000000M, 75000000.000000M, //10M
				100000000.000000M, 150000000.000000M, 200000000.000000M, 250000000.000000M, 300000000.000000M, 400000000.000000M, 500000000.000000M, 750000000.000000M, //100M
				1000000000.000000M, 1500000000.000000M, 2000000000.000000M, 2500000000.000000M, 3000000000.000000M, 4000000000.000000M, 5000000000.000000M, 7500000000.000000M, //1B
				10000000000.000000M, 15000000000.000000M, 20000000000.000000M, 25000000000.000000M, 30000000000.000000M, 40000000000.000000M, 50000000000.000000M, 75000000000.000000M,// 10B
				100000000000.000000M, 150000000000.000000M, 200000000000.000000M, 250000000000.000000M, 300000000000.000000M, 400000000000.000000M, 500000000000.000000M, 750000000000.000000M, // 100B
				1000000000000.000000M, 1500000000000.000000M, 2000000000000.000000M, 2500000000000.000000M, 3000000000000.000000M, 4000000000000.000000M, 5000000000000.000000M, 7500000000000.000000M, // 1T
				10000000000000.000000M, 15000000000000.000000M, 20000000000000.000000M, 25000000000000.000000M, 30000000000000.000000M, 40000000000000.000000M, 50000000000000.000000M, 75000000000000.000000M, //10T
				100000000000000.000000M, 150000000000000.000000M, 200000000000000.000000M, 250000000000000.000000M, 300000000000000.000000M, 400000000000000.000000M, 500000000000000.000000M, 750000000000000.000000M, //100T
				1000000000000000.000000M, 1500000000000000.000000M, 2000000000000000.000000M, 2500000000000000.000000M, 3000000000000000.000000M, 4000000000000000.000000M, 5000000000000000.000000M, 7500000000000000.000000M, //1,000T
				10000000000000000.000000M, 15000000000000000.000000M, 20000000000000000.000000M, 25000000000000000.000000M, 30000000000000000.000000M, 40000000000000000.000000M, 50000000000000000.000000M, 75000000000000000.000000M, //10,000T
				100000000000000000.000000M, 150000000000000000.000000M, 200000000000000000.000000M, 250000000000000000.000000M, 300000000000000000.000000M, 400000000000000000.000000M, 500000000000000000.000000M, 750000000000000000.000000M, //100,000T
				1000000000000000000.000000M, 1500000000000000000.000000M, 2000000000000000000.000000M, 2500000000000000000.000000M, 3000000000000000000.000000M, 4000000000000000000.000000M, 5000000000000000000.000000M, 7500000000000000000.000000M, //1,000,000T
				10000000000000000000.000000M, 15000000000000000000.000000M, 20000000000000000000.000000M, 25000000000000000000.000000M, 30000000000000000000.000000M, 40000000000000000000.000000M, 50000000000000000000.000000M, 75000000000000000000.000000M, //10,000,000T
				100000000000000000000.000000M //100,000,000T
			};
			#endregion
		}
		#endregion
	}

}
