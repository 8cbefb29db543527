using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// An employee of a company. A missing hire date reads as the earliest SQL Server date and a
	/// missing termination date as the latest, the values EmployeeSet sends back as NULL.
	/// </summary>
	public class Employee : IDatabaseConsumer
	{
		private long m_employeeID;
		private long m_companyID;
		private string m_employeeName = "";
		private DateTime m_hireDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
		private DateTime m_terminationDate = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
		private bool m_isActive = true;
		private long m_employeeWebID;
		private bool m_isSynced;
		private DateTime m_lastUpdateDate;
		private Company m_parentCompany;
		private IDataProvider _dataProvider;

		public Employee() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long EmployeeID { get { return m_employeeID; } }
		public long CompanyID { get { return m_companyID; } }
		public string EmployeeName { get { return m_employeeName; } }
		public DateTime HireDate { get { return m_hireDate; } }
		public DateTime TerminationDate { get { return m_terminationDate; } }
		public bool IsActive { get { return m_isActive; } }
		public long EmployeeWebID { get { return m_employeeWebID; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }
		public Company ParentCompany { get { return m_parentCompany; } }

		public void Fill(dsEmployee.EmployeeRow row, Company parentCompany)
		{
			m_employeeID = row.EmployeeID;
			m_companyID = row.IsCompanyIDNull() ? 0 : row.CompanyID;
			m_employeeName = Account.Text(row, "EmployeeName");
			m_hireDate = row.IsHireDateNull() ? ProjectConstants.SQL_SERVER_MINIMUM_DATE : row.HireDate;
			m_terminationDate = row.IsTerminationDateNull() ? ProjectConstants.SQL_SERVER_MAXIMUM_DATE : row.TerminationDate;
			m_isActive = !row.IsIsActiveNull() && row.IsActive;
			m_employeeWebID = row.IsEmployeeWebIDNull() ? 0 : row.EmployeeWebID;
			m_isSynced = !row.IsIsSyncedNull() && row.IsSynced;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			m_parentCompany = parentCompany;
		}

		private IDataProvider Provider(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			return this.myDataProvider;
		}

		public void Save(User RequestingUser)
		{
			m_employeeID = Provider(RequestingUser).EmployeeSet(RequestingUser.UserID, m_employeeID, m_companyID, m_employeeName,
				m_hireDate, m_terminationDate, m_isActive);
		}

		public int SetEmployeeWebID(User RequestingUser, long WebID)
		{
			m_employeeWebID = WebID;
			return Provider(RequestingUser).SetEmployeeWebID(RequestingUser.UserID, m_employeeID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			m_isSynced = issynced;
			Provider(RequestingUser).SetEmployeeIsSyncedFlag(RequestingUser.UserID, m_employeeID, issynced);
		}
	}

	public class Employees : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Employees() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Replaces the list with the employee rows given; they belong to parentCompany.
		/// </summary>
		public void Load(dsEmployee ds, Company parentCompany)
		{
			this.Clear();
			foreach (dsEmployee.EmployeeRow row in ds.Employee)
			{
				Employee emp = new Employee();
				emp.myDataProvider = this.myDataProvider;
				emp.Fill(row, parentCompany);
				this.InnerList.Add(emp);
			}
		}

		/// <summary>
		/// Loads the employees that TargetUser is linked to, one per company at most.
		/// </summary>
		public void LoadByUser(User RequestingUser, User TargetUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			Load(myDataProvider.EmployeeGetListByUserID(RequestingUser.UserID, TargetUser.UserID), null);
		}

		/// <summary>
		/// The employee with the given ID, or null.
		/// </summary>
		public Employee Find(long EmployeeID)
		{
			foreach (Employee curr in this.InnerList)
			{
				if (curr.EmployeeID == EmployeeID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The (first) employee of the given company, or null.
		/// </summary>
		public Employee FindByCompanyID(long CompanyID)
		{
			foreach (Employee curr in this.InnerList)
			{
				if (curr.CompanyID == CompanyID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The employee with the given web ID, or null.
		/// </summary>
		public Employee FindByWeb(long EmployeeWebID)
		{
			foreach (Employee curr in this.InnerList)
			{
				if (curr.EmployeeWebID == EmployeeWebID)
					return curr;
			}
			return null;
		}
	}
}
