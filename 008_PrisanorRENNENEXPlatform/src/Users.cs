using System.Collections;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A list of users. Its static checks tell whether the database the requesting user works in
	/// can be used.
	/// </summary>
	public class Users : CollectionBase
	{
		public Users() {}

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
