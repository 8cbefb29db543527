// A plain stand-in for SQL Server Management Objects (SMO), namespace Microsoft.SqlServer.Management.Common:
// only what 005, 006 and 007 use. ServerConnection holds a System.Data.SqlClient connection built from
// the server name, timeout and login kind it is given; Server, Backup and Restore send their T-SQL through it.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
	public class ServerConnection
	{
		private string        m_serverInstance;
		private int           m_connectTimeout = 15;
		private bool          m_loginSecure    = true;
		private SqlConnection m_sqlConnection;

		/// <summary>
		/// Nothing is contacted here: the connection opens on the first statement sent through it.
		/// </summary>
		public ServerConnection(string serverInstance)
		{
			m_serverInstance = serverInstance;
		}

		/// <summary>Seconds to wait for the server to answer when connecting.</summary>
		public int ConnectTimeout
		{
			get { return m_connectTimeout; }
			set { m_connectTimeout = value; }
		}

		/// <summary>True for Windows authentication.</summary>
		public bool LoginSecure
		{
			get { return m_loginSecure; }
			set { m_loginSecure = value; }
		}

		public bool IsOpen
		{
			get { return m_sqlConnection != null && m_sqlConnection.State == ConnectionState.Open; }
		}

		/// <summary>
		/// The connection itself. While it is closed its connection string follows the current
		/// server name, timeout and login kind.
		/// </summary>
		public SqlConnection SqlConnectionObject
		{
			get
			{
				if (m_sqlConnection == null)
					m_sqlConnection = new SqlConnection();
				if (m_sqlConnection.State == ConnectionState.Closed)
				{
					SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
					csb.DataSource         = m_serverInstance;
					csb.IntegratedSecurity = m_loginSecure;
					csb.ConnectTimeout     = m_connectTimeout;
					csb.Pooling            = false;
					m_sqlConnection.ConnectionString = csb.ConnectionString;
				}
				return m_sqlConnection;
			}
		}

		public void Disconnect()
		{
			if (m_sqlConnection != null)
				m_sqlConnection.Close();
		}

		internal string ServerInstance
		{
			get { return m_serverInstance; }
		}

		/// <summary>
		/// A command on the open connection; opens it first when needed. No time limit, since
		/// backups and restores run long.
		/// </summary>
		internal SqlCommand CreateCommand(string sql)
		{
			SqlConnection cnn = SqlConnectionObject;
			if (cnn.State != ConnectionState.Open)
			{
				if (cnn.State != ConnectionState.Closed)
					cnn.Close();
				cnn = SqlConnectionObject;
				cnn.Open();
			}
			SqlCommand cmd = new SqlCommand(sql, cnn);
			cmd.CommandTimeout = 0;
			return cmd;
		}
	}
}
