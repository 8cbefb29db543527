/*
 * Wraps SQL Server stored procedures for groups, event logs, site logs and statistics. Each method
 * builds a SqlParameter array and passes it with a procedure name to SqlHelper. Most calls go
 * through m_transaction when it is set and through m_connection otherwise, but the log deletes and
 * log reads always use the connection. Reads fill one named table of a typed dataset. Writes
 * either read an id back from an InputOutput parameter or report the affected-row count. Failures
 * are wrapped in ApplicationException, turned into -100, or rethrown, depending on the method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	/// <summary>
	/// The SQLDataProvider is a designated instance of a IDataProvider interface.
	/// </summary>
	public partial class SQLDataProvider : IDataProvider, IDisposable
	{
		#region Group Methods

		/// <summary>
		/// Returns all groups for a specified CompanyID
		/// If 0, returns all groups across all companies
		/// </summary>
		/// <param name="RequestingUserID">Id of the user making the request</param>
		/// <param name="CompanyID">CompanyID of the desired groups</param>
		/// <returns>Dataset of General Group Data for the specified company</returns>
		public dsGroup GroupGetListAllByCompany(long RequestingUserID, long CompanyID)
		{
			// The dataset is filled in place and returned. Any failure is rethrown as an
			// ApplicationException that carries the method name and the original message but not
			// the original exception object.
			dsGroup dsReturn = new dsGroup();
			SqlParameter[] sqlParams;
			string[] tableNames;
				
			try
			{
				sqlParams = new SqlParameter[2];

				// The ids arrive as long but are declared as Int parameters. A value outside the
				// 32-bit range cannot be sent and ends in the wrapped exception.
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@CompanyID",SqlDbType.Int);
				sqlParams[1].Value = CompanyID;

				// Constraints are switched off so rows load into the single named table without
				// the typed schema's keys and relations being checked during the fill.
				dsReturn.EnforceConstraints = false;
				tableNames = new string[]{TABLE_GROUP};

				// A command on a connection with a pending local transaction must be given that
				// transaction, so the transaction overload is used whenever one is held. The read
				// then also sees that transaction's uncommitted changes.
				if (this.m_transaction != null)
				{
					SqlHelper.FillDataset(this.m_transaction, "GroupGetListAllByCompany", dsReturn, tableNames, sqlParams);
				}
				else
				{
					SqlHelper.FillDataset(this.m_connection, "GroupGetListAllByCompany", dsReturn, tableNames, sqlParams);
				}
			}
			catch (Exception exc)
			{
				string str = "DataAccess:SQLDataProvider.GroupGetListAllByCompany - " + exc.Message;
				throw new ApplicationException(str); 
			}

			return dsReturn;
		}

		/// <summary>
		/// Gets all groups for a specified user to customize
		/// </summary>
		/// <param name="RequestingUserID">Id of the user making the request</param>
		/// <param name="CompanyID">CompanyID of the desired groups</param>
		/// <param name="IncludePublicGroups">Whether to include public groups in the results</param>
		public dsGroup GroupGetUserCustomizedList(long RequestingUserID, long CompanyID, bool IncludePublicGroups)
		{
			// This has the same shape as GroupGetListAllByCompany. The extra Bit parameter passes
			// IncludePublicGroups through to the procedure unchanged.
			dsGroup dsReturn = new dsGroup();
			SqlParameter[] sqlParams;
			string[] tableNames;
				
			try
			{
				sqlParams = new SqlParameter[3];

				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@CompanyID",SqlDbType.Int);
				sqlParams[1].Value = CompanyID;
				sqlParams[2] = new SqlParameter("@IncludePublicGroups",SqlDbType.Bit);
				sqlParams[2].Value = IncludePublicGroups;

				dsReturn.EnforceConstraints = false;
				tableNames = new string[]{TABLE_GROUP};

				if (this.m_transaction != null)
				{
					SqlHelper.FillDataset(this.m_transaction, "GroupGetUserCustomizedList", dsReturn, tableNames, sqlParams);
				}
				else
				{
					SqlHelper.FillDataset(this.m_connection, "GroupGetUserCustomizedList", dsReturn, tableNames, sqlParams);
				}
			}
			catch (Exception exc)
			{
				string str = "DataAccess:SQLDataProvider.GroupGetUserCustomizedList - " + exc.Message;
				throw new ApplicationException(str); 
			}

			return dsReturn;
		}

		/// <summary>
		/// Creates or updates a group
		/// </summary>
		/// <param name="RequestingUserID">Id of the user making the request</param>
		/// <param name="GroupID">Id of the group to update (0 if new)</param>
		/// <param name="CompanyID">Id of the company the group belongs to</param>
		/// <param name="GroupName">Name of the group</param>
		/// <param name="GroupDescription">Description of the group</param>
		/// <param name="IsUserCustomGroup">Whether or not this group is a user-customized group</param>
		/// <param name="OwningUserID">If this is a user-customzed group, this is the user to whom the group applies (0 if not a custom group)</param>
		public long GroupSet(long RequestingUserID, long GroupID, long CompanyID, string GroupName, string GroupDescription, bool IsUserCustomGroup, long OwningUserID)
		{
			// This stays 0 until the output parameter is read back, which is the last step in the
			// try block.
			long returnValue = 0;
			
			try
			{
				SqlParameter[] sqlParams = new SqlParameter[7];
						
				sqlParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				sqlParams[0].Direction = ParameterDirection.Input;
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@GroupID", SqlDbType.Int);
				// GroupID is InputOutput, so the procedure receives 0 or an existing id and writes
				// back the id it stored. This is how a newly created group's id reaches the
				// caller.
				sqlParams[1].Direction = ParameterDirection.InputOutput;
				sqlParams[1].Value = GroupID;
				sqlParams[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
				sqlParams[2].Value = CompanyID;
				// The declared sizes bound the text sent: 50 characters for the name and 250 for
				// the description.
				sqlParams[3] = new SqlParameter("@GroupName",SqlDbType.NVarChar, 50);
				sqlParams[3].Value = GroupName;
				sqlParams[4] = new SqlParameter("@GroupDescription", SqlDbType.NVarChar, 250);
				sqlParams[4].Value = GroupDescription;
				sqlParams[5] = new SqlParameter("@IsUserCustomGroup", SqlDbType.Bit);
				sqlParams[5].Value = IsUserCustomGroup;
				sqlParams[6] = new SqlParameter("@OwningUserID", SqlDbType.Int);
				// Only a positive owner id is sent. Zero or any negative value becomes SQL NULL,
				// so a group with no owning user stores no owner.
				if (OwningUserID > 0)
					sqlParams[6].Value  = OwningUserID;
				else
					sqlParams[6].Value = System.DBNull.Value;

				if (this.m_transaction != null)
				{
					// The scalar result is discarded; the new or updated id is taken from the
					// output parameter instead.
					SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "GroupSet", sqlParams);
				}
				else
				{
					SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "GroupSet", sqlParams);
				}

				// The output value comes back boxed as int and is unboxed before being widened to
				// long. If the procedure leaves it NULL, the cast throws and the catch below wraps
				// the error.
				returnValue = (int) sqlParams[1].Value;	
			}
			catch (Exception exc)
			{
				throw new System.ApplicationException("DataProvider.GroupSet (GroupID = " + returnValue.ToString()+ ") " + exc.Message);
			}
			return returnValue;
		}

		/// <summary>
		///  Sets the EnableWebAccess flag for the specified Group
		/// </summary>
		public int SetGroupEnableWebAccess(long RequestingUserID, long GroupID, bool EnableWebAccess)
		{
			// The result is -1 unless the procedure reports at least one affected row. For
			// example, rows_affected 1 gives 0 and rows_affected 0 gives -1. There is no try
			// block, so database errors reach the caller unwrapped.
			int returnValue = -1;
						
			SqlParameter[] sqlParams = new SqlParameter[3];
				
			sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
			sqlParams[0].Value = RequestingUserID;
			sqlParams[1] = new SqlParameter("@GroupID",SqlDbType.Int);
			sqlParams[1].Value = GroupID;
			sqlParams[2] = new SqlParameter("@EnableWebAccess", SqlDbType.Bit);
			sqlParams[2].Value = EnableWebAccess;
			
			int rows_affected = 0;
			if (this.m_transaction != null)
			{
				rows_affected = SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "SetGroupEnableWebAccess", sqlParams);
			}
			else
			{
				rows_affected = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "SetGroupEnableWebAccess", sqlParams);
			}
			
			// Any positive count counts as success. The count itself is not returned, so 3
			// affected rows also yields 0.
			if (rows_affected > 0)
				returnValue = 0;

			return returnValue;
		}

		/// <summary>
		///  Sets the Web ID for the specified Group
		/// </summary>
		public int SetGroupWebID(long RequestingUserID, long GroupID, long GroupWebID)
		{
			// This follows the same pattern as SetGroupEnableWebAccess. GroupWebID is also sent as
			// a 32-bit Int, and errors propagate unwrapped.
			int returnValue = -1;
						
			SqlParameter[] sqlParams = new SqlParameter[3];
				
			sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
			sqlParams[0].Value = RequestingUserID;
			sqlParams[1] = new SqlParameter("@GroupID",SqlDbType.Int);
			sqlParams[1].Value = GroupID;
			sqlParams[2] = new SqlParameter("@GroupWebID", SqlDbType.Int);
			sqlParams[2].Value = GroupWebID;
			
			int rows_affected = 0;
			if (this.m_transaction != null)
			{
				rows_affected = SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "SetGroupWebID", sqlParams);
			}
			else
			{
				rows_affected = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "SetGroupWebID", sqlParams);
			}
			
			if (rows_affected > 0)
				returnValue = 0;

			return returnValue;
		}
		#endregion

		#region Event Log Methods
		/// <summary>
		/// Delete EventLogs
		/// </summary>
		public int EventLogDelete(long RequestingUserID)
		{
			// The result is 0 when the procedure runs without throwing and -100 on any exception,
			// and the exception itself is dropped. The call always runs on m_connection, whatever
			// m_transaction holds.
			int returnValue = 0;

			try
			{
				SqlParameter[] sqlParams = new SqlParameter[1];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;

				// The affected-row count is ignored, so deleting zero rows still reports success.
				SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "EventLogDelete", sqlParams);
			}
			catch (Exception)
			{
				returnValue = -100;
			}	
			return returnValue;
		}

		/// <summary>
		/// Delete EventLogs before a specified date
		/// </summary>
		public int EventLogDeleteBeforeDate(long RequestingUserID, DateTime BeforeDate)
		{
			// This returns the same 0 or -100 codes as EventLogDelete, with the cut-off date as an
			// extra DateTime parameter.
			int returnValue = 0;

			try
			{
				SqlParameter[] sqlParams = new SqlParameter[2];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@BeforeDate",SqlDbType.DateTime);
				sqlParams[1].Value = BeforeDate;


				// The row count in i has no effect on the result; only the presence or absence of
				// an exception matters.
				int i = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "EventLogDeleteBeforeDate", sqlParams);
			}
			catch (Exception)
			{
				returnValue = -100;
			}	
			return returnValue;
		}

		/// <summary>
		/// List of all Event Logs from a given date
		/// </summary>
		public dsEventLog EventLogGetList(
			long RequestingUserID,
			DateTime FromDate)
		{
			// Event log reads go through the Connection property rather than m_transaction. Any
			// exception is rethrown as the same object, not wrapped.
			dsEventLog ds = new dsEventLog();

			try
			{

				SqlParameter[] sqlParams = new SqlParameter[2];

				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Direction = ParameterDirection.Input;
				sqlParams[0].Value = RequestingUserID;

				sqlParams[1] = new SqlParameter("@FromDate",SqlDbType.DateTime);
				sqlParams[1].Direction = ParameterDirection.Input;
				sqlParams[1].Value = FromDate;

				// Constraints are turned off for the same reason as the group reads: only the
				// event log table is filled.
				ds.EnforceConstraints = false;

				string[] SiteLogTable = {TABLE_EVENT_LOG};
				SqlHelper.FillDataset(this.Connection, "EventLogGetList", ds, SiteLogTable, sqlParams);		

			}
			catch( Exception exc ) 
			{
				throw exc;
			}
								
			return ds;
		}

		/// <summary>
		/// List of all Event Logs of a given type from a given date
		/// </summary>
		public dsEventLog EventLogGetListByType(
			long RequestingUserID,
			DateTime FromDate, int EventType)
		{
			dsEventLog ds = new dsEventLog();

			try
			{

				// This is identical to EventLogGetList except for the added type filter.
				SqlParameter[] sqlParams = new SqlParameter[3];

				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Direction = ParameterDirection.Input;
				sqlParams[0].Value = RequestingUserID;

				sqlParams[1] = new SqlParameter("@FromDate",SqlDbType.DateTime);
				sqlParams[1].Direction = ParameterDirection.Input;
				sqlParams[1].Value = FromDate;

				// EventType is an int in the signature but is sent as SmallInt, so it must lie
				// within -32768 to 32767 or the command fails.
				sqlParams[2] = new SqlParameter("@EventType",SqlDbType.SmallInt);
				sqlParams[2].Direction = ParameterDirection.Input;
				sqlParams[2].Value = EventType;

				ds.EnforceConstraints = false;

				string[] SiteLogTable = {TABLE_EVENT_LOG};
				SqlHelper.FillDataset(this.Connection, "EventLogGetListByType", ds, SiteLogTable, sqlParams);		

			}
			catch( Exception exc ) 
			{
				throw exc;
			}
								
			return ds;
		}

		/// <summary>
		/// Saves Event Log info
		/// </summary>
		public long EventLogSet(
			long          EventLogID,
			DateTime      TimeOfOccurence,
			int       EventType,
			string        MessageText,
			string        ModuleName,
			string        FunctionName,
			string		  MBSUserName,
			string		  WindowsUser,
			string		  Computer,
			string		  IPAddress,
			string        ProgramData)
		{
			// This stays 0 until the output id is read back, so the message built in the catch
			// carries that value.
			long returnValue = 0;
			
			try
			{
				
				
				SqlParameter[] sqlParams = new SqlParameter[11];
				
				// EventLogID is InputOutput. The procedure receives the caller's id and writes
				// back the id of the stored row, which becomes the return value.
				sqlParams[0] = new SqlParameter("@EventLogID",SqlDbType.Int);
				sqlParams[0].Direction = ParameterDirection.InputOutput;
				sqlParams[0].Value = EventLogID;
                sqlParams[1] = new SqlParameter("@TimeOfOccurence",SqlDbType.DateTime);
				sqlParams[1].Value = TimeOfOccurence;
				sqlParams[2] = new SqlParameter("@EventType", SqlDbType.SmallInt);
				sqlParams[2].Value = EventType;
				// Each NVarChar parameter has a declared size, from 50 up to 1000 for ProgramData,
				// which bounds the text sent.
				sqlParams[3] = new SqlParameter("@MessageText", SqlDbType.NVarChar, 500);
				sqlParams[3].Value = MessageText;
				sqlParams[4] = new SqlParameter("@ModuleName", SqlDbType.NVarChar, 50);
                sqlParams[4].Value = ModuleName;
				sqlParams[5] = new SqlParameter("@FunctionName", SqlDbType.NVarChar, 50);
			    sqlParams[5].Value = FunctionName;
				sqlParams[6] = new SqlParameter("@MBSUserName", SqlDbType.NVarChar, 50);
		        sqlParams[6].Value = MBSUserName;
				sqlParams[7] = new SqlParameter("@WindowsUser", SqlDbType.NVarChar, 100);
				sqlParams[7].Value = WindowsUser;
				sqlParams[8] = new SqlParameter("@Computer", SqlDbType.NVarChar, 50);
				sqlParams[8].Value = Computer;
				sqlParams[9] = new SqlParameter("@IPAddress", SqlDbType.NVarChar, 50);
				sqlParams[9].Value = IPAddress;
				sqlParams[10] = new SqlParameter("@ProgramData", SqlDbType.NVarChar, 1000);
				// A null ProgramData is sent as an empty string rather than NULL. The other string
				// arguments are passed exactly as given.
				if (ProgramData != null)
					sqlParams[10].Value = ProgramData;
				else
					sqlParams[10].Value = "";

				string[] tableNames = {TABLE_EVENT_LOG};
				if (this.m_transaction != null)
				{
					// As in GroupSet, the scalar result is discarded and only the output parameter
					// is used.
					SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "EventLogSet", sqlParams);
				}
				else
				{
					SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "EventLogSet", sqlParams);
				}

				// The boxed output is unboxed as int and widened to long. A NULL output would make
				// this cast throw into the catch.
				returnValue = (int) sqlParams[0].Value;	
			}
			catch (Exception exc)
			{
				throw new System.ApplicationException("SQLDataProvider.EventLogSet (eventLogID = " + returnValue.ToString() + ") " + exc.Message);
			}
			return returnValue;
		}
		#endregion

		#region Site Log Methods
		/// <summary>
		/// Delete SiteLogs
		/// </summary>
		public int SiteLogDelete(long RequestingUserID)
		{
			// This mirrors EventLogDelete for site logs: 0 on success, -100 on any exception, and
			// it always runs on m_connection.
			int returnValue = 0;

			try
			{
				SqlParameter[] sqlParams = new SqlParameter[1];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;

				SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "SiteLogDelete", sqlParams);
			}
			catch (Exception)
			{
				returnValue = -100;
			}	
			return returnValue;
		}

		/// <summary>
		/// Delete Site Logs before a specified date
		/// </summary>
		public int SiteLogDeleteBeforeDate(long RequestingUserID, DateTime BeforeDate)
		{
			// This mirrors EventLogDeleteBeforeDate. Only an exception changes the result to -100,
			// and the row count in i is not used.
			int returnValue = 0;

			try
			{
				SqlParameter[] sqlParams = new SqlParameter[2];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@BeforeDate",SqlDbType.DateTime);
				sqlParams[1].Value = BeforeDate;


				int i = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "SiteLogDeleteBeforeDate", sqlParams);
			}
			catch (Exception)
			{
				returnValue = -100;
			}	
			return returnValue;
		}

		/// <summary>
		/// Gets a Site Log entry
		/// </summary>
		public dsSessionLog SiteLogGet(long LogID)
		{
			// The entry is fetched by LogID into the site log table of a dsSessionLog. An id with
			// no matching row gives an empty table rather than an error.
			dsSessionLog ds = new dsSessionLog();

			try
			{

				SqlParameter[] sqlParams = new SqlParameter[1];

				// LogID is declared Int, so it must fit in 32 bits.
				sqlParams[0] = new SqlParameter("@LogID",SqlDbType.Int);
				sqlParams[0].Value = LogID;

				ds.EnforceConstraints = false;

				string[] SiteLogTable = {TABLE_SITE_LOG};
				SqlHelper.FillDataset(this.Connection, "SiteLogGet", ds, SiteLogTable, sqlParams);		

			}
			catch( Exception exc ) 
			{
				throw exc;
			}
								
			return ds;
		}

		/// <summary>
		/// List all site log entries for a given user
		/// </summary>
		public dsSessionLog SiteLogGetByUserID(
			long RequestingUserID,
			long TargetUserID,
			DateTime FromDate,
			bool SignedInOnly)
		{
			// This uses the m_connection field directly, while the neighbouring reads use the
			// Connection property. Neither of them uses m_transaction.
			dsSessionLog ds = new dsSessionLog();

			try
			{

				SqlParameter[] sqlParams = new SqlParameter[4];

				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
			
				sqlParams[1] = new SqlParameter("@TargetUserID",SqlDbType.Int);
				sqlParams[1].Value = TargetUserID;

				sqlParams[2] = new SqlParameter("@FromDate",SqlDbType.DateTime);
				sqlParams[2].Value = FromDate;
				                     
				// SignedInOnly is passed as a Bit straight to the procedure, which applies it as a
				// filter.
				sqlParams[3] = new SqlParameter("@SignedInOnly", SqlDbType.Bit);
				sqlParams[3].Value = SignedInOnly;
								
				ds.EnforceConstraints = false;

				string[] SiteLogTable = {TABLE_SITE_LOG};
				SqlHelper.FillDataset(this.m_connection, "SiteLogGetByUserID", ds, SiteLogTable, sqlParams);		

			}
			catch( Exception exc ) 
			{
				throw exc;
			}
								
			return ds;
		}
		
		/// <summary>
		/// List of all Site Logs from a given date
		/// </summary>
		public dsSessionLog SiteLogGetList(
			long RequestingUserID,
			DateTime FromDate,
			bool SignedInOnly)
		{
			// This is the list form of SiteLogGetByUserID without a target user. It fills the same
			// site log table and rethrows exceptions unchanged.
			dsSessionLog ds = new dsSessionLog();

			try
			{

				SqlParameter[] sqlParams = new SqlParameter[3];

				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Direction = ParameterDirection.Input;
				sqlParams[0].Value = RequestingUserID;

				sqlParams[1] = new SqlParameter("@FromDate",SqlDbType.DateTime);
				sqlParams[1].Direction = ParameterDirection.Input;
				sqlParams[1].Value = FromDate;
                                
				sqlParams[2] = new SqlParameter("@SignedInOnly", SqlDbType.Bit);
				sqlParams[2].Direction = ParameterDirection.Input;
				sqlParams[2].Value = SignedInOnly;

				ds.EnforceConstraints = false;

				string[] SiteLogTable = {TABLE_SITE_LOG};
				SqlHelper.FillDataset(this.Connection, "SiteLogGetList", ds, SiteLogTable, sqlParams);		

			}
			catch( Exception exc ) 
			{
				throw exc;
			}
								
			return ds;
		}
		#endregion

		#region Statistic related methods

		#region Statistic CRUD

		/// <summary>
		/// Delete a statistic
		/// </summary>
		public int StatisticDelete(long RequestingUserID, long StatisticID)
		{
			// The result is the row count from ExecuteNonQuery, so 0 means no statistic row was
			// affected. There is no try block, so database errors reach the caller directly.
			int returnValue = 0;

			SqlParameter[] sqlParams = new SqlParameter[2];
				
			sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
			sqlParams[0].Value = RequestingUserID;
			sqlParams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			sqlParams[1].Value = StatisticID;

			if (this.m_transaction != null)
			{
				returnValue = SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "StatisticDelete", sqlParams);
			}
			else
			{
				returnValue = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "StatisticDelete", sqlParams);
			}

			return returnValue;
		}

		#endregion

		/// <summary>
		/// This fills the statistics dependency table through the StatGetStatDependsOn procedure.
		/// Unlike the group and log reads, EnforceConstraints is left at the dataset's default
		/// during the fill.
		/// </summary>
		public dsStatList2 StatGetStatDependsOn(long RequestingUserID, long StatisticID)
		{
			dsStatList2 ds = new dsStatList2();


			SqlParameter[] sqlParams = new SqlParameter[2];
				
			sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
			sqlParams[0].Value = RequestingUserID;
			sqlParams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			sqlParams[1].Value = StatisticID;

			string[] tableNames = {TABLE_STATISTICSDEPENDENCIES};
			if (this.m_transaction != null)
			{
				SqlHelper.FillDataset(this.m_transaction, "StatGetStatDependsOn", ds, tableNames, sqlParams);
			}
			else
			{
				SqlHelper.FillDataset(this.m_connection, "StatGetStatDependsOn", ds, tableNames, sqlParams);
			}

			return ds;
		}
		/// <summary>
		/// This is identical to StatGetStatDependsOn except for the procedure name. Both results
		/// share one table shape, so callers can treat them alike.
		/// </summary>
		public dsStatList2 StatGetDependsOnThisStat(long RequestingUserID, long StatisticID)
		{
			dsStatList2 ds = new dsStatList2();


			SqlParameter[] sqlParams = new SqlParameter[2];
				
			sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
			sqlParams[0].Value = RequestingUserID;
			sqlParams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			sqlParams[1].Value = StatisticID;

			string[] tableNames = {TABLE_STATISTICSDEPENDENCIES};
			if (this.m_transaction != null)
			{
				SqlHelper.FillDataset(this.m_transaction, "StatGetDependsOnThisStat", ds, tableNames, sqlParams);
			}
			else
			{
				SqlHelper.FillDataset(this.m_connection, "StatGetDependsOnThisStat", ds, tableNames, sqlParams);
			}

			return ds;
		}

		/// <summary>
		/// The scalar returned by the procedure is converted to bool.
		/// </summary>
		public bool StatisticHasRelationships(long RequestingUserID, long StatisticID)
		{
			// This initial true is never returned: success overwrites it and failure rethrows.
			bool returnValue = true;
			
			try
			{
				
				
				SqlParameter[] sqlParams = new SqlParameter[2];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@StatisticID",SqlDbType.Int);
				sqlParams[1].Value = StatisticID;

				object ret;
				if (this.m_transaction != null)
				{
					ret = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "StatisticHasRelationships", sqlParams);
				}
				else
				{
					ret = SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "StatisticHasRelationships", sqlParams);
				} 

				// Convert.ToBoolean maps a null scalar to false and numeric results by value: for
				// example, 0 gives false and 1 or 5 gives true. A DBNull result throws
				// InvalidCastException, which is rethrown.
				returnValue = System.Convert.ToBoolean(ret);	
			}
			catch (Exception exc)
			{
				throw exc;
			}
			return returnValue;
		}

		public void StatValueResetSet(long RequestingUserID, long StatisticID, bool value)
		{
			try
			{
				SqlParameter[] sqlParams = new SqlParameter[3];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@StatisticID",SqlDbType.Int);
				sqlParams[1].Value = StatisticID;
				sqlParams[2] = new SqlParameter("@Reset",SqlDbType.Bit );
				sqlParams[2].Value = value;

				object ret;
				if (this.m_transaction != null)
				{ 
					ret  = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "StatValueResetSet", sqlParams );
				}
				else
				{
					ret  = SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "StatValueResetSet", sqlParams );
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// This reads back the flag written by StatValueResetSet. It uses the same scalar-to-bool
		/// conversion as StatisticHasRelationships: null gives false, nonzero gives true, and
		/// DBNull throws.
		/// </summary>
		public bool StatValueResetGet(long RequestingUserID, long StatisticID)
		{
			bool returnValue = true;
			
			try
			{
				SqlParameter[] sqlParams = new SqlParameter[2];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@StatisticID",SqlDbType.Int);
				sqlParams[1].Value = StatisticID;

				object ret;
				if (this.m_transaction != null)
				{
					ret = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "StatValueResetGet", sqlParams);
				}
				else
				{
					ret = SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "StatValueResetGet", sqlParams);
				}

				returnValue = System.Convert.ToBoolean(ret);	
			}
			catch (Exception exc)
			{
				throw exc;
			}
			return returnValue;
		}

		public void StatQuotaResetSet(long RequestingUserID, long StatisticID, bool value)
		{
			try
			{
				SqlParameter[] sqlParams = new SqlParameter[3];
				
				sqlParams[0] = new SqlParameter("@RequestingUserID",SqlDbType.Int);
				sqlParams[0].Value = RequestingUserID;
				sqlParams[1] = new SqlParameter("@StatisticID",SqlDbType.Int);
				sqlParams[1].Value = StatisticID;
				sqlParams[2] = new SqlParameter("@Reset",SqlDbType.Bit );
				sqlParams[2].Value = value;

				object ret;
				if (this.m_transaction != null)
				{ 
					ret  = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "StatQuotaResetSet", sqlParams );
				}
				else
				{
					ret  = SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "StatQuotaResetSet", sqlParams );
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		#endregion
	}
}
