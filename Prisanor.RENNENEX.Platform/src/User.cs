using System;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The user on whose behalf business objects are loaded and saved. Its provider is the one the
	/// objects fall back to when they have none of their own.
	/// </summary>
	public class User : IDatabaseConsumer
	{
		private long m_userID;
		private long m_language;
		private long m_accountID;
		private Account m_parentAccount;
		private ProjectConstants.Roles m_accountRole;
		private CompanyRoles m_companyRoles;
		private string m_userName = "";
		private string m_password = "";
		private string m_email = "";
		private bool m_viewsPrivateStats;
		private bool m_isActive;
		private bool m_enableWebAccess;
		private long m_userWebID;
		private bool m_isSynced;
		private DateTime m_lastUpdateDate;
		private Employees m_employees;
		private Companies m_companies;
		private long m_siteLogID;
		private IDataProvider _dataProvider;

		public User()
		{
			m_companyRoles = new CompanyRoles();
			m_employees = new Employees();
			m_companies = new Companies();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long UserID { get { return m_userID; } }

		/// <summary>
		/// Language ID used for localized texts.
		/// </summary>
		public long Language { get { return m_language; } }

		public long AccountID { get { return m_accountID; } }
		public Account ParentAccount { get { return m_parentAccount; } }
		public ProjectConstants.Roles AccountRole { get { return m_accountRole; } }

		/// <summary>
		/// The user's roles in the companies of the account.
		/// </summary>
		public CompanyRoles CompanyRoles { get { return m_companyRoles; } }

		public string UserName { get { return m_userName; } }
		public string Password { get { return m_password; } }
		public string Email { get { return m_email; } set { m_email = value; } }
		public bool ViewsPrivateStats { get { return m_viewsPrivateStats; } }
		public bool IsActive { get { return m_isActive; } }
		public bool EnableWebAccess { get { return m_enableWebAccess; } set { m_enableWebAccess = value; } }
		public long UserWebID { get { return m_userWebID; } set { m_userWebID = value; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }

		/// <summary>
		/// The employees the user is, one per company at most (see Employees.LoadByUser).
		/// </summary>
		public Employees Employees { get { return m_employees; } }

		/// <summary>
		/// The companies loaded for the user's work, e.g. by Companies.LoadForSystemUser.
		/// </summary>
		public Companies Companies { get { return m_companies; } }

		/// <summary>
		/// The log ID of the user's session; 0 while not signed in.
		/// </summary>
		public long SiteLogID { get { return m_siteLogID; } }

		/// <summary>
		/// Signs in the system user of a service. The database checks the account, user and pass
		/// phrase and logs the session; on success the user's values are read back by the log ID.
		/// SiteLogID stays 0 when the sign-in is refused.
		/// </summary>
		public void SystemUserSignIn(string AccountName, string UserName, string Passphrase, string Software, string WindowsUser, string WebSessionID, string Computer, string IPAddress)
		{
			m_siteLogID = myDataProvider.SystemUserSignIn(AccountName, UserName, Passphrase, Software, WindowsUser, WebSessionID, Computer, IPAddress);
			if (m_siteLogID <= 0)
				return;
			dsUser ds = myDataProvider.UserGetByLogID(m_siteLogID);
			if (ds.User.Count > 0)
				Fill(ds.User[0]);
		}

		/// <summary>
		/// Whether the session of SiteLogID is still open.
		/// </summary>
		public bool IsUserSignedIn()
		{
			return myDataProvider.IsUserSignedIn(m_userID, m_siteLogID);
		}

		/// <summary>
		/// Closes the session with the given log ID, giving the reason.
		/// </summary>
		public void SignoutSession(long SiteLogID, string Reason)
		{
			myDataProvider.SystemUserSignOut(SiteLogID, Reason);
		}

		public void Fill(dsUser.UserRow row)
		{
			m_userID = row.UserID;
			m_accountID = row.IsAccountIDNull() ? 0 : row.AccountID;
			m_userName = Account.Text(row, "UserName");
			m_password = Account.Text(row, "Pwd");
			m_language = row.IsLanguageIDNull() ? 0 : row.LanguageID;
			m_accountRole = row.IsAccountRoleIDNull() ? ProjectConstants.Roles.No_Role : (ProjectConstants.Roles)row.AccountRoleID;
			m_viewsPrivateStats = !row.IsViewsPrivateStatsNull() && row.ViewsPrivateStats;
			m_isActive = !row.IsIsActiveNull() && row.IsActive;
			m_email = Account.Text(row, "Email");
			m_enableWebAccess = !row.IsEnableWebAccessNull() && row.EnableWebAccess;
			m_userWebID = row.IsUserWebIDNull() ? 0 : row.UserWebID;
			m_isSynced = !row.IsIsSyncedNull() && row.IsSynced;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
		}

		/// <summary>
		/// Writes the user's name, language, role, private-statistics right, state and e-mail.
		/// </summary>
		public void Save(User RequestingUser)
		{
			m_userID = RequestingUser.myDataProvider.UserSet(RequestingUser.UserID, m_userID, m_accountID, m_userName, m_language,
				m_accountRole, m_viewsPrivateStats, m_isActive, m_email);
		}

		public void Delete(User RequestingUser)
		{
			RequestingUser.myDataProvider.UserDelete(RequestingUser.UserID, m_userID);
		}

		public int SetUserEnableWebAccess(User RequestingUser, bool EnableWebAccess)
		{
			m_enableWebAccess = EnableWebAccess;
			return RequestingUser.myDataProvider.SetUserEnableWebAccess(RequestingUser.UserID, m_userID, EnableWebAccess);
		}

		public int SetUserWebID(User RequestingUser, long WebID)
		{
			m_userWebID = WebID;
			return RequestingUser.myDataProvider.SetUserWebID(RequestingUser.UserID, m_userID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			m_isSynced = issynced;
			RequestingUser.myDataProvider.SetUserIsSyncedFlag(RequestingUser.UserID, m_userID, issynced);
		}
	}
}
