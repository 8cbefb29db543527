/*
 * Stores the settings for a graph that combines up to four statistics: a parent statistic, four
 * fixed member slots, a flag for matching scales, and a combination type. Each member pairs a
 * statistic with a whole-day left shift. Both classes are plain data holders with read-write
 * properties and no validation, marked Serializable.
 */
using System;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	[Serializable()]
	public class CombinationGraph
	{
		private Statistic m_parentStatistic;
		private CombinationGraphMember m_combinationGraphMember1;
		private CombinationGraphMember m_combinationGraphMember2;
		private CombinationGraphMember m_combinationGraphMember3;
		private CombinationGraphMember m_combinationGraphMember4;
		private bool m_matchScales;
		private Statistic.StatCombinationGraphType m_combinationGraphType;
		#region Constructors

		/// <summary>
		/// Each of the four member slots starts as an empty member (null statistic, zero shift)
		/// rather than null, the parent starts as null, and the type starts as Single.
		/// </summary>
		public CombinationGraph()
		{
			m_parentStatistic = null;
			m_combinationGraphMember1 = new CombinationGraphMember();
			m_combinationGraphMember2 = new CombinationGraphMember();
			m_combinationGraphMember3 = new CombinationGraphMember();
			m_combinationGraphMember4 = new CombinationGraphMember();
			m_matchScales = false;
			m_combinationGraphType = Statistic.StatCombinationGraphType.Single;
		}

		/// <summary>
		/// Chaining to the default constructor runs those defaults first, but every field is then
		/// overwritten, so a null argument leaves that slot null instead of an empty member.
		/// </summary>
		public CombinationGraph(Statistic ParentStatistic,
			CombinationGraphMember CombinationGraphMember1,
			CombinationGraphMember CombinationGraphMember2,
			CombinationGraphMember CombinationGraphMember3,
			CombinationGraphMember CombinationGraphMember4,
			bool matchScales,
			Statistic.StatCombinationGraphType CombinationGraphType)
			: this()
		{
			m_parentStatistic = ParentStatistic;
			m_combinationGraphMember1 = CombinationGraphMember1;
			m_combinationGraphMember2 = CombinationGraphMember2;
			m_combinationGraphMember3 = CombinationGraphMember3;
			m_combinationGraphMember4 = CombinationGraphMember4;
			m_matchScales = matchScales;
			m_combinationGraphType = CombinationGraphType;
		}
		#endregion

		#region Properties

		public Statistic ParentStatistic
		{
			get { return m_parentStatistic; }
			set { m_parentStatistic = value; }
		}


		public CombinationGraphMember CombinationGraphMember1
		{
			get { return m_combinationGraphMember1; }
			set { m_combinationGraphMember1 = value; }
		}

		public CombinationGraphMember CombinationGraphMember2
		{
			get { return m_combinationGraphMember2; }
			set { m_combinationGraphMember2 = value; }
		}

		public CombinationGraphMember CombinationGraphMember3
		{
			get { return m_combinationGraphMember3; }
			set { m_combinationGraphMember3 = value; }

		}

		public CombinationGraphMember CombinationGraphMember4
		{
			get { return m_combinationGraphMember4; }
			set { m_combinationGraphMember4 = value; }
		}

		public bool MatchScales
		{
			get { return m_matchScales; }
			set { m_matchScales = value; }
		}

		public Statistic.StatCombinationGraphType CombinationGraphType
		{
			get { return m_combinationGraphType; }
			set { m_combinationGraphType = value; }
		}
		#endregion


		[Serializable()]
		public class CombinationGraphMember
		{
			#region Private data
			private Statistic m_statistic;
			private int m_shiftLeftDays;
			#endregion

			#region Constructors

			/// <summary>
			/// An empty member has a null statistic and a shift of 0.
			/// </summary>
			public CombinationGraphMember()
			{
				m_statistic = null;
				m_shiftLeftDays = 0;
			}

			/// <summary>
			/// The shift is stored as given, so zero or negative values are kept unchanged.
			/// </summary>
			public CombinationGraphMember(Statistic MemberStatistic, int ShiftLeftDays)
			{
				m_statistic = MemberStatistic;
				m_shiftLeftDays = ShiftLeftDays;
			}
			#endregion

			#region Properties
			public Statistic Statistic
			{
				get { return m_statistic; }
				set { m_statistic = value; }
			}

			public int ShiftLeftDays
			{
				get { return m_shiftLeftDays; }
				set { m_shiftLeftDays = value; }
			}
			#endregion
		}


	}
}
