using System.Collections;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A list of users. Its static checks tell whether the database the requesting user works in
	/// can be used.
	/// </summary>
	public class Users : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Users() {}

		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads the users of the account that the filter lets through.
		/// </summary>
		public void GetByAccountID(User RequestingUser, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsUser ds = myDataProvider.UserGetListByAccountID(RequestingUser.UserID, AccountID, ShowFilter);
			foreach (dsUser.UserRow row in ds.User)
			{
				User user = new User();
				user.myDataProvider = this.myDataProvider;
				user.Fill(row);
				this.InnerList.Add(user);
			}
		}

		/// <summary>
		/// The user with the given ID, or null.
		/// </summary>
		public User Find(long UserID)
		{
			foreach (User curr in this.InnerList)
			{
				if (curr.UserID == UserID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// Whether the database is in multi-user mode (not single or restricted user).
		/// </summary>
		public static bool DatabaseIsInMultiUserMode(User RequestingUser, string DatabaseName)
		{
			return RequestingUser.myDataProvider.IsDatabaseInMultiUserMode(DatabaseName);
		}

		/// <summary>
		/// Whether the database is online and open to every user.
		/// </summary>
		public static bool DatabaseIsAccessible(User RequestingUser, string DatabaseName)
		{
			return RequestingUser.myDataProvider.DatabaseIsAccessible(DatabaseName);
		}
	}
}
