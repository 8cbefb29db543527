using System;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A battle plan: the targets written for a post for a period.
	/// </summary>
	public class BattlePlan : IDatabaseConsumer
	{
		private long m_battlePlanID;
		private long m_employeeID;
		private long m_postID;
		private string m_name;
		private DateTime m_writtenDate;
		private DateTime m_endingDate;
		private Statistic.StatPeriodType m_period;
		private string m_targets;
		private bool m_isOpen;
		private DateTime m_closeDate;
		private Company m_parentCompany;
		private IDataProvider _dataProvider;

		public BattlePlan()
		{
			m_name = "";
			m_targets = "";
			m_isOpen = true;
			m_writtenDate = DateTime.Today;
			m_endingDate = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
			m_closeDate = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long BattlePlanID { get { return m_battlePlanID; } }
		public string Name { get { return m_name; } }
		public DateTime WrittenDate { get { return m_writtenDate; } }

		/// <summary>
		/// Fills the plan from its row; the plan belongs to parentCompany.
		/// </summary>
		public void Fill(User RequestingUser, dsBattlePlan.BattlePlanRow row, Company parentCompany)
		{
			m_battlePlanID = row.BattlePlanID;
			m_employeeID = row.IsEmployeeIDNull() ? 0 : row.EmployeeID;
			m_postID = row.PostID;
			m_name = row.Name;
			m_writtenDate = row.WrittenDate;
			m_endingDate = row.IsEndingDateNull() ? ProjectConstants.SQL_SERVER_MAXIMUM_DATE : row.EndingDate;
			m_period = (Statistic.StatPeriodType)row.Period;
			m_targets = row.IsTargetsNull() ? "" : row.Targets;
			m_isOpen = row.IsOpen;
			m_closeDate = row.IsCloseDateNull() ? ProjectConstants.SQL_SERVER_MAXIMUM_DATE : row.CloseDate;
			m_parentCompany = parentCompany;
		}

		/// <summary>
		/// Writes the plan; a new plan takes the ID the database gives it.
		/// </summary>
		public void Save(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			m_battlePlanID = myDataProvider.BattlePlanSet(RequestingUser.UserID, m_battlePlanID, m_employeeID, m_postID, m_name,
				m_writtenDate, m_endingDate, (short)m_period, m_targets, m_isOpen, m_closeDate);
		}

		public void Delete(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			myDataProvider.BattlePlanDelete(RequestingUser.UserID, m_battlePlanID);
		}
	}
}
