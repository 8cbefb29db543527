/*
 * Holds one battle plan and moves it between its typed row and the database. Fill reads a row and
 * resolves the plan's employee and post from the parent company's full lists. Save, SaveForSync,
 * SetBattlePlanWebID, SetIsSyncedFlag and Delete each adopt the requesting user's data provider
 * the first time no provider is set, then call the matching provider method with the plan's ID.
 * Save and SaveForSync store the ID the database returns. The employee and post are kept as both
 * object and ID; the ID is what gets written.
 */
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
		/// <summary>
		/// Has no property; only Fill and the constructor set it, and only Save writes it.
		/// </summary>
		private DateTime m_closeDate;
		private long m_battlePlanWebID;
		private DateTime m_lastUpdateDate;
		private Employee m_parentEmployee;
		private Post m_parentPost;
		private IDataProvider _dataProvider;

		/// <summary>
		/// A new plan is open and written today. Its ending and close dates take SQL Server's
		/// largest datetime, the same value Fill puts for a null ending or close date.
		/// </summary>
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

		public long BattlePlanID { get { return m_battlePlanID; } set { m_battlePlanID = value; } }
		public string Name { get { return m_name; } set { m_name = value; } }
		public DateTime WrittenDate { get { return m_writtenDate; } set { m_writtenDate = value; } }
		public DateTime EndingDate { get { return m_endingDate; } set { m_endingDate = value; } }
		/// <summary>
		/// Has no setter, so only Fill changes it; a plan that was never filled keeps the enum's
		/// zero value.
		/// </summary>
		public Statistic.StatPeriodType Period { get { return m_period; } }
		public string Targets { get { return m_targets; } set { m_targets = value; } }
		public long BattlePlanWebID { get { return m_battlePlanWebID; } set { m_battlePlanWebID = value; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }

		/// <summary>
		/// The employee the plan is written for; none (null) leaves the plan without one.
		/// </summary>
		public Employee ParentEmployee
		{
			get { return m_parentEmployee; }
			// Keeps m_employeeID in step with the object, because Save writes the ID, not the
			// object; assigning null writes 0.
			set { m_parentEmployee = value; m_employeeID = value == null ? 0 : value.EmployeeID; }
		}

		public Post ParentPost
		{
			get { return m_parentPost; }
			// As with ParentEmployee, the ID follows the object and null gives 0.
			set { m_parentPost = value; m_postID = value == null ? 0 : value.PostID; }
		}

		/// <summary>
		/// Fills the plan from its row; the plan belongs to parentCompany.
		/// </summary>
		public void Fill(User RequestingUser, dsBattlePlan.BattlePlanRow row, Company parentCompany)
		{
			m_battlePlanID = row.BattlePlanID;
			m_employeeID = row.IsEmployeeIDNull() ? 0 : row.EmployeeID;
			// PostID is read without a null check, while EmployeeID may be null and then becomes
			// 0.
			m_postID = row.PostID;
			m_name = row.Name;
			m_writtenDate = row.WrittenDate;
			m_endingDate = row.IsEndingDateNull() ? ProjectConstants.SQL_SERVER_MAXIMUM_DATE : row.EndingDate;
			m_period = (Statistic.StatPeriodType)row.Period;
			m_targets = row.IsTargetsNull() ? "" : row.Targets;
			m_isOpen = row.IsOpen;
			m_closeDate = row.IsCloseDateNull() ? ProjectConstants.SQL_SERVER_MAXIMUM_DATE : row.CloseDate;
			m_battlePlanWebID = row.IsBattlePlanWebIDNull() ? 0 : row.BattlePlanWebID;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			// With no parent company, both parent objects are null, but the IDs read from the row
			// are kept, so a later Save still writes them.
			m_parentEmployee = parentCompany == null ? null : parentCompany.EmployeesAll.Find(m_employeeID);
			m_parentPost = parentCompany == null ? null : parentCompany.PostsAll.Find(m_postID);
		}

		/// <summary>
		/// Writes the plan; a new plan takes the ID the database gives it.
		/// </summary>
		public void Save(User RequestingUser)
		{
			// Once adopted, the provider stays set for every later call on this plan.
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The period goes to the database as a short. Save writes the open flag and close date
			// but not the web ID or last update date.
			m_battlePlanID = myDataProvider.BattlePlanSet(RequestingUser.UserID, m_battlePlanID, m_employeeID, m_postID, m_name,
				m_writtenDate, m_endingDate, (short)m_period, m_targets, m_isOpen, m_closeDate);
		}

		/// <summary>
		/// Writes the plan as the web copy has it, keeping its web ID and last update date; a plan
		/// without a local ID gets a new one.
		/// </summary>
		public void SaveForSync(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// Unlike Save, this sends the last update date and web ID and leaves out the open flag
			// and close date.
			m_battlePlanID = myDataProvider.BattlePlanSetForSync(RequestingUser.UserID, m_battlePlanID, m_employeeID, m_postID, m_name,
				m_writtenDate, m_endingDate, (short)m_period, m_targets, m_lastUpdateDate, m_battlePlanWebID);
		}

		public int SetBattlePlanWebID(User RequestingUser, long WebID)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The local web ID is changed before the database call, and the provider's int result
			// is returned to the caller as is.
			m_battlePlanWebID = WebID;
			return myDataProvider.SetBattlePlanWebID(RequestingUser.UserID, m_battlePlanID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			myDataProvider.SetBattlePlanIsSyncedFlag(RequestingUser.UserID, m_battlePlanID, issynced);
		}

		public void Delete(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			myDataProvider.BattlePlanDelete(RequestingUser.UserID, m_battlePlanID);
		}
	}
}
