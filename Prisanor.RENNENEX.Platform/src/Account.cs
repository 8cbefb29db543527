/*
 * Holds one account's values, loaded from a typed dsAccount row and written back through the
 * requesting user's data provider. Fill replaces every field, turning database nulls into empty
 * text, false or 0, so no property returns null. Save then sends all fields to AccountSet. Most
 * fields have only getters, so what Save writes for them is what Fill loaded, or the initial
 * values for an Account that was never filled. IsSystemAccount checks the account name, which only
 * Fill sets and no property exposes.
 */
using System.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The customer account that users and companies belong to.
	/// </summary>
	public class Account
	{
		private long m_accountID;
		private string m_accountName = "";
		private string m_businessName = "";
		private string m_contactFirstName = "";
		private string m_contactMiddleName = "";
		private string m_contactLastName = "";
		private string m_address1 = "";
		private string m_address2 = "";
		private string m_address3 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_postalCode = "";
		private string m_country = "";
		private string m_phone = "";
		private string m_email = "";
		private string m_typeOfBusiness = "";
		private string m_purchasedFrom = "";
		private bool m_isActive;
		private long m_webAccountID;
		private string m_activationCode = "";
		private int m_userLimit;
		private string m_numEmployees = "";
		private bool m_enableWebAccess;
		private string m_webUploadPassword = "";

		public Account() {}

		public long AccountID { get { return m_accountID; } set { m_accountID = value; } }
		public string BusinessName { get { return m_businessName; } }
		public string ContactFirstName { get { return m_contactFirstName; } }
		public string ContactMiddleName { get { return m_contactMiddleName; } }
		public string ContactLastName { get { return m_contactLastName; } }
		public string Address1 { get { return m_address1; } }
		public string Address2 { get { return m_address2; } }
		public string Address3 { get { return m_address3; } }
		public string City { get { return m_city; } }
		public string State { get { return m_state; } }
		public string PostalCode { get { return m_postalCode; } }
		public string Country { get { return m_country; } }
		public string Phone { get { return m_phone; } }
		public string Email { get { return m_email; } }
		public string TypeOfBusiness { get { return m_typeOfBusiness; } }
		public string PurchasedFrom { get { return m_purchasedFrom; } }
		public bool IsActive { get { return m_isActive; } }
		public long WebAccountID { get { return m_webAccountID; } set { m_webAccountID = value; } }
		public string ActivationCode { get { return m_activationCode; } }
		public int UserLimit { get { return m_userLimit; } }
		public string NumEmployees { get { return m_numEmployees; } }
		public bool EnableWebAccess { get { return m_enableWebAccess; } set { m_enableWebAccess = value; } }
		public string WebUploadPassword { get { return m_webUploadPassword; } }

		/// <summary>
		/// Whether this is the account the services sign in with, named by the SystemAccountName
		/// setting, rather than a client's account.
		/// </summary>
		public bool IsSystemAccount()
		{
			// The string == comparison is ordinal and case-sensitive, so a name that differs from
			// the setting only in case is not treated as the system account.
			return m_accountName == ConfigurationManager.GetValue(ConfigurationKeys.SystemAccountName);
		}

		/// <summary>
		/// Takes the account's values from its row; a missing text is empty, a missing number 0.
		/// </summary>
		public void Fill(dsAccount.AccountRow row)
		{
			// AccountID is read without a null check, unlike every other nullable column below.
			m_accountID = row.AccountID;
			// Text looks columns up by name, so each name must match a dsAccount column exactly;
			// DataRow.IsNull throws ArgumentException for an unknown column.
			m_accountName = Text(row, "AccountName");
			m_businessName = Text(row, "BusinessName");
			m_contactFirstName = Text(row, "FirstName");
			m_contactMiddleName = Text(row, "MiddleName");
			m_contactLastName = Text(row, "LastName");
			m_address1 = Text(row, "Address1");
			m_address2 = Text(row, "Address2");
			m_address3 = Text(row, "Address3");
			m_city = Text(row, "City");
			m_state = Text(row, "State");
			m_postalCode = Text(row, "PostalCode");
			m_country = Text(row, "Country");
			m_phone = Text(row, "Phone");
			m_email = Text(row, "Email");
			m_typeOfBusiness = Text(row, "TypeOfBusiness");
			m_purchasedFrom = Text(row, "PurchasedFrom");
			// The typed getter throws on a null cell, so the null test comes first and && skips
			// the getter. A null IsActive therefore reads as false.
			m_isActive = !row.IsIsActiveNull() && row.IsActive;
			m_webAccountID = row.IsWebAccountIDNull() ? 0 : row.WebAccountID;
			m_activationCode = Text(row, "ActivationCode");
			m_userLimit = row.IsUserLimitNull() ? 0 : row.UserLimit;
			m_numEmployees = Text(row, "NumEmployees");
			m_enableWebAccess = !row.IsEnableWebAccessNull() && row.EnableWebAccess;
			m_webUploadPassword = Text(row, "WebUploadPassword");
		}

		/// <summary>
		/// Internal and static so other classes in this assembly can read nullable text columns the
		/// same way. A DBNull cell gives ""; any other value goes through its ToString, so a
		/// numeric cell of 42 gives "42".
		/// </summary>
		internal static string Text(DataRow row, string column)
		{
			return row.IsNull(column) ? "" : row[column].ToString();
		}

		/// <summary>
		/// Writes the account with all its values.
		/// </summary>
		public void Save(User RequestingUser)
		{
			// Uses the requesting user's provider directly, since Account holds none of its own.
			// The returned ID replaces m_accountID, so an account created here learns its ID from
			// the database.
			m_accountID = RequestingUser.myDataProvider.AccountSet(RequestingUser.UserID, m_accountID, m_accountName, m_businessName,
				m_contactFirstName, m_contactMiddleName, m_contactLastName, m_address1, m_address2, m_address3, m_city, m_state,
				m_postalCode, m_country, m_phone, m_email, m_typeOfBusiness, m_purchasedFrom, m_isActive, m_webAccountID,
				m_activationCode, m_userLimit, m_numEmployees, m_enableWebAccess, m_webUploadPassword);
		}
	}
}
