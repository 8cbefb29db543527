// A plain stand-in for SQL Server Management Objects (SMO), namespace Microsoft.SqlServer.Management.Smo:
// only the types and members that 005, 006 and 007 use. Values the code sets are held here; whatever needs
// the server is sent as T-SQL (values as parameters) through the ServerConnection's SqlClient connection,
// so with no server answering, the call fails with the SqlException of the connection attempt.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	public enum ServerLoginMode { Integrated = 0, Mixed = 2 }

	/// <summary>The values are those of a Windows service's Start registry value.</summary>
	public enum ServiceStartMode { Auto = 2, Manual = 3, Disabled = 4 }

	public enum DatabaseUserAccess { Multiple, Single, Restricted }

	[Flags]
	public enum DatabaseStatus { Normal = 1, Restoring = 2, RecoveryPending = 4, Recovering = 8, Suspect = 16, Offline = 32, EmergencyMode = 256, Inaccessible = 1024 }

	public enum BackupActionType { Database }

	public enum RestoreActionType { Database, Log }

	public enum DeviceType { File }

	public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

	public class PercentCompleteEventArgs : EventArgs
	{
		private int m_percent;

		internal PercentCompleteEventArgs(int percent)
		{
			m_percent = percent;
		}

		public int Percent
		{
			get { return m_percent; }
		}
	}

	//----------------------------------------------------------------------------------------------
	// Server
	//----------------------------------------------------------------------------------------------
	public class Server
	{
		// The instance's own registry keys, as xp_instance_regread/regwrite map them.
		private const string INSTANCEKEY = @"Software\Microsoft\MSSQLServer\MSSQLServer";

		private ServerConnection           m_connection;
		private Dictionary<string, object> m_properties = new Dictionary<string, object>();
		private DatabaseCollection         m_databases;
		private string                     m_newBackupDirectory;
		private ServerLoginMode?           m_newLoginMode;

		public Server(ServerConnection serverConnection)
		{
			m_connection = serverConnection;
		}

		/// <summary>The server name the connection was given.</summary>
		public string Name
		{
			get { return m_connection.ServerInstance; }
		}

		/// <summary>"" for the default instance.</summary>
		public string InstanceName
		{
			get { return (string)Scalar("InstanceName", "SELECT ISNULL(CAST(SERVERPROPERTY('InstanceName') AS nvarchar(128)), N'')"); }
		}

		public string BackupDirectory
		{
			get
			{
				if (m_newBackupDirectory != null)
					return m_newBackupDirectory;
				return Convert.ToString(RegRead("BackupDirectory", "xp_instance_regread", INSTANCEKEY, "BackupDirectory"));
			}
			set { m_newBackupDirectory = value; }
		}

		public ServerLoginMode LoginMode
		{
			get
			{
				if (m_newLoginMode.HasValue)
					return m_newLoginMode.Value;
				object integratedOnly = Scalar("LoginMode", "SELECT CAST(SERVERPROPERTY('IsIntegratedSecurityOnly') AS int)");
				return Convert.ToInt32(integratedOnly) == 1 ? ServerLoginMode.Integrated : ServerLoginMode.Mixed;
			}
			set { m_newLoginMode = value; }
		}

		/// <summary>The folder of master's data file.</summary>
		public string MasterDBPath
		{
			get
			{
				string file = (string)Scalar("MasterDBPath", "SELECT physical_name FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1");
				return file.Substring(0, Math.Max(file.LastIndexOfAny(new char[] { '\\', '/' }), 0));
			}
		}

		public string RootDirectory
		{
			get { return Convert.ToString(RegRead("RootDirectory", "xp_instance_regread", @"Software\Microsoft\MSSQLServer\Setup", "SQLPath")); }
		}

		public bool TcpEnabled
		{
			get { return Convert.ToInt32(RegRead("TcpEnabled", "xp_instance_regread", INSTANCEKEY + @"\SuperSocketNetLib\Tcp", "Enabled")) == 1; }
		}

		/// <summary>Start mode of the SQL Server Browser service, one per machine.</summary>
		public ServiceStartMode BrowserStartMode
		{
			get { return (ServiceStartMode)Convert.ToInt32(RegRead("BrowserStartMode", "xp_regread", @"SYSTEM\CurrentControlSet\Services\SQLBrowser", "Start")); }
		}

		public DatabaseCollection Databases
		{
			get
			{
				if (m_databases == null)
					m_databases = new DatabaseCollection(this);
				return m_databases;
			}
		}

		/// <summary>Forgets what was read and what was set but not altered.</summary>
		public void Refresh()
		{
			m_properties.Clear();
			m_databases = null;
			m_newBackupDirectory = null;
			m_newLoginMode = null;
		}

		/// <summary>Writes the changed BackupDirectory and LoginMode to the instance's registry.</summary>
		public void Alter()
		{
			if (m_newBackupDirectory != null)
				RegWrite(INSTANCEKEY, "BackupDirectory", "REG_SZ", m_newBackupDirectory);
			if (m_newLoginMode.HasValue)
				RegWrite(INSTANCEKEY, "LoginMode", "REG_DWORD", m_newLoginMode.Value == ServerLoginMode.Integrated ? 1 : 2);
			// Unlike SMO's Alter, which only writes the changes, this also forgets every value
			// already read and the database list, as Refresh does.
			Refresh();
		}

		public void AttachDatabase(string name, StringCollection files)
		{
			// CREATE DATABASE takes no variables, so the statement is put together on the server
			// from the parameters.
			StringBuilder sql = new StringBuilder("DECLARE @sql nvarchar(max) = N'CREATE DATABASE ' + QUOTENAME(@name) + N' ON '");
			for (int i = 0; i < files.Count; i++)
				sql.AppendFormat(" + N'{0}(FILENAME = N''' + REPLACE(@file{1}, N'''', N'''''') + N''')'", i == 0 ? "" : ", ", i);
			sql.Append(" + N' FOR ATTACH'; EXEC (@sql);");
			using (SqlCommand cmd = m_connection.CreateCommand(sql.ToString()))
			{
				cmd.Parameters.AddWithValue("@name", name);
				for (int i = 0; i < files.Count; i++)
					cmd.Parameters.AddWithValue("@file" + i, files[i]);
				cmd.ExecuteNonQuery();
			}
		}

		public void DetachDatabase(string name, bool updateStatistics)
		{
			using (SqlCommand cmd = m_connection.CreateCommand("EXEC master.dbo.sp_detach_db @dbname = @name, @skipchecks = @skipchecks"))
			{
				cmd.Parameters.AddWithValue("@name", name);
				cmd.Parameters.AddWithValue("@skipchecks", updateStatistics ? "false" : "true");
				cmd.ExecuteNonQuery();
			}
		}

		internal ServerConnection ConnectionContext
		{
			get { return m_connection; }
		}

		/// <summary>
		/// Runs a statement through the connection, sending "N percent" progress messages to the
		/// handler while it runs.
		/// </summary>
		internal void ExecuteWithProgress(string sql, SqlParameter[] parameters, object sender, PercentCompleteEventHandler handler)
		{
			using (SqlCommand cmd = m_connection.CreateCommand(sql))
			{
				cmd.Parameters.AddRange(parameters);
				SqlInfoMessageEventHandler onMessage = delegate(object s, SqlInfoMessageEventArgs e)
				{
					int space = e.Message.IndexOf(" percent");
					int percent;
					if (handler != null && space > 0 && int.TryParse(e.Message.Substring(0, space), out percent))
						handler(sender, new PercentCompleteEventArgs(percent));
				};
				cmd.Connection.InfoMessage += onMessage;
				try
				{
					cmd.ExecuteNonQuery();
				}
				finally
				{
					cmd.Connection.InfoMessage -= onMessage;
				}
			}
		}

		private object Scalar(string property, string sql)
		{
			object value;
			if (!m_properties.TryGetValue(property, out value))
			{
				using (SqlCommand cmd = m_connection.CreateCommand(sql))
					value = cmd.ExecuteScalar();
				m_properties[property] = value;
			}
			return value;
		}

		/// <summary>The Data column of the registry procedure's result row; null when the value is absent.</summary>
		private object RegRead(string property, string procedure, string key, string valueName)
		{
			object value;
			if (!m_properties.TryGetValue(property, out value))
			{
				using (SqlCommand cmd = m_connection.CreateCommand("EXEC master.dbo." + procedure + " N'HKEY_LOCAL_MACHINE', @key, @valueName"))
				{
					cmd.Parameters.AddWithValue("@key", key);
					cmd.Parameters.AddWithValue("@valueName", valueName);
					using (SqlDataReader dr = cmd.ExecuteReader())
						value = dr.Read() ? dr.GetValue(1) : null;
				}
				m_properties[property] = value;
			}
			return value;
		}

		private void RegWrite(string key, string valueName, string type, object data)
		{
			using (SqlCommand cmd = m_connection.CreateCommand("EXEC master.dbo.xp_instance_regwrite N'HKEY_LOCAL_MACHINE', @key, @valueName, @type, @data"))
			{
				cmd.Parameters.AddWithValue("@key", key);
				cmd.Parameters.AddWithValue("@valueName", valueName);
				cmd.Parameters.AddWithValue("@type", type);
				cmd.Parameters.AddWithValue("@data", data);
				cmd.ExecuteNonQuery();
			}
		}
	}

	//----------------------------------------------------------------------------------------------
	// Databases
	//----------------------------------------------------------------------------------------------
	public class DatabaseCollection
	{
		private List<Database> m_list = new List<Database>();

		internal DatabaseCollection(Server server)
		{
			using (SqlCommand cmd = server.ConnectionContext.CreateCommand("SELECT name FROM sys.databases"))
			using (SqlDataReader dr = cmd.ExecuteReader())
				while (dr.Read())
					m_list.Add(new Database(server, dr.GetString(0)));
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>null when the server has no database of that name.</summary>
		public Database this[string name]
		{
			// Names match ignoring case whatever the server's collation, whereas SMO compares them
			// by the server's collation.
			get { return m_list.Find(delegate(Database db) { return string.Equals(db.Name, name, StringComparison.OrdinalIgnoreCase); }); }
		}
	}

	public class Database
	{
		private Server             m_server;
		private string             m_name;
		private bool               m_loaded;
		private DatabaseUserAccess m_userAccess;
		private DatabaseStatus     m_status;

		internal Database(Server server, string name)
		{
			m_server = server;
			m_name   = name;
		}

		public string Name
		{
			get { return m_name; }
		}

		public DatabaseUserAccess UserAccess
		{
			get
			{
				if (!m_loaded)
					Refresh();
				return m_userAccess;
			}
		}

		public DatabaseStatus Status
		{
			get
			{
				if (!m_loaded)
					Refresh();
				return m_status;
			}
		}

		public void Refresh()
		{
			using (SqlCommand cmd = m_server.ConnectionContext.CreateCommand("SELECT user_access_desc, state_desc FROM sys.databases WHERE name = @name"))
			{
				cmd.Parameters.AddWithValue("@name", m_name);
				using (SqlDataReader dr = cmd.ExecuteReader())
				{
					if (!dr.Read())
						throw new InvalidOperationException("Database '" + m_name + "' no longer exists on server '" + m_server.Name + "'.");
					switch (dr.GetString(0))
					{
						case "SINGLE_USER":     m_userAccess = DatabaseUserAccess.Single; break;
						case "RESTRICTED_USER": m_userAccess = DatabaseUserAccess.Restricted; break;
						default:                m_userAccess = DatabaseUserAccess.Multiple; break;
					}
					// Exactly one flag is set, taken from state_desc alone, whereas SMO can
					// combine flags, such as Normal with Standby or AutoClosed.
					switch (dr.GetString(1))
					{
						case "ONLINE":           m_status = DatabaseStatus.Normal; break;
						case "RESTORING":        m_status = DatabaseStatus.Restoring; break;
						case "RECOVERING":       m_status = DatabaseStatus.Recovering; break;
						case "RECOVERY_PENDING": m_status = DatabaseStatus.RecoveryPending; break;
						case "SUSPECT":          m_status = DatabaseStatus.Suspect; break;
						case "EMERGENCY":        m_status = DatabaseStatus.EmergencyMode; break;
						case "OFFLINE":          m_status = DatabaseStatus.Offline; break;
						default:                 m_status = DatabaseStatus.Inaccessible; break;
					}
				}
			}
			m_loaded = true;
		}
	}

	//----------------------------------------------------------------------------------------------
	// Backup and restore
	//----------------------------------------------------------------------------------------------
	public class BackupDeviceItem
	{
		private string     m_name;
		private DeviceType m_deviceType;

		public BackupDeviceItem(string name, DeviceType deviceType)
		{
			m_name       = name;
			m_deviceType = deviceType;
		}

		internal string Name
		{
			get { return m_name; }
		}
	}

	public class BackupDeviceList : List<BackupDeviceItem>
	{
		public void AddDevice(string name, DeviceType deviceType)
		{
			Add(new BackupDeviceItem(name, deviceType));
		}
	}

	/// <summary>What Backup and Restore share: database, files, devices and progress.</summary>
	public abstract class BackupRestoreBase
	{
		private string           m_database;
		private StringCollection m_databaseFiles = new StringCollection();
		private BackupDeviceList m_devices       = new BackupDeviceList();
		private int              m_percentCompleteNotification;

		public event PercentCompleteEventHandler PercentComplete;

		public string Database
		{
			get { return m_database; }
			set { m_database = value; }
		}

		/// <summary>
		/// Logical files for a backup or restore of files; the Database and Log actions that the
		/// code uses take the whole database and leave this list out of the statement.
		/// </summary>
		public StringCollection DatabaseFiles
		{
			get { return m_databaseFiles; }
		}

		public BackupDeviceList Devices
		{
			get { return m_devices; }
		}

		/// <summary>Percent step between progress reports; 0 for none.</summary>
		public int PercentCompleteNotification
		{
			get { return m_percentCompleteNotification; }
			set { m_percentCompleteNotification = value; }
		}

		/// <summary>Adds a "DISK = @deviceN" list to the statement, with its parameters.</summary>
		internal string FilesAndDevices(List<SqlParameter> parameters, string devicesWord)
		{
			StringBuilder sql = new StringBuilder();
			sql.Append(" " + devicesWord + " ");
			for (int i = 0; i < m_devices.Count; i++)
			{
				sql.Append(i == 0 ? "" : ", ").Append("DISK = @device" + i);
				parameters.Add(new SqlParameter("@device" + i, m_devices[i].Name));
			}
			return sql.ToString();
		}

		internal string Stats()
		{
			return m_percentCompleteNotification > 0 ? ", STATS = " + m_percentCompleteNotification : "";
		}

		internal void Run(Server srv, string sql, List<SqlParameter> parameters)
		{
			srv.ExecuteWithProgress(sql, parameters.ToArray(), this, PercentComplete);
		}
	}

	public class Backup : BackupRestoreBase
	{
		private BackupActionType m_action;
		private string           m_backupSetName;
		private string           m_backupSetDescription;

		public BackupActionType Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public string BackupSetName
		{
			get { return m_backupSetName; }
			set { m_backupSetName = value; }
		}

		public string BackupSetDescription
		{
			get { return m_backupSetDescription; }
			set { m_backupSetDescription = value; }
		}

		public void SqlBackup(Server srv)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@database", Database));
			parameters.Add(new SqlParameter("@name", (object)m_backupSetName ?? DBNull.Value));
			parameters.Add(new SqlParameter("@description", (object)m_backupSetDescription ?? DBNull.Value));
			string sql = "BACKUP DATABASE @database" + FilesAndDevices(parameters, "TO") +
				" WITH NAME = @name, DESCRIPTION = @description" + Stats();
			Run(srv, sql, parameters);
		}
	}

	public class Restore : BackupRestoreBase
	{
		private RestoreActionType m_action;
		private bool              m_replaceDatabase;
		private bool              m_noRecovery;
		private int               m_fileNumber;

		public RestoreActionType Action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		public bool ReplaceDatabase
		{
			get { return m_replaceDatabase; }
			set { m_replaceDatabase = value; }
		}

		public bool NoRecovery
		{
			get { return m_noRecovery; }
			set { m_noRecovery = value; }
		}

		/// <summary>Which backup set in the file; 0 leaves it to the server (the first).</summary>
		public int FileNumber
		{
			get { return m_fileNumber; }
			set { m_fileNumber = value; }
		}

		public void SqlRestore(Server srv)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.Add(new SqlParameter("@database", Database));
			string sql = "RESTORE " + (m_action == RestoreActionType.Log ? "LOG" : "DATABASE") + " @database" +
				FilesAndDevices(parameters, "FROM") + " WITH " + (m_noRecovery ? "NORECOVERY" : "RECOVERY");
			if (m_fileNumber > 0)
			{
				sql += ", FILE = @fileNumber";
				parameters.Add(new SqlParameter("@fileNumber", m_fileNumber));
			}
			if (m_replaceDatabase)
				sql += ", REPLACE";
			Run(srv, sql + Stats(), parameters);
		}

		/// <summary>One row for each backup set in the devices.</summary>
		public DataTable ReadBackupHeader(Server srv)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			string sql = "RESTORE HEADERONLY" + FilesAndDevices(parameters, "FROM");
			DataTable table = new DataTable();
			using (SqlCommand cmd = srv.ConnectionContext.CreateCommand(sql))
			using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
			{
				cmd.Parameters.AddRange(parameters.ToArray());
				adapter.Fill(table);
			}
			return table;
		}
	}
}
