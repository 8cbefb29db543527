using System;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The condition formulas a write-up is written against.
	/// </summary>
	public class ConditionFormulas
	{
		/// <summary>
		/// A write-up's ConditionType, stored as its number.
		/// </summary>
		public enum Formulas
		{
		}
	}

	/// <summary>
	/// One condition write-up: the condition a post (or employee, or statistic) was found in from
	/// StartDate, with its information and the steps to take.
	/// </summary>
	public class ConditionWriteup : IDatabaseConsumer
	{
		private long m_conditionWriteupID;
		private long m_conditionWriteupWebID;
		private string m_name = "";
		private string m_information = "";
		private string m_steps = "";
		private ConditionFormulas.Formulas m_conditionType;
		private int m_status;
		private byte m_graphPeriod;
		private DateTime m_startDate;
		private DateTime m_graphEndingDate;
		private DateTime m_lastUpdateDate;
		private Statistic m_parentStatistic;
		private Employee m_parentEmployee;
		private Post m_parentPost;
		private IDataProvider _dataProvider;

		public ConditionWriteup() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long ConditionWriteupID { get { return m_conditionWriteupID; } set { m_conditionWriteupID = value; } }
		public long ConditionWriteupWebID { get { return m_conditionWriteupWebID; } set { m_conditionWriteupWebID = value; } }
		public string Name { get { return m_name; } set { m_name = value; } }
		public string Information { get { return m_information; } set { m_information = value; } }
		public string Steps { get { return m_steps; } set { m_steps = value; } }
		public ConditionFormulas.Formulas ConditionType { get { return m_conditionType; } set { m_conditionType = value; } }
		public DateTime StartDate { get { return m_startDate; } set { m_startDate = value; } }
		public DateTime GraphEndingDate { get { return m_graphEndingDate; } set { m_graphEndingDate = value; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }
		public Statistic ParentStatistic { get { return m_parentStatistic; } set { m_parentStatistic = value; } }
		public Employee ParentEmployee { get { return m_parentEmployee; } set { m_parentEmployee = value; } }
		public Post ParentPost { get { return m_parentPost; } set { m_parentPost = value; } }

		/// <summary>
		/// Fills the write-up from its row; its statistic, employee and post are taken from the
		/// company's loaded lists.
		/// </summary>
		public void Fill(dsCondition.ConditionWriteupRow row, Company parentCompany)
		{
			m_conditionWriteupID = row.ConditionWriteupID;
			m_conditionWriteupWebID = row.IsConditionWriteupWebIDNull() ? 0 : row.ConditionWriteupWebID;
			m_name = Account.Text(row, "Name");
			m_information = Account.Text(row, "Information");
			m_steps = Account.Text(row, "Steps");
			m_conditionType = row.IsConditionTypeNull() ? 0 : (ConditionFormulas.Formulas)row.ConditionType;
			m_status = row.IsStatusNull() ? 0 : row.Status;
			m_graphPeriod = row.IsGraphPeriodNull() ? (byte)0 : row.GraphPeriod;
			m_startDate = row.IsStartDateNull() ? DateTime.MinValue : row.StartDate;
			m_graphEndingDate = row.IsGraphEndingDateNull() ? DateTime.MinValue : row.GraphEndingDate;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			m_parentStatistic = row.IsStatisticIDNull() ? null : parentCompany.StatisticsAll.FindByID(row.StatisticID);
			m_parentEmployee = row.IsEmployeeIDNull() ? null : parentCompany.EmployeesAll.Find(row.EmployeeID);
			m_parentPost = row.IsPostIDNull() ? null : parentCompany.PostsAll.Find(row.PostID);
		}

		private IDataProvider Provider(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			return this.myDataProvider;
		}

		/// <summary>
		/// Writes the write-up as the web copy has it, keeping its web ID and last update date; a
		/// write-up without a local ID gets a new one.
		/// </summary>
		public void SaveForSync(User RequestingUser)
		{
			m_conditionWriteupID = Provider(RequestingUser).ConditionWriteupSetForSync(RequestingUser.UserID, m_conditionWriteupID,
				m_parentEmployee == null ? 0 : m_parentEmployee.EmployeeID, m_parentPost == null ? 0 : m_parentPost.PostID,
				m_parentStatistic == null ? 0 : m_parentStatistic.StatisticID, m_status, (short)m_conditionType, m_startDate,
				m_graphEndingDate, m_graphPeriod, m_information, m_name, m_steps, m_lastUpdateDate, m_conditionWriteupWebID);
		}

		public int SetConditionWebID(User RequestingUser, long WebID)
		{
			m_conditionWriteupWebID = WebID;
			return Provider(RequestingUser).SetConditionWriteUpWebID(RequestingUser.UserID, m_conditionWriteupID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			Provider(RequestingUser).SetConditionIsSyncedFlag(RequestingUser.UserID, m_conditionWriteupID, issynced);
		}
	}
}
