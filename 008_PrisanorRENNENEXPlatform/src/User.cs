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
		private IDataProvider _dataProvider;

		public User()
		{
			m_companyRoles = new CompanyRoles();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long UserID { get { return m_userID; } set { m_userID = value; } }

		/// <summary>
		/// Language ID used for localized texts.
		/// </summary>
		public long Language { get { return m_language; } set { m_language = value; } }

		public long AccountID { get { return m_accountID; } set { m_accountID = value; } }
		public Account ParentAccount { get { return m_parentAccount; } set { m_parentAccount = value; } }
		public ProjectConstants.Roles AccountRole { get { return m_accountRole; } set { m_accountRole = value; } }

		/// <summary>
		/// The user's roles in the companies of the account.
		/// </summary>
		public CompanyRoles CompanyRoles { get { return m_companyRoles; } }
	}
}
