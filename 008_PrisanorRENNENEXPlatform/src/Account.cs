namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The customer account that users and companies belong to.
	/// </summary>
	public class Account
	{
		private long m_accountID;

		public Account() {}

		public long AccountID { get { return m_accountID; } set { m_accountID = value; } }
	}
}
