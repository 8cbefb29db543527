/*
 * Data provider built on an OLE DB connection whose connection string is read once from
 * configuration in the constructor and kept for the life of the object. The public string
 * constants supply table and column names as plain text for callers that look data up by name. The
 * connection and transaction fields are the only shared state. BeginTransaction opens the
 * connection if needed and creates at most one transaction, CommitTransaction or
 * RollbackTransaction ends it, and Dispose releases both. Apart from the constructor, the three
 * properties, the transaction methods and Dispose, no member reads or changes those fields: every
 * other method returns a fixed value, null or a newly constructed data set object, or does
 * nothing, and issues no command.
 */
namespace Prisanor.RENNENEX.DataAccess
{
	using System;
	using System.Data;
	using Prisanor.RENNENEX.Common;
	using Microsoft.ApplicationBlocks.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;

	/// <summary>
	/// Implements IDisposable through the usual two-path pattern. The public Dispose runs the
	/// managed cleanup and then suppresses finalization, while the finalizer runs only the path
	/// that leaves other objects alone.
	/// </summary>
	public class OleDbDataProvider : IDataProvider, IDisposable
	{
		/// <summary>
		/// Table-name constants. Because they are const, their values are compiled into every
		/// assembly that references them, so changing a value means rebuilding those callers as
		/// well.
		/// </summary>
		public const string TABLE_ACCOUNT = "Account";
		public const string TABLE_BATTLE_PLAN = "BattlePlan";
		public const string TABLE_BATTLE_PLAN_TARGET = "BattlePlanTarget";
		public const string TABLE_CALCULATION_QUEUE = "CalculationQueue";
		public const string TABLE_CALCULATION_QUEUE_STATISTIC = "CalculationQueueStatistic";
		public const string TABLE_CALENDAR = "Calendar";
		public const string TABLE_COMPANY = "Company";
		public const string TABLE_COMPANY_USER_ROLE = "CompanyUserRole";
		public const string TABLE_CONDITION_WRITEUP = "ConditionWriteup";
		public const string TABLE_DELETEDITEM = "DeletedItem";
		public const string TABLE_EMPLOYEE = "Employee";
		public const string TABLE_EMPLOYEE_POST_HISTORY = "EmployeePostHistory";
		public const string TABLE_ENTRY = "Entry";
		public const string TABLE_EQUATION = "Equation";
		public const string TABLE_EQUATION_ELEMENT = "EquationElement";
		public const string TABLE_GRAPH_SCALE_SETTING = "GraphScaleSetting";
		/// <summary>
		/// Group is an SQL keyword, so any statement that puts this name into raw SQL text needs it
		/// delimited, as [Group] is under SQL Server style providers.
		/// </summary>
		public const string TABLE_GROUP = "Group";
		public const string TABLE_LANGUAGE = "Language";
		public const string TABLE_NOTE = "Note";
		public const string TABLE_NOTE_EMPLOYEE = "NoteEmployee";
		public const string TABLE_NOTE_POST = "NotePost";
		public const string TABLE_NOTE_STATISTIC = "NoteStatistic";
		public const string TABLE_POST = "Post";
		public const string TABLE_REPORT = "Report";
		public const string TABLE_ROLE = "Role";
		public const string TABLE_SITE_LOG = "SiteLog";
		public const string TABLE_STATISTIC = "Statistic";
		public const string TABLE_STRING = "String";
		/// <summary>
		/// User is also an SQL keyword, so the delimiting rule for TABLE_GROUP applies to it as
		/// well.
		/// </summary>
		public const string TABLE_USER = "User";
		/// <summary>
		/// The constant's name says document, but the stored text is Doc, and code that compares
		/// table names must match Doc.
		/// </summary>
		public const string TABLE_DOCUMENT = "Doc";

		/// <summary>
		/// Column-name constants start here. These two carry no entity prefix, while the later ones
		/// are grouped loosely by the entity named in their constant.
		/// </summary>
		public const string COLUMN_IS_ACTIVE = "IsActive";
		public const string COLUMN_DATE_DEACTIVATED = "DateDeactivated";

		/// <summary>
		/// Account columns, covering the business address, the bill-to address and the card fields.
		/// Each value is the constant name in mixed case with the underscores removed.
		/// </summary>
		public const string COLUMN_ACCOUNT_ID = "AccountID";
		public const string COLUMN_ACCOUNT_NAME = "AccountName";
		public const string COLUMN_USER_LIMIT = "UserLimit";
		public const string COLUMN_BUSINESS_NAME = "BusinessName";
		public const string COLUMN_BUSINESS_CONTACT = "BusinessContact";
		public const string COLUMN_BUSINESS_ADDRESS_1 = "BusinessAddress1";
		public const string COLUMN_BUSINESS_ADDRESS_2 = "BusinessAddress2";
		public const string COLUMN_BUSINESS_CITY = "BusinessCity";
		public const string COLUMN_BUSINESS_STATE = "BusinessState";
		public const string COLUMN_BUSINESS_POSTAL_CODE = "BusinessPostalCode";
		public const string COLUMN_BUSINESS_COUNTRY = "BusinessCountry";
		public const string COLUMN_BUSINESS_PHONE = "BusinessPhone";
		public const string COLUMN_BILLTO_CONTACT = "BillToContact";
		public const string COLUMN_BILLTO_COMPANY = "BillToCompany";
		public const string COLUMN_BILLTO_ADDRESS_1 = "BillToAddress1";
		public const string COLUMN_BILLTO_ADDRESS_2 = "BillToAddress2";
		public const string COLUMN_BILLTO_CITY = "BillToCity";
		public const string COLUMN_BILLTO_STATE = "BillToState";
		public const string COLUMN_BILLTO_POSTAL_CODE = "BillToPostalCode";
		public const string COLUMN_BILLTO_COUNTRY = "BillToCountry";
		public const string COLUMN_BILLTO_PHONE = "BillToPhone";
		public const string COLUMN_PAYMENT_METHOD = "PaymentMethod";
		public const string COLUMN_CARD_NUMBER = "CardNumber";
		public const string COLUMN_CARD_EXPIRATION_MONTH = "CardExpirationMonth";
		public const string COLUMN_CARD_EXPIRATION_YEAR = "CardExpirationYear";
		public const string COLUMN_CARD_ID = "CardID";


		/// <summary>
		/// CalendarID is the only calendar column that has a constant.
		/// </summary>
		public const string COLUMN_CALENDAR_ID = "CalendarID";

		/// <summary>
		/// Company columns. Address1, Address2, City and the like have no Company prefix in their
		/// values, so the same names can match same-named columns in other tables.
		/// </summary>
		public const string COLUMN_COMPANY_ID = "CompanyID";
		public const string COLUMN_COMPANY_NAME = "CompanyName";
		public const string COLUMN_ADDRESS1 = "Address1";
		public const string COLUMN_ADDRESS2 = "Address2";
		public const string COLUMN_CITY = "City";
		public const string COLUMN_STATE_PROVINCE = "StateProvince";
		public const string COLUMN_COUNTRY = "Country";
		public const string COLUMN_POSTAL_CODE = "PostalCode";
		public const string COLUMN_PHONE = "Phone";
		/// <summary>
		/// Audit columns. LastUpdateUserID is typed long wherever it appears as a parameter below,
		/// for example in CompanySet.
		/// </summary>
		public const string COLUMN_LAST_UPDATE_USER_ID = "LastUpdateUserID";
		public const string COLUMN_LAST_UPDATE_DATE = "LastUpdateDate";

		public const string COLUMN_EMPLOYEE_ID = "EmployeeID";
		public const string COLUMN_EMPLOYEE_NAME = "EmployeeName";
		/// <summary>
		/// The value drops the Employee prefix that the constant name carries, and TerminationDate
		/// on the next line does the same.
		/// </summary>
		public const string COLUMN_EMPLOYEE_HIRE_DATE = "HireDate";
		public const string COLUMN_EMPLOYEE_TERMINATION_DATE = "TerminationDate";

		public const string COLUMN_STATISTIC_ID = "StatisticID";

		/// <summary>
		/// Entry columns. EntryDate together with StatisticID identifies an entry in the EntryGet
		/// and EntryDelete signatures below, so a name change here should stay in step with those
		/// keys.
		/// </summary>
		public const string COLUMN_ENTRY_DATE = "EntryDate";
		public const string COLUMN_ENTRY_VALUE = "EntryValue";
		
		public const string COLUMN_LANGUAGE_ID = "LanguageID";
		public const string COLUMN_LANGUAGE_CODE = "LanguageCode";
		public const string COLUMN_LANGUAGE_NAME = "LanguageName";

		public const string COLUMN_NOTE_ID = "NoteID";

		/// <summary>
		/// Object-type columns. Their names line up with the ProjectConstants.ObjectTypes parameter
		/// taken by UserRightsForObject.
		/// </summary>
		public const string COLUMN_OBJECT_TYPE_ID = "ObjectTypeID";
		public const string COLUMN_OBJECT_TYPE_NAME = "ObjectTypeName";

		/// <summary>
		/// Right and role columns. Role IDs go through the ProjectConstants.Roles enum in most
		/// signatures below, but through a long in UserGetListByAccountIDRoleID.
		/// </summary>
		public const string COLUMN_RIGHT_ID = "RightID";
		public const string COLUMN_RIGHT_NAME = "RightName";
		public const string COLUMN_ROLE_ID = "RoleID";
		public const string COLUMN_ROLE_NAME = "RoleName";

		/// <summary>
		/// Site log columns. LogID is the same identifier that UserSignOut, SystemUserSignOut,
		/// SiteLogGet and UserGetByLogID take.
		/// </summary>
		public const string COLUMN_LOG_ID = "LogID";
		public const string COLUMN_SIGNIN_TIME = "SignInTime";
		public const string COLUMN_SIGNOUT_TIME = "SignOutTime";
		public const string COLUMN_IP_ADDRESS = "IPAddress";

		public const string COLUMN_STRING_NAME = "StringName";
		public const string COLUMN_UI_MODULE = "UIModule";
		public const string COLUMN_STRING_VALUE = "StringValue";

		public const string COLUMN_USER_ID = "UserID";
		public const string COLUMN_USER_NAME = "UserName";
		/// <summary>
		/// The constant is named PASSWORD, but the column text is Pwd, so lookups by name must use
		/// Pwd. UserResetPassword takes its argument under that same name.
		/// </summary>
		public const string COLUMN_PASSWORD = "Pwd";
		public const string COLUMN_ACCOUNT_ROLE = "AccountRole";
		public const string COLUMN_VIEWS_PRIVATE_STATS = "ViewsPriateStats";


		//member variables

		//connections and transactions with the databases
		private OleDbConnection _connection;     //databsse
		/// <summary>
		/// Holds the one active transaction, or null. BeginTransaction sets it, CommitTransaction
		/// and RollbackTransaction clear it, and Dispose disposes and clears it.
		/// IsTransactionActive reads nothing but this field.
		/// </summary>
		private OleDbTransaction _transaction;  //databases

		//mbs database
		private string _connectionString = ""; //mbs database connection string

		//flags of the state of the objects
		private bool is_disposed = false;

		//constructor
		public OleDbDataProvider()
		{
			// The key is read once, and the result is cached in the field. The ConnectionString
			// property returns this cached copy, so later changes to configuration do not reach an
			// instance that already exists.
			_connectionString = ConfigurationManager.GetValue("ConnectionString");
			// Creates the connection without opening it, so constructing a provider does not
			// contact the database. BeginTransaction opens the connection on first use.
			_connection = new OleDbConnection(_connectionString);
		}

		//destructor
		~OleDbDataProvider()
		{
			// Runs only when Dispose was never called, because Dispose suppresses finalization.
			// Passing false keeps it away from _connection and _transaction, which the garbage
			// collector may already have finalized.
			Dispose(false);
		}

		/// <summary>
		/// disposing is true when called from Dispose and false when called from the finalizer. The
		/// is_disposed check makes a repeat call skip all work, though the flag is written again.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			if (!is_disposed)
			{
                // Other managed objects are released only on the explicit path, because during
                // finalization the order in which objects are collected is not defined.
                if (disposing)
                {
                    // Writes a trace line to standard output on the first explicit dispose of each
                    // instance.
                    Console.WriteLine("Not in destructor, OK to reference other objects");
                    // The transaction is disposed before the connection that owns it. It is not
                    // committed here, so work started with BeginTransaction must be committed
                    // through CommitTransaction before Dispose if it is to be kept.
                    if (_transaction != null)
                    {
                        _transaction.Dispose();
                        _transaction = null;
                    }
                    // The null assignment sits outside the null check, so afterwards the
                    // Connection property returns null and BeginTransaction can no longer be used
                    // on this instance.
                    if (_connection != null)
                        _connection.Dispose();
                    _connection = null;
                }

                // Printed on both paths, so a finalizer run produces this line too, without the
                // previous one.
                Console.WriteLine("Disposing...");
			}
			// Set outside the if, so the flag ends up true after any call, whichever path ran.
			is_disposed = true;
		}

		public void Dispose()
		{
			// Managed cleanup runs first. If it throws, SuppressFinalize below is never reached
			// and the finalizer stays registered, so Dispose(false) can still run later.
			Dispose(true);
			// Stops the finalizer from running Dispose(false) on an object whose cleanup has
			// already happened.
			GC.SuppressFinalize(this);
		}
		#region DATA Access Properties

		// ----------------------------------------------
		// Property: ConnectionString
		// Writer:
		// Reader: public
		// Returns: The simple connection string
		// ----------------------------------------------
		/// <summary>
		/// Property: ConnectionString
		/// Writer:
		/// Reader: PUBLIC
		/// The simple connection string.
		/// </summary>
		public string ConnectionString
		{
			// Returns the string cached by the constructor. There is no setter, and
			// SetConnectionString leaves this value unchanged.
			get
			{
				return _connectionString;
			}
		}

		// ----------------------------------------------
		// Property: Connection
		// Writer:
		// Reader: public
		// Returns: OleDbConnection
		// Description:   Gets MBS connection object
		//  
		// ----------------------------------------------
		public OleDbConnection Connection
		{
			// Hands out the live connection object itself, so a caller can run its own commands on
			// it. After Dispose this returns null.
			get
			{
				return _connection;
			}
		}
		/// <summary>
		/// Non-null only between BeginTransaction and the next CommitTransaction or
		/// RollbackTransaction. Commands that a caller builds on Connection while it is non-null
		/// must have it attached as their Transaction.
		/// </summary>
		public OleDbTransaction Transaction
		{
			get
			{
				return _transaction;
			}
		}
		#endregion
		#region DATA Access Methods

		// ----------------------------------------------
		// Method: SetConnectionString
		// Writer:
		// Reader: public
		// Returns: SqlConnection
		// Description:
		// ----------------------------------------------
		public SqlConnection SetConnectionString(string connectionString)
		{
			// The argument is not read. The method builds a SqlConnection with no connection
			// string, does not open it, and leaves _connectionString and _connection as they were.
			// The returned object is not tracked here, so disposing it is up to the caller.
			SqlConnection sqlConn = new SqlConnection();
			return sqlConn;
		}

		/// <summary>
		/// Opens the connection only when its state is Closed or Broken. A connection that is
		/// already Open is used as it is, and the connection stays open after the transaction ends.
		/// </summary>
		public void BeginTransaction()
		{
			// If connection is not open then open it
			if (_connection.State == ConnectionState.Closed  ||
					_connection.State == ConnectionState.Broken )
				_connection.Open();          

			// Guards against a second begin. For example, Begin, Begin, Commit commits the one
			// transaction once, and a following Commit finds null and does nothing, so there is no
			// nesting.
			if (_transaction == null)
			{

				// Start a new transaction
				_transaction = 
					_connection.BeginTransaction();
			}

		}
		/// <summary>
		/// Ends the transaction but leaves the connection open for the next BeginTransaction, and
		/// only Dispose releases it. Called with no transaction, it is a no-op.
		/// </summary>
		public void CommitTransaction()
		{
			if (_transaction != null)
			{
				// Commit the transaction        
				_transaction.Commit();     
				// Cleared only after Commit returns. If Commit throws, the field keeps the object,
				// so RollbackTransaction can still be tried on it.
				_transaction = null;
			}
		}
		public void RollbackTransaction()
		{
			// With no transaction this is a no-op, so a catch block can call it even when
			// BeginTransaction never ran.
			if (_transaction != null)
			{
				_transaction.Rollback();
				// As with commit, the field is cleared only after Rollback returns, so a Rollback
				// that throws leaves IsTransactionActive reporting true.
				_transaction = null;
			}
		}
		/// <summary>
		/// Reports only whether this object holds a transaction reference. It does not ask the
		/// server.
		/// </summary>
		public bool IsTransactionActive()
		{
			if (_transaction == null)
				return false;
			else 
				return true;
		}
        /// <summary>
        /// dbName is ignored, and the answer is false for every name without any connection being
        /// opened.
        /// </summary>
        public bool DatabaseIsAccessible(string dbName)
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// Like DatabaseIsAccessible, this returns false for any name and sends no query.
        /// </summary>
        public bool IsDatabaseInMultiUserMode(string dbName)
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// Neither the account nor the date is examined, so every account reads as needing no sync.
        /// </summary>
        public bool SyncNeededByAccount(long AccountID, DateTime SinceDate)
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// Always false. AutoSyncSet below stores nothing, so even after AutoSyncSet(true) this
        /// still returns false.
        /// </summary>
        public bool AutoSyncIsEnabled()
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// The enable argument is dropped, so the setting that AutoSyncIsEnabled reports never
        /// changes.
        /// </summary>
        public void AutoSyncSet(bool enable)
        {
        }
        /// <summary>
        /// This and the IsSynced setters after it have empty bodies. The flag argument is not
        /// stored anywhere and no row changes, so a later not-synced query returns the same as
        /// before.
        /// </summary>
        public void SetAccountIsSyncedFlag(long RequestingUserID, long AccountID, bool IsSynced)
        {
        }
        public void SetUserIsSyncedFlag(long RequestingUserID, long TargetUserID, bool IsSynced)
        {
        }
        public void SetCompanyIsSyncedFlag(long RequestingUserID, long CompanyID, bool IsSynced)
        {
        }
        public void SetPostIsSyncedFlag(long RequestingUserID, long PostID, bool IsSynced)
        {
        }
        public void SetEmployeeIsSyncedFlag(long RequestingUserID, long EmployeeID, bool IsSynced)
        {
        }
        public void SetStatIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced)
        {
        }
        public void SetGroupIsSyncedFlag(long RequestingUserID, long GroupID, bool IsSynced)
        {
        }
        /// <summary>
        /// Entries are keyed here by statistic, entry date and period, the same three values that
        /// EntryDeleteForSync takes. The IsSynced value is not recorded.
        /// </summary>
        public void SetEntryIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced)
        {
        }
        /// <summary>
        /// Quota sync flags use the same key shape as entries, but nothing is written for either
        /// flag value.
        /// </summary>
        public void SetQuotaIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced)
        {
        }
        public void SetScaleIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced)
        {
        }
        /// <summary>
        /// The sync end time is not recorded, and no getter in this class returns it, so ending an
        /// entry sync leaves no trace.
        /// </summary>
        public void SyncEndEntrySync(long RequestingUserID, long AccountID, DateTime SyncTime)
        {
        }
        /// <summary>
        /// Same as SyncEndEntrySync, but for quotas. The account and time are accepted and then
        /// dropped.
        /// </summary>
        public void SyncEndQuotaSync(long RequestingUserID, long AccountID, DateTime SyncTime)
        {
        }
        /// <summary>
        /// Reports version 0 without querying anything, so a caller that compares it with a
        /// required schema version will always see 0.
        /// </summary>
        public int GetDBVersion()
        {
            int result = 0;
            return result;
        }
		#endregion
        #region Account

        /// <summary>
        /// None of the account, business or admin-user arguments is written anywhere, and
        /// WebAccountID, ActivationCode and AccountRoleID are ignored too.
        /// </summary>
        public long CreateAccountAndAdminUser(string AccountName, string BusinessName, string BusinessContact, string BusinessAddress1, string BusinessAddress2, string BusinessCity, string BusinessState, string BusinessPostalCode, string BusinessCountry, string BusinessPhone, long WebAccountID, string ActivationCode, int UserLimit, string AdminUserUserName, string AdminUserPassword, long AdminUserLanguageID, int AccountRoleID)
        {
            int strreturn = 0;
            int accountid = 0;
            // Both locals start at 0 and are never changed, so the test reads 0 > 0 && 0 > 0,
            // which is false, and the method returns -1 for every input. The 0 branch cannot be
            // reached.
            if (accountid > 0 && strreturn > 0)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Neither ID is read. Each call builds its own dsAccount, so two calls never share an
        /// instance.
        /// </summary>
        public dsAccount AccountGet(long RequestingUserID, long AccountID)
        {
            dsAccount dsAccount = new dsAccount();
            return dsAccount;
        }

        /// <summary>
        /// Returns a newly constructed dsAccount for any requesting user, without filtering or
        /// querying.
        /// </summary>
        public dsAccount AccountGetList(long RequestingUserID)
        {
            dsAccount dsAccount = new dsAccount();
            return dsAccount;
        }

        /// <summary>
        /// The role enum is accepted but not examined, and a new dsAccount is returned whatever
        /// UserID and RoleID are.
        /// </summary>
        public dsAccount AccountGetListByUserIDRoleID(long UserID, ProjectConstants.Roles RoleID)
        {
            dsAccount dsAccount = new dsAccount();
            return dsAccount;
        }

        /// <summary>
        /// Stores none of the contact, web or licensing fields and returns -1 for both new and
        /// existing AccountIDs.
        /// </summary>
        public long AccountSet(long RequestingUserID, long AccountID, string AccountName, string BusinessName, string FirstName, string MiddleName, string LastName, string Address1, string Address2, string Address3, string City, string State, string PostalCode, string Country, string Phone, string Email, string TypeOfBusiness, string PurchasedFrom, bool IsActive, long WebAccountID, string ActivationCode, int UserLimit, string NumEmployees, bool EnableWebAccess, string WebUploadPassword)
        {
            long result = -1;
            return result;
        }

        /// <summary>
        /// Takes no action, so the account's web state is the same after the call as before.
        /// </summary>
        public void AccountDeactivateForWeb(long AccountID)
        {
        }
        /// <summary>
        /// The time is not stored, so GetLastUploadTime below does not reflect it.
        /// </summary>
        public void SetLastUploadTime(System.DateTime time)
        {
        }
        public System.DateTime GetLastUploadTime()
        {
            // new DateTime() equals DateTime.MinValue, so callers get the earliest representable
            // date no matter what SetLastUploadTime was given.
            return new DateTime();
        }

        /// <summary>
        /// The flag is dropped, so GetDontSyncFlag keeps returning false even after
        /// SetDontSyncFlag(true).
        /// </summary>
        public void SetDontSyncFlag(bool bflag)
        {
        }

        /// <summary>
        /// Returns false whatever SetDontSyncFlag was last passed.
        /// </summary>
        public bool GetDontSyncFlag()
        {
            bool result = false;
            return result;
        }
        #endregion


        #region BattlePlan
        public System.DateTime BattleplanLastDateForPost(long RequestingUserID, long PostID)
        {
            // Uses ProjectConstants.SQL_SERVER_MINIMUM_DATE rather than DateTime.MinValue, so a
            // caller testing for "no battle plan yet" must compare against that constant.
            System.DateTime mydate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
            return mydate;
        }

        /// <summary>
        /// Nothing is deleted for any ID, so a later list call returns the same as before.
        /// </summary>
        public void BattlePlanDelete(long RequestingUserID, long BattlePlanID)
        {
        }
        /// <summary>
        /// Takes the web ID and deletion time used in sync but records neither.
        /// </summary>
        public void BattlePlanDeleteForSync(long RequestingUserID, long BattlePlanWebID, DateTime DeletedDate)
        {
        }

        /// <summary>
        /// GetOnlyOpen is not applied; open and closed plans are treated alike because no rows are
        /// fetched.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostID(long RequestingUserID, long PostID, bool GetOnlyOpen)
        {
            dsBattlePlan dsBattlePlan = new dsBattlePlan();
            return dsBattlePlan;
        }

        /// <summary>
        /// The BeginDate to EndDate range is not checked or used, so even a reversed range gives a
        /// new dsBattlePlan without error.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostIDDateRange(long RequestingUserID, long PostID, DateTime BeginDate, DateTime EndDate)
        {
            dsBattlePlan dsBattlePlan = new dsBattlePlan();
            return dsBattlePlan;
        }
        /// <summary>
        /// The Name and WrittenDate match is not performed, and a new dsBattlePlan is returned.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostIDNameDate(long RequestingUserID, long PostID, string Name, DateTime WrittenDate)
        {
            dsBattlePlan dsBattlePlan = new dsBattlePlan();
            return dsBattlePlan;
        }

        public dsBattlePlan BattlePlanGetListMostRecentJunior(long RequestingUserID, long PostID)
        {
            dsBattlePlan dsBattlePlan = new dsBattlePlan();
            return dsBattlePlan;
        }


        /// <summary>
        /// Returns 0 for both new and existing plans, and none of the plan fields, including
        /// Targets and CloseDate, is written.
        /// </summary>
        public long BattlePlanSet(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, DateTime WrittenDate, DateTime EndingDate, short Period, string Targets, bool IsOpen, DateTime CloseDate)
        {
            long result = 0;
            return result;
        }
        /// <summary>
        /// Like BattlePlanSet, but it also takes LastUpdateDate and BattlePlanWebID. It returns 0
        /// and writes nothing.
        /// </summary>
        public long BattlePlanSetForSync(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, System.DateTime WrittenDate, System.DateTime EndingDate, short Period, string Targets, DateTime LastUpdateDate, long BattlePlanWebID)
        {
            long result = 0;
            return result;
        }


        /// <summary>
        /// Returns -1 for any pair of IDs, the value that the other Set...WebID methods in this
        /// class also return.
        /// </summary>
        public int SetBattlePlanWebID(long RequestingUserID, long BattlePlanID, long BattlePlanWebID)
        {
            int strreturn = -1;
            return strreturn;
        }
        public void SetBattlePlanIsSyncedFlag(long RequestingUserID, long BattlePlanID, bool IsSynced)
        {
        }

        /// <summary>
        /// No company filter runs, and each call builds its own dsBattlePlan.
        /// </summary>
        public dsBattlePlan BattlePlansLoadForSyncByCompany(long RequestingUserID, long CompanyID)
        {
            dsBattlePlan dsBattlePlan = new dsBattlePlan();
            return dsBattlePlan;
        }



        #endregion
        #region CalculationQueue
        /// <summary>
        /// Returns -1 for any QueueID and removes nothing.
        /// </summary>
        public int CalculationQueueDelete(long RequestingUserID, long QueueID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Both the full list and the pending list below return a newly constructed
        /// dsCalculationQueue, so the pending one is not a subset taken from a shared result.
        /// </summary>
        public dsCalculationQueue CalculationQueueGetList(long RequestingUserID)
        {
            dsCalculationQueue dsCalculationQueue = new dsCalculationQueue();
            return dsCalculationQueue;
        }

        public dsCalculationQueue CalculationQueueGetPendingList(long RequestingUserID)
        {
            dsCalculationQueue dsCalculationQueue = new dsCalculationQueue();
            return dsCalculationQueue;
        }

        /// <summary>
        /// Reports 0 without counting anything. It takes no arguments, unlike most methods here.
        /// </summary>
        public int CalculationQueueCount()
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1 whether QueueID names a new or existing item. RecalcAll, CompanyID and
        /// RecalcFromDate are not stored.
        /// </summary>
        public long CalculationQueueSet(long RequestingUserID, long QueueID, bool RecalcAll, long CompanyID, DateTime RecalcFromDate)
        {
            long strreturn = -1;
            return strreturn;
        }

        /// <summary>
        /// Neither the start time below nor the completion time is recorded, and both setters
        /// return 0.
        /// </summary>
        public long CalculationQueueItemSetStartTime(long RequestingUserID, long QueueID, DateTime StartTime)
        {
            long result = 0;
            return result;
        }

        public long CalculationQueueItemSetCompletionTime(long RequestingUserID, long QueueID, DateTime CompletionTime)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// false for every QueueID, so a caller polling until this turns true would never see it
        /// change.
        /// </summary>
        public bool IsRecalcDone(long QueueID)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// The queue's statistic list comes back as its own new dsCalculationQueue, not a part of
        /// CalculationQueueGetList's result.
        /// </summary>
        public dsCalculationQueue CalculationQueueStatisticGetListByQueueID(long RequestingUserID, long QueueID)
        {
            dsCalculationQueue dsCalculationQueue = new dsCalculationQueue();
            return dsCalculationQueue;
        }

        /// <summary>
        /// Takes QueueID, Sequence and StatisticID as int, while most of the class passes IDs as
        /// long, so a caller holding a long ID must narrow it to call this. It returns 0.
        /// </summary>
        public int CalculationQueueStatisticSet(long RequestingUserID, int QueueID, int Sequence, int StatisticID, DateTime RecalcFromDate)
        {
            int result = 0;
            return result;
        }
        #endregion
        #region Calendar
        /// <summary>
        /// Returns -1 and removes nothing.
        /// </summary>
        public int CalendarDelete(long RequestingUserID, long CalendarID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// The returned type is DsCalendar, with a capital D, unlike the other ds types in this
        /// class.
        /// </summary>
        public DsCalendar CalendarGetListByCompanyID(long RequestingUserID, long CompanyID)
        {
            DsCalendar dsCalendar = new DsCalendar();
            return dsCalendar;
        }
        /// <summary>
        /// Accepts a start and end for each period kind, from week through year, plus the
        /// day-of-week and day-of-month settings, but stores none of them and returns 0.
        /// </summary>
        public long CalendarSet(long RequestingUserID, long CalendarID, long CompanyID, DateTime CalendarStart, DateTime CalendarEnd, int DaysOpen, DayOfWeek WeekEndingDay, DateTime BiWeeklyFirstEndingDate, int SemiMonthlyDay1, int SemiMonthlyDay2, int MonthEndingDay, int YearEndingDay, ProjectConstants.MonthOfYear YearEndingMonth, DateTime FirstWeekStart, DateTime FirstWeekEnd, DateTime LastWeekEnd, DateTime FirstBiWeekStart, DateTime FirstBiWeekEnd, DateTime LastBiWeekEnd, DateTime FirstSemiMonthStart, DateTime FirstSemiMonthEnd, DateTime LastSemiMonthEnd, DateTime FirstMonthStart, DateTime FirstMonthEnd, DateTime LastMonthEnd, DateTime FirstQuarterStart, DateTime FirstQuarterEnd, DateTime LastQuarterEnd, DateTime FirstYearStart, DateTime FirstYearEnd, DateTime LastYearEnd)
        {
            long result = 0;
            return result;
        }
        /// <summary>
        /// Takes all of CompanySet's fields followed by all of CalendarSet's, so a single call
        /// covers both records. It returns 0 and writes neither.
        /// </summary>
        public long CompanyCalendarInsert(long AccountID, string CompanyName, string Address1, string Address2, string Address3, string City, string StateProvince, string Country, string PostalCode, string Phone, string Phone2, string Fax, string Email, string Contact, long UserID, bool IsActive, DateTime CalendarStart, DateTime CalendarEnd, int DaysOpen, DayOfWeek WeekEndingDay, DateTime BiWeeklyFirstEndingDate, int SemiMonthlyDay1, int SemiMonthlyDay2, int MonthEndingDay, int YearEndingDay, ProjectConstants.MonthOfYear YearEndingMonth, DateTime FirstWeekStart, DateTime FirstWeekEnd, DateTime LastWeekEnd, DateTime FirstBiWeekStart, DateTime FirstBiWeekEnd, DateTime LastBiWeekEnd, DateTime FirstSemiMonthStart, DateTime FirstSemiMonthEnd, DateTime LastSemiMonthEnd, DateTime FirstMonthStart, DateTime FirstMonthEnd, DateTime LastMonthEnd, DateTime FirstQuarterStart, DateTime FirstQuarterEnd, DateTime LastQuarterEnd, DateTime FirstYearStart, DateTime FirstYearEnd, DateTime LastYearEnd)
        {
            long result = 0;
            return result;
        }
        #endregion
        #region Company
        /// <summary>
        /// Returns -1 for any company and removes nothing.
        /// </summary>
        public int CompanyDelete(long UserID, long CompanyID)
        {
            int strreturn = -1;
            return strreturn;
        }
        /// <summary>
        /// Answers true for every company. Any check that refuses a deletion while relationships
        /// exist will therefore refuse every one.
        /// </summary>
        public bool CompanyHasRelationships(long RequestingUserID, long CompanyID)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Each call builds its own dsCompany, and the two IDs are not read.
        /// </summary>
        public dsCompany CompanyGet(long RequestingUserID, long CompanyID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        /// <summary>
        /// The ShowFilter value is accepted but not applied.
        /// </summary>
        public dsCompany CompanyGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        /// <summary>
        /// QueueID is part of the signature but, like AccountID, it is not used to narrow anything.
        /// </summary>
        public dsCompany CompanyGetListForSystemUser(long RequestingUserID, long AccountID, long QueueID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        /// <summary>
        /// Each of the company list getters from here to CompanyGetListWithAdminRightsForEQ returns
        /// a fresh dsCompany and leaves its arguments unread.
        /// </summary>
        public dsCompany CompanyGetListByUserID(long RequestingUserID, long UserID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        public dsCompany CompanyGetListByUserIDRoleIDAccountID(long UserID, ProjectConstants.Roles RoleID, long AccountID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }
        public dsCompany CompanyGetListForUserPosts(long UserID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        public dsCompany CompanyGetListWithAdminRightsForEQ(long UserID, long CompanyID)
        {
            dsCompany dsCompany = new dsCompany();
            return dsCompany;
        }

        /// <summary>
        /// Returns -1 for new and existing companies alike. The address, contact and IsActive
        /// values are not written.
        /// </summary>
        public long CompanySet(long CompanyID, long AccountID, string CompanyName, string Address1, string Address2, string Address3, string City, string StateProvince, string Country, string PostalCode, string Phone, string Phone2, string Fax, string Email, string Contact, long LastUpdateUserID, bool IsActive)
        {
            long result = -1;
            return result;
        }
        /// <summary>
        /// Returns -1 and stores no web-access setting, so the value reported for the company does
        /// not change.
        /// </summary>
        public int SetCompanyEnableWebAccess(long RequestingUserID, long CompanyID, bool EnableWebAccess)
        {
            int result = -1;
            return result;
        }

        public int SetCompanyWebID(long RequestingUserID, long CompanyID, long CompanyWebID)
        {
            int result = -1;
            return result;
        }
        /// <summary>
        /// Returns 0, not the -1 that the neighbouring company setters return, so callers that
        /// check results need to tell the two apart.
        /// </summary>
        public int SetCompanyForWebDisabled(long RequestingUserID, long CompanyID)
        {
            int result = 0;
            return result;
        }
        #endregion
        #region CompanyUserRole
        /// <summary>
        /// This overload takes only a UserID. It and the CompanyID, UserID overload below both
        /// return -1 and remove nothing.
        /// </summary>
        public int CompanyUserRoleDelete(long UserID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// The parameter order is CompanyID then UserID, the reverse of how the ID pair appears in
        /// many other signatures here, so the two longs are easy to swap by mistake.
        /// </summary>
        public int CompanyUserRoleDelete(long CompanyID, long UserID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Role rows come back as a dsUser, not a dedicated role type, and each call builds a new
        /// one.
        /// </summary>
        public dsUser CompanyUserRoleGetListByCompanyID(long RequestingUserID, long CompanyID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        public dsUser CompanyUserRoleGetListByUserID(long UserID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        /// <summary>
        /// Neither the role nor the ViewsPrivateStats flag is stored, so the getters above are
        /// unaffected.
        /// </summary>
        public void CompanyUserRoleSet(long RequestingUserID, long UserID, long CompanyID, ProjectConstants.Roles RoleID, bool ViewsPrivateStats)
        {
        }
        #endregion
        #region Condition

        public DateTime ConditionLastDateForStatistic(long RequestingUserID, long StatisticID)
        {
            // Uses ProjectConstants.SQL_SERVER_MINIMUM_DATE, the same value
            // BattleplanLastDateForPost returns, for any statistic.
            DateTime mydate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
            return mydate;
        }

        /// <summary>
        /// Removes nothing. The sync variant below, which takes a web ID and deletion date, does
        /// nothing either.
        /// </summary>
        public void ConditionWriteupDelete(long RequestingUserID, long ConditionWriteupID)
        {
        }
        public void ConditionWriteupDeleteForSync(long RequestingUserID, long ConditionWriteupWebID, DateTime DeletedDate)
        {
        }

        /// <summary>
        /// The parameter name is spelled ConditonWriteupID here. A new dsCondition is returned.
        /// </summary>
        public dsCondition ConditionWriteupGet(long RequestingUserID, long ConditonWriteupID)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }

        /// <summary>
        /// Every ConditionWriteupGetList method from here through
        /// ConditionWriteupGetListByStatisticIDDateRange returns its own new dsCondition. Whether
        /// it filters by employee, post or statistic, and by open flag, name and date or date
        /// range, none of those filters is applied.
        /// </summary>
        public dsCondition ConditionWriteupGetListByEmployeeID(long RequestingUserID, long EmployeeID, bool GetOnlyOpen)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }

        public dsCondition ConditionWriteupGetListByEmployeeIDNameDate(long RequestingUserID, long EmployeeID, string Name, DateTime StartDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }

        public dsCondition ConditionWriteupGetListByEmployeeIDDateRange(long RequestingUserID, long EmployeeID, DateTime BeginDate, DateTime EndDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }
        public dsCondition ConditionWriteupGetListByPostID(long RequestingUserID, long PostID, bool GetOnlyOpen)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }
        public dsCondition ConditionWriteupGetListByPostIDNameDate(long RequestingUserID, long PostID, string Name, DateTime StartDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }
        public dsCondition ConditionWriteupGetListByPostIDDateRange(long RequestingUserID, long PostID, DateTime BeginDate, DateTime EndDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }

        public dsCondition ConditionWriteupGetListByStatisticID(long RequestingUserID, long StatisticID, bool GetOnlyOpen)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }
        public dsCondition ConditionWriteupGetListByStatisticIDNameDate(long RequestingUserID, long StatisticID, string Name, DateTime StartDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }

        public dsCondition ConditionWriteupGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime BeginDate, DateTime EndDate)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }
        /// <summary>
        /// None of the write-up fields, Status, ConditionType, the graph fields or CloseDate, is
        /// stored, and the method returns 0.
        /// </summary>
        public long ConditionWriteupSet(long RequestingUserID, long ConditionWriteupID, long EmployeeID, long PostID, long StatisticID, int Status, short ConditionType, DateTime StartDate, DateTime GraphEndingDate, byte GraphPeriod, string Information, string Name, string Steps, DateTime CloseDate)
        {
            long result = 0;
            return result;
        }
        /// <summary>
        /// Differs from ConditionWriteupSet by taking LastUpdateDate and ConditionWriteupWebID in
        /// place of CloseDate. It returns 0.
        /// </summary>
        public long ConditionWriteupSetForSync(long RequestingUserID, long ConditionWriteupID, long EmployeeID, long PostID, long StatisticID, int Status, short ConditionType, System.DateTime StartDate, System.DateTime GraphEndingDate, byte GraphPeriod, string Information, string Name, string Steps, System.DateTime LastUpdateDate, long ConditionWriteupWebID)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1, like the other Set...WebID methods.
        /// </summary>
        public int SetConditionWriteUpWebID(long RequestingUserID, long ConditionWriteUpID, long ConditionWriteUpWebID)
        {
            int strreturn = -1;
            return strreturn;
        }
        public void SetConditionIsSyncedFlag(long RequestingUserID, long ConditionWriteUpID, bool IsSynced)
        {
        }

        /// <summary>
        /// Each call returns its own dsCondition, and the company filter is not applied.
        /// </summary>
        public dsCondition ConditionsLoadForSyncByCompany(long RequestingUserID, long CompanyID)
        {
            dsCondition dsCondition = new dsCondition();
            return dsCondition;
        }


        #endregion
        #region DeletedItem

        /// <summary>
        /// ItemType and SinceDate are not examined. This and DeletedItemGetItems below both return
        /// a new dsDeletedItem, so the not-synced list is not a subset of the other.
        /// </summary>
        public dsDeletedItem DeletedItemGetItemsNotSynced(long RequestingUserID, int ItemType, DateTime SinceDate)
        {
            dsDeletedItem dsDeletedItem = new dsDeletedItem();
            return dsDeletedItem;
        }

        public dsDeletedItem DeletedItemGetItems(long RequestingUserID, int ItemType, DateTime SinceDate)
        {
            dsDeletedItem dsDeletedItem = new dsDeletedItem();
            return dsDeletedItem;
        }

        /// <summary>
        /// This and the three clean-up and synced-marking methods after it do nothing with their
        /// arguments.
        /// </summary>
        public void DeletedItemCleanUp(long RequestingUserID)
        {
        }

        public void DeletedItemCleanUpValues(long RequestingUserID, DateTime OlderThanDate)
        {
        }

        public void DeletedItemCleanUpNonWebEnabled(long RequestingUserID, long AccountID)
        {
        }

        public void DeletedItemSetSynced(long RequestingUserID, DateTime BeforeTime)
        {
        }
        #endregion
        #region Department and Division
        /// <summary>
        /// The department and division methods take no RequestingUserID, unlike most others.
        /// Deleting here removes nothing.
        /// </summary>
        public void DepartmentDelete(long DepartmentID)
        {
        }

        /// <summary>
        /// Department and division lookups return a dsPost, and each call builds a new one.
        /// </summary>
        public dsPost DepartmentGet(long DepartmentID)
        {
            dsPost dsPost = new dsPost();
            return dsPost;
        }

        public dsPost DepartmentGetListByDivisionID(long DivisionID)
        {
            dsPost dsPost = new dsPost();
            return dsPost;
        }

        /// <summary>
        /// Returns 0 for any department. The head, sequence and product values are not stored.
        /// </summary>
        public long DepartmentSet(long DepartmentID, long DivisionID, string DeparatmentNumber, string DepartmentName, string Product, int Sequence, long DepartmentHeadID)
        {
            long result = 0;
            return result;
        }


        /// <summary>
        /// The DepartmentIDs string is not parsed, so its format is not checked, and no order
        /// changes.
        /// </summary>
        public void DepartmentSetOrder(long DivisionID, string DepartmentIDs)
        {
        }

        public void DivisionDelete(long DivisionID)
        {
        }

        public dsPost DivisionGet(long DivisionID)
        {
            dsPost dsPost = new dsPost();
            return dsPost;
        }

        public dsPost DivisionGetListByCompanyID(long CompanyID)
        {
            dsPost dsPost = new dsPost();
            return dsPost;
        }

        /// <summary>
        /// Returns 0. IsRaised and both head IDs are accepted without effect.
        /// </summary>
        public long DivisionSet(long DivisionID, long CompanyID, string DivisionNumber, string DivisionName, string Product, int Sequence, long DivisionHeadID, long SeniorExecutiveID, bool IsRaised)
        {
            long result = 0;
            return result;
        }



        /// <summary>
        /// As with DepartmentSetOrder, the ID list text is ignored.
        /// </summary>
        public void DivisionSetOrder(long CompanyID, string DivisionIDs)
        {
        }


        #endregion
        #region Employee
        /// <summary>
        /// Returns -1 for any employee and removes nothing.
        /// </summary>
        public int EmployeeDelete(long RequestingUserID, long EmployeeID)
        {
            int result = -1;
            return result;
        }
        public dsEmployee EmployeeGet(long RequestingUserID, long EmployeeID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        /// <summary>
        /// The employee name is not matched against anything, so a blank name gets the same result
        /// as any other.
        /// </summary>
        public dsEmployee EmployeeGetByEmployeeNameCompanyID(long UserID, string EmployeeName, long CompanyID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee EmployeeGetByUserIDCompanyID(long UserID, long CompanyID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        public dsEmployee EmployeesGetByAccountID(long UserID, long AccountID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        /// <summary>
        /// ShowFilter is not applied. The JuniorToUser variant below also returns an unfiltered new
        /// dsEmployee.
        /// </summary>
        public dsEmployee EmployeesGetByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        public dsEmployee EmployeesGetByCompanyIDJuniorToUser(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        public dsEmployee EmployeeGetListByUserID(long RequestingUserID, long UserID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        /// <summary>
        /// The int local holding 0 widens to the long return type, so callers receive 0L.
        /// </summary>
        public long EmployeeSet(long RequestingUserID, long EmployeeID, long CompanyID, string EmployeeName, DateTime HireDate, DateTime TerminationDate, bool IsActive)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1 for any employee and web ID.
        /// </summary>
        public int SetEmployeeWebID(long RequestingUserID, long EmployeeID, long EmployeeWebID)
        {
            int result = -1;
            return result;
        }
        #endregion
        #region EmployeePostHistory

        /// <summary>
        /// Returns 0, while most delete methods here return -1.
        /// </summary>
        public int EmployeePostHistoryDelete(long RequestingUserID, long EmployeePostHistoryID)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Neither bulk delete, by employee or by post, removes anything.
        /// </summary>
        public void EmployeePostHistoryDeleteByEmployeeID(long RequestingUserID, long EmployeeID)
        {
        }

        public void EmployeePostHistoryDeleteByPostID(long RequestingUserID, long PostID)
        {
        }
        /// <summary>
        /// History lists come back as dsEmployee, a new one on each call, whether they are keyed by
        /// company, employee or post.
        /// </summary>
        public dsEmployee EmployeePostHistoryGetListByCompanyID(long RequestingUserID, long CompanyID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee EmployeePostHistoryGetListByEmployeeID(long RequestingUserID, long EmployeeID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee EmployeePostHistoryGetListByPostID(long RequestingUserID, long PostID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        /// <summary>
        /// Returns 0. DateAssigned and DateRemoved are not compared or stored, so a removal date
        /// before the assignment date is not rejected.
        /// </summary>
        public int EmployeePostHistorySet(long RequestingUserID, long EmployeePostHistoryID, long EmployeeID, long PostID, DateTime DateAssigned, DateTime DateRemoved)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1 for any history row.
        /// </summary>
        public int SetEmployeePostHistoryWebID(long RequestingUserID, long EmployeePostHistoryID, long WebID)
        {
            int result = -1;
            return result;
        }
        #endregion
        #region Entry
        /// <summary>
        /// Deletes no entries for the company. EntriesDeleteByPeriod below likewise ignores its
        /// date and period.
        /// </summary>
        public void EntriesDelete(long RequestingUserID, long CompanyID)
        {
        }

        public void EntriesDeleteByPeriod(long RequestingUserID, long StatisticID, DateTime AfterDate, int Period)
        {
        }

        /// <summary>
        /// ChangedSinceTime is not compared, so every time value gives a new dsEntry.
        /// </summary>
        public dsEntry EntriesGetChangedSinceTime(long RequestingUserID, DateTime ChangedSinceTime, long AccountID)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }

        public dsEntry EntriesGetByCompanyPeriodDateForEntry(long RequestingUserID, long CompanyID, int Period, DateTime EndingDate)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }

        public dsEntry EntriesGetNotSynced(long RequestingUserID, long AccountID)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }

        /// <summary>
        /// The file at FullFilePath is not opened or read, so a path that does not exist raises no
        /// error here.
        /// </summary>
        public void EntryBulkInsert(string FullFilePath)
        {
        }

        /// <summary>
        /// Takes CreateDate as part of the key, while the sync delete below uses Period instead.
        /// Neither removes anything.
        /// </summary>
        public void EntryDelete(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
        {
        }

        public void EntryDeleteForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period)
        {
        }

        public void EntryDeleteExceptForPeriod(long RequestingUserID, long StatisticID, int Period)
        {
        }

        /// <summary>
        /// Returns false, while CompanyHasRelationships, PostHasRelationships, UserHasRelationships
        /// and StatisticHasRelationships return true. Employees are the only one of these that
        /// reads as having no relationships.
        /// </summary>
        public bool EmployeeHasRelationships(long RequestingUserID, long EmployeeID)
        {
            bool result = false;
            return result;
        }

        public DateTime EntryGetFirstEntryDateByStatisticID(long StatisticID)
        {
            // The first-entry date and the last-entry date below are the same constant,
            // ProjectConstants.MINIMUM_DATE, so a range from one to the other spans no time.
            DateTime result = ProjectConstants.MINIMUM_DATE;
            return result;
        }
        public DateTime EntryGetLastEntryDateByStatisticID(long StatisticID)
        {
            DateTime result = ProjectConstants.MINIMUM_DATE;
            return result;
        }

        /// <summary>
        /// Each entry getter returns its own new dsEntry. The create date, range and period
        /// arguments are not applied.
        /// </summary>
        public dsEntry EntryGet(long RequestingUserID, long StatisticID, DateTime EntryDate)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }
        public dsEntry EntryGetWithCreateDate(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }
        /// <summary>
        /// EntryValue is typed object, so any boxed value or null is accepted, and it is not
        /// inspected or stored, nor is Note.
        /// </summary>
        public void EntrySet(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
        {
        }
        /// <summary>
        /// OriginalDate and the new EntryDate are both accepted, but no entry is moved.
        /// </summary>
        public void EntryReplace(long RequestingUserID, long StatisticID, DateTime OriginalDate, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
        {
        }

        /// <summary>
        /// Adds LastUpdateDate to EntrySet's arguments. Nothing is written.
        /// </summary>
        public void EntrySetForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note, DateTime LastUpdateDate)
        {
        }
        public dsEntry EntryGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }
        public dsEntry EntryGetListByStatisticIDDateRangeByPeriod(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate, int Period)
        {
            dsEntry dsEntry = new dsEntry();
            return dsEntry;
        }
        /// <summary>
        /// Nothing is staged, so EntryStagingMove below has nothing to move for any user and
        /// company.
        /// </summary>
        public void EntryStagingSet(long UserID, long CompanyID, long StatisticID, DateTime EntryDate, int Period, object EntryValue, string Note)
        {
        }

        public void EntryStagingMove(long UserID, long CompanyID)
        {
        }
        #endregion
        #region Equation

        /// <summary>
        /// Returns -1 for any equation.
        /// </summary>
        public int EquationDelete(long RequestingUserID, long EquationID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Equation data is returned as a dsStatistic, and each call builds a new one.
        /// </summary>
        public dsStatistic EquationGetListByStatisticID(long RequestingUserID, long StatisticID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// Returns 0. StartDate is not stored.
        /// </summary>
        public long EquationSet(long RequestingUserID, long EquationID, long StatisticID, DateTime StartDate)
        {
            long result = 0;
            return result;
        }

        public dsStatistic EquationGet(long RequestingUserID, long EquationID)
        {
            dsStatistic dsStatEquation = new dsStatistic();
            return dsStatEquation;
        }

        public dsStatistic EquationElementGetListByEquationID(long RequestingUserID, long EquationID)
        {
            dsStatistic dsStatEquationElement = new dsStatistic();
            return dsStatEquationElement;
        }

        /// <summary>
        /// Returns -1 whatever Sequence, PeriodsPrior or Operator are passed; the operator text is
        /// not checked.
        /// </summary>
        public int EquationElementSet(long RequestingUserID, long EquationID, int Sequence, long StatisticID, int PeriodsPrior, string Operator)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Returns -1, the same value EquationElementSet gives, so a clear followed by sets reports
        /// -1 at every step.
        /// </summary>
        public int EquationElementClear(long RequestingUserID, long EquationID)
        {
            int result = -1;
            return result;
        }
        #endregion
        #region GraphScale
        /// <summary>
        /// Removes no scale settings for the statistic.
        /// </summary>
        public void GraphScaleSettingDelete(long RequestingUserID, long StatisticID)
        {
        }

        /// <summary>
        /// Settings come back in a newly constructed dsStatistic.
        /// </summary>
        public dsStatistic GraphScaleSettingGet(long RequestingUserID, long StatisticID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// Takes six values for each of seven periods, daily through yearly, 42 in all besides the
        /// two IDs. None is stored, and the method returns 0.
        /// </summary>
        public long GraphScaleSettingSet(long RequestingUserID, long StatisticID, bool DailyIsAutoScale, short DailyVerticalDivisions, decimal DailyTop, decimal DailyBottom, decimal DailyUnitsPerYDivision, decimal DailyViable, bool WeeklyIsAutoScale, short WeeklyVerticalDivisions, decimal WeeklyTop, decimal WeeklyBottom, decimal WeeklyUnitsPerYDivision, decimal WeeklyViable, bool BiWeeklyIsAutoScale, short BiWeeklyVerticalDivisions, decimal BiWeeklyTop, decimal BiWeeklyBottom, decimal BiWeeklyUnitsPerYDivision, decimal BiWeeklyViable, bool SemiMonthlyIsAutoScale, short SemiMonthlyVerticalDivisions, decimal SemiMonthlyTop, decimal SemiMonthlyBottom, decimal SemiMonthlyUnitsPerYDivision, decimal SemiMonthlyViable, bool MonthlyIsAutoScale, short MonthlyVerticalDivisions, decimal MonthlyTop, decimal MonthlyBottom, decimal MonthlyUnitsPerYDivision, decimal MonthlyViable, bool QuarterlyIsAutoScale, short QuarterlyVerticalDivisions, decimal QuarterlyTop, decimal QuarterlyBottom, decimal QuarterlyUnitsPerYDivision, decimal QuarterlyViable, bool YearlyIsAutoScale, short YearlyVerticalDivisions, decimal YearlyTop, decimal YearlyBottom, decimal YearlyUnitsPerYDivision, decimal YearlyViable)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Same 44 arguments as GraphScaleSettingSet, plus LastUpdateDate for 45. It returns 0 and
        /// writes nothing.
        /// </summary>
        public long GraphScaleSettingForSyncSet(long RequestingUserID, long StatisticID, bool DailyIsAutoScale, short DailyVerticalDivisions, decimal DailyTop, decimal DailyBottom, decimal DailyUnitsPerYDivision, decimal DailyViable, bool WeeklyIsAutoScale, short WeeklyVerticalDivisions, decimal WeeklyTop, decimal WeeklyBottom, decimal WeeklyUnitsPerYDivision, decimal WeeklyViable, bool BiWeeklyIsAutoScale, short BiWeeklyVerticalDivisions, decimal BiWeeklyTop, decimal BiWeeklyBottom, decimal BiWeeklyUnitsPerYDivision, decimal BiWeeklyViable, bool SemiMonthlyIsAutoScale, short SemiMonthlyVerticalDivisions, decimal SemiMonthlyTop, decimal SemiMonthlyBottom, decimal SemiMonthlyUnitsPerYDivision, decimal SemiMonthlyViable, bool MonthlyIsAutoScale, short MonthlyVerticalDivisions, decimal MonthlyTop, decimal MonthlyBottom, decimal MonthlyUnitsPerYDivision, decimal MonthlyViable, bool QuarterlyIsAutoScale, short QuarterlyVerticalDivisions, decimal QuarterlyTop, decimal QuarterlyBottom, decimal QuarterlyUnitsPerYDivision, decimal QuarterlyViable, bool YearlyIsAutoScale, short YearlyVerticalDivisions, decimal YearlyTop, decimal YearlyBottom, decimal YearlyUnitsPerYDivision, decimal YearlyViable, DateTime LastUpdateDate)
        {
            long result = 0;
            return result;
        }
        #endregion
        #region HistDataValue
        /// <summary>
        /// Quotas are keyed by statistic, period and ending date. This delete and the sync delete
        /// below remove nothing.
        /// </summary>
        public void QuotaDelete(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
        }
        public void QuotaDeleteForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
        }

        /// <summary>
        /// Each quota getter returns its own new dsQuota. The period, date and range filters are
        /// not applied.
        /// </summary>
        public dsQuota QuotaGetByStatistic(long RequestingUserID, long StatisticID)
        {
            dsQuota dsQuota = new dsQuota();
            return dsQuota;
        }

        public dsQuota QuotaGetByStatisticByPeriod(long RequestingUserID, long StatisticID, int Period)
        {
            dsQuota dsQuota = new dsQuota();
            return dsQuota;
        }

        public dsQuota QuotaGetByStatisticByPeriodByDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            dsQuota dsQuota = new dsQuota();
            return dsQuota;
        }

        public dsQuota QuotaGetByStatisticByPeriodDateRange(long RequestingUserID, long StatisticID, int Period, DateTime StartDate, DateTime EndDate)
        {
            dsQuota dsQuota = new dsQuota();
            return dsQuota;
        }

        public dsQuota QuotaGetNotSynced(long RequestingUserID, long AccountID)
        {
            dsQuota dsQuota = new dsQuota();
            return dsQuota;
        }

        /// <summary>
        /// Returns null, not a number. A caller that unboxes it, as in (decimal)result, gets a
        /// NullReferenceException unless it checks for null first.
        /// </summary>
        public object QuotaGetValue(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            object QuotaValue = null;
            return QuotaValue;
        }

        /// <summary>
        /// Takes the quota as decimal, while QuotaSetForSync takes an object. It returns 0 and
        /// stores nothing.
        /// </summary>
        public long QuotaSet(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, decimal Quota)
        {
            long strreturn = 0;
            return strreturn;
        }
        public long QuotaSetForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, object QuotaValue, DateTime LastUpdateDate)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Returns 0. The quota's date is not moved to NewDate.
        /// </summary>
        public long QuotaReplaceDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, DateTime NewDate)
        {
            long strreturn = 0;
            return strreturn;
        }
        #endregion
        #region Language
        /// <summary>
        /// Returns -1 for any language code.
        /// </summary>
        public int LanguageActivate(string LanguageCode)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Removes nothing. The getters below each return a new dsLanguageString, whether they are
        /// called by ID, by code or for the whole list.
        /// </summary>
        public void LanguageDelete(long LanguageID)
        {
        }

        public dsLanguageString LanguageGet(long LanguageID)
        {
            dsLanguageString dsLanguage = new dsLanguageString();
            return dsLanguage;
        }

        public dsLanguageString LanguageGetList()
        {
            dsLanguageString dsLanguage = new dsLanguageString();
            return dsLanguage;
        }

        public dsLanguageString LanguageGetByCode(string LanguageCode)
        {
            dsLanguageString dsLanguage = new dsLanguageString();
            return dsLanguage;
        }

        /// <summary>
        /// Returns 0 for any language, and the code, name and IsActive flag are not stored.
        /// </summary>
        public long LanguageSet(long LanguageID, string LanguageCode, string LanguageName, bool IsActive)
        {
            long result = 0;
            return result;
        }
        #endregion
        #region Note
        /// <summary>
        /// Returns 0 for any note.
        /// </summary>
        public int NoteDelete(long RequestingUserID, long noteID)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// SearchString, ForAllObjects, IncludeAllJuniors and the date range are not applied. The
        /// same holds for the post and statistic variants that follow.
        /// </summary>
        public dsNote NoteGetListByEmployeeIDDate(long RequestingUserID, long CompanyID, long EmployeeID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
        {
            dsNote dsNoteList = new dsNote();
            return dsNoteList;
        }

        public dsNote NoteGetListByPostIDDate(long RequestingUserID, long CompanyID, long PostID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
        {
            dsNote dsNoteList = new dsNote();
            return dsNoteList;
        }

        public dsNote NoteGetListByStatisticIDDate(long RequestingUserID, long CompanyID, long StatisticID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
        {
            dsNote dsNoteList = new dsNote();
            return dsNoteList;
        }

        /// <summary>
        /// The graph's date window is not used, and a new dsNote is returned.
        /// </summary>
        public dsNote NoteGetListForGraph(long RequestingUserID, long StatisticID, DateTime FromDate, DateTime ToDate)
        {
            dsNote dsNoteList = new dsNote();
            return dsNoteList;
        }

        /// <summary>
        /// Returns 0 as the note ID for new and existing notes alike. The text and the link IDs are
        /// not stored.
        /// </summary>
        public long NoteSet(long RequestingUserID, long NoteID, long CompanyID, long PostID, long EmployeeID, long StatisticID, string NoteText, DateTime NoteDate)
        {
            long lNoteID = 0;
            return lNoteID;
        }

        /// <summary>
        /// The link tables for employees, posts and statistics each have a delete-by-note and an
        /// insert method. All six do nothing, so calling delete before insert has no effect either.
        /// </summary>
        public void NoteEmployeeDeleteByNoteID(long NoteID)
        {
        }

        public void NoteEmployeeInsert(long NoteID, long EmployeeID)
        {
        }

        public void NotePostDeleteByNoteID(long NoteID)
        {
        }
        public void NotePostInsert(long NoteID, long PostID)
        {
        }

        public void NoteStatisticDeleteByNoteID(long NoteID)
        {
        }
        public void NoteStatisticInsert(long NoteID, long StatisticID)
        {
        }
        #endregion
        #region Post
        /// <summary>
        /// Removes nothing, and PostHasRelationships below still answers true.
        /// </summary>
        public void PostDelete(long RequestingUserID, long PostID)
        {
        }
        /// <summary>
        /// Answers true for every post, the same answer CompanyHasRelationships gives.
        /// </summary>
        public bool PostHasRelationships(long RequestingUserID, long PostID)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Post lookups return a dsEmployee, not a dsPost. The local named dsPost has type
        /// dsEmployee.
        /// </summary>
        public dsEmployee PostGet(long RequestingUserID, long PostID)
        {
            dsEmployee dsPost = new dsEmployee();
            return dsPost;
        }

        /// <summary>
        /// This overload looks up by title and company rather than by ID. The title is not matched.
        /// </summary>
        public dsEmployee PostGet(long RequestingUserID, string PostTitle, long CompanyID)
        {
            dsEmployee dsPost = new dsEmployee();
            return dsPost;
        }

        /// <summary>
        /// Each post list getter from here to PostGetAllJuniorsByUserIDCompanyID returns its own
        /// new dsEmployee. The company, department, division, employee, user and senior filters are
        /// not applied.
        /// </summary>
        public dsEmployee PostGetListByCompanyIDEmployeeID(long RequestingUserID, long CompanyID, long EmployeeID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetListByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetListByDepartmentID(long RequestingUserID, long DepartmentID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        public dsEmployee PostGetListByDivisionID(long RequestingUserID, long DivisionID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetListByEmployeeID(long RequestingUserID, long EmployeeID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        public dsEmployee PostGetListByUserID(long RequestingUserID, long UserID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetListByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetListBySeniorPostID(long RequestingUserID, long SeniorPostID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }

        public dsEmployee PostGetAllJuniorsByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID)
        {
            dsEmployee dsEmployee = new dsEmployee();
            return dsEmployee;
        }
        /// <summary>
        /// Neither activation nor deactivation changes any state, so the IsActive flag passed to
        /// PostSet is not overridden.
        /// </summary>
        public void PostActivate(long RequestingUserID, long PostID)
        {
        }

        public void PostInactivate(long RequestingUserID, long PostID)
        {
        }

        /// <summary>
        /// Returns 0. The layout values XPosition, YPosition, IndentLevel and Style are not stored,
        /// and neither is the hierarchy link SeniorPostID.
        /// </summary>
        public long PostSet(long RequestingUserID, long PostID, long CompanyID, string Title, long SeniorPostID, bool IsActive, string Products, bool IsSeniorExecutive, int IndentLevel, int Style, long XPosition, long YPosition, int JuniorSequence, long DivisionID, long DepartmentID)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1 for any post.
        /// </summary>
        public int SetPostWebID(long RequestingUserID, long PostID, long PostWebID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// No junior-post table is built, so the junior lookups above are not affected.
        /// </summary>
        public void PostJuniorPostBuildTable(long CompanyID)
        {
        }

        public dsEmployee PostGetListByNoteID(long NoteID)
        {
            dsEmployee dsPostList = new dsEmployee();
            return dsPostList;
        }

        /// <summary>
        /// false for any pair, including PostID1 equal to PostID2.
        /// </summary>
        public bool IsPost1SeniorToPost2(long RequestingUserID, long PostID1, long PostID2)
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// Returns a dsPost rather than a bool, and a new one each call, so a caller must inspect
        /// its contents to decide whether the post exists.
        /// </summary>
        public dsPost DoesPostExistInCompany(string PostTitle, long CompanyID)
        {
            dsPost dsPost = new dsPost();
            return dsPost;
        }
        #endregion
        #region Group

        /// <summary>
        /// Neither the group nor its statistic links are removed.
        /// </summary>
        public void GroupDelete(long RequestingUserID, long GroupID)
        {
        }

        public void GroupStatisticRelationshipDelete(long RequestingUserID, long GroupID)
        {
        }

        /// <summary>
        /// Each group getter returns its own new dsGroup. IncludePublicGroups in
        /// GroupGetUserCustomizedList is not applied.
        /// </summary>
        public dsGroup GroupGet(long RequestingUserID, long GroupID)
        {
            dsGroup dsGroup = new dsGroup();
            return dsGroup;
        }

        public dsGroup GroupGetList(long RequestingUserID, long CompanyID)
        {
            dsGroup dsGroup = new dsGroup();
            return dsGroup;
        }

        public dsGroup GroupGetListAllByCompany(long RequestingUserID, long CompanyID)
        {
            dsGroup dsGroup = new dsGroup();
            return dsGroup;
        }

        public dsGroup GroupGetUserCustomizedList(long RequestingUserID, long CompanyID, bool IncludePublicGroups)
        {
            dsGroup dsGroup = new dsGroup();
            return dsGroup;
        }
        /// <summary>
        /// Returns 0. IsUserCustomGroup and OwningUserID are not stored.
        /// </summary>
        public long GroupSet(long RequestingUserID, long GroupID, long CompanyID, string GroupName, string GroupDescription, bool IsUserCustomGroup, long OwningUserID)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Both group setters here return -1.
        /// </summary>
        public int SetGroupEnableWebAccess(long RequestingUserID, long GroupID, bool EnableWebAccess)
        {
            int result = -1;
            return result;
        }
        public int SetGroupWebID(long RequestingUserID, long GroupID, long GroupWebID)
        {
            int result = -1;
            return result;
        }
        #endregion
        #region Log
        /// <summary>
        /// Returns -1 and clears no events. The before-date variant below does the same.
        /// </summary>
        public int EventLogDelete(long RequestingUserID)
        {
            int result = -1;
            return result;
        }

        public int EventLogDeleteBeforeDate(long RequestingUserID, DateTime BeforeDate)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// FromDate, and EventType in the variant below, are not applied, and a new dsEventLog is
        /// returned.
        /// </summary>
        public dsEventLog EventLogGetList(long RequestingUserID, DateTime FromDate)
        {
            dsEventLog dsEventLog = new dsEventLog();
            return dsEventLog;
        }

        public dsEventLog EventLogGetListByType(long RequestingUserID, DateTime FromDate, int EventType)
        {
            dsEventLog dsEventLog = new dsEventLog();
            return dsEventLog;
        }

        /// <summary>
        /// No event is written. The message, module, user and machine fields are dropped, and the
        /// method returns 0 for any EventLogID.
        /// </summary>
        public long EventLogSet(long EventLogID, DateTime TimeOfOccurence, int EventType, string MessageText, string ModuleName, string FunctionName, string MBSUserName, string WindowsUser, string Computer, string IPAddress, string ProgramData)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Returns -1 for the full clear and for the before-date clear below.
        /// </summary>
        public int SiteLogDelete(long RequestingUserID)
        {
            int result = -1;
            return result;
        }

        public int SiteLogDeleteBeforeDate(long RequestingUserID, DateTime BeforeDate)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// SignedInOnly and FromDate are not applied, and each call gives a new dsSessionLog.
        /// </summary>
        public dsSessionLog SiteLogGetByUserID(long RequestingUserID, long UserID, DateTime FromDate, bool SignedInOnly)
        {
            dsSessionLog dsSessionLog = new dsSessionLog();
            return dsSessionLog;
        }

        public dsSessionLog SiteLogGet(long LogID)
        {
            dsSessionLog dsSessionLog = new dsSessionLog();
            return dsSessionLog;
        }

        public dsSessionLog SiteLogGetList(long RequestingUserID, DateTime FromDate, bool SignedInOnly)
        {
            dsSessionLog dsSessionLog = new dsSessionLog();
            return dsSessionLog;
        }

        #endregion
        #region Statistic
        /// <summary>
        /// Returns 0 for any statistic, while EquationDelete returns -1.
        /// </summary>
        public int StatisticDelete(long RequestingUserID, long StatisticID)
        {
            int result = 0;
            return result;
        }
        /// <summary>
        /// Both dependency directions, what this statistic depends on and what depends on it,
        /// return separate new dsStatList2 objects.
        /// </summary>
        public dsStatList2 StatGetStatDependsOn(long RequestingUserID, long StatisticID)
        {
            dsStatList2 dsStatDependsOn = new dsStatList2();
            return dsStatDependsOn;
        }

        public dsStatList2 StatGetDependsOnThisStat(long RequestingUserID, long StatisticID)
        {
            dsStatList2 dsDependsOnThisStat = new dsStatList2();
            return dsDependsOnThisStat;
        }

        /// <summary>
        /// Answers true for every statistic, the same as for companies, posts and users.
        /// </summary>
        public bool StatisticHasRelationships(long RequestingUserID, long StatisticID)
        {
            bool result = true;
            return result;
        }
        /// <summary>
        /// The value is dropped, and StatValueResetGet below returns true regardless, so setting
        /// false cannot be observed.
        /// </summary>
        public void StatValueResetSet(long RequestingUserID, long StatisticID, bool value)
        {
        }
        public bool StatValueResetGet(long RequestingUserID, long StatisticID)
        {
            bool result = true;
            return result;
        }
        /// <summary>
        /// Same pair pattern for quotas: the set keeps nothing, and StatQuotaResetGet returns true.
        /// </summary>
        public void StatQuotaResetSet(long RequestingUserID, long StatisticID, bool value)
        {
        }
        public bool StatQuotaResetGet(long RequestingUserID, long StatisticID)
        {
            bool result = true;
            return result;
        }


        /// <summary>
        /// false for every statistic. The name variant below names no equation either.
        /// </summary>
        public bool IsStatisticUsedInAnEquationAnywhere(long RequestingUserID, long StatisticID)
        {
            bool result = false;
            return result;
        }

        public string IsStatisticUsedInAnEquationAnywhereReturnName(long RequestingUserID, long StatisticID)
        {
            string result = "";
            return result;
        }

        /// <summary>
        /// false for any name and abbreviation, so a duplicate check built on this never finds a
        /// clash.
        /// </summary>
        public bool DoesStatisticExistInCompany(long RequestingUserID, string StatisticName, string StatisticAbbreviation, long CompanyID)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// SinceDate is not applied, and a new dsStatistic is returned.
        /// </summary>
        public dsStatistic StatisticGetDependentEquationStatistics(long RequestingUserID, long StatisticID, DateTime SinceDate)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }


        public dsStatistic StatisticGetDependentSumByCategoryStatistics(long RequestingUserID, long StatisticID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// Each statistic list getter from here to StatisticGetListWithAdminRightsForEQ returns its
        /// own new dsStatistic. Company, category, graph type, period type, post, group, report,
        /// user and role filters are not applied.
        /// </summary>
        public dsStatistic StatisticGetListByCompanyIDForView(long RequestingUserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByAccountIDGraphType(long AccountID, int GraphType)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }
        public dsStatistic StatisticGetListByCompanyIDCategory(long RequestingUserID, long CompanyID, string Category)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByCompanyIDUserIDWithJuniors(long RequestingUserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByCompanyIDUserIDOwnOnly(long RequestingUserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListForUserEditByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByCompanyIDGraphTypePeriodType(long RequestingUserID, long CompanyID, int GraphType, int PeriodType)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByCompanyIDPeriodType(long CompanyID, int PeriodType)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }
        public dsStatistic StatisticGetListByPostID(long RequestingUserID, long PostID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByPostIDByEntryOrder(long UserID, long PostID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByPostIDByDisplayOrder(long UserID, long PostID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }
        public dsStatistic StatisticGetListByPostIDGraphTypePeriodType(long PostID, int GraphType, int PeriodType)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListWithAdminRightsForEQ(long UserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// Unlike the list getters around it, this returns null. A caller reading tables or rows
        /// from the result gets a NullReferenceException unless it checks first.
        /// </summary>
        public dsStatistic StatisticGet(long RequestingUserID, long StatisticID)
        {
            dsStatistic dsStatistic = null;
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByGroupID(long RequestingUserID, long GroupID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByGroupIDForEntry(long RequestingUserID, long GroupID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }
        public dsStatistic StatisticGetListByReportID(long RequestingUserID, long ReportID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByUserID(long RequestingUserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByUserIDOwnOnly(long RequestingUserID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByUserIDGraphType(long RequestingUserID, int GraphType, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByUserIDGraphTypePeriodType(long UserID, int GraphType, int PeriodType)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListByUserIDGraphTypePeriodTypeCompanyID(long RequestingUserID, int GraphType, int PeriodType, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// RoleID is an int here, while most other signatures use the ProjectConstants.Roles enum.
        /// </summary>
        public dsStatistic StatisticGetListForUserUpdate(long UserID, int GraphType, int PeriodType, int RoleID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListForUserQuotaUpdate(long UserID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListForUserQuotaUpdateByCompanyID(long UserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListForUserValueUpdate(long UserID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatisticGetListForUserValueUpdateByCompanyID(long UserID, long CompanyID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// The entry-permission lists for a group, a post and a report each return a new
        /// dsStatistic, and UserID is not checked.
        /// </summary>
        public dsStatistic StatListUserCanEnterValuesForByGroup(long UserID, long GroupID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }
        public dsStatistic StatListUserCanEnterValuesForByPost(long UserID, long PostID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        public dsStatistic StatListUserCanEnterValuesForByReport(long UserID, long ReportID)
        {
            dsStatistic dsStatistic = new dsStatistic();
            return dsStatistic;
        }

        /// <summary>
        /// Takes up to four combination statistics, each with its own shift-left days, along with
        /// display, entry and privacy settings. None is stored, and the method returns 0.
        /// </summary>
        public long StatisticSet(long RequestingUserID, long StatisticID, long CompanyID, string Abbreviation, string Name, long PostID, long GraphType, int UnitType, int NumDecPlaces, string NumberPrefix, string Measurement, int Period, string SumByCategory, string Category, string Description, bool InformationCenter, bool UpsideDown, bool AddsValues, bool RandomPeriod, int EntryOrder, int DisplayOrder, DateTime EntryClosedDate, bool CombinationMatchScales, int CombinationGraphType, long CombinationStat1ID, int CombinationStat1ShiftLeftDays, long CombinationStat2ID, int CombinationStat2ShiftLeftDays, long CombinationStat3ID, int CombinationStat3ShiftLeftDays, long CombinationStat4ID, int CombinationStat4ShiftLeftDays, bool IsPrivate, bool IsActive)
        {
            long result = 0;
            return result;
        }
        /// <summary>
        /// LastRecalcTime is not recorded, and the method returns 0.
        /// </summary>
        public long StatisticSetLastRecalcTime(long RequestingUserID, long StatisticID, DateTime LastRecalcTime)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Both statistic setters, for web access and web ID, return -1.
        /// </summary>
        public int SetStatisticEnableWebAccess(long RequestingUserID, long StatisticID, bool EnableWebAccess)
        {
            int result = -1;
            return result;
        }

        public int SetStatisticWebID(long RequestingUserID, long StatisticID, long StatisticWebID)
        {
            int result = -1;
            return result;
        }
        #endregion
        #region StatisticGroup
        /// <summary>
        /// None of the three group-membership methods adds, removes or reorders a link, and
        /// SortOrder is not stored.
        /// </summary>
        public void StatisticGroupDelete(long GroupID, long StatisticID)
        {
        }
        public void StatisticGroupDeleteByGroupID(long GroupID)
        {
        }
        public void StatisticGroupSet(long RequestingUserID, long GroupID, long StatisticID, int SortOrder)
        {
        }
        #endregion
        #region DOC
        /// <summary>
        /// Each call builds its own dsDocument.
        /// </summary>
        public dsDocument DocGet(long RequestingUserID, long DocID)
        {
            dsDocument dsDoc = new dsDocument();
            return dsDoc;
        }

        /// <summary>
        /// Returns -1 for any document.
        /// </summary>
        public int DocDelete(long RequestingUserID, long DocID)
        {
            int result = -1;
            return result;
        }
        /// <summary>
        /// The whole-document read and the block read below return the same text for any document.
        /// StartOffset and BlockSize are not checked.
        /// </summary>
        public string DocDataGet(long RequestingUserID, long DocID)
        {
            string result = "";
            return result;
        }
        public string DocDataGetByBlock(long RequestingUserID, long DocID, long StartOffset, long BlockSize)
        {
            string result = "";
            return result;
        }

        /// <summary>
        /// Reports size 0. A caller reading blocks until it has DocGetSize characters stops before
        /// its first read.
        /// </summary>
        public int DocGetSize(long RequestingUserID, long DocID)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Reports every name as taken, so a caller that uses a name only when this returns false
        /// would never find one.
        /// </summary>
        public bool DocNameUsed(long RequestingUserID, long CompanyID, long PostID, string DocName)
        {
            bool result = true;
            return result;
        }

        public dsDocument DocGetListByCompanyPost(long RequestingUserID, long CompanyID, long PostID, int DocType, DateTime FromDate, DateTime ToDate)
        {
            dsDocument dsDocumentList = new dsDocument();
            return dsDocumentList;
        }

        /// <summary>
        /// Returns 0 as the document ID. ViewRights and EditRights are not stored.
        /// </summary>
        public long DocPropertiesSet(long RequestingUserID, long DocID, long PostID, string DocName, int DocType, int ViewRights, int EditRights)
        {
            long docid = 0;
            return docid;
        }

        /// <summary>
        /// Returns 0 whether DocID names a new or an existing document. FileData is not kept.
        /// </summary>
        public long DocSet(long RequestingUserID, long DocID, long CompanyID, long PostID, string DocName, int DocType, int ViewRights, int EditRights, string FileData)
        {
            long docid = 0;
            return docid;
        }

        /// <summary>
        /// Lock and release both return 0 and record no lock, so two callers can each lock the same
        /// document.
        /// </summary>
        public int DocLock(long RequestingUserID, long DocID)
        {
            int result = 0;
            return result;
        }

        public int DocReleaseLock(long RequestingUserID, long DocID)
        {
            int result = 0;
            return result;
        }

        #endregion

        #region User
        /// <summary>
        /// bFOUND_RECORD stays false, so no account, user name and passphrase combination is
        /// accepted.
        /// </summary>
        public bool IsValidUser(string AccountName, string UserName, string HashedPassphrase)
        {
            bool bFOUND_RECORD = false;
            return bFOUND_RECORD;
        }
        /// <summary>
        /// false for any SiteLogID.
        /// </summary>
        public bool IsUserSignedIn(long RequestingUserID, long SiteLogID)
        {
            bool result = false;
            return result;
        }
        /// <summary>
        /// Returns -1 and removes nothing.
        /// </summary>
        public int UserDelete(long RequestingUserID, long UserID)
        {
            int result = -1;
            return result;
        }
        /// <summary>
        /// true for every user, matching the other HasRelationships checks apart from employees.
        /// </summary>
        public bool UserHasRelationships(long RequestingUserID, long TargetUserID)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// This and the two account-admin checks below answer false for any IDs.
        /// </summary>
        public bool UserIsOnPost(long RequestingUserID, long UserID, long PostID)
        {
            bool result = false;
            return result;
        }

        public bool UserIsAccountAdminForCompany(long RequestingUserID, long UserID, long CompanyID)
        {
            bool result = false;
            return result;
        }

        public bool UserIsAccountAdminForAccount(long RequestingUserID, long UserID, long AccountID)
        {
            bool result = false;
            return result;
        }

        public dsUser UserGet(long RequestingUserID, long UserID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        /// <summary>
        /// Looks up by log ID alone, without a requesting user. It returns a new dsUser.
        /// </summary>
        public dsUser UserGetByLogID(long LogID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        /// <summary>
        /// Reports 0 active posts, the same count UserGetPostsInCompanyCount gives.
        /// </summary>
        public int UserGetActivePostCount(long RequestingUserID, long UserID)
        {
            int myreturn = 0;
            return myreturn;
        }

        /// <summary>
        /// Returns null, unlike the other user getters, so callers must null-check before use.
        /// </summary>
        public dsUser UserGetByName(long RequestingUserID, string AccountName, string UserName)
        {
            dsUser dsUser = null;
            return dsUser;
        }

        /// <summary>
        /// Each user list getter from here to UserGetExternalList returns its own new dsUser, and
        /// ShowFilter is not applied.
        /// </summary>
        public dsUser UserGetList(long RequestingUserID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        public dsUser UserGetListHasRoleInCompany(long RequestingUserID, long CompanyID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        public dsUser UserGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        public dsUser UserGetListByAccountIDNamesOnly(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        public dsUser UserGetExternalList(long RequestingUserID, long AccountID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        /// <summary>
        /// Reports 0 active users for any account.
        /// </summary>
        public long UserGetActiveCountByAccountID(long RequestingUserID, long AccountID)
        {
            long lCount = 0;
            return lCount;
        }

        /// <summary>
        /// RoleID is a long here rather than the ProjectConstants.Roles enum that
        /// CompanyUserRoleSet and AccountGetListByUserIDRoleID take.
        /// </summary>
        public dsUser UserGetListByAccountIDRoleID(long RequestingUserID, long AccountID, long RoleID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }
        public int UserGetPostsInCompanyCount(long RequestingUserID, long UserID, long CompanyID)
        {
            int myreturn = 0;
            return myreturn;
        }


        public dsUser UserGetByEmployee(long RequestingUserID, long EmployeeID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }
        /// <summary>
        /// Returns -1, and the user's active state does not change.
        /// </summary>
        public int UserInactivate(long RequestingUserID, long UserID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// The new Pwd value is not stored, so IsValidUser still returns false afterwards.
        /// </summary>
        public void UserResetPassword(long RequestingUserID, long UserID, string Pwd)
        {
        }

        /// <summary>
        /// Returns the same result for every object and object type.
        /// </summary>
        public string UserRightsForObject(long RequestingUserID, long ObjectID, ProjectConstants.ObjectTypes ObjectType)
        {
            string result = "";
            return result;
        }
        /// <summary>
        /// Returns 0. Email, LanguageID, AccountRole and ViewsPrivateStats are not stored.
        /// </summary>
        public long UserSet(long RequestingUserID, long UserID, long AccountID, string UserName, long LanguageID, ProjectConstants.Roles AccountRole, bool ViewsPrivateStats, bool IsActive, string Email)
        {
            long result = 0;
            return result;
        }

        public int SetUserEnableWebAccess(long RequestingUserID, long UserID, bool EnableWebAccess)
        {
            int result = -1;
            return result;
        }
        /// <summary>
        /// Returns 0 for any user name.
        /// </summary>
        public long GetUserID(string UserName)
        {
            long lReturn = 0;
            return lReturn;
        }

        public int SetUserWebID(long RequestingUserID, long UserID, long UserWebID)
        {
            int result = -1;
            return result;
        }

        /// <summary>
        /// Returns log ID 0 for any credentials. SystemUserSignOut below takes that LogID but does
        /// nothing with it.
        /// </summary>
        public long SystemUserSignIn(string AccountName, string UserName, string Passphrase, string Software, string WindowsUser, string WebSessionID, string Computer, string IPAddress)
        {
            long lReturn = 0;
            return lReturn;
        }
        public void SystemUserSignOut(long LogID, string Reason)
        {
        }

        /// <summary>
        /// AutoSignOut is accepted but not used, and the returned log ID is 0, as for
        /// SystemUserSignIn.
        /// </summary>
        public long UserSignIn(string AccountName, string UserName, string Passphrase, string Software, string WindowsUser, string WebSessionID, string Computer, string IPAddress, bool AutoSignOut)
        {
            long lReturn = 0;
            return lReturn;
        }
        public void UserSignOut(long LogID, string Reason)
        {
        }

        /// <summary>
        /// Neither sign-out variant, by user ID or by account and user name, ends any session.
        /// </summary>
        public void UserSignOutByUserID(long UserID, string Software, string Reason)
        {
        }

        public void UserSignOutByAccountUserName(string AccountName, string UserName, string Software, string Reason)
        {
        }
        #endregion
        #region UserEmployee
        /// <summary>
        /// Both user-employee deletes return 0 and remove nothing.
        /// </summary>
        public int UserEmployeeDeleteByUserID(long RequestingUserID, long UserID)
        {
            int result = 0;
            return result;
        }

        public int UserEmployeeDeleteByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID)
        {
            int result = 0;
            return result;
        }

        /// <summary>
        /// Returns 0 for any user, company and employee combination.
        /// </summary>
        public long UserEmployeeSet(long RequestingUserID, long UserID, long CompanyID, long EmployeeID)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// The user-employee links for a company come back in a new dsUser.
        /// </summary>
        public dsUser UserEmployeeGetForCompany(long RequestingUserID, long CompanyID)
        {
            dsUser dsUserEmployee = new dsUser();
            return dsUserEmployee;
        }
        #endregion
        #region User View Settings

        /// <summary>
        /// Takes no RequestingUserID, and returns a new dsUser.
        /// </summary>
        public dsUser UserGetViewSettings(long UserID)
        {
            dsUser dsUser = new dsUser();
            return dsUser;
        }

        /// <summary>
        /// Returns 0. ViewName, SettingName and Setting are not stored, so UserGetViewSettings is
        /// unaffected.
        /// </summary>
        public long UserSetViewSettings(long UserID, string ViewName, string SettingName, string Setting)
        {
            long result = 0;
            return result;
        }

        /// <summary>
        /// Returns 0 and removes no settings.
        /// </summary>
        public int UserDeleteViewSettings(long UserID)
        {
            int result = 0;
            return result;
        }

        #endregion
        #region "SA" functions

        /// <summary>
        /// Returns -1 for any user without contacting the server.
        /// </summary>
        public int GetServerStatus(long UserID)
        {
            int result = -1;
            return result;
        }

        #endregion
    }
}
