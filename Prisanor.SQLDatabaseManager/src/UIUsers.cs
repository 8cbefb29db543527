using System;
using System.ComponentModel;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// A Windows account or group of the connection wizard's list and whether it may use SQL
	/// Server; the grid's check box column edits HasAccess.
	/// </summary>
	public class UIUser
	{
		private string mUserName;
		private bool mHasAccess;

		public UIUser(string userName, bool hasAccess)
		{
			mUserName = userName;
			mHasAccess = hasAccess;
		}

		public string UserName
		{
			get { return mUserName; }
		}

		public bool HasAccess
		{
			get { return mHasAccess; }
			set { mHasAccess = value; }
		}
	}

	/// <summary>
	/// The connection wizard's list of Windows accounts, bound to its grid.
	/// </summary>
	public class UIUsers : BindingList<UIUser>
	{
		public UIUser AddNew(string userName, bool hasAccess)
		{
			UIUser user = new UIUser(userName, hasAccess);
			Add(user);
			return user;
		}

		/// <summary>Tells the bound grid to read every row again.</summary>
		public void RefreshList()
		{
			ResetBindings();
		}
	}
}
