/*
 * Reads, saves and deletes per-user view settings, and reads a server status, through stored
 * procedures. The view-settings methods run on m_transaction when one is set, otherwise on
 * m_connection, so calls made inside a transaction see its uncommitted changes. GetServerStatus
 * always runs on Connection.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using System.Data.SqlClient;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	public partial class SQLDataProvider : IDataProvider, IDisposable
	{
		#region User Administration
		public dsUser UserGetViewSettings(long UserID)
		{
			dsUser dsUserViewSettings = new dsUser();
			try
			{
				SqlParameter[] arrParam = new SqlParameter[1];
				arrParam[0] = new SqlParameter("@UserID", SqlDbType.Int);
				arrParam[0].Value = UserID;
				// The procedure's result set fills the "UserViewSettings" table of the typed
				// dsUser, which is returned even if no rows come back.
				string [] srcTables = {"UserViewSettings"}; 
				if( m_transaction != null )
					SqlHelper.FillDataset(m_transaction, "UserGetViewSettings", dsUserViewSettings, srcTables, arrParam);
				else
					SqlHelper.FillDataset(m_connection, "UserGetViewSettings", dsUserViewSettings, srcTables, arrParam);
			}
			catch(Exception e)
			{
				// Only the message is carried over to the ApplicationException, not the original
				// exception or its stack.
				string strMessage = "SQLDataProvider.UserGetViewSettings: " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return dsUserViewSettings;
		}
		/// <summary>
		/// Saves one named setting under a view for the user. The failure is logged and then
		/// rethrown with UserID and ViewName added for context.
		/// </summary>
		public long UserSetViewSettings(long UserID, string ViewName, string SettingName, string Setting)
		{
			long NewID = 0;
			SqlParameter[] arrParam = new SqlParameter[4];
			arrParam[0] = new SqlParameter("@UserID", SqlDbType.Int);
			arrParam[0].Direction = ParameterDirection.Input;
			arrParam[0].Value = UserID;
			arrParam[1] = new SqlParameter("@ViewName", SqlDbType.NVarChar);
			arrParam[1].Direction = ParameterDirection.Input;
			arrParam[1].Value = ViewName;
			arrParam[2] = new SqlParameter("@SettingName", SqlDbType.NVarChar);
			arrParam[2].Direction = ParameterDirection.Input;
			arrParam[2].Value = SettingName;
			arrParam[3] = new SqlParameter("@Setting", SqlDbType.NVarChar);
			arrParam[3].Direction = ParameterDirection.Input;
			arrParam[3].Value = Setting;
			try
			{
				if( m_transaction != null )
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "UserSetViewSettings", arrParam);
				else
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "UserSetViewSettings", arrParam);
			}
			catch(Exception e)
			{
				Logger.Log("UserSetViewSettings" + e.Message, LoggerLevel.Level4);
				string strMessage = "SQLDataProvider.UserSetViewSettings (UserID = " + UserID.ToString() + ", ViewName = " + ViewName + ") " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return NewID;
		}
		public int UserDeleteViewSettings(long UserID)
		{
			int RowsAffected = 0;
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@UserID", SqlDbType.Int);
			arrParam[0].Value = UserID;
			// There is no catch here, so SQL errors reach the caller unwrapped. ExecuteNonQuery
			// returns -1 rather than a row count if the procedure turns off counting.
			if( m_transaction != null )
				RowsAffected = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "UserDeleteViewSettings", arrParam);
			else
				RowsAffected = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "UserDeleteViewSettings", arrParam);
			return RowsAffected;
		}
		public int GetServerStatus(long UserID)
		{
			int Status = -1;
			SqlParameter[] arrParam = new SqlParameter[1];
			arrParam[0] = new SqlParameter("@UserID", SqlDbType.Int);
			// The parameter is InputOutput so that the procedure can overwrite the sent UserID
			// with the status value read back below.
			arrParam[0].Direction = ParameterDirection.InputOutput;
			arrParam[0].Value = UserID;
			SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "ServerStatus", arrParam);
			// The cast throws if the procedure leaves the value as DBNull.
			Status = (int)arrParam[0].Value;
			return Status;
		}
		#endregion
	}
}
