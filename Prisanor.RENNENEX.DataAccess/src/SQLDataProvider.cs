/*
 * Wraps a single SQL Server connection and an optional local transaction, and runs stored
 * procedures and ad hoc SQL through Microsoft.ApplicationBlocks.Data's SqlHelper to answer status
 * queries, set sync flags, create accounts and fill typed account datasets. SetConnectionString or
 * the Connection property must supply a connection before BeginTransaction, which works directly
 * on m_connection. Once BeginTransaction has stored m_transaction, most query methods route their
 * command through it until CommitTransaction or RollbackTransaction clears it. Dispose closes and
 * releases the shared connection, and the finalizer runs the same path without touching managed
 * objects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;


namespace Prisanor.RENNENEX.DataAccess
{
//-------------------------------------------------------------------
	/// <summary> 
	///   This class implements the data provider interface for Microsoft SQL Server. </summary>
//-------------------------------------------------------------------
public partial class SQLDataProvider : IDataProvider, IDisposable {

	//---- Table Name Constants (make sure these match the data model!) ----
	public const string TABLE_ACCOUNT                   = "Account";
	/// <summary>
	/// These strings name the DataTables that FillDataset loads result sets into. AccountGet, for
	/// example, passes {TABLE_ACCOUNT}, so the procedure's first result set lands in the dataset
	/// table named "Account".
	/// </summary>
	public const string TABLE_BATTLE_PLAN               = "BattlePlan";
	public const string TABLE_BATTLE_PLAN_TARGET        = "BattlePlanTarget";
	public const string TABLE_CALCULATION_QUEUE         = "CalculationQueue";
	public const string TABLE_CALCULATION_QUEUE_STATISTIC = "CalculationQueueStatistic";
	public const string TABLE_CALENDAR                  = "Calendar";
	public const string TABLE_COMPANY                   = "Company";
	public const string TABLE_COMPANY_USER_ROLE			= "CompanyUserRole";
	public const string TABLE_CONDITION_WRITEUP			= "ConditionWriteup";
	public const string TABLE_DELETEDITEM               = "DeletedItem";
	public const string TABLE_DEPARTMENT                = "Department";
	public const string TABLE_DIVISION                  = "Division";
	public const string TABLE_EMPLOYEE                  = "Employee";
	public const string TABLE_EMPLOYEE_POST_HISTORY     = "EmployeePostHistory";
	public const string TABLE_ENTRY                     = "Entry";
	public const string TABLE_ENTRYSTAGE                = "EntryStage";
	public const string TABLE_EQUATION                  = "Equation";
	public const string TABLE_EQUATION_ELEMENT          = "EquationElement";
	public const string TABLE_EVENT_LOG					= "EventLog";
	public const string TABLE_GRAPH_SCALE_SETTING       = "GraphScaleSetting";
	public const string TABLE_GROUP                     = "Group";
	public const string TABLE_LANGUAGE                  = "Language";
	public const string TABLE_NOTE                      = "Note";
	public const string TABLE_NOTE_EMPLOYEE				= "NoteEmployee";
	public const string TABLE_NOTE_POST                 = "NotePost";
	public const string TABLE_NOTE_STATISTIC            = "NoteStatistic";
	public const string TABLE_POST                   = "Post";
	public const string TABLE_QUOTA						= "Quota";
	public const string TABLE_REPORT                    = "Report";
	public const string TABLE_ROLE                    = "Role";
	public const string TABLE_SITE_LOG					= "SiteLog";
	public const string TABLE_STATISTIC                 = "Statistic";
	public const string TABLE_STATISTICSDEPENDENCIES	= "dsStatisticsDependencies";
	public const string TABLE_STRING                    = "String";
	public const string TABLE_USER                = "User";
	public const string TABLE_DOCUMENT					= "Doc";


	//---- Column name constants ----
	public const string COLUMN_IS_ACTIVE				= "IsActive";
	public const string COLUMN_DATE_DEACTIVATED			= "DateDeactivated";

	/// <summary>
	/// Shared by every query method. It is created lazily by Connection or replaced by
	/// SetConnectionString, and while a transaction is active it is reset to that transaction's
	/// connection.
	/// </summary>
	private SqlConnection m_connection;
	/// <summary>
	/// When non-null, the query methods pass this to SqlHelper instead of the bare connection.
	/// SqlClient requires a command on a connection with a pending local transaction to carry that
	/// transaction.
	/// </summary>
	private SqlTransaction m_transaction;
	/// <summary>
	/// Stays null until SetConnectionString is called. Until then, Connection builds its
	/// SqlConnection from a null string.
	/// </summary>
	private string m_connectionString;

	private bool isDisposed=false;     	/*keeps track of whether the class has been disposed.*/
	//---------------------------------------------------------------------
	 /// <summary> 
	 ///    constructor</summary>
	 public SQLDataProvider() {
		try{
		}
		catch(Exception ex){
			throw ex;
		}
	}
	//---------------------------------------------------------------------------
	 /// <summary>
   /// This destructor will run only if the Dispose method
	 ///       does not get called.
	 ///       It gives your base class the opportunity to finalize.
	 ///       Do not provide destructors in types derived from this class.</summary> 
	 /// -----------------------------------------------------------------------------
	  ~SQLDataProvider() {
		  // Do not re-create Dispose clean-up code here.
		  // Calling Dispose(false) is optimal in terms of
		  // readability and maintainability.
		  Dispose(false);
	  }
	  //---------------------------------------------------------------------------
	  //Implement IDisposable.
	   /// <summary>
	   /// This Dispose method is shared with the public dispose and the destructor that calls dispose with a false parameter, to
	   /// indicate that it was called from the destructor.  Dot net docs say not to touch other referenced objects, if this is called from 
	   /// the destructor.  Thus, the parameter. 
	   /// </summary>
	   /// <param name="disposeManagedResources"></param>
	  protected virtual void Dispose(bool disposeManagedResources) { 
		  // Process only if mananged and unmanaged resources have
		  // not been disposed of.
		  if (!isDisposed) { 
			  // The finalizer passes false here, so the connection, which is a managed object, is
			  // only closed on an explicit Dispose call.
			  if (disposeManagedResources) { 
				  // Dispose managed resources.
				  if(m_connection != null){
					  // Closing before disposing ends any open session on the server. A connection
					  // that is already closed is only disposed.
					  if (m_connection.State != ConnectionState.Closed) m_connection.Close();
					  m_connection.Dispose();
					  // Nulling the field means a later Connection get, after disposal, would
					  // build a fresh unopened connection rather than hand back the disposed one.
					  m_connection = null;
				  }
			  }
		  }
		  // This is set even on the finalizer path, so a second Dispose call does nothing.
		  isDisposed = true;
	  }
	  //---------------------------------------------------------------------------
	  //Implement IDisposable.
	   /// <summary>
	   /// Implement IDisposable. Do not make this method virtual.
	   /// A derived class should not be able to override this method.
	   /// </summary>
	  public void Dispose() {
		  // Managed cleanup runs first. Finalization is suppressed only afterwards, so the
		  // finalizer does not repeat the work.
		  Dispose(true);
		  // Take yourself off of the Finalization queue
		  // to prevent finalization code for this object
		  // from executing a second time.
		  GC.SuppressFinalize(this);
	  }
	//-------------------------------------------------------------------------
	/// <summary> Sets the connection string to a new value, closing and reopening the connection to the new database. </summary>
	//-------------------------------------------------------------------------
		public SqlConnection SetConnectionString(string connectionString) {
			try{
				// Comparison is by string value. Passing the same string again keeps the current
				// connection and only reopens it if it was closed.
				if(m_connectionString != connectionString){
					// The old connection is closed before the field is overwritten, so it no
					// longer holds a session.
					if(m_connection != null && m_connection.State != ConnectionState.Closed)
						m_connection.Close();
					m_connectionString = connectionString;
					// This reads the property just assigned above, so the new connection uses the
					// new string.
					m_connection = new SqlConnection(ConnectionString);
					if(m_connection.State != ConnectionState.Open)
						m_connection.Open();
				}else{
					// If no connection exists yet and the string is unchanged, nothing is created.
					// For example, a first call with null leaves m_connection null, and null is
					// returned.
					if(m_connection != null && m_connection.State == ConnectionState.Closed) m_connection.Open();
				}
			}catch(System.Exception ex){
				throw ex;
			}
			// The caller receives the shared instance, which is normally open here. Closing it
			// affects every method of this provider.
			return m_connection;
		}
		//------------------------------------------------------------------------
		public string ConnectionString{
			get{
				return m_connectionString;
			}
		}
	//-------------------------------------------------------------------------
	/// <summary> Gets a connection object, possibly associated with an active transaction.</summary>
	public SqlConnection Connection{
		get{
			// Without a transaction, the current connection is returned or created, but it is not
			// opened here. SqlHelper opens and closes a closed connection around each call.
			if(m_transaction == null){
				if(m_connection == null){
					m_connection = new SqlConnection(ConnectionString);
				}
				return m_connection;
			}
			else{
				// While a transaction is active, the field is synced to the transaction's own
				// connection. Commands built from Connection then match the transaction.
				m_connection = m_transaction.Connection;
				return m_connection;
			}
		}
	}

	
	//-------------------------------------------------------------------
	public IDbTransaction Transaction{
		get{
			return m_transaction;
		}
	}
	//-----------------------------------------------------------------------
	/// <summary> Begins a new transaction on the current connection.
	/// </summary>
	//------------------------------------------------------------------------
	public void BeginTransaction(){
		// Only one transaction is held at a time. A second call while one is active does nothing
		// rather than nesting.
		if(m_transaction == null){
			// This dereferences m_connection directly, so SetConnectionString or the Connection
			// getter must have run first. A local transaction needs an open connection.
			if(m_connection.State != ConnectionState.Open) m_connection.Open();
			m_transaction = m_connection.BeginTransaction();
		}
	}
	//-----------------------------------------------------------------------
	/// <summary> commits the current transaction.
	/// </summary>
	//------------------------------------------------------------------------
	public void CommitTransaction(){
		if(m_transaction != null){
			// If Commit throws, m_transaction is left set.
			m_transaction.Commit();
			// Clearing the field sends later queries back to the plain connection. The connection
			// itself stays open.
			m_transaction = null;
		}
	}
	//-----------------------------------------------------------------------
	/// <summary> rolls back the current transaction.</summary>
	//------------------------------------------------------------------------
	public void RollbackTransaction(){
		if(m_transaction != null){
			m_transaction.Rollback();
			// As with commit, the field is cleared only after Rollback returns without throwing.
			m_transaction = null;
		}
	}


	//-----------------------------------------------------------------------
	/// <summary> Determines whether a transaction is active.</summary>
	//------------------------------------------------------------------------
	public bool IsTransactionActive(){
		// Reflects only this provider's own field, set by BeginTransaction and cleared by Commit
		// or Rollback.
		if(m_transaction == null)
			return false;
		else
			return true;
	}
	



	//-----------------------------------------------------------------------
	/// <summary> Determines whether a database is accessible (not in use).</summary>
	//------------------------------------------------------------------------
	public bool DatabaseIsAccessible(string dbName){
		bool retval = false;

		SqlParameter[] paramArr = new SqlParameter[1];
		paramArr[0] = new SqlParameter("@dbName", SqlDbType.Int);
		paramArr[0].Value = dbName;

		object o = null;
		// This uses the SqlHelper overload that takes a stored procedure name, here
		// "DatabaseIsAccessible", and routes through the transaction when one is active.
		if(m_transaction != null){
			o = SqlHelper.ExecuteScalar(m_transaction, "DatabaseIsAccessible", paramArr);
		}else{
			o = SqlHelper.ExecuteScalar(m_connection, "DatabaseIsAccessible", paramArr);
		}
			// Any non-null scalar counts as accessible, including DBNull. Only an empty result
			// set, which yields null, returns false.
			if(o != null){
				retval = true;
			}
		return retval;
	}

	//----------------------------------------------------------------------------
	public bool IsDatabaseInMultiUserMode(string dbName){
		bool retval = false;

		// 128 characters matches SQL Server's sysname length for database names.
		SqlParameter dbNameParam = new SqlParameter("@dbName", SqlDbType.NVarChar, 128);
		// A null name becomes DBNull. DATABASEPROPERTYEX then returns NULL, whose ToString is
		// empty, so the method returns false.
		dbNameParam.Value = (object)dbName ?? DBNull.Value;

		object o = null;
		if(m_transaction != null){
			// DATABASEPROPERTYEX returns SINGLE_USER, RESTRICTED_USER or MULTI_USER for
			// 'UserAccess'.
			o = SqlHelper.ExecuteScalar(m_transaction, CommandType.Text, "SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')", dbNameParam);
		}else{
			o = SqlHelper.ExecuteScalar(m_connection, CommandType.Text, "SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')", dbNameParam);
		}
		if(o != null){
			// The comparison is exact and case-sensitive. Any other state, or a NULL for an
			// unknown database, gives false.
			if(o.ToString() == "MULTI_USER") retval = true;
		}
		return retval;
	}
	//--------------------------------------------------------------------------
	public bool SyncNeededByAccount(long AccountID, DateTime SinceDate){
		bool retval = false;

		// AccountID and SinceDate go to the SyncNeededByAccount procedure, which decides whether
		// anything changed after that date.
		SqlParameter[] paramArr = new SqlParameter[2];
		paramArr[0] = new SqlParameter("@AccountID", SqlDbType.Int);
		paramArr[0].Value = AccountID;
		paramArr[1] = new SqlParameter("@DateSince",SqlDbType.DateTime);
		paramArr[1].Value = SinceDate;

		object o;
		// The non-transaction path goes through the Connection property, which creates the
		// connection if needed.
		if(m_transaction == null)
			o = SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SyncNeededByAccount", paramArr);
		else
			o = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SyncNeededByAccount", paramArr);
		// A null result, meaning no row, leaves the default false. Any other value goes through
		// Convert.ToBoolean, so 1 or true gives true.
		if(o != null) retval = Convert.ToBoolean(o);

		return retval;
	}
	//---------------------------------------------------------------------------
	public bool AutoSyncIsEnabled(){
		bool retval = false;

		// This runs on Connection without the transaction branch used elsewhere. The first row of
		// MBSDBVersion with a non-null Version supplies the flag.
		object o = SqlHelper.ExecuteScalar(Connection, CommandType.Text, "SELECT AutoSync FROM MBSDBVersion WHERE Version Is Not Null");
		if(o != null) retval = Convert.ToBoolean(o);

		return retval;
	}
	//----------------------------------------------------------------------------
	public void AutoSyncSet(bool enable){
		string s = "";
		// Every MBSDBVersion row with a non-null Version is updated, not just one.
		if(enable)
			s = "UPDATE MBSDBVersion SET AutoSync = 1 WHERE Version Is Not Null";
		else    
			s = "UPDATE MBSDBVersion SET AutoSync = 0 WHERE Version Is Not Null";
		// ExecuteScalar runs the UPDATE, and its result, normally null for an UPDATE, is
		// discarded.
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.Text, s);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.Text, s);
	}


	//----------------------------------------------------------------------
	//methods related to syncing
	//----------------------------------------------------------------------
	public void SetAccountIsSyncedFlag(long RequestingUserID, long AccountID, bool IsSynced){
		// Each SetXIsSyncedFlag method below follows the same shape: RequestingUserID, the target
		// entity's ID, and the IsSynced bit go to a stored procedure of the same name. The result
		// is ignored, and the transaction is used when one is active.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@AccountID", SqlDbType.Int);
		paramArr[1].Value = AccountID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		// The flag is written by the stored procedure itself. Nothing is returned, so a missing
		// AccountID is not reported here.
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetAccountIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetAccountIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetUserIsSyncedFlag(long RequestingUserID, long TargetUserID, bool IsSynced){
		// The target is a user, passed as @TargetUserID, which is separate from the requesting
		// user.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@TargetUserID", SqlDbType.Int);
		paramArr[1].Value = TargetUserID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetUserIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetUserIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetCompanyIsSyncedFlag(long RequestingUserID, long CompanyID, bool IsSynced){
		// Same pattern as the account flag, keyed by CompanyID.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
		paramArr[1].Value = CompanyID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetCompanyIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetCompanyIsSyncedFlag", paramArr);
	}
	//------------------------------------------------------------------------
	public void SetPostIsSyncedFlag(long RequestingUserID, long PostID, bool IsSynced){
		// Same pattern, keyed by PostID.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@PostID", SqlDbType.Int);
		paramArr[1].Value = PostID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetPostIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetPostIsSyncedFlag", paramArr);
	}
	//------------------------------------------------------------------------
	public void SetEmployeeIsSyncedFlag(long RequestingUserID, long EmployeeID, bool IsSynced){
		// Same pattern, keyed by EmployeeID.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
		paramArr[1].Value = EmployeeID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetEmployeeIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetEmployeeIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetStatIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced){
		// Same pattern, keyed by StatisticID.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
		paramArr[1].Value = StatisticID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetStatIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetStatIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetGroupIsSyncedFlag(long RequestingUserID, long GroupID, bool IsSynced){
		// Same pattern, keyed by GroupID.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@GroupID", SqlDbType.Int);
		paramArr[1].Value = GroupID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetGroupIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetGroupIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetEntryIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced){
		// An entry is identified by the statistic, its date and its period together, so all three
		// are sent alongside the flag.
		SqlParameter[] paramArr = new SqlParameter[5];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
		paramArr[1].Value = StatisticID;
		paramArr[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
		paramArr[2].Value = EntryDate;
		// Period travels as SmallInt, so the int argument must fit in the range -32768 to 32767.
		paramArr[3] = new SqlParameter("@Period", SqlDbType.SmallInt);
		paramArr[3].Value = Period;
		paramArr[4] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[4].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetEntryIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetEntryIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetQuotaIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced){
		// Quotas use the same composite key as entries: StatisticID, EntryDate and Period.
		SqlParameter[] paramArr = new SqlParameter[5];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
		paramArr[1].Value = StatisticID;
		paramArr[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
		paramArr[2].Value = EntryDate;
		paramArr[3] = new SqlParameter("@Period", SqlDbType.SmallInt);
		paramArr[3].Value = Period;
		paramArr[4] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[4].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetQuotaIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetQuotaIsSyncedFlag", paramArr);
	}
	//-----------------------------------------------------------------------
	public void SetScaleIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced){
		// The scale flag is keyed by StatisticID alone, unlike entries and quotas.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
		paramArr[1].Value = StatisticID;
		paramArr[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
		paramArr[2].Value = IsSynced;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SetScaleIsSyncedFlag", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SetScaleIsSyncedFlag", paramArr);
	}
	//----------------------------------------------------------------------------
	public void SyncEndEntrySync(long RequestingUserID, long AccountID, DateTime SyncTime){
		// SyncTime is passed to the SyncEndEntrySync procedure to mark the end of an entry sync
		// for the account. Nothing is returned to the caller.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@AccountID", SqlDbType.Int);
		paramArr[1].Value = AccountID;
		paramArr[2] = new SqlParameter("@SyncTime", SqlDbType.DateTime);
		paramArr[2].Value = SyncTime;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SyncEndEntrySync", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SyncEndEntrySync", paramArr);
	}
	//------------------------------------------------------------------------
	public void SyncEndQuotaSync(long RequestingUserID, long AccountID, DateTime SyncTime){
		// This is the quota counterpart of SyncEndEntrySync, with the same three parameters.
		SqlParameter[] paramArr = new SqlParameter[3];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@AccountID", SqlDbType.Int);
		paramArr[1].Value = AccountID;
		paramArr[2] = new SqlParameter("@SyncTime", SqlDbType.DateTime);
		paramArr[2].Value = SyncTime;
		if(m_transaction == null)
			SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "SyncEndQuotaSync", paramArr);
		else
			SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "SyncEndQuotaSync", paramArr);
	}

	//---------------------------------------------------------------
	//returns 0 if no version was found
	public int GetDBVersion(){
		int version = 0;
		try{
			// The first row returned is used if the table holds several.
			object o = SqlHelper.ExecuteScalar(Connection, CommandType.Text, "SELECT Version FROM MBSDBVersion");
			if(o != null){
				// Any exception is swallowed by the empty catch, such as a missing table, a closed
				// server or a non-numeric Version. Callers therefore get 0 for failures as well as
				// for an absent version.
				version = Convert.ToInt32(o);
			}
		}catch(Exception){
		}
		return version;
	}

	//--------------------------------------------------------
	public long CreateAccountAndAdminUser(string AccountName, string BusinessName, string BusinessContact, string BusinessAddress1, string BusinessAddress2, string BusinessCity, string BusinessState, string BusinessPostalCode, string BusinessCountry, string BusinessPhone,
		long WebAccountID, string ActivationCode, int UserLimit, string AdminUserUserName, string AdminUserPassword, long AdminUserLanguageID, int AccountRoleID) {
		// Parameters are read back by index after the call, so positions 0 and 1 must stay the two
		// output IDs.
		SqlParameter[] paramArr = new SqlParameter[21];

		//output params
		paramArr[0] = new SqlParameter("@AccountID", SqlDbType.Int);
		// Output parameters carry the new IDs assigned by the AccountCreate procedure back to the
		// caller.
		paramArr[0].Direction = ParameterDirection.Output;
		paramArr[1] = new SqlParameter("@AdminUserID", SqlDbType.Int);
		paramArr[1].Direction = ParameterDirection.Output;
		//input params
		paramArr[2] = new SqlParameter("@AccountName",SqlDbType.NVarChar,50);
		paramArr[2].Value = AccountName;
		paramArr[3] = new SqlParameter("@BusinessName",SqlDbType.NVarChar,50);
		paramArr[3].Value = BusinessName;
		paramArr[4] = new SqlParameter("@BusinessContact", SqlDbType.NVarChar,50);
		paramArr[4].Value = BusinessContact;
		paramArr[5] = new SqlParameter("@BusinessAddress1",SqlDbType.NVarChar,50);
		paramArr[5].Value = BusinessAddress1;
		paramArr[6] = new SqlParameter("@BusinessAddress2",SqlDbType.NVarChar,50);
		paramArr[6].Value = BusinessAddress2;
		paramArr[7] = new SqlParameter("@BusinessCity",SqlDbType.NVarChar,50);
		paramArr[7].Value = BusinessCity;
		paramArr[8] = new SqlParameter("@BusinessState",SqlDbType.NVarChar,20);
		paramArr[8].Value = BusinessState;
		paramArr[9] = new SqlParameter("@BusinessPostalCode",SqlDbType.NVarChar,20);
		paramArr[9].Value = BusinessPostalCode;
		paramArr[10] = new SqlParameter("@BusinessCountry",SqlDbType.NVarChar,20);
		paramArr[10].Value = BusinessCountry;
		paramArr[11] = new SqlParameter("@BusinessPhone",SqlDbType.NVarChar,20);
		paramArr[11].Value = BusinessPhone;
		paramArr[12] = new SqlParameter("@IsActive",SqlDbType.Bit);
		// New accounts are always created active, and no argument controls this.
		paramArr[12].Value = true;
		paramArr[13] = new SqlParameter("@WebAccountID", SqlDbType.Int);
		paramArr[13].Value = WebAccountID;
		paramArr[14] = new SqlParameter("@ActivationCode",SqlDbType.NVarChar,40);
		paramArr[14].Value = ActivationCode;
		paramArr[15] = new SqlParameter("@UserLimit",SqlDbType.Int);
		paramArr[15].Value = UserLimit;
		paramArr[16] = new SqlParameter("@AdminUserUserName",SqlDbType.NVarChar,50);
		paramArr[16].Value = AdminUserUserName;
		paramArr[17] = new SqlParameter("@AdminUserPassword", SqlDbType.NVarChar,50);
		paramArr[17].Value = AdminUserPassword;
		paramArr[18] = new SqlParameter("@AdminUserLanguageID",SqlDbType.Int);
		paramArr[18].Value = AdminUserLanguageID;
		paramArr[19] = new SqlParameter("@AdminUserRoleID",SqlDbType.Int);
		paramArr[19].Value = AccountRoleID;
		
		// This runs on Connection without the transaction branch the other methods use.
		SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "AccountCreate",paramArr);

		// The output values are parsed from their string form. A DBNull output would give an empty
		// string here, and int.Parse would throw on it.
		long AccountID	= int.Parse(paramArr[0].Value.ToString());
		long AdminUserID	= int.Parse(paramArr[1].Value.ToString());

		// Returns a status, not an ID. If AccountCreate reports AccountID 12 and AdminUserID 40,
		// the result is 0. If either is 0 or negative, the result is -1.
		if((AccountID <= 0) || (AdminUserID <= 0))
			return -1;
		else
			return 0;
	}
	//------------------------------------------------------------------------------
	public dsAccount AccountGet(long RequestingUserID, long AccountID) {
		// A fresh typed dataset is created on each call, so callers never share results.
		dsAccount ds = new dsAccount();
		SqlParameter[] paramArr = new SqlParameter[2];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		paramArr[1] = new SqlParameter("@AccountID", SqlDbType.Int);
		paramArr[1].Value = AccountID;
		// The single name maps the procedure's first result set into the dsAccount table named
		// "Account".
		string[] tables = {TABLE_ACCOUNT};
		// FillDataset uses the overload that takes a stored procedure name, choosing the
		// transaction or the connection as the other methods do.
		if(m_transaction == null)
			SqlHelper.FillDataset(Connection, "AccountGet", ds, tables, paramArr);
		else
			SqlHelper.FillDataset(m_transaction, "AccountGet", ds, tables, paramArr);
		return ds;
	}
	//------------------------------------------------------------------------------
	public dsAccount AccountGetList(long RequestingUserID) {
		// Only the requesting user is sent. Which accounts come back is decided by the
		// AccountGetList procedure.
		dsAccount ds = new dsAccount();
		SqlParameter[] paramArr = new SqlParameter[1];
		paramArr[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
		paramArr[0].Value = RequestingUserID;
		string[] tables = {TABLE_ACCOUNT};
		if(m_transaction == null)
			SqlHelper.FillDataset(Connection, "AccountGetList", ds, tables, paramArr);
		else
			SqlHelper.FillDataset(m_transaction, "AccountGetList", ds, tables, paramArr);
		return ds;
	}
	//---------------------------------------------------------------
	public dsAccount AccountGetListByUserIDRoleID(long UserID, ProjectConstants.Roles RoleID) {
		// Accounts are looked up by a user ID and a role from ProjectConstants.Roles.
		dsAccount ds = new dsAccount();
		SqlParameter[] paramArr = new SqlParameter[2];
		paramArr[0] = new SqlParameter("@UserID",SqlDbType.Int);
		paramArr[0].Value = UserID;
		paramArr[1] = new SqlParameter("@RoleID",SqlDbType.Int);
		// The enum value is assigned directly as the parameter value, with the parameter typed as
		// Int.
		paramArr[1].Value = RoleID;
		string[] tables = {TABLE_ACCOUNT};
		if(m_transaction == null)
			SqlHelper.FillDataset(Connection, "AccountGetListByUserIDRoleID", ds, tables, paramArr);
		else
			SqlHelper.FillDataset(m_transaction, "AccountGetListByUserIDRoleID", ds, tables, paramArr);
		return ds;
	}
}
}
