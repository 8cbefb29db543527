using System;
using System.ComponentModel;
using Prisanor.BackupObjects;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// The active users of the database, bound to the manager's user grid.
	/// </summary>
	public class UIUserList : BindingList<UIUserItem>
	{
		public void ClearList()
		{
			Clear();
		}

		public UIUserItem AddNew(long userID, string userName)
		{
			UIUserItem user = new UIUserItem(userID, userName);
			Add(user);
			return user;
		}
	}
}
