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
		private Statistics m_statistics;
		private IDataProvider _dataProvider;

		public Company()
		{
			m_name = "";
			m_calendars = new Calendars();
			m_statistics = new Statistics();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				_dataProvider = value;
				m_calendars.myDataProvider = value;
				m_statistics.myDataProvider = value;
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

		/// <summary>
		/// Loads the company row. The calendars are left as they are; see LoadWithCalendar.
		/// </summary>
		public void Load(User RequestingUser, long CompanyID)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCompany ds = myDataProvider.CompanyGet(RequestingUser.UserID, CompanyID);
			if (ds.Company.Count > 0)
			{
				dsCompany.CompanyRow row = ds.Company[0];
				m_companyID = row.CompanyID;
				m_accountID = row.AccountID;
				m_name = row.CompanyName;
				m_parentAccount = new Account();
				m_parentAccount.AccountID = m_accountID;
			}
		}

		/// <summary>
		/// Loads the company row and its calendars.
		/// </summary>
		public void LoadWithCalendar(User RequestingUser, long CompanyID)
		{
			Load(RequestingUser, CompanyID);
			m_calendars.Load(RequestingUser, this);
		}
	}
}
