/*
 * Wraps SQL Server stored procedures for the calculation queue and its per-queue statistics,
 * company calendars, company lists and a battle plan load, all called through the Application
 * Blocks SqlHelper. Each method builds a SqlParameter array, then runs the procedure inside
 * m_transaction when one is open and on the plain connection otherwise, so every call joins
 * whatever transaction the provider currently holds. Reads fill one named table of a new typed
 * dataset and hand it to the caller. Writes return a row count, a status code, or an ID that the
 * procedure writes back into an InputOutput parameter. The methods share only the connection and
 * transaction fields, so none depends on another having been called first.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;

using Mstc = Prisanor.RENNENEX.Common;
using Microsoft.ApplicationBlocks.Data;

#endregion Using Directives


namespace Prisanor.RENNENEX.DataAccess
{
	/// <summary>
	/// Description of SQLDataProvider.
	/// </summary>
	public partial class SQLDataProvider : IDataProvider, IDisposable {

		public Mstc.dsBattlePlan BattlePlansLoadForSyncByCompany(long RequestingUserID, long CompanyID)
		{
			// A new dataset is built on every call, so the caller owns it. When the procedure
			// selects nothing, the method returns an empty table rather than null.
			Mstc.dsBattlePlan objDS = new Mstc.dsBattlePlan();

			SqlParameter [] prams = new SqlParameter[2];

			// Both IDs are long but are declared as SqlDbType.Int, so a value outside the Int32
			// range cannot be converted when the command runs. The same limit applies to every Int
			// parameter in this class.
			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;
			prams[0].Direction = System.Data.ParameterDirection.Input;

			prams[1] = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
			prams[1].Value = CompanyID;
			prams[1].Direction = System.Data.ParameterDirection.Input;


			// This names the dataset table that the procedure's first result set is loaded into.
			// Unlike the queue readers, this method leaves EnforceConstraints on, so rows that
			// break the typed dataset's constraints can make the fill fail.
			string[]	whichTables = { TABLE_BATTLE_PLAN};
			
			// When a local transaction is pending on the connection, ADO.NET refuses commands that
			// are not enlisted in it. Checking m_transaction first prevents that failure, and the
			// read also sees changes made earlier in the same transaction.
			if	(m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, "BattlePlansLoadForSyncByCompany", objDS, whichTables, prams);
			}
			else
			{
				SqlHelper.FillDataset( m_connection, "BattlePlansLoadForSyncByCompany", objDS, whichTables, prams);
			}

			
			return objDS;
		}


		/// <summary>
		/// Delete a specific Calculation Queue Item from the DB
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <returns></returns>
		public int CalculationQueueDelete(long RequestingUserID, long QueueID)
		{
			// retVal starts at -1 and becomes 0 only when the procedure reports at least one
			// affected row. Deleting an existing item that removes one row returns 0, while an
			// unknown QueueID affects 0 rows and leaves -1.
			int retVal = -1, numRowsAffected = 0;
				
			SqlParameter [] prams = new System.Data.SqlClient.SqlParameter[2];

			// These parameters set no Direction, so they default to Input, which is the same as
			// the explicit settings in the methods above and below.
			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;

			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			prams[1].Value = QueueID;

			if (m_transaction == null)
			{
				numRowsAffected = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "CalculationQueueDelete", prams);
			}
			else
			{
				numRowsAffected = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CalculationQueueDelete", prams);
			}


            // ExecuteNonQuery returns -1 when the procedure suppresses row counts, and that case
            // also falls through to the -1 result here.
            if (numRowsAffected > 0) retVal = 0;

			return retVal;
		}

		/// <summary>
		/// Get the Calculation Queue from the DB
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <returns></returns>
		public Mstc.dsCalculationQueue CalculationQueueGetList(long RequestingUserID)
		{
			// This fills the queue table through CalculationQueueGetList. Which rows and columns
			// come back is decided entirely by the procedure; the only filter sent is the
			// requesting user's ID.
			Mstc.dsCalculationQueue objDS = new Mstc.dsCalculationQueue();

			SqlParameter [] prams = new SqlParameter[1];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;

			// Constraints are switched off before the fill so rows that break the typed dataset's
			// keys or relations still load. They stay off on the returned dataset, so callers see
			// those rows unchecked.
			objDS.EnforceConstraints = false;

			string[]	whichTables = { TABLE_CALCULATION_QUEUE };
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CalculationQueueGetList", objDS, whichTables, prams);
			}
			else
			{
				SqlHelper.FillDataset( m_transaction, "CalculationQueueGetList", objDS, whichTables, prams);
			}
			
			return objDS;
		}

		/// <summary>
		/// Get all Calculation Queue items from the DB with a status of PENDING or RUNNING
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <returns></returns>
		public Mstc.dsCalculationQueue CalculationQueueGetPendingList(long RequestingUserID)
		{
			// This has the same shape as CalculationQueueGetList and fills the same table. Only
			// the procedure name differs, so the selection of rows happens on the server.
			Mstc.dsCalculationQueue objDS = new Mstc.dsCalculationQueue();

			SqlParameter [] prams = new SqlParameter[1];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;

			// As in the full list, constraints are off so a partial set of queue rows loads
			// without tripping the typed dataset's rules.
			objDS.EnforceConstraints = false;

			string[]	whichTables = { TABLE_CALCULATION_QUEUE };
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CalculationQueueGetPendingList", objDS, whichTables, prams);
			}
			else
			{
				SqlHelper.FillDataset( m_transaction, "CalculationQueueGetPendingList", objDS, whichTables, prams);
			}
			
			return objDS;
		}

		/// <summary>
		/// Return the number of row in the Calcualtion Queue table
		/// </summary>
		/// <returns></returns>
		public int CalculationQueueCount()
		{
			// This returns the count as a plain int. The method takes no user ID, unlike the other
			// queue calls.
			int count = 0;
			// The empty array means the procedure is called with no arguments.
			SqlParameter [] prams = new SqlParameter[0];


			string[] whichTables = {TABLE_CALCULATION_QUEUE};
			object queueCount;

			if (m_transaction == null)
			{
				// Convert.ToInt32 turns the boxed scalar into an int. A numeric 12 gives 12, and a
				// null scalar, which occurs when the procedure returns no rows, gives 0.
				queueCount = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "CalculationQueueCount", prams);
				count = Convert.ToInt32(queueCount);
			}
			else
			{
				queueCount = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "CalculationQueueCount", prams);
				count = Convert.ToInt32(queueCount);
			}

			return count;
		}

		/// <summary>
		/// Update Calculation Queue in the DB
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <param name="RecalcAll"></param>
		/// <param name="AccountID"></param>
		/// <param name="RecalcFromDate"></param>
		/// <returns></returns>
		public long CalculationQueueSet(long RequestingUserID, long QueueID, bool RecalcAll, long AccountID, DateTime RecalcFromDate)
		{
			// lRetVal ends up holding the queue ID that the procedure leaves in @QueueID, not a
			// row count.
			long lRetVal = 0;

			SqlParameter [] prams = new SqlParameter[5];


			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;


			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			// InputOutput sends the caller's QueueID to the procedure and lets the procedure
			// overwrite the same parameter. The value read back can therefore differ from the one
			// passed in.
			prams[1].Direction = System.Data.ParameterDirection.InputOutput; 
			prams[1].Value = QueueID;


			// The bool travels as Bit, so true is sent as 1 and false as 0.
			prams[2] = new System.Data.SqlClient.SqlParameter("@RecalcAll", System.Data.SqlDbType.Bit); 
			prams[2].Value = RecalcAll;


			prams[3] = new System.Data.SqlClient.SqlParameter("@AccountID", System.Data.SqlDbType.Int); 
			prams[3].Value = AccountID;

			prams[4] = new System.Data.SqlClient.SqlParameter("@RecalcFromDate", System.Data.SqlDbType.DateTime); 
			// RecalcFromDate is sent unchanged. There is no DBNull mapping here like the one in
			// the two time setters below.
			prams[4].Value = RecalcFromDate;


			// The no-transaction branch goes through the Connection property rather than
			// m_connection. The row count returned by ExecuteNonQuery is ignored.
			if (m_transaction == null)	SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "CalculationQueueSet", prams);
			else						SqlHelper.ExecuteNonQuery( m_transaction, CommandType.StoredProcedure, "CalculationQueueSet", prams);


			
			// After the call, the parameter holds what the server returned. The (Int32) unboxing
			// cast needs an int there before widening to long; if the procedure sets @QueueID to
			// 42, the method returns 42.
			lRetVal = (Int32)prams[1].Value;

			return lRetVal;
		}

		/// <summary>
		/// Set the start date and time for the Calculation Queue item
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <param name="StartTime"></param>
		/// <returns></returns>
		public long CalculationQueueItemSetStartTime(long RequestingUserID, long QueueID, DateTime StartTime)
		{
			// lRetVal receives ExecuteNonQuery's rows-affected count, widened to long, so callers
			// can tell whether any queue row was touched.
			long lRetVal = 0;

			SqlParameter [] prams = new SqlParameter[3];


			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;



			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			prams[1].Value = QueueID;



			prams[2] = new System.Data.SqlClient.SqlParameter("@StartTime", System.Data.SqlDbType.DateTime);
			// Dates at or before SQL_SERVER_MINIMUM_DATE are sent as DBNull instead of a date. For
			// example, passing DateTime.MinValue, which is never later than any DateTime, stores
			// NULL as the start time.
			if(StartTime <= Mstc.ProjectConstants.SQL_SERVER_MINIMUM_DATE)
			{
				prams[2].Value = System.DBNull.Value;
			}
			else
			{
				prams[2].Value = StartTime;
			}


			// The no-transaction branch uses the Connection property, the same as
			// CalculationQueueSet.
			if (m_transaction == null)
			{
				lRetVal = SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "CalculationQueueItemSetStartTime", prams);
			}
			else
			{
				lRetVal = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CalculationQueueItemSetStartTime", prams);
			}

			
			return lRetVal;
		}

		/// <summary>
		/// Set the completion date and time of the Calculation Queue item
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <param name="CompletionTime"></param>
		/// <returns></returns>
		public long CalculationQueueItemSetCompletionTime(long RequestingUserID, long QueueID, DateTime CompletionTime)
		{
			// This mirrors CalculationQueueItemSetStartTime with a different procedure and
			// parameter name. It returns the rows-affected count as long.
			long lRetVal = 0;

			SqlParameter [] prams = new SqlParameter[3];


			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;



			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			prams[1].Value = QueueID;



			prams[2] = new System.Data.SqlClient.SqlParameter("@CompletionTime", System.Data.SqlDbType.DateTime);
			// The same minimum-date rule as the start time applies: any value at or below the
			// constant becomes NULL on the server, and later values are sent as given.
			if(CompletionTime <= Mstc.ProjectConstants.SQL_SERVER_MINIMUM_DATE)
			{
				prams[2].Value = System.DBNull.Value;
			}
			else
			{
				prams[2].Value = CompletionTime;
			}


			if (m_transaction == null)
			{
				lRetVal = SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "CalculationQueueItemSetCompletionTime", prams);
			}
			else
			{
				lRetVal = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CalculationQueueItemSetCompletionTime", prams);
			}

			
			return lRetVal;
		}
		
		/// <summary>
		/// Determine if a specific queue has finished all of it's tasks.
		/// </summary>
		/// <param name="QueueID"></param>
		/// <returns></returns>
		public bool IsRecalcDone(long QueueID)
		{
			// isDone defaults to false. Only a scalar that converts to true reports the queue as
			// finished.
			bool	isDone = false;

			SqlParameter [] prams = new SqlParameter[1];
			// This procedure expects the ID under the name @RecalcQueueID, not @QueueID as in the
			// other queue calls.
			prams[0] = new System.Data.SqlClient.SqlParameter("@RecalcQueueID", System.Data.SqlDbType.Int);
			prams[0].Value = QueueID;

			object result;
			if (m_transaction != null)
			{
				result = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "IsRecalcDone", prams);
				// Convert.ToBoolean maps a numeric 1 to true and 0 to false. A null scalar, which
				// occurs when the procedure returns no rows, converts to false, so a missing queue
				// reads as not done.
				isDone = Convert.ToBoolean( result);
			}
			else
			{
				result = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "IsRecalcDone", prams);
				isDone = Convert.ToBoolean( result);
			}

			return isDone;
		}

		/// <summary>
		/// Return a list of statistics per queue id
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <returns></returns>
		public Mstc.dsCalculationQueue CalculationQueueStatisticGetListByQueueID(long RequestingUserID, long QueueID)
		{
			// This loads the statistics rows for one queue into the statistic table of the same
			// dataset type used for the queue itself.
			Mstc.dsCalculationQueue		objDS = new Mstc.dsCalculationQueue();

			SqlParameter [] prams = new SqlParameter[2];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;


			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			prams[1].Value = QueueID;

			// The rows go into TABLE_CALCULATION_QUEUE_STATISTIC. Constraints are disabled because
			// the parent queue rows are not loaded alongside them.
			string[]	whichTables = { TABLE_CALCULATION_QUEUE_STATISTIC };
			objDS.EnforceConstraints = false;
			
			if	(m_transaction == null)	SqlHelper.FillDataset( Connection, "CalculationQueueStatisticGetListByQueueID", objDS, whichTables, prams);
			else SqlHelper.FillDataset( m_transaction, "CalculationQueueStatisticGetListByQueueID", objDS, whichTables, prams);


			return objDS;
		}

		/// <summary>
		/// Update the info per queue in the DB
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="QueueID"></param>
		/// <param name="Sequence"></param>
		/// <param name="StatisticID"></param>
		/// <param name="RecalcFromDate"></param>
		/// <returns></returns>
		public int CalculationQueueStatisticSet(long RequestingUserID, int QueueID,  int Sequence, int StatisticID, DateTime RecalcFromDate)
		{
			// ret is the rows-affected count from the procedure. Here QueueID is an int, while the
			// other queue methods take a long.
			int ret = 0;

			SqlParameter [] prams = new SqlParameter[5];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;

			prams[1] = new System.Data.SqlClient.SqlParameter("@QueueID", System.Data.SqlDbType.Int);
			prams[1].Value = QueueID;
			
			
			prams[2] = new System.Data.SqlClient.SqlParameter("@Sequence", System.Data.SqlDbType.Int);
			prams[2].Value = Sequence;

			prams[3] = new System.Data.SqlClient.SqlParameter("@StatisticID", System.Data.SqlDbType.Int);
			prams[3].Value = StatisticID;

			prams[4] = new System.Data.SqlClient.SqlParameter("@RecalcFromDate", System.Data.SqlDbType.DateTime);
			prams[4].Value = RecalcFromDate;

			
			// Every value is sent as an input. Nothing is read back, so any ID the procedure
			// creates for the statistic row is not returned.
			if	(m_transaction == null)	ret = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "CalculationQueueStatisticSet", prams);
			else					ret = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CalculationQueueStatisticSet", prams);
			

			return ret;
		}

		/// <summary>
		/// Delete a specifice calendar from the DB
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="CalendarID"></param>
		/// <returns></returns>
		public int CalendarDelete(long RequestingUserID, long CalendarID)
		{
			// This method has three outcomes. It returns 0 when at least one row was affected, -1
			// when none was (or the count was suppressed), and -100 when any exception was raised.
			int retVal = -1;

			// This is the only method here that catches exceptions; the others let SqlException
			// and conversion errors reach the caller.
			try
			{
				SqlParameter [] prams = new SqlParameter[2];

				prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
				prams[0].Value = RequestingUserID;

				prams[1] = new System.Data.SqlClient.SqlParameter("@CalendarID", System.Data.SqlDbType.Int);
				prams[1].Value = CalendarID;

				int numRowsAffected = 0;

				if (m_transaction != null)
				{
					numRowsAffected = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CalendarDelete", prams);
				}
				else
				{
					numRowsAffected = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "CalendarDelete", prams);
				}


				if (numRowsAffected > 0) retVal = 0;
			}
			catch (Exception e)
			{
				// Only the exception message is logged, at StackTrace level. After this the error
				// surfaces to the caller solely as the -100 code.
				Common.Logger.Log( e.Message, Common.LogLevel.StackTrace);
				retVal = -100;
			}
			return retVal;
		}

		/// <summary>
		/// Get the calendar information base on the Company ID
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="CompanyID"></param>
		/// <returns></returns>
		public Mstc.DsCalendar CalendarGetListByCompanyID(long RequestingUserID, long CompanyID)
		{
			// This fills the calendar table for one company. The caller gets a new DsCalendar,
			// which is empty when the company has no calendar rows.
			Mstc.DsCalendar objDS = new Mstc.DsCalendar();

			SqlParameter [] prams = new SqlParameter[2];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;

			prams[1] = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
			prams[1].Value = CompanyID;


			// Constraints are left enabled here, so the calendar rows must satisfy the typed
			// dataset's own rules to load.
			string[]	whichTables = { TABLE_CALENDAR };
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CalendarGetListByCompanyID", objDS, whichTables, prams);
			}
			else
			{
				SqlHelper.FillDataset( m_transaction, "CalendarGetListByCompanyID", objDS, whichTables, prams);
			}

			
			return objDS;
		}



		/// <summary>
		/// Get a list of the companies the user has access to see.
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="UserID">The UserID of the user info</param>
		/// <returns></returns>
		public Mstc.dsCompany CompanyGetListByUserID(long RequestingUserID, long UserID)
		{
			// This returns the companies selected by the procedure for UserID, with
			// RequestingUserID sent alongside it. Access rules live in the procedure, not in this
			// code.
			Mstc.dsCompany objDS = new Mstc.dsCompany();

			SqlParameter [] prams = new SqlParameter[2];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;
			// Setting Input explicitly has the same effect as the default.
			prams[0].Direction = System.Data.ParameterDirection.Input;

			prams[1] = new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int);
			prams[1].Value = UserID;
			prams[1].Direction = System.Data.ParameterDirection.Input;


			string[]	whichTables = { TABLE_COMPANY};
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CompanyGetListByUserID", objDS, whichTables, prams);
			}
			else
			{
					SqlHelper.FillDataset( m_transaction, "CompanyGetListByUserID", objDS, whichTables, prams);
			}

			
			return objDS;
		}

		/// <summary>
		/// Get a List of the Company (CompanyFacilityGroup) that a user has access to based on the UserID,RoleID, and AccountID
		/// </summary>
		/// <param name="UserID"></param>
		/// <param name="RoleID"></param>
		/// <param name="AccountID"></param>
		/// <returns></returns>
		public Mstc.dsCompany CompanyGetListByUserIDRoleIDAccountID(long UserID, Mstc.ProjectConstants.Roles RoleID, long AccountID)
		{
			// No requesting-user parameter is sent. The filter is the combination of user, role
			// and account.
			Mstc.dsCompany objDS = new Mstc.dsCompany();

			SqlParameter [] prams = new SqlParameter[3];

			prams[0] = new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int);
			prams[0].Value = UserID;
			prams[0].Direction = System.Data.ParameterDirection.Input;
			
			prams[1] = new System.Data.SqlClient.SqlParameter("@RoleID", System.Data.SqlDbType.Int);
			// The role is passed as the Roles enum value and declared as Int, so the procedure
			// receives the role's numeric value.
			prams[1].Value = RoleID;
			prams[1].Direction = System.Data.ParameterDirection.Input;

			prams[2] = new System.Data.SqlClient.SqlParameter("@AccountID", System.Data.SqlDbType.Int);
			prams[2].Value = AccountID;
			prams[2].Direction = System.Data.ParameterDirection.Input;


			string[]	whichTables = { TABLE_COMPANY};
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CompanyGetListByUserIDRoleIDAccountID", objDS, whichTables, prams);
			}
			else
			{
					SqlHelper.FillDataset( m_transaction, "CompanyGetListByUserIDRoleIDAccountID", objDS, whichTables, prams);
			}

			
			return objDS;
		}

		/// <summary>
		/// Get a list of the companies a user has acces to vie based on the UserID and PostID
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public Mstc.dsCompany CompanyGetListForUserPosts(long UserID)
		{
			// Only the user ID is sent. Which posts count is worked out in
			// CompanyGetListForUserPosts.
			Mstc.dsCompany objDS = new Mstc.dsCompany();

			SqlParameter [] prams = new SqlParameter[1];

			prams[0] = new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int);
			prams[0].Value = UserID;
			prams[0].Direction = System.Data.ParameterDirection.Input;


			string[]	whichTables = { TABLE_COMPANY};
			
			if	(m_transaction == null)
			{
				SqlHelper.FillDataset( m_connection, "CompanyGetListForUserPosts", objDS, whichTables, prams);
			}
			else
			{
					SqlHelper.FillDataset( m_transaction, "CompanyGetListForUserPosts", objDS, whichTables, prams);
			}

			
			return objDS;
		}

		/// <summary>
		/// Determines if a given user has admin rights to the given company where EQ is int the name.
		/// </summary>
		/// <param name="UserID"></param>
		/// <param name="CompanyID"></param>
		/// <returns></returns>
		public Mstc.dsCompany CompanyGetListWithAdminRightsForEQ(long UserID, long CompanyID)
		{
			// This returns a filled company table rather than a flag. An empty table is what comes
			// back when the procedure selects no company for the user and CompanyID pair.
			Mstc.dsCompany objDS = new Mstc.dsCompany();

			SqlParameter [] prams = new SqlParameter[2];

			prams[0] = new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int);
			prams[0].Value = UserID;
			prams[0].Direction = System.Data.ParameterDirection.Input;
			

			prams[1] = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
			prams[1].Value = CompanyID;
			prams[1].Direction = System.Data.ParameterDirection.Input;


			string[]	whichTables = { TABLE_COMPANY };
			
			if	(m_transaction != null)
			{
					SqlHelper.FillDataset( m_transaction, "CompanyGetListWithAdminRightsForEQ", objDS, whichTables, prams);
			}
			else
			{
				SqlHelper.FillDataset( m_connection, "CompanyGetListWithAdminRightsForEQ", objDS, whichTables, prams);
			}

			
			return objDS;
		}


		/// <summary>
		/// Update the calerndar for a company
		/// </summary>
		/// <param name="RequestingUserID"></param>
		/// <param name="CalendarID"></param>
		/// <param name="CompanyID"></param>
		/// <param name="CalendarStart"></param>
		/// <param name="CalendarEnd"></param>
		/// <param name="DaysOpen"></param>
		/// <param name="WeekEndingDay"></param>
		/// <param name="BiWeeklyFirstEndingDate"></param>
		/// <param name="SemiMonthlyDay1"></param>
		/// <param name="SemiMonthlyDay2"></param>
		/// <param name="MonthEndingDay"></param>
		/// <param name="YearEndingDay"></param>
		/// <param name="YearEndingMonth"></param>
		/// <param name="FirstWeekStart"></param>
		/// <param name="FirstWeekEnd"></param>
		/// <param name="LastWeekEnd"></param>
		/// <param name="FirstBiWeekStart"></param>
		/// <param name="FirstBiWeekEnd"></param>
		/// <param name="LastBiWeekEnd"></param>
		/// <param name="FirstSemiMonthStart"></param>
		/// <param name="FirstSemiMonthEnd"></param>
		/// <param name="LastSemiMonthEnd"></param>
		/// <param name="FirstMonthStart"></param>
		/// <param name="FirstMonthEnd"></param>
		/// <param name="LastMonthEnd"></param>
		/// <param name="FirstQuarterStart"></param>
		/// <param name="FirstQuarterEnd"></param>
		/// <param name="LastQuarterEnd"></param>
		/// <param name="FirstYearStart"></param>
		/// <param name="FirstYearEnd"></param>
		/// <param name="LastYearEnd"></param>
		/// <returns></returns>
		public long CalendarSet(	long RequestingUserID, 
			long CalendarID, 
			long CompanyID,
			DateTime CalendarStart,			
			DateTime CalendarEnd,
			int DaysOpen,						
			DayOfWeek WeekEndingDay,
			DateTime BiWeeklyFirstEndingDate,
			int SemiMonthlyDay1,			
			int SemiMonthlyDay2,
			int MonthEndingDay,					
			int YearEndingDay,
			Mstc.ProjectConstants.MonthOfYear YearEndingMonth,
			DateTime FirstWeekStart,				
			DateTime FirstWeekEnd,
			DateTime LastWeekEnd,
			DateTime FirstBiWeekStart,
			DateTime FirstBiWeekEnd,
			DateTime LastBiWeekEnd,
			DateTime FirstSemiMonthStart,			
			DateTime FirstSemiMonthEnd,
			DateTime LastSemiMonthEnd,
			DateTime FirstMonthStart,			
			DateTime FirstMonthEnd,
			DateTime LastMonthEnd,
			DateTime FirstQuarterStart,				
			DateTime FirstQuarterEnd,
			DateTime LastQuarterEnd,
			DateTime FirstYearStart,			
			DateTime FirstYearEnd,
			DateTime LastYearEnd
			)
			
		{
			// This returns the calendar ID that the procedure leaves in @CalendarID, the same
			// read-back pattern as CalculationQueueSet.
			long lRetVal = 0;

			// The array holds exactly 31 parameters, one per method argument. Each index is
			// assigned once below, so adding an argument means growing this size as well.
			SqlParameter [] prams = new SqlParameter[31];

			prams[0] = new System.Data.SqlClient.SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
			prams[0].Value = RequestingUserID;


			prams[1] = new System.Data.SqlClient.SqlParameter("@CalendarID", System.Data.SqlDbType.Int);
			// InputOutput lets the procedure write a calendar ID back into @CalendarID after the
			// call.
			prams[1].Direction = System.Data.ParameterDirection.InputOutput; 
			prams[1].Value = CalendarID;


			prams[2] = new System.Data.SqlClient.SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
			prams[2].Value = CompanyID;

			prams[3] = new System.Data.SqlClient.SqlParameter("@CalendarStart", System.Data.SqlDbType.DateTime); 
			prams[3].Value = CalendarStart;


			prams[4] = new System.Data.SqlClient.SqlParameter("@CalendarEnd", System.Data.SqlDbType.DateTime); 
			prams[4].Value = CalendarEnd;


			// TinyInt holds 0 to 255, so DaysOpen and the other TinyInt values below must fit that
			// range or the conversion fails when the command runs.
			prams[5] = new System.Data.SqlClient.SqlParameter("@DaysOpen", System.Data.SqlDbType.TinyInt); 
			prams[5].Value = DaysOpen;

			prams[6] = new System.Data.SqlClient.SqlParameter("@WeekEndingDay", System.Data.SqlDbType.TinyInt); 
			// DayOfWeek is cast to its number, so Sunday is sent as 0 and Saturday as 6.
			prams[6].Value = (int)WeekEndingDay;



			prams[7] = new System.Data.SqlClient.SqlParameter("@BiWeeklyFirstEndingDate", System.Data.SqlDbType.DateTime); 
			prams[7].Value = BiWeeklyFirstEndingDate;

			prams[8] = new System.Data.SqlClient.SqlParameter("@SemiMonthlyDay1", System.Data.SqlDbType.TinyInt); 
			prams[8].Value = SemiMonthlyDay1;

			prams[9] = new System.Data.SqlClient.SqlParameter("@SemiMonthlyDay2", System.Data.SqlDbType.TinyInt); 
			prams[9].Value = SemiMonthlyDay2;

			prams[10] = new System.Data.SqlClient.SqlParameter("@MonthEndingDay", System.Data.SqlDbType.TinyInt); 
			prams[10].Value = MonthEndingDay;

			prams[11] = new System.Data.SqlClient.SqlParameter("@YearEndingDay", System.Data.SqlDbType.TinyInt); 
			prams[11].Value = YearEndingDay;

			prams[12] = new System.Data.SqlClient.SqlParameter("@YearEndingMonth", System.Data.SqlDbType.TinyInt); 
			// The month enum is assigned directly and travels as TinyInt, so the procedure
			// receives the enum's numeric value.
			prams[12].Value = YearEndingMonth;



			// Parameters 13 to 30 carry the first start, first end and last end of each period
			// type, in the order week, bi-week, semi-month, month, quarter and year. None of them
			// is mapped to DBNull.
			prams[13] = new System.Data.SqlClient.SqlParameter("@FirstWeekStart", System.Data.SqlDbType.DateTime); 
			prams[13].Value = FirstWeekStart;

			prams[14] = new System.Data.SqlClient.SqlParameter("@FirstWeekEnd", System.Data.SqlDbType.DateTime); 
			prams[14].Value = FirstWeekEnd;

			prams[15] = new System.Data.SqlClient.SqlParameter("@LastWeekEnd", System.Data.SqlDbType.DateTime); 
			prams[15].Value = LastWeekEnd;

			prams[16] = new System.Data.SqlClient.SqlParameter("@FirstBiWeekStart", System.Data.SqlDbType.DateTime); 
			prams[16].Value = FirstBiWeekStart;

			prams[17] = new System.Data.SqlClient.SqlParameter("@FirstBiWeekEnd", System.Data.SqlDbType.DateTime); 
			prams[17].Value = FirstBiWeekEnd;

			prams[18] = new System.Data.SqlClient.SqlParameter("@LastBiWeekEnd", System.Data.SqlDbType.DateTime); 
			prams[18].Value = LastBiWeekEnd;

			prams[19] = new System.Data.SqlClient.SqlParameter("@FirstSemiMonthStart", System.Data.SqlDbType.DateTime); 
			prams[19].Value = FirstSemiMonthStart;

			prams[20] = new System.Data.SqlClient.SqlParameter("@FirstSemiMonthEnd", System.Data.SqlDbType.DateTime); 
			prams[20].Value = FirstSemiMonthEnd;

			prams[21] = new System.Data.SqlClient.SqlParameter("@LastSemiMonthEnd", System.Data.SqlDbType.DateTime); 
			prams[21].Value = LastSemiMonthEnd;

			prams[22] = new System.Data.SqlClient.SqlParameter("@FirstMonthStart", System.Data.SqlDbType.DateTime); 
			prams[22].Value = FirstMonthStart;

			prams[23] = new System.Data.SqlClient.SqlParameter("@FirstMonthEnd", System.Data.SqlDbType.DateTime); 
			prams[23].Value = FirstMonthEnd;

			prams[24] = new System.Data.SqlClient.SqlParameter("@LastMonthEnd", System.Data.SqlDbType.DateTime); 
			prams[24].Value = LastMonthEnd;

			prams[25] = new System.Data.SqlClient.SqlParameter("@FirstQuarterStart", System.Data.SqlDbType.DateTime); 
			prams[25].Value = FirstQuarterStart;

			prams[26] = new System.Data.SqlClient.SqlParameter("@FirstQuarterEnd", System.Data.SqlDbType.DateTime); 
			prams[26].Value = FirstQuarterEnd;

			prams[27] = new System.Data.SqlClient.SqlParameter("@LastQuarterEnd", System.Data.SqlDbType.DateTime); 
			prams[27].Value = LastQuarterEnd;

			prams[28] = new System.Data.SqlClient.SqlParameter("@FirstYearStart", System.Data.SqlDbType.DateTime); 
			prams[28].Value = FirstYearStart;

			prams[29] = new System.Data.SqlClient.SqlParameter("@FirstYearEnd", System.Data.SqlDbType.DateTime); 
			prams[29].Value = FirstYearEnd;

			prams[30] = new System.Data.SqlClient.SqlParameter("@LastYearEnd", System.Data.SqlDbType.DateTime); 
			prams[30].Value = LastYearEnd;




			// The write joins the open transaction when there is one, so the new or updated
			// calendar is only kept if that transaction commits.
			if (m_transaction != null)
			{
				SqlHelper.ExecuteNonQuery( m_transaction, CommandType.StoredProcedure, "CalendarSet", prams);
			}
			else
			{
				SqlHelper.ExecuteNonQuery( m_connection, CommandType.StoredProcedure, "CalendarSet", prams);
			}

			
			// The read-back value is unboxed as Int32 and widened to long. If the procedure stores
			// 7 in @CalendarID, the method returns 7.
			lRetVal = (Int32)prams[1].Value;

			return lRetVal;
		}
	}
}
