using System;
using System.Collections;
using System.Xml;

namespace Prisanor.BackupObjects
{
	#region UIServerItem

	/// <summary>
	/// A SQL Server instance ("HOST" or "HOST\INSTANCE"), the folder its backups go to and its
	/// databases.
	/// </summary>
	public class UIServerItem
	{
		private string         m_serverName;
		private string         m_backupFolder = "";
		private UIDatabaseList m_databaseList = new UIDatabaseList();

		internal UIServerItem(string ServerName)
		{
			m_serverName = ServerName;
		}

		public string ServerName
		{
			get
			{
				return m_serverName;
			}
		}

		/// <summary>
		/// "" means the server's own default backup directory.
		/// </summary>
		public string BackupFolder
		{
			get
			{
				return m_backupFolder;
			}
			set
			{
				m_backupFolder = value;
			}
		}

		public UIDatabaseList DatabaseList
		{
			get
			{
				return m_databaseList;
			}
		}

		internal void ToXML(XmlTextWriter w, bool status)
		{
			w.WriteStartElement("Server");
			w.WriteAttributeString("ServerName", m_serverName);
			w.WriteStartElement("BackupSettings");
			w.WriteAttributeString("BackupFolder", m_backupFolder);
			w.WriteEndElement();
			w.WriteStartElement("Databases");
			foreach (UIDatabaseItem aDB in m_databaseList)
				aDB.ToXML(w, status);
			w.WriteEndElement();
			w.WriteEndElement();
		}
	}

	#endregion


	#region UIServerList

	/// <summary>
	/// The servers of the backup configuration (written by the manager) or of the backup status
	/// (written by the backup service). Both files hold the same tree under their SQLBackup root:
	/// Servers / Server(ServerName) / BackupSettings(BackupFolder) and Databases / Database.
	/// </summary>
	public class UIServerList : CollectionBase
	{
		public void ClearList()
		{
			List.Clear();
		}

		/// <summary>
		/// Server names compare without regard to case, as SQL Server names do. Returns null when
		/// absent.
		/// </summary>
		public UIServerItem Find(string ServerName)
		{
			foreach (UIServerItem aServer in List)
			{
				if (string.Equals(aServer.ServerName, ServerName, StringComparison.OrdinalIgnoreCase))
					return aServer;
			}
			return null;
		}

		public UIServerItem AddNew(string ServerName)
		{
			UIServerItem aServer = new UIServerItem(ServerName);
			List.Add(aServer);
			return aServer;
		}

		/// <summary>
		/// The database on that server, or null when either is absent.
		/// </summary>
		public UIDatabaseItem FindDatabase(string ServerName, string DatabaseName)
		{
			UIServerItem aServer = Find(ServerName);
			return aServer == null ? null : aServer.DatabaseList.Find(DatabaseName);
		}

		/// <summary>
		/// Writes the Servers element of BackupServiceConfig.xml: the settings of each database.
		/// </summary>
		public void ToXMLConfig(XmlTextWriter w)
		{
			ToXML(w, false);
		}

		/// <summary>
		/// Writes the Servers element of BackupServiceStatus.xml: the schedule of each database
		/// with its next backup dates and current backup file.
		/// </summary>
		public void ToXMLStatus(XmlTextWriter w)
		{
			ToXML(w, true);
		}

		private void ToXML(XmlTextWriter w, bool status)
		{
			w.WriteStartElement("Servers");
			foreach (UIServerItem aServer in List)
				aServer.ToXML(w, status);
			w.WriteEndElement();
		}
	}

	#endregion
}
