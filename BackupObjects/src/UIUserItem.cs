namespace Prisanor.BackupObjects
{
	/// <summary>
	/// A program user shown in the manager's user list. The property names are the grid's column
	/// keys.
	/// </summary>
	public class UIUserItem
	{
		private long   m_userID;
		private string m_userName;

		public UIUserItem(long UserID, string UserName)
		{
			m_userID   = UserID;
			m_userName = UserName;
		}

		public long UserID
		{
			get { return m_userID; }
		}

		public string UserName
		{
			get { return m_userName; }
		}
	}
}
