/*
 * Holds one company's row values and the child lists that hang under it: calendars, employees,
 * posts, statistics and groups, all sharing the company's data provider. Fill copies a database
 * row into the fields. The load methods read through the provider, and the save and set methods
 * write back through it. Each load or write method first borrows the requesting user's provider if
 * none is set yet. Statistics resolve their post from PostsAll, so posts have to be loaded before
 * statistics.
 */
using System;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A company of an account, with the calendars its statistics are bucketed by.
	/// </summary>
	public class Company : IDatabaseConsumer
	{
		private long m_companyID;
		private long m_accountID;
		private string m_name;
		private Account m_parentAccount;
		private Calendars m_calendars;
		/// <summary>
		/// Filled only by LoadStatistics, with the active statistics the user can view. It is kept
		/// apart from m_statisticsAll, which LoadAll fills.
		/// </summary>
		private Statistics m_statistics;
		/// <summary>
		/// The text fields start as empty strings, so an unfilled company returns "" rather than
		/// null.
		/// </summary>
		private string m_address1 = "";
		private string m_address2 = "";
		private string m_address3 = "";
		private string m_city = "";
		private string m_stateProvince = "";
		private string m_country = "";
		private string m_postalCode = "";
		private string m_phone = "";
		private string m_phone2 = "";
		private string m_fax = "";
		private string m_email = "";
		private string m_contact = "";
		private bool m_isActive;
		private bool m_enableWebAccess;
		private long m_companyWebID;
		private bool m_isSynced;
		private DateTime m_lastUpdateDate;
		private Employees m_employeesAll;
		private Posts m_postsAll;
		private Posts m_postsHierarchical;
		private Statistics m_statisticsAll;
		private Groups m_groups;
		private IDataProvider _dataProvider;

		/// <summary>
		/// Every child collection is created here, so the provider setter can pass the provider to
		/// each one without null checks.
		/// </summary>
		public Company()
		{
			m_name = "";
			m_calendars = new Calendars();
			m_statistics = new Statistics();
			m_employeesAll = new Employees();
			m_postsAll = new Posts();
			m_postsHierarchical = new Posts();
			m_statisticsAll = new Statistics();
			m_groups = new Groups();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider
		{
			get
			{
				return _dataProvider;
			}
			// The provider is pushed down to every child collection, so later loads on those lists
			// use the same provider as the company.
			set
			{
				_dataProvider = value;
				m_calendars.myDataProvider = value;
				m_statistics.myDataProvider = value;
				m_employeesAll.myDataProvider = value;
				m_postsAll.myDataProvider = value;
				m_postsHierarchical.myDataProvider = value;
				m_statisticsAll.myDataProvider = value;
				m_groups.myDataProvider = value;
			}
		}

		public long CompanyID { get { return m_companyID; } }
		public long AccountID { get { return m_accountID; } }
		public string Name { get { return m_name; } }
		public Account ParentAccount { get { return m_parentAccount; } }
		public Calendars Calendars { get { return m_calendars; } }

		/// <summary>
		/// The company's statistics, as far as a caller has added them.
		/// </summary>
		public Statistics Statistics { get { return m_statistics; } }

		public string Address1 { get { return m_address1; } }
		public string Address2 { get { return m_address2; } }
		public string Address3 { get { return m_address3; } }
		public string City { get { return m_city; } }
		public string StateProvince { get { return m_stateProvince; } }
		public string Country { get { return m_country; } }
		public string PostalCode { get { return m_postalCode; } }
		public string Phone { get { return m_phone; } }
		public string Phone2 { get { return m_phone2; } }
		public string Fax { get { return m_fax; } }
		public string Email { get { return m_email; } }
		public string Contact { get { return m_contact; } }
		public bool IsActive { get { return m_isActive; } }
		public bool EnableWebAccess { get { return m_enableWebAccess; } }
		public long CompanyWebID { get { return m_companyWebID; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }

		/// <summary>
		/// Every employee, post and statistic of the company, active or not, as LoadAll loaded them.
		/// </summary>
		public Employees EmployeesAll { get { return m_employeesAll; } }
		public Posts PostsAll { get { return m_postsAll; } }
		public Statistics StatisticsAll { get { return m_statisticsAll; } }

		/// <summary>
		/// The top posts of the company, each holding its junior posts (Posts.GetByHierarchy).
		/// </summary>
		public Posts PostsHierarchical { get { return m_postsHierarchical; } }
		public Groups Groups { get { return m_groups; } }

		public void Fill(dsCompany.CompanyRow row)
		{
			m_companyID = row.CompanyID;
			// A null AccountID becomes 0, and ParentAccount below then also carries 0.
			m_accountID = row.IsAccountIDNull() ? 0 : row.AccountID;
			m_name = Account.Text(row, "CompanyName");
			m_address1 = Account.Text(row, "Address1");
			m_address2 = Account.Text(row, "Address2");
			m_address3 = Account.Text(row, "Address3");
			m_city = Account.Text(row, "City");
			m_stateProvince = Account.Text(row, "StateProvince");
			m_country = Account.Text(row, "Country");
			m_postalCode = Account.Text(row, "PostalCode");
			m_phone = Account.Text(row, "Phone");
			m_phone2 = Account.Text(row, "Phone2");
			m_fax = Account.Text(row, "Fax");
			m_email = Account.Text(row, "Email");
			m_contact = Account.Text(row, "Contact");
			// A null flag in the row reads as false, for IsActive, EnableWebAccess and IsSynced
			// alike.
			m_isActive = !row.IsIsActiveNull() && row.IsActive;
			m_enableWebAccess = !row.IsEnableWebAccessNull() && row.EnableWebAccess;
			m_companyWebID = row.IsCompanyWebIDNull() ? 0 : row.CompanyWebID;
			m_isSynced = !row.IsIsSyncedNull() && row.IsSynced;
			// A null date becomes DateTime.MinValue, and a null web ID above becomes 0.
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			// Each Fill makes a new Account that carries only the AccountID. No other account data
			// is loaded here.
			m_parentAccount = new Account();
			m_parentAccount.AccountID = m_accountID;
		}

		/// <summary>
		/// Loads the company row. The calendars are left as they are; see LoadWithCalendar.
		/// </summary>
		public void Load(User RequestingUser, long CompanyID)
		{
			// The user's provider is used only when none is set, so a provider assigned earlier
			// takes precedence.
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCompany ds = myDataProvider.CompanyGet(RequestingUser.UserID, CompanyID);
			// When no row comes back, Fill is skipped and every field keeps its earlier value. For
			// example, a new Company keeps CompanyID 0.
			if (ds.Company.Count > 0)
				Fill(ds.Company[0]);
		}

		/// <summary>
		/// Loads the company row and its calendars.
		/// </summary>
		public void LoadWithCalendar(User RequestingUser, long CompanyID)
		{
			// Load runs first so the company's fields are filled before the calendars are loaded
			// against this company.
			Load(RequestingUser, CompanyID);
			m_calendars.Load(RequestingUser, this);
		}

		/// <summary>
		/// Loads what hangs under the company: calendars, employees and posts that the filter lets
		/// through, and every statistic the user can see, active or not.
		/// </summary>
		public void LoadAll(User RequestingUser, ProjectConstants.ShowFilterType ShowFilter)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The filter applies to employees and posts but not to statistics.
			// StatisticGetListByUserID returns every statistic the user can see.
			m_calendars.Load(RequestingUser, this);
			m_employeesAll.Load(myDataProvider.EmployeesGetByCompanyID(RequestingUser.UserID, m_companyID, ShowFilter), this);
			// Posts must be loaded before the statistics loop, because LoadStatistic looks up each
			// statistic's post in m_postsAll.
			m_postsAll.Load(myDataProvider.PostGetListByCompanyID(RequestingUser.UserID, m_companyID, ShowFilter), this);
			// The list is cleared before refilling, so repeated calls don't pile up duplicates.
			m_statisticsAll.Clear();
			foreach (dsStatistic.StatisticRow row in myDataProvider.StatisticGetListByUserID(RequestingUser.UserID, m_companyID).Statistic)
				m_statisticsAll.Add(LoadStatistic(RequestingUser, row));
		}

		/// <summary>
		/// Loads every post of the company into PostsAll.
		/// </summary>
		public void LoadPosts(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// ShowAll is passed, so inactive posts are loaded as well. This gives LoadStatistics a
			// complete list to resolve posts from.
			m_postsAll.Load(myDataProvider.PostGetListByCompanyID(RequestingUser.UserID, m_companyID, ProjectConstants.ShowFilterType.ShowAll), this);
		}

		/// <summary>
		/// Loads the active statistics the user can view into Statistics.
		/// </summary>
		public void LoadStatistics(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// Posts are not loaded here. Each statistic's post is resolved against whatever
			// PostsAll holds at the time, so LoadPosts or LoadAll should run first.
			m_statistics.Clear();
			foreach (dsStatistic.StatisticRow row in myDataProvider.StatisticGetListByCompanyIDForView(RequestingUser.UserID, m_companyID).Statistic)
				m_statistics.Add(LoadStatistic(RequestingUser, row));
		}

		/// <summary>
		/// Builds one statistic that uses the company's provider. A row with a null PostID gets no
		/// post; otherwise the post is looked up in PostsAll.
		/// </summary>
		private Statistic LoadStatistic(User RequestingUser, dsStatistic.StatisticRow row)
		{
			Statistic stat = new Statistic();
			stat.myDataProvider = this.myDataProvider;
			stat.FillProperties(RequestingUser, row, row.IsPostIDNull() ? null : m_postsAll.Find(row.PostID), this);
			return stat;
		}

		/// <summary>
		/// Writes the company's name, address and state.
		/// </summary>
		public void Save(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The ID returned by CompanySet replaces m_companyID, so a company saved with ID 0
			// takes the ID the provider hands back. The web-access flag, web ID and synced flag
			// are not written here; each has its own method below.
			m_companyID = myDataProvider.CompanySet(m_companyID, m_accountID, m_name, m_address1, m_address2, m_address3, m_city,
				m_stateProvince, m_country, m_postalCode, m_phone, m_phone2, m_fax, m_email, m_contact, RequestingUser.UserID, m_isActive);
		}

		public int SetCompanyEnableWebAccess(User RequestingUser, bool EnableWebAccess)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The field changes before the database call, so the object shows the new value even
			// if that call fails. The provider's integer result is passed through unchanged.
			m_enableWebAccess = EnableWebAccess;
			return myDataProvider.SetCompanyEnableWebAccess(RequestingUser.UserID, m_companyID, EnableWebAccess);
		}

		public int SetCompanyWebID(User RequestingUser, long WebID)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// As with the web-access flag, the local web ID is set before the provider is called,
			// and the provider's result goes back to the caller.
			m_companyWebID = WebID;
			return myDataProvider.SetCompanyWebID(RequestingUser.UserID, m_companyID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			// The local flag is updated first. This method returns nothing from the provider call.
			m_isSynced = issynced;
			myDataProvider.SetCompanyIsSyncedFlag(RequestingUser.UserID, m_companyID, issynced);
		}
	}
}
