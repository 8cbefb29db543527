/*
 * Loads the account list. It uses a data provider set on the collection, or adopts the requesting
 * user's provider when none is set. It then fills one Account per row that AccountGetList returns.
 */
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The accounts in the database.
	/// </summary>
	public class Accounts : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Accounts() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads every account, the system account among them.
		/// </summary>
		public void GetAll(User RequestingUser)
		{
			// Clearing first makes a repeated GetAll replace the list rather than append to it.
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsAccount ds = myDataProvider.AccountGetList(RequestingUser.UserID);
			foreach (dsAccount.AccountRow row in ds.Account)
			{
				Account account = new Account();
				account.Fill(row);
				this.InnerList.Add(account);
			}
		}
	}
}
