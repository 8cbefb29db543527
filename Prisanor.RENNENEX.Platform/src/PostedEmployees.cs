using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// One time an employee held a post: from DateAssigned to DateRemoved (the latest SQL Server
	/// date while the employee still holds it).
	/// </summary>
	public class PostedEmployee
	{
		private long m_postID;
		private Employee m_employee;
		private DateTime m_dateAssigned;
		private DateTime m_dateRemoved = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
		private DateTime m_lastUpdateDate;

		public PostedEmployee() {}

		public long PostID { get { return m_postID; } set { m_postID = value; } }
		public Employee Employee { get { return m_employee; } set { m_employee = value; } }
		public DateTime DateAssigned { get { return m_dateAssigned; } set { m_dateAssigned = value; } }
		public DateTime DateRemoved { get { return m_dateRemoved; } set { m_dateRemoved = value; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }
	}

	public class PostedEmployees : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public PostedEmployees() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public void Add(PostedEmployee postedEmployee)
		{
			this.InnerList.Add(postedEmployee);
		}

		/// <summary>
		/// Loads the post's history of employees. Each one is taken from the company's EmployeesAll;
		/// one the company has not loaded stands as an Employee that holds no ID.
		/// </summary>
		public void GetByPost(User RequestingUser, Company parentCompany, Post post)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsEmployee ds = myDataProvider.EmployeePostHistoryGetListByPostID(RequestingUser.UserID, post.PostID);
			foreach (dsEmployee.EmployeePostHistoryRow row in ds.EmployeePostHistory)
			{
				PostedEmployee pe = new PostedEmployee();
				pe.PostID = post.PostID;
				pe.Employee = row.IsEmployeeIDNull() ? null : parentCompany.EmployeesAll.Find(row.EmployeeID);
				if (pe.Employee == null)
					pe.Employee = new Employee();
				pe.DateAssigned = row.IsDateAssignedNull() ? ProjectConstants.SQL_SERVER_MINIMUM_DATE : row.DateAssigned;
				if (!row.IsDateRemovedNull())
					pe.DateRemoved = row.DateRemoved;
				pe.LastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
				this.Add(pe);
			}
		}
	}
}
