using System;
using System.Collections;

namespace Prisanor.BackupObjects
{
	#region UIBackupIncrementsItem

	/// <summary>
	/// One backup set from msdb's history: its file, kind ("Full", "Differential" or
	/// "Transaction Log"), when it finished, whether it is sound, and whether it is part of the
	/// restore chain the user picked. The property names are the restore grid's column keys.
	/// </summary>
	public class UIBackupIncrementsItem
	{
		private string   m_fileName;
		private string   m_backupType;
		private DateTime m_finishDate;
		private bool     m_okStatus;
		private bool     m_restoreThisBackup;
		private bool     m_isLastBackupToBeRestored;

		internal UIBackupIncrementsItem(string FileName, string BackupType, DateTime FinishDate, bool OKStatus)
		{
			m_fileName   = FileName;
			m_backupType = BackupType;
			m_finishDate = FinishDate;
			m_okStatus   = OKStatus;
		}

		public string FileName
		{
			get { return m_fileName; }
		}

		public string BackupType
		{
			get { return m_backupType; }
		}

		public DateTime FinishDate
		{
			get { return m_finishDate; }
		}

		public bool OKStatus
		{
			get { return m_okStatus; }
		}

		public bool RestoreThisBackup
		{
			get { return m_restoreThisBackup; }
			set { m_restoreThisBackup = value; }
		}

		public bool IsLastBackupToBeRestored
		{
			get { return m_isLastBackupToBeRestored; }
			set { m_isLastBackupToBeRestored = value; }
		}
	}

	#endregion


	#region UIBackupIncrementsList

	public class UIBackupIncrementsList : CollectionBase
	{
		public void ClearList()
		{
			List.Clear();
		}

		/// <summary>
		/// BackupType is msdb's backupset.type code: D (database) is stored as "Full", I as
		/// "Differential" and L as "Transaction Log"; other codes are kept as given. Name and
		/// ExpirationDate are taken for the call form; nothing reads them.
		/// </summary>
		public UIBackupIncrementsItem AddNew(string FileName, string Name, string BackupType,
			DateTime FinishDate, DateTime ExpirationDate, bool OKStatus)
		{
			switch (BackupType.ToUpper())
			{
				case "D": BackupType = "Full"; break;
				case "I": BackupType = "Differential"; break;
				case "L": BackupType = "Transaction Log"; break;
			}
			UIBackupIncrementsItem item = new UIBackupIncrementsItem(FileName, BackupType, FinishDate, OKStatus);
			List.Add(item);
			return item;
		}

		public UIBackupIncrementsItem this[int index]
		{
			get { return (UIBackupIncrementsItem)List[index]; }
		}
	}

	#endregion
}
