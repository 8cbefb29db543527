/*
 * Wraps SQL Server stored procedures and a few direct statements for accounts, sync bookkeeping
 * and battle plans behind typed methods of the data provider. Most methods build a SqlParameter
 * array whose names and types match the procedure's parameters, then run it on the open
 * transaction when m_transaction is set and on the plain connection otherwise, so that work done
 * inside a transaction commits or rolls back with it. Save methods send the record ID as an
 * InputOutput parameter and read it back after execution, which is how the caller learns the ID
 * the procedure assigned. Sync methods read and write columns of MBSDBVersion directly, while list
 * methods fill the battle plan table of a typed dsBattlePlan dataset.
 */
#region Using directives

using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;

using Prisanor.RENNENEX.Common;

#endregion

namespace Prisanor.RENNENEX.DataAccess
{
    /// <summary>
    /// MBS SQL Server implementation of the IDataProvider interface.
    /// </summary>
    public partial class SQLDataProvider : IDataProvider, IDisposable
    {
        #region Account

        /// <summary> Set Account values </summary>
        public long AccountSet(long RequestingUserID, long AccountID, string AccountName, string BusinessName, string FirstName, 
            string MiddleName, string LastName, string Address1, string Address2, string Address3, string City, string State, 
            string PostalCode, string Country, string Phone, string Email, string TypeOfBusiness, string PurchasedFrom, bool IsActive, 
            long WebAccountID, string ActivationCode, int UserLimit, string NumEmployees, bool EnableWebAccess, string WebUploadPassword)
        {
            long ret = -1;

            try
            {
                // Twenty-five slots, one per argument, filled in the order below. Adding a
                // parameter to the procedure means growing this array as well; otherwise assigning
                // the next index throws IndexOutOfRangeException.
                SqlParameter[] parms = new SqlParameter[25];
                parms[0] = new SqlParameter("RequestingUserID", SqlDbType.Int);
                parms[0].Value = RequestingUserID;
                // The ID goes in and comes back out. Whatever the procedure leaves in @AccountID
                // after execution replaces the value passed here, and that is what the method
                // returns.
                parms[1] = new SqlParameter("@AccountID", SqlDbType.Int);
                parms[1].Direction = ParameterDirection.InputOutput;
                parms[1].Value = AccountID;
                // For NVarChar the declared size caps what SqlClient transmits, so a longer string
                // is cut to that many characters. For example, a 60-character AccountName is sent
                // as its first 50. The same applies to every sized string below.
                parms[2] = new SqlParameter("@AccountName", SqlDbType.NVarChar, 50);
                parms[2].IsNullable = false;
                parms[2].Value = AccountName;
                parms[3] = new SqlParameter("@BusinessName", SqlDbType.NVarChar, 50);
                parms[3].IsNullable = false;
                parms[3].Value = BusinessName;
                parms[4] = new SqlParameter("@FirstName", SqlDbType.NVarChar, 30);
                parms[4].IsNullable = false;
                parms[4].Value = FirstName;
                parms[5] = new SqlParameter("@MiddleName", SqlDbType.NVarChar, 30);
                parms[5].IsNullable = false;
                parms[5].Value = MiddleName;
                parms[6] = new SqlParameter("@LastName", SqlDbType.NVarChar, 30);
                parms[6].IsNullable = false;
                parms[6].Value = LastName;
                parms[7] = new SqlParameter("@Address1", SqlDbType.NVarChar, 60);
                parms[7].IsNullable = false;
                parms[7].Value = Address1;
                parms[8] = new SqlParameter("@Address2", SqlDbType.NVarChar, 60);
                parms[8].IsNullable = false;
                parms[8].Value = Address2;
                parms[9] = new SqlParameter("@Address3", SqlDbType.NVarChar, 60);
                parms[9].IsNullable = false;
                parms[9].Value = Address3;
                parms[10] = new SqlParameter("@City", SqlDbType.NVarChar, 50);
                parms[10].IsNullable = false;
                parms[10].Value = City;
                parms[11] = new SqlParameter("@State", SqlDbType.NVarChar, 20);
                parms[11].IsNullable = false;
                parms[11].Value = State;
                parms[12] = new SqlParameter("@PostalCode", SqlDbType.NVarChar, 20);
                parms[12].IsNullable = false;
                parms[12].Value = PostalCode;
                parms[13] = new SqlParameter("@Country", SqlDbType.NVarChar, 50);
                parms[13].IsNullable = false;
                parms[13].Value = Country;
                parms[14] = new SqlParameter("@Phone", SqlDbType.NVarChar, 20);
                parms[14].IsNullable = false;
                parms[14].Value = Phone;
                parms[15] = new SqlParameter("@Email", SqlDbType.NVarChar, 60);
                parms[15].IsNullable = false;
                parms[15].Value = Email;
                parms[16] = new SqlParameter("@TypeOfBusiness", SqlDbType.NVarChar, 40);
                parms[16].IsNullable = false;
                parms[16].Value = TypeOfBusiness;
                parms[17] = new SqlParameter("@PurchasedFrom", SqlDbType.NVarChar, 50);
                parms[17].IsNullable = false;
                parms[17].Value = PurchasedFrom;
                parms[18] = new SqlParameter("@IsActive", SqlDbType.Bit);
                parms[18].IsNullable = false;
                parms[18].Value = IsActive;
                parms[19] = new SqlParameter("@WebAccountID", SqlDbType.Int);
                parms[19].IsNullable = false;
                parms[19].Value = WebAccountID;
                parms[20] = new SqlParameter("@ActivationCode", SqlDbType.NVarChar, 40);
                parms[20].IsNullable = false;
                parms[20].Value = ActivationCode;
                parms[21] = new SqlParameter("@UserLimit", SqlDbType.Int);
                parms[21].IsNullable = false;
                parms[21].Value = UserLimit;
                // NumEmployees is text, not a number, and it is capped at 8 characters like the
                // other sized strings.
                parms[22] = new SqlParameter("@NumEmployees", SqlDbType.NVarChar, 8);
                parms[22].IsNullable = false;
                parms[22].Value = NumEmployees;
                parms[23] = new SqlParameter("@EnableWebAccess", SqlDbType.Bit);
                parms[23].IsNullable = false;
                parms[23].Value = EnableWebAccess;
                parms[24] = new SqlParameter("@WebUploadPassword", SqlDbType.NVarChar, 50);
                parms[24].IsNullable = false;
                parms[24].Value = WebUploadPassword;
                string[] tableNames = {SQLDataProvider.TABLE_ACCOUNT };
                // Sharing the open transaction when there is one keeps this write inside the
                // caller's unit of work. Only the output parameter matters here, so the scalar
                // result is ignored.
                if(this.m_transaction!=null)
                    SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "AccountSet", parms);
                else
                    SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "AccountSet", parms);

                // Reads the output ID by converting it to text and parsing it. For example, an
                // output of 42 becomes "42", then 42, then is widened to long. If the procedure
                // leaves the parameter NULL, the text is empty and int.Parse throws
                // FormatException, which reaches the catch block below.
                ret = int.Parse(parms[1].Value.ToString());
            }
            catch (Exception e)
            {
                string message = "SQLDataProvider.AccountSet" + e.Message;
                // The exception is passed on to the caller, so a database failure never produces a
                // return value.
                throw (e);
            }

            return ret;
        }

        /// <summary>
        /// Runs the AccountDeactivateForWeb procedure for one account. The row count from
        /// ExecuteNonQuery is discarded, so the caller cannot tell whether any row matched.
        /// </summary>
        public void AccountDeactivateForWeb(long AccountID)
        {
            SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter("@AccountID", SqlDbType.Int);
            parms[0].Value = AccountID;
            if (this.m_transaction != null)
                SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "AccountDeactivateForWeb", parms);
            else
                SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "AccountDeactivateForWeb", parms);
        }

        #endregion Account

        #region Sync

        /// <summary>
        /// Stores the upload time in LastUploadTime. The UPDATE has no WHERE clause, so it sets
        /// every row of MBSDBVersion. The time is passed as a DateTime parameter, not embedded in
        /// the SQL text, so no date formatting is involved.
        /// </summary>
        public void SetLastUploadTime(DateTime time)
        {
            SqlParameter[] parms = new SqlParameter[1];
            parms[0] = new SqlParameter("@LastUploadTime", SqlDbType.DateTime);
            parms[0].Value = time;
            string sql = "UPDATE MBSDBVersion SET LastUploadTime=@LastUploadTime";
            if (this.m_transaction == null)
                SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.Text, sql, parms);
            else
                SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.Text, sql, parms);
        }

        /// <summary>
        /// Counterpart of SetLastUploadTime. ExecuteScalar returns the first column of the first
        /// row of MBSDBVersion.
        /// </summary>
        public DateTime GetLastUploadTime()
        {
            DateTime date = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
            object obj = null;
            if (this.m_transaction == null)
                obj = SqlHelper.ExecuteScalar(this.m_connection, CommandType.Text, "SELECT LastUploadTime FROM MBSDBVersion");
            else
                obj = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.Text, "SELECT LastUploadTime FROM MBSDBVersion");
                
            // An empty table gives null and a NULL column gives DBNull. Either case leaves the SQL
            // Server minimum date in place, which callers can compare against to detect "never
            // uploaded".
            if (obj!=null && obj!=DBNull.Value)
                date = Convert.ToDateTime(obj);
            return date;
        }

        /// <summary>
        /// Builds the statement from the bool, e.g. true gives "UPDATE MBSDBVersion SET
        /// DontSync=1". Only the digit 1 or 0 is ever appended, so no parameter is used. Like
        /// SetLastUploadTime, it updates every row of MBSDBVersion.
        /// </summary>
        public void SetDontSyncFlag(bool bflag)
        {
            string sql = "UPDATE MBSDBVersion SET DontSync=";
            if (bflag)
                sql += "1";
            else
                sql += "0";

            if (this.m_transaction == null)
                SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.Text, sql);
            else
                SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.Text, sql);
        }

        /// <summary>
        /// Counterpart of SetDontSyncFlag. The method reports false unless a row exists and its
        /// value converts to true.
        /// </summary>
        public bool GetDontSyncFlag()
        {
            bool b = false;
            object obj = null;
            if (this.m_transaction == null)
                obj = SqlHelper.ExecuteScalar(this.m_connection, CommandType.Text, "SELECT DontSync FROM MBSDBVersion");
            else
                obj = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.Text, "SELECT DontSync FROM MBSDBVersion");

            // With no rows ExecuteScalar gives null and the default false is kept. A bit value of
            // 1 arrives as a boolean true, and Convert.ToBoolean passes it through.
            if (obj != null )
                b = Convert.ToBoolean(obj);
            return b;
        }

        #endregion Sync

        #region Battle Plan

        /// <summary>
        /// Asks the BattleplanLastDateForPost procedure for a single date for the given post, as
        /// the first column of its first row.
        /// </summary>
        public DateTime BattleplanLastDateForPost(long RequestingUserID, long PostID)
        {
            DateTime date = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[1] = new SqlParameter("@PostID", SqlDbType.Int);
            parms[1].Value = PostID;
            object obj;
            if (this.m_transaction == null)
                obj = SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "BattleplanLastDateForPost", parms);
            else
                obj = SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "BattleplanLastDateForPost", parms);
            // A NULL result keeps the SQL Server minimum date, so the caller gets a comparable
            // DateTime instead of DBNull.
            if (obj != DBNull.Value)
                date = Convert.ToDateTime(obj);
            return date;
        }

        /// <summary>
        /// Deletes by the local BattlePlanID. The procedure also receives the requesting user.
        /// </summary>
        public void BattlePlanDelete(long RequestingUserID, long BattlePlanID)
        {
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[1] = new SqlParameter("@BattlePlanID", SqlDbType.Int);
            parms[1].Value = BattlePlanID;
            if (this.m_transaction != null)
                SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "BattlePlanDelete", parms);
            else
                SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "BattlePlanDelete", parms);
        }

        /// <summary>
        /// The sync variant identifies the plan by its BattlePlanWebID rather than the local ID,
        /// and passes the deletion time along to the procedure.
        /// </summary>
        public void BattlePlanDeleteForSync(long RequestingUserID, long BattlePlanWebID, DateTime DeletedDate)
        {
            SqlParameter[] parms = new SqlParameter[3];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[1] = new SqlParameter("@BattlePlanWebID", SqlDbType.Int);
            parms[1].Value = BattlePlanWebID;
            parms[2] = new SqlParameter("@DeletedDate", SqlDbType.DateTime);
            parms[2].Value = DeletedDate;
            if (this.m_transaction != null)
                SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "BattlePlanDeleteForSync", parms);
            else
                SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "BattlePlanDeleteForSync", parms);
        }

        /// <summary>
        /// Returns a new dsBattlePlan filled from BattlePlanGetListByPostID. When the procedure
        /// returns no rows, the caller gets the dataset with an empty battle plan table rather than
        /// null.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostID(long RequestingUserID, long PostID, bool GetOnlyOpen)
        {
            dsBattlePlan ds = new dsBattlePlan();
            SqlParameter[] parms = new SqlParameter[3];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[0].Direction = ParameterDirection.Input;
            parms[1] = new SqlParameter("@PostID", SqlDbType.Int);
            parms[1].Value = PostID;
            parms[1].Direction = ParameterDirection.Input;
            // GetOnlyOpen is sent as a bit; its filtering meaning is decided inside the procedure.
            parms[2] = new SqlParameter("@GetOnlyOpen", SqlDbType.Bit);
            parms[2].Value = GetOnlyOpen;
            parms[2].Direction = ParameterDirection.Input;
            // FillDataset maps result sets to these names in order, so the procedure's first
            // result set lands in the TABLE_BATTLE_PLAN table of the typed dataset.
            string[] dsTableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
            // This FillDataset overload takes the procedure name without a CommandType, and it
            // runs on the transaction when one is open.
            if (this.m_transaction != null)
                SqlHelper.FillDataset(this.m_transaction, "BattlePlanGetListByPostID", ds, dsTableNames, parms);
            else
                SqlHelper.FillDataset(this.m_connection, "BattlePlanGetListByPostID", ds, dsTableNames, parms);
            return ds;
        }

        /// <summary>
        /// Same pattern as BattlePlanGetListByPostID, but the procedure receives a begin and end
        /// date instead of an open-only flag. How the range bounds are applied is decided by the
        /// procedure.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostIDDateRange(long RequestingUserID, long PostID, DateTime BeginDate, DateTime EndDate)
        {
            dsBattlePlan ds = new dsBattlePlan();
            SqlParameter[] parms = new SqlParameter[4];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[0].Direction = ParameterDirection.Input;
            parms[1] = new SqlParameter("@PostID", SqlDbType.Int);
            parms[1].Value = PostID;
            parms[1].Direction = ParameterDirection.Input;
            parms[2] = new SqlParameter("@BeginDate", SqlDbType.DateTime);
            parms[2].Value = BeginDate;
            parms[2].Direction = ParameterDirection.Input;
            parms[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
            parms[3].Value = EndDate;
            parms[3].Direction = ParameterDirection.Input;
            string[] dsTableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
            if (this.m_transaction != null)
                SqlHelper.FillDataset(this.m_transaction, "BattlePlanGetListByPostIDDateRange", ds, dsTableNames, parms);
            else
                SqlHelper.FillDataset(this.m_connection, "BattlePlanGetListByPostIDDateRange", ds, dsTableNames, parms);
            return ds;
        }

        /// <summary>
        /// Looks up battle plans for a post by name and written date. Name is sized like the Name
        /// parameter of BattlePlanSet, so both methods cap the name at 100 characters.
        /// </summary>
        public dsBattlePlan BattlePlanGetListByPostIDNameDate(long RequestingUserID, long PostID, string Name, DateTime WrittenDate)
        {
            dsBattlePlan ds = new dsBattlePlan();
            SqlParameter[] parms = new SqlParameter[4];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[0].Direction = ParameterDirection.Input;
            parms[1] = new SqlParameter("@PostID", SqlDbType.Int);
            parms[1].Value = PostID;
            parms[1].Direction = ParameterDirection.Input;
            parms[2] = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
            parms[2].Value = Name;
            parms[2].Direction = ParameterDirection.Input;
            parms[3] = new SqlParameter("@WrittenDate", SqlDbType.DateTime);
            parms[3].Value = WrittenDate;
            parms[3].Direction = ParameterDirection.Input;
            string[] dsTableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
            if (this.m_transaction != null)
                SqlHelper.FillDataset(this.m_transaction, "BattlePlanGetListByPostIDNameDate", ds, dsTableNames, parms);
            else
                SqlHelper.FillDataset(this.m_connection, "BattlePlanGetListByPostIDNameDate", ds, dsTableNames, parms);
            return ds;
        }

        /// <summary>
        /// Fills the dataset from BattlePlanGetListMostRecentJunior using only the user and post,
        /// with the same table mapping as the other list methods.
        /// </summary>
        public dsBattlePlan BattlePlanGetListMostRecentJunior(long RequestingUserID, long PostID)
        {
            dsBattlePlan ds = new dsBattlePlan();
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[0].Direction = ParameterDirection.Input;
            parms[1] = new SqlParameter("@PostID", SqlDbType.Int);
            parms[1].Value = PostID;
            parms[1].Direction = ParameterDirection.Input;
            string[] dsTableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
            if (this.m_transaction != null)
                SqlHelper.FillDataset(this.m_transaction, "BattlePlanGetListMostRecentJunior", ds, dsTableNames, parms);
            else
                SqlHelper.FillDataset(this.m_connection, "BattlePlanGetListMostRecentJunior", ds, dsTableNames, parms);
            return ds;
        }

        public long BattlePlanSet(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, 
            DateTime WrittenDate, DateTime EndingDate, Int16 Period, string Targets,
            bool IsOpen, DateTime CloseDate)
        {
            long ret = 0;
            try
            {
                SqlParameter[] parms = new SqlParameter[11];
                parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parms[0].Value = RequestingUserID;
                parms[0].Direction = ParameterDirection.Input;
                parms[1] = new SqlParameter("@BattlePlanID", SqlDbType.Int);
                parms[1].Direction = ParameterDirection.InputOutput;
                parms[1].Value = BattlePlanID;
                parms[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                parms[2].IsNullable = true;
                // Zero or negative employee IDs are sent as NULL. For example, EmployeeID 0 stores
                // no employee, while 17 is sent as 17.
                if (EmployeeID <= 0)
                    parms[2].Value = DBNull.Value;
                else
                    parms[2].Value = EmployeeID;
                parms[3] = new SqlParameter("@PostID", SqlDbType.Int);
                parms[3].IsNullable = false;
                parms[3].Value = PostID;
                parms[4] = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
                parms[4].IsNullable = false;
                parms[4].Value = Name;
                parms[5] = new SqlParameter("@WrittenDate", SqlDbType.DateTime);
                parms[5].Value = WrittenDate;
                parms[6] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parms[6].Value = EndingDate;
                // Period arrives as Int16 but is sent as TinyInt, so only values from 0 to 255 fit
                // the parameter type.
                parms[7] = new SqlParameter("@Period", SqlDbType.TinyInt);
                parms[7].Value = Period;
                parms[8] = new SqlParameter("@Targets", SqlDbType.NText);
                parms[8].IsNullable = true;
                parms[8].Value = Targets;
                parms[9] = new SqlParameter("@IsOpen", SqlDbType.Bit);
                parms[9].IsNullable = false;
                parms[9].Value = IsOpen;
                parms[10] = new SqlParameter("@CloseDate", SqlDbType.DateTime);
                parms[10].IsNullable = true;
                // A close date at or past SQL_SERVER_MAXIMUM_DATE is stored as NULL. Passing that
                // constant for a plan with no close date keeps the column empty, and any earlier
                // date is sent as is.
                if (CloseDate >= ProjectConstants.SQL_SERVER_MAXIMUM_DATE)
                    parms[10].Value = DBNull.Value;
                else
                    parms[10].Value = CloseDate;

                string[] tableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
                if (this.m_transaction != null)
                    SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "BattlePlanSet", parms);
                else
                    SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "BattlePlanSet", parms);

                // Reads back the procedure's @BattlePlanID with the same text-then-int.Parse
                // conversion as AccountSet, widened to long.
                ret = int.Parse(parms[1].Value.ToString());
            }
            catch (Exception e)
            {
                throw (e);
            }

            return ret;
        }

        public long BattlePlanSetForSync(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, 
            DateTime WrittenDate, DateTime EndingDate, Int16 Period, string Targets, DateTime LastUpdateDate, long BattlePlanWebID)
        {
            long ret = 0;
            try
            {
                SqlParameter[] parms = new SqlParameter[12];
                parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parms[0].Value = RequestingUserID;
                parms[0].Direction = ParameterDirection.Input;
                parms[1] = new SqlParameter("@BattlePlanID", SqlDbType.Int);
                parms[1].Direction = ParameterDirection.InputOutput;
                parms[1].Value = BattlePlanID;
                parms[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                parms[2].IsNullable = true;
                // Same rule as BattlePlanSet: an employee ID of zero or less is sent as NULL.
                if (EmployeeID <= 0)
                    parms[2].Value = DBNull.Value;
                else
                    parms[2].Value = EmployeeID;
                parms[3] = new SqlParameter("@PostID", SqlDbType.Int);
                parms[3].IsNullable = false;
                parms[3].Value = PostID;
                parms[4] = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
                parms[4].IsNullable = false;
                parms[4].Value = Name;
                parms[5] = new SqlParameter("@WrittenDate", SqlDbType.DateTime);
                parms[5].Value = WrittenDate;
                parms[6] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parms[6].Value = EndingDate;
                parms[7] = new SqlParameter("@Period", SqlDbType.TinyInt);
                parms[7].Value = Period;
                parms[8] = new SqlParameter("@Targets", SqlDbType.NText);
                parms[8].IsNullable = true;
                parms[8].Value = Targets;
                parms[9] = new SqlParameter("@LastUpdateDate", SqlDbType.DateTime);
                parms[9].Value = LastUpdateDate;
                parms[10] = new SqlParameter("@BattlePlanWebID", SqlDbType.Int);
                parms[10].Value = BattlePlanWebID;

                string[] tableNames = { SQLDataProvider.TABLE_BATTLE_PLAN };
                if (this.m_transaction != null)
                    SqlHelper.ExecuteScalar(this.m_transaction, CommandType.StoredProcedure, "BattlePlanSetForSync", parms);
                else
                    SqlHelper.ExecuteScalar(this.m_connection, CommandType.StoredProcedure, "BattlePlanSetForSync", parms);

                // Returns the local ID the procedure settled on, converted through text and
                // int.Parse as in BattlePlanSet.
                ret = int.Parse(parms[1].Value.ToString());
            }
            catch (Exception e)
            {
                throw (e);
            }

            return ret;
        }

        /// <summary>
        /// Set the web ID of a battle plan.
        /// </summary>
        public int SetBattlePlanWebID(long RequestingUserID, long BattlePlanID, long BattlePlanWebID)
        {
            // Defaults to -1 and becomes 0 only when ExecuteNonQuery reports at least one affected
            // row.
            int iRet = -1;
            SqlParameter[] parms = new SqlParameter[3];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[1] = new SqlParameter("@BattlePlanID", SqlDbType.Int);
            parms[1].Value = BattlePlanID;
            parms[2] = new SqlParameter("@BattlePlanWebID", SqlDbType.Int);
            parms[2].Value = BattlePlanWebID;
            int recs = 0;
            if (this.m_transaction != null)
                recs = SqlHelper.ExecuteNonQuery(this.m_transaction, CommandType.StoredProcedure, "SetBattlePlanWebID", parms);
            else
                recs = SqlHelper.ExecuteNonQuery(this.m_connection, CommandType.StoredProcedure, "SetBattlePlanWebID", parms);
            // The affected-row count depends on the procedure reporting counts. If it runs with
            // NOCOUNT on, ExecuteNonQuery returns -1, and this method then returns -1 too.
            if (recs > 0) //success
                iRet = 0;
            return iRet;
        }

        /// <summary>
        /// Set the synced flag of a battle plan.
        /// </summary>
        /// <param name="IsSynced">true if synced</param>
        public void SetBattlePlanIsSyncedFlag(long RequestingUserID, long BattlePlanID, bool IsSynced)
        {
            // Sends the local BattlePlanID and the IsSynced bit to the SetBattlePlanIsSyncedFlag
            // procedure. Nothing is read back.
            SqlParameter[] parms = new SqlParameter[3];
            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;
            parms[1] = new SqlParameter("@BattlePlanID", SqlDbType.Int);
            parms[1].Value = BattlePlanID;
            parms[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
            parms[2].Value = IsSynced;
            SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "SetBattlePlanIsSyncedFlag ", parms);
        }
        #endregion Battle Plan
    }
}
