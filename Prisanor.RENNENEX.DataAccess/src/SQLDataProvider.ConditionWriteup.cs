/*
 * Wraps stored procedures for condition write-ups, plus one that sets a company user's role. Each
 * method builds a SqlParameter array and passes it to SqlHelper. Every call runs inside
 * m_transaction when that field is set, and otherwise on the provider's connection, so a caller
 * that opened a transaction gets these reads and writes enlisted in it. The read methods fill a
 * new dsCondition through its single table name and return it. The writers discard the result,
 * except ConditionWriteupSet, which reads the row key back from an InputOutput parameter.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using Prisanor.RENNENEX.Common;
using Microsoft.ApplicationBlocks.Data;
#endregion

namespace Prisanor.RENNENEX.DataAccess
{
	#region classSQLDataProvider
	public partial class SQLDataProvider : IDataProvider, IDisposable
	{
		/// <summary>
		/// Assigns RoleID and the private-statistics flag to UserID within CompanyID, running the
		/// CompanyUserRoleSet procedure on behalf of RequestingUserID. Nothing is returned. Any
		/// failure is logged and then surfaces to the caller as an ApplicationException.
		/// </summary>
		public void CompanyUserRoleSet(	long RequestingUserID, long UserID, long CompanyID, ProjectConstants.Roles RoleID, bool ViewsPrivateStats )
		{
			try
			{
				// The array holds exactly five slots, and each index from 0 to 4 is filled below;
				// an unfilled slot would reach SqlHelper as a null parameter.
				SqlParameter[] pparams = new SqlParameter[5];
				pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				pparams[0].Direction = ParameterDirection.Input;
				pparams[0].Value = RequestingUserID;

				pparams[1] = new SqlParameter("@UserID", SqlDbType.Int);
				pparams[1].Direction = ParameterDirection.Input;
				pparams[1].Value = UserID;

				pparams[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
				pparams[2].IsNullable = false;
				pparams[2].Value = CompanyID;

				// The enum value is sent as its underlying integer. The procedure therefore sees
				// the numeric role code, not the name.
				pparams[3] = new SqlParameter("@RoleID", SqlDbType.Int);
				pparams[3].IsNullable = true;
				pparams[3].Value = RoleID;

				// The boolean maps to a SQL bit, so true arrives as 1 and false as 0.
				pparams[4] = new SqlParameter("@ViewsPrivateStats", SqlDbType.Bit);
				pparams[4].IsNullable = false;
				pparams[4].Value = ViewsPrivateStats;

				// When a transaction is open, the command must run on it rather than on the bare
				// connection. A command sent on a connection that has a pending local transaction,
				// without that transaction attached, is rejected by SqlClient.
				if ( m_transaction != null)
				{
					SqlHelper.ExecuteScalar( m_transaction, CommandType.StoredProcedure, "CompanyUserRoleSet", pparams);
				}
				else
				{
					SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "CompanyUserRoleSet", pparams);
				}

			}
			catch( Exception ex )
			{
				// The same text is written to the log and used as the thrown message. It names the
				// user and company ids and appends the underlying error text, so a failure can be
				// traced without the original exception object.
				string strMessage = "SQLDataProvider.CompanyUserRoleSet (UserID = " + UserID.ToString() +
					", CompanyID = " + CompanyID.ToString() + ") " + ex.Message;
				Logger.Log(strMessage, Logger.EntryType.Error);
				throw new ApplicationException( strMessage );
			}
		}



		/// <summary>
		/// Returns a single date for the statistic from the ConditionLastDateForStatistic
		/// procedure, taken from the first column of the first row. There is no try/catch here, so
		/// a SqlException reaches the caller unchanged.
		/// </summary>
		public DateTime ConditionLastDateForStatistic( long RequestingUserID, long StatisticID )
		{
			// SQL_SERVER_MINIMUM_DATE is the value returned when the procedure gives back a SQL
			// NULL.
			DateTime dtDate	= ProjectConstants.SQL_SERVER_MINIMUM_DATE;

			SqlParameter[] pparams = new SqlParameter[2];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;

			pparams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			pparams[1].Value = StatisticID;

			// Execute the procedure
			object objValue = null;

			if (m_transaction != null)
			{		
				objValue = SqlHelper.ExecuteScalar( m_transaction, 
													CommandType.StoredProcedure, 
													"ConditionLastDateForStatistic", 
													pparams);
			}
			else
			{
				// This branch goes through the Connection member, whereas the other methods here
				// use m_connection directly.
				objValue = SqlHelper.ExecuteScalar( Connection, 	
													CommandType.StoredProcedure, 
													"ConditionLastDateForStatistic", 
													pparams);
			}
	
			// Only DBNull is treated as "no date". Any other scalar is converted by
			// Convert.ToDateTime and replaces the default.
			if ( objValue != DBNull.Value ) dtDate = Convert.ToDateTime( objValue );

			return dtDate;
		}



		/// <summary>
		/// Removes one write-up by its id via ExecuteNonQuery. The affected-row count is discarded,
		/// so deleting an id that does not exist raises nothing here.
		/// </summary>
		public void ConditionWriteupDelete( long RequestingUserID, long ConditionWriteupID )
		{
			SqlParameter[] pparams = new SqlParameter[2];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
			pparams[1].Value = ConditionWriteupID;
			pparams[1].Direction = ParameterDirection.Input;

			if ( m_transaction != null)
			{
				SqlHelper.ExecuteNonQuery( m_transaction, CommandType.StoredProcedure, "ConditionWriteupDelete", pparams);
			}
			else
			{
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "ConditionWriteupDelete", pparams);
			}
		}



		/// <summary>
		/// Deletes a write-up identified by its web id rather than its local id, and hands the
		/// procedure the moment of deletion.
		/// </summary>
		public void ConditionWriteupDeleteForSync( long RequestingUserID, long ConditionWriteupWebID, DateTime DeletedDate )
		{
			SqlParameter[] pparams = new SqlParameter[3];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@ConditionWriteupWebID", SqlDbType.Int);
			pparams[1].Value = ConditionWriteupWebID;
			pparams[1].Direction = ParameterDirection.Input;

			// DeletedDate is sent unchanged as SQL datetime, which starts in the year 1753. An
			// uninitialised DateTime (year 1) would therefore make SqlClient throw before the
			// procedure runs.
			pparams[2] = new SqlParameter("@DeletedDate", SqlDbType.DateTime);
			pparams[2].Value = DeletedDate;

			if ( m_transaction != null)
			{
				SqlHelper.ExecuteNonQuery( m_transaction, CommandType.StoredProcedure, "ConditionWriteupDeleteForSync", pparams);
			}
			else
			{
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "ConditionWriteupDeleteForSync", pparams);
			}
		}



		/// <summary>
		/// Loads the write-up with the given id into a fresh dsCondition. If no row matches, the
		/// returned dataset's write-up table is empty rather than the method returning null.
		/// </summary>
		public dsCondition ConditionWriteupGet( long RequestingUserID, long ConditionWriteupID )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[2];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
			pparams[1].Value = ConditionWriteupID;
			pparams[1].Direction = ParameterDirection.Input;

			// FillDataset maps the procedure's result sets to these names in order. The first
			// result set therefore lands in the TABLE_CONDITION_WRITEUP table of the typed
			// dataset.
			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGet", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGet", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists the write-ups for one employee. The filtering by GetOnlyOpen happens inside the
		/// procedure; this method only forwards the flag as a bit.
		/// </summary>
		public dsCondition ConditionWriteupGetListByEmployeeID( long RequestingUserID, long EmployeeID, bool GetOnlyOpen )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[3];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			pparams[1].Value = EmployeeID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@GetOnlyOpen", SqlDbType.Bit);
			pparams[2].Value = GetOnlyOpen;
			pparams[2].Direction = ParameterDirection.Input;

			// One table name, so only the first result set of the procedure is loaded.
			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByEmployeeID", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByEmployeeID", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists an employee's write-ups matching a name and a start date. The matching rules live
		/// in the ConditionWriteupGetListByEmployeeIDNameDate procedure.
		/// </summary>
		public dsCondition ConditionWriteupGetListByEmployeeIDNameDate( long RequestingUserID, long EmployeeID,
																		string Name, DateTime StartDate )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			pparams[1].Value = EmployeeID;
			pparams[1].Direction = ParameterDirection.Input;

			// Declared as NVarChar of size 30, so SqlClient sends at most 30 characters of Name.
			// The write-up itself is saved with a 100-character Name in ConditionWriteupSet, so a
			// longer stored name cannot be matched in full here.
			pparams[2] = new SqlParameter("@Name", SqlDbType.NVarChar, 30);
			pparams[2].Value = Name;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@StartDate", SqlDbType.DateTime);
			pparams[3].Value = StartDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByEmployeeIDNameDate", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByEmployeeIDNameDate", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <param name="BeginDate">
		/// All dates with Time 00:00:00.0
		/// </param>
		/// <param name="EndDate">
		/// All dates with Time 23:59:59.997
		/// </param>
		public dsCondition ConditionWriteupGetListByEmployeeIDDateRange( long RequestingUserID, long EmployeeID,
																		 DateTime BeginDate, DateTime EndDate )
		{
			// The documented times matter because SQL datetime stores time in steps of about 3 ms.
			// 23:59:59.997 is the last value of a day; 23:59:59.999 would round up to midnight of
			// the next day and take in that day's rows too.
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			pparams[1].Value = EmployeeID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@BeginDate", SqlDbType.DateTime);
			pparams[2].Value = BeginDate;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
			pparams[3].Value = EndDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				// The procedure invoked is ConditionWriteupGetListByEmployeeIDRange, without
				// "Date" in its name, so a rename must follow this string rather than the method
				// name.
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByEmployeeIDRange", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByEmployeeIDRange", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		public dsCondition ConditionWriteupGetListByPostID( long RequestingUserID, long EmployeeID, bool GetOnlyOpen )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[3];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			pparams[1].Value = EmployeeID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@GetOnlyOpen", SqlDbType.Bit);
			pparams[2].Value = GetOnlyOpen;
			pparams[2].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByPostID", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByPostID", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists a post's write-ups by name and start date. Name is again limited to 30 characters
		/// on the wire.
		/// </summary>
		public dsCondition ConditionWriteupGetListByPostIDNameDate(	long RequestingUserID, long PostID,
																	string Name, DateTime StartDate )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@PostID", SqlDbType.Int);
			pparams[1].Value = PostID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@Name", SqlDbType.NVarChar, 30);
			pparams[2].Value = Name;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@StartDate", SqlDbType.DateTime);
			pparams[3].Value = StartDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByPostIDNameDate", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByPostIDNameDate", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists a post's write-ups within a date range through the
		/// ConditionWriteupGetListByPostIDRange procedure. The same midnight and 23:59:59.997
		/// bounds described for the employee range apply.
		/// </summary>
		public dsCondition ConditionWriteupGetListByPostIDDateRange(	long RequestingUserID, long PostID,
																		DateTime BeginDate, DateTime EndDate )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@PostID", SqlDbType.Int);
			pparams[1].Value = PostID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@BeginDate", SqlDbType.DateTime);
			pparams[2].Value = BeginDate;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
			pparams[3].Value = EndDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByPostIDRange", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByPostIDRange", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists the write-ups attached to one statistic, optionally only the open ones, with the
		/// filtering done by the procedure.
		/// </summary>
		public dsCondition ConditionWriteupGetListByStatisticID( long RequestingUserID, long StatisticID, bool GetOnlyOpen )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[3];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			pparams[1].Value = StatisticID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@GetOnlyOpen", SqlDbType.Bit);
			pparams[2].Value = GetOnlyOpen;
			pparams[2].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByStatisticID", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByStatisticID", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists a statistic's write-ups by name and start date, with the same 30-character Name
		/// parameter as the employee and post variants.
		/// </summary>
		public dsCondition ConditionWriteupGetListByStatisticIDNameDate(	long RequestingUserID, long StatisticID,
																			string Name, DateTime StartDate )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			pparams[1].Value = StatisticID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@Name", SqlDbType.NVarChar, 30);
			pparams[2].Value = Name;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@StartDate", SqlDbType.DateTime);
			pparams[3].Value = StartDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByStatisticIDNameDate", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByStatisticIDNameDate", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <summary>
		/// Lists a statistic's write-ups between two dates through the
		/// ConditionWriteupGetListByStatisticIDRange procedure. Callers should pass a day-start
		/// BeginDate and a 23:59:59.997 EndDate so that whole days are covered.
		/// </summary>
		public dsCondition ConditionWriteupGetListByStatisticIDDateRange(	long RequestingUserID, long StatisticID,
																			DateTime BeginDate, DateTime EndDate )
		{
			dsCondition ds	= new dsCondition();

			SqlParameter[] pparams = new SqlParameter[4];
			pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			pparams[0].Value = RequestingUserID;
			pparams[0].Direction = ParameterDirection.Input;

			pparams[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
			pparams[1].Value = StatisticID;
			pparams[1].Direction = ParameterDirection.Input;

			pparams[2] = new SqlParameter("@BeginDate", SqlDbType.DateTime);
			pparams[2].Value = BeginDate;
			pparams[2].Direction = ParameterDirection.Input;

			pparams[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
			pparams[3].Value = EndDate;
			pparams[3].Direction = ParameterDirection.Input;

			string[] astrTables = { TABLE_CONDITION_WRITEUP };

			if ( m_transaction != null)
			{
				SqlHelper.FillDataset( m_transaction, 
									   "ConditionWriteupGetListByStatisticIDRange", 
									   ds,
									   astrTables, 
									   pparams);
			}
			else
			{
				SqlHelper.FillDataset(m_connection,
									  "ConditionWriteupGetListByStatisticIDRange", 
									  ds, 
									  astrTables, 
									  pparams);
			}

			return ds;
		}



		/// <param name="ConditionWriteupID">
		/// if empty, insert new row
		/// return key in this param
		/// </param>
		/// <param name="StartDate">
		/// set with Time 00:00:00.0
		/// </param>
		/// <param name="GraphEndingDate">
		/// set with Time 23:59:59.997
		/// </param>
		/// <param name="CloseDate">
		/// set with Time 23:59:59.997
		/// </param>
		public long ConditionWriteupSet(	long RequestingUserID, long ConditionWriteupID, long EmployeeID,
											long PostID, long StatisticID, int Status, short ConditionType,
											DateTime StartDate, DateTime GraphEndingDate, byte GraphPeriod,
											string Information, string Name, string Steps, DateTime CloseDate )
		{
			// Inserts or updates one write-up through ConditionWriteupSet and returns its key. It
			// stays 0 only until the procedure's output is read back; an exception leaves the
			// method before the return.
			long lngWriteupID = 0;

			try
			{
				// Fourteen slots, indexed 0 to 13, each filled below in the order the procedure's
				// parameters are listed.
				SqlParameter[] pparams = new SqlParameter[14];

				pparams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				pparams[0].Direction = ParameterDirection.Input;
				pparams[0].Value = RequestingUserID;


				pparams[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
				// InputOutput lets one parameter carry the id in and the key out. Passing 0 asks
				// for an insert, and the procedure writes the new key back into this same
				// parameter.
				pparams[1].Direction = ParameterDirection.InputOutput;
				pparams[1].Value = ConditionWriteupID;


				pparams[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
				pparams[2].IsNullable = true;
				// A zero id means "not linked" and is stored as NULL. For example, EmployeeID 0
				// with PostID 42 sends @EmployeeID NULL and @PostID 42.
				if ( EmployeeID == 0 ) pparams[2].Value = DBNull.Value;
				else pparams[2].Value = EmployeeID;


				pparams[3] = new SqlParameter("@PostID", SqlDbType.Int);
				pparams[3].IsNullable = true;
				if ( PostID == 0 ) pparams[3].Value = DBNull.Value;
				else pparams[3].Value = PostID;

				pparams[4] = new SqlParameter("@StatisticID", SqlDbType.Int);
				pparams[4].IsNullable = true;
				// StatisticID follows the same rule: 0 becomes NULL, and any other value is passed
				// through.
				if ( StatisticID == 0 ) pparams[4].Value = DBNull.Value;
				else pparams[4].Value = StatisticID;


				pparams[5] = new SqlParameter("@Status", SqlDbType.Int);
				pparams[5].IsNullable = false;
				pparams[5].Value = Status;
    

				// The short maps directly to smallint, so values from -32768 to 32767 fit without
				// conversion.
				pparams[6] = new SqlParameter("@ConditionType", SqlDbType.SmallInt);
				pparams[6].IsNullable = false;
				pparams[6].Value = ConditionType;


				pparams[7] = new SqlParameter("@StartDate", SqlDbType.DateTime);
				pparams[7].IsNullable = false;
				pparams[7].Value = StartDate;


				pparams[8] = new SqlParameter("@GraphEndingDate", SqlDbType.DateTime);
				pparams[8].IsNullable = true;
				// Any date at or past SQL_SERVER_MAXIMUM_DATE is stored as NULL, so the procedure
				// never receives that boundary value itself.
				if ( GraphEndingDate >= ProjectConstants.SQL_SERVER_MAXIMUM_DATE ) pparams[8].Value = DBNull.Value;
				else pparams[8].Value = GraphEndingDate;


				// A byte maps to tinyint, and both cover 0 to 255, so every GraphPeriod value
				// fits.
				pparams[9] = new SqlParameter("@GraphPeriod", SqlDbType.TinyInt);
				pparams[9].IsNullable = false;
				pparams[9].Value = GraphPeriod;


				// Information is capped at 1000 characters by the declared size, while Steps below
				// uses NText and carries no such limit.
				pparams[10] = new SqlParameter("@Information", SqlDbType.NVarChar, 1000);
				pparams[10].IsNullable = true;
				pparams[10].Value = Information;


				// Name is saved with room for 100 characters, wider than the 30 used by the
				// name-and-date list queries.
				pparams[11] = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
				pparams[11].IsNullable = false; 
				pparams[11].Value = Name;


				pparams[12] = new SqlParameter("@Steps", SqlDbType.NText);
				pparams[12].IsNullable = true;
				pparams[12].Value = Steps;

				pparams[13] = new SqlParameter("@CloseDate", SqlDbType.DateTime);
				pparams[13].IsNullable = true;
				// CloseDate uses the same rule as GraphEndingDate, so a write-up given the maximum
				// date is stored with no close date.
				if ( CloseDate >= ProjectConstants.SQL_SERVER_MAXIMUM_DATE ) pparams[13].Value = DBNull.Value;
				else pparams[13].Value = CloseDate;


				// Define tables names
				string[] astrTables = { TABLE_CONDITION_WRITEUP };

				// The scalar result is not used. Only the output value of @ConditionWriteupID
				// matters after this call.
				if ( m_transaction != null)
				{
					SqlHelper.ExecuteScalar( m_transaction, CommandType.StoredProcedure, "ConditionWriteupSet", pparams);
				}
				else
				{
					SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "ConditionWriteupSet", pparams);
				}

				// Output values are readable only after the command has run, so this line must
				// follow the execution above. The procedure has to set @ConditionWriteupID: a
				// DBNull would become an empty string and int.Parse would throw a FormatException.
				// For example, inserting with id 0 when the procedure assigns 57 returns 57.
				lngWriteupID = int.Parse(pparams[1].Value.ToString());
			
			}
			catch ( Exception ex )
			{
				// Unlike CompanyUserRoleSet, nothing is logged here and no ApplicationException
				// wraps the error; the caught exception goes to the caller as is.
				throw ex;
			}


			return lngWriteupID;
		}



	}
	#endregion
}
