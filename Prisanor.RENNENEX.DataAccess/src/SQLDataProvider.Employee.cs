/*
 * Gives the data layer its employee, employee post-history and entry-deletion calls against SQL
 * Server. Each method builds a typed SqlParameter array and runs a named stored procedure through
 * SqlHelper. Reads fill a new dsEmployee typed DataSet, mapping result sets onto named tables.
 * Writes run ExecuteScalar or ExecuteNonQuery and then read an InputOutput parameter or the
 * affected-row count. Every method branches on the shared m_transaction field: while a transaction
 * is open the call joins it, otherwise it runs on the connection, so calls that must commit
 * together need the transaction begun first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	/// <summary>
	/// SQL Server implementation of <see cref="IDataProvider"/>.
	/// </summary>
	public partial class SQLDataProvider : IDataProvider
	{
        #region Employee Stored Procedures
        /// <summary>
        /// Asks the EmployeeHasRelationships procedure for a single scalar and turns it into a bool
        /// via Convert.ToBoolean; RequestingUserID travels with the call, as in every method here.
        /// </summary>
        public bool EmployeeHasRelationships(long RequestingUserID, long EmployeeID)
        {
            // Starts as true but is only returned after the conversion succeeds, so callers never
            // see this initial value; a failure leaves through the catch instead.
            bool hasRelationships = true;

            try
            {
                // Both IDs are declared SqlDbType.Int, so the long arguments reach the procedure
                // as 32-bit integers.
                SqlParameter[] sqlParameters = new SqlParameter[2];

                sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                sqlParameters[0].Value = RequestingUserID;

                sqlParameters[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                sqlParameters[1].Value = EmployeeID;

                object value;

                // With an open transaction SqlHelper runs on the transaction's connection and
                // rejects a transaction already committed or rolled back; otherwise it uses
                // m_connection, opening it for the call if it is closed and closing it afterwards.
                if (m_transaction != null)
                {
                    value = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EmployeeHasRelationships", sqlParameters);
                }
                else
                {
                    value = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EmployeeHasRelationships", sqlParameters);
                }

                // ExecuteScalar yields the first column of the first row. Convert.ToBoolean maps a
                // numeric 1 to true, 0 to false and a null reference (no row returned) to false,
                // while a DBNull column value throws InvalidCastException.
                hasRelationships = Convert.ToBoolean(value);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return hasRelationships;
        }

        /// <summary>
        /// Loads one employee's rows into a fresh dsEmployee; any exception from the procedure or
        /// the fill reaches the caller unchanged.
        /// </summary>
        public dsEmployee EmployeeGet(long RequestingUserID, long EmployeeID)
        {
            // Constraints stay enforced here, unlike the list methods further down, so rows that
            // break the typed set's keys or relations make the fill throw.
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            sqlParameters[1].Value = EmployeeID;
            sqlParameters[1].Direction = ParameterDirection.Input;

            // FillDataset maps result sets to these names in order, so the procedure's first
            // result set lands in the TABLE_EMPLOYEE table.
            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeeGet", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeeGet", ds, tablenames, sqlParameters);
            }


            return ds;
        }

        /// <summary>
        /// Looks an employee up by name within a company and returns the matching rows in the
        /// employee table.
        /// </summary>
        public dsEmployee EmployeeGetByEmployeeNameCompanyID(long UserID, string EmployeeName, long CompanyID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[3];

            sqlParameters[0] = new SqlParameter("@UserID", SqlDbType.Int);
            sqlParameters[0].Value = UserID;
            sqlParameters[0].Direction = ParameterDirection.Input;

            // Declared NVarChar of size 50, so SqlClient sends at most 50 characters of the name;
            // a null name is sent as SQL NULL because SqlHelper turns unset input values into
            // DBNull.
            sqlParameters[1] = new SqlParameter("@EmployeeName", SqlDbType.NVarChar, 50);
            sqlParameters[1].Value = EmployeeName;
            sqlParameters[1].Direction = ParameterDirection.Input;

            sqlParameters[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[2].Value = CompanyID;
            sqlParameters[2].Direction = ParameterDirection.Input;

            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeeGetByEmployeeNameCompanyID", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeeGetByEmployeeNameCompanyID", ds, tablenames, sqlParameters);
            }

            return ds;
        }

        /// <summary>
        /// Fetches the employee rows linking a user to a company, using the same single-table fill
        /// as EmployeeGet.
        /// </summary>
        public dsEmployee EmployeeGetByUserIDCompanyID(long UserID, long CompanyID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@UserID", SqlDbType.Int);
            sqlParameters[0].Value = UserID;

            sqlParameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[1].Value = CompanyID;

            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeeGetByUserIDCompanyID", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeeGetByUserIDCompanyID", ds, tablenames, sqlParameters);
            }

            return ds;
        }

        /// <summary>
        /// Runs the procedure EmployeeGetListByAccountID, whose name differs from this method's, so
        /// look under that name when tracing it in the database.
        /// </summary>
        public dsEmployee EmployeesGetByAccountID(long UserID, long AccountID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@UserID", SqlDbType.Int);
            sqlParameters[0].Value = UserID;
            sqlParameters[0].Direction = ParameterDirection.Input;

            sqlParameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            sqlParameters[1].Value = AccountID;
            sqlParameters[1].Direction = ParameterDirection.Input;

            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeeGetListByAccountID", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeeGetListByAccountID", ds, tablenames, sqlParameters);
            }

            return ds;
        }

        /// <summary>
        /// Lists a company's employees narrowed by ShowFilter, which the procedure receives as an
        /// integer.
        /// </summary>
        public dsEmployee EmployeesGetByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[3];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;
            sqlParameters[0].Direction = ParameterDirection.Input;

            sqlParameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[1].Value = CompanyID;
            sqlParameters[1].Direction = ParameterDirection.Input;

            sqlParameters[2] = new SqlParameter("@ShowFilter", SqlDbType.Int);

            // Each case writes the enum's own integer, so for the three named values this equals a
            // plain cast. Any other value leaves Value unset, and SqlHelper then sends the input
            // parameter as SQL NULL.
            switch (ShowFilter)
            {
                case ProjectConstants.ShowFilterType.SHOW_ACTIVE:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_ACTIVE;
                    break;
                case ProjectConstants.ShowFilterType.SHOW_INACTIVE:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_INACTIVE;
                    break;
                case ProjectConstants.ShowFilterType.SHOW_ALL:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_ALL;
                    break;
            }
            sqlParameters[2].Direction = ParameterDirection.Input;

            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeeGetListByCompanyID", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeeGetListByCompanyID", ds, tablenames, sqlParameters);
            }

            return ds;
        }

        /// <summary>
        /// Same parameters and filter mapping as EmployeesGetByCompanyID, but the selection
        /// relative to RequestingUserID is made inside the EmployeesGetByCompanyIDJuniorToUser
        /// procedure.
        /// </summary>
        public dsEmployee EmployeesGetByCompanyIDJuniorToUser(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[3];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;
            sqlParameters[0].Direction = ParameterDirection.Input;

            sqlParameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[1].Value = CompanyID;
            sqlParameters[1].Direction = ParameterDirection.Input;

            sqlParameters[2] = new SqlParameter("@ShowFilter", SqlDbType.Int);

            // As above, a filter outside the three named cases reaches the procedure as NULL.
            switch (ShowFilter)
            {
                case ProjectConstants.ShowFilterType.SHOW_ACTIVE:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_ACTIVE;
                    break;
                case ProjectConstants.ShowFilterType.SHOW_INACTIVE:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_INACTIVE;
                    break;
                case ProjectConstants.ShowFilterType.SHOW_ALL:
                    sqlParameters[2].Value = (int)ProjectConstants.ShowFilterType.SHOW_ALL;
                    break;
            }
            sqlParameters[2].Direction = ParameterDirection.Input;

            string[] tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "EmployeesGetByCompanyIDJuniorToUser", ds, tablenames, sqlParameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "EmployeesGetByCompanyIDJuniorToUser", ds, tablenames, sqlParameters);
            }

            return ds;
        }

        /// <summary>
        /// Lists employees for a user, attaching the UserID to any failure so the error message
        /// shows which lookup broke.
        /// </summary>
        public dsEmployee EmployeeGetListByUserID(long RequestingUserID, long UserID)
        {
            dsEmployee ds = new dsEmployee();
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[2];
                sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                sqlParameters[0].Value = RequestingUserID;
                sqlParameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
                sqlParameters[1].Value = UserID;

                // Turned off before the fill so rows that break the typed set's keys or relations
                // still load instead of raising ConstraintException.
                ds.EnforceConstraints = false;

                string[] tablenames = new string[] { TABLE_EMPLOYEE };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "EmployeeGetListByUserID", ds, tablenames, sqlParameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "EmployeeGetListByUserID", ds, tablenames, sqlParameters);
                }
            }
            catch (Exception ex)
            {
                // Logs at level 4 before rethrowing; the new ApplicationException carries only the
                // message text, and the original exception is not attached as its inner exception.
                Logger.Log("EmployeeGetListByUserID" + ex.Message, 4);
                throw new ApplicationException("SQLDataProvider.EmployeeGetListByUserID (UserID = " + UserID + ") " + ex.Message);
            }
            return ds;
        }

        public long EmployeeSet(long RequestingUserID, long EmployeeID, long CompanyID, string EmployeeName, DateTime HireDate, DateTime TerminationDate, bool IsActive)
        {
            int returnEmployeeID = 0;

            SqlParameter[] sqlParameters = new SqlParameter[8];
            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Direction = ParameterDirection.Input;
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            // InputOutput: the caller's EmployeeID goes in, and after execution the procedure's
            // value replaces it in Value, which is read once the call returns.
            sqlParameters[1].Direction = ParameterDirection.InputOutput;
            sqlParameters[1].Value = EmployeeID;

            sqlParameters[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[2].Value = CompanyID;

            sqlParameters[3] = new SqlParameter("@EmployeeName", SqlDbType.NVarChar, 50);
            sqlParameters[3].Value = EmployeeName;

            sqlParameters[4] = new SqlParameter("@HireDate", SqlDbType.DateTime);
            sqlParameters[4].IsNullable = true;

            // A hire date at or before SQL_SERVER_MINIMUM_DATE is sent as NULL rather than as a
            // date. For example, DateTime.MinValue, the default for an unset DateTime, becomes
            // NULL, while any later date is sent unchanged.
            if (HireDate.CompareTo(ProjectConstants.SQL_SERVER_MINIMUM_DATE) <= 0)
                sqlParameters[4].Value = System.DBNull.Value;
            else
                sqlParameters[4].Value = HireDate;

            sqlParameters[5] = new SqlParameter("@TerminationDate", SqlDbType.DateTime);
            sqlParameters[5].IsNullable = true;

            // Mirror rule for the end date: anything at or past SQL_SERVER_MAXIMUM_DATE, such as
            // DateTime.MaxValue, is treated as no termination and sent as NULL.
            if (TerminationDate.CompareTo(ProjectConstants.SQL_SERVER_MAXIMUM_DATE) >= 0)
                sqlParameters[5].Value = System.DBNull.Value;
            else
                sqlParameters[5].Value = TerminationDate;

            sqlParameters[6] = new SqlParameter("@IsActive", SqlDbType.Bit);
            sqlParameters[6].Value = IsActive;
            
            try
            {
                if (m_transaction != null)
                {
                    // The scalar result is discarded; the InputOutput parameter is what carries
                    // the ID back.
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EmployeeSet", sqlParameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EmployeeSet", sqlParameters);
                }

                // Because the parameter is SqlDbType.Int, the value comes back boxed as int and
                // this unboxing cast works; a NULL from the procedure would arrive as DBNull, make
                // the cast throw, and be wrapped by the catch.
                returnEmployeeID = (int)sqlParameters[1].Value;

            }
            catch (Exception ex)
            {
                // Same log-and-wrap pattern as EmployeeGetListByUserID, here at log level 4 as
                // well.
                Logger.Log("EmployeeSet" + ex.Message, 4);
                throw new ApplicationException("SQLDataProvider.EmployeeSet (returnEmployeeID = " + returnEmployeeID+ ") " + ex.Message);
            }

            return returnEmployeeID;
        }

        /// <summary>
        /// Stores an external web ID on an employee and reports success as 0 and anything else as
        /// -1.
        /// </summary>
        public int SetEmployeeWebID(long RequestingUserID, long EmployeeID, long EmployeeWebID)
        {
            int returncode = -1;

            SqlParameter[] parms = new SqlParameter[3];

            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;

            parms[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            parms[1].Value = EmployeeID;

            parms[2] = new SqlParameter("@EmployeeWebID", SqlDbType.Int);
            parms[2].Value = EmployeeWebID;

            int rv = 0;

            if (m_transaction != null)
            {
                rv = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "SetEmployeeWebID", parms);
            }
            else
            {
                rv = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "SetEmployeeWebID", parms);
            }

            // ExecuteNonQuery returns the affected-row count: one row gives 0, zero rows gives -1,
            // and so does the -1 that SqlClient reports when the procedure suppresses row counts.
            if (rv > 0)
                returncode = 0;

            return returncode;

        }
       #endregion

        #region PostHistory Stored Procedures
        /// <summary>
        /// Deletes one post-history row. The returned code is fixed at 0, so callers learn of a
        /// failure only through an exception.
        /// </summary>
        public int EmployeePostHistoryDelete(long RequestingUserID, long EmployeePostHistoryID)
        {
            int returncode = 0;

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@EmployeePostHistoryID", SqlDbType.Int);
            sqlParameters[1].Value = EmployeePostHistoryID;

            // Uses the open transaction if there is one, like most methods here.
            if (m_transaction != null)
                SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EmployeePostHistoryDelete", sqlParameters);
            else
                SqlHelper.ExecuteNonQuery(this.Connection, CommandType.StoredProcedure, "EmployeePostHistoryDelete", sqlParameters);

            return returncode;
        }

        /// <summary>
        /// Passes the employee ID to EmployeePostHistoryDeleteByEmployeeID; nothing is returned,
        /// and errors propagate to the caller.
        /// </summary>
        public void EmployeePostHistoryDeleteByEmployeeID(long RequestingUserID, long EmployeeID)
        {
            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            sqlParameters[1].Value = EmployeeID;

            // Also uses the open transaction if there is one.
            if (m_transaction != null)
                SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EmployeePostHistoryDeleteByEmployeeID", sqlParameters);
            else
                SqlHelper.ExecuteNonQuery(this.Connection, CommandType.StoredProcedure, "EmployeePostHistoryDeleteByEmployeeID", sqlParameters);
        }

        /// <summary>
        /// Same as the per-employee delete but keyed on PostID; the branch tests for no transaction
        /// first, which has the same effect as the other methods' order.
        /// </summary>
        public void EmployeePostHistoryDeleteByPostID(long RequestingUserID, long PostID)
        {
            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@PostID", SqlDbType.Int);
            sqlParameters[1].Value = PostID;

            if (m_transaction == null)
            {
                SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EmployeePostHistoryDeleteByPostID", sqlParameters);
            }
            else
            {
                SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EmployeePostHistoryDeleteByPostID", sqlParameters);
            }
        }

        /// <summary>
        /// Builds one dsEmployee holding the post, employee and post-history tables for a company
        /// by running a single procedure three times.
        /// </summary>
        public dsEmployee EmployeePostHistoryGetListByCompanyID(long RequestingUserID, long CompanyID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlParameters[1].Value = CompanyID;

            ds.EnforceConstraints = false;

            string[] tablenames = new string[] { TABLE_POST };

            // Three fills of the same procedure, each mapping its first result set into a single
            // table. Every call runs the procedure again, using the open transaction if there is
            // one. Constraints are off so that tables filled in any order do not
            // trip relations between them.
            if (m_transaction != null)
                SqlHelper.FillDataset(m_transaction, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);
            else
                SqlHelper.FillDataset(m_connection, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);

            // Reusing sqlParameters across fills works because SqlHelper clears each command's
            // parameter collection after filling; a SqlParameter still held by another command's
            // collection would throw ArgumentException.
            tablenames = new string[] { TABLE_EMPLOYEE };

            if (m_transaction != null)
                SqlHelper.FillDataset(m_transaction, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);
            else
                SqlHelper.FillDataset(m_connection, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);

            tablenames = new string[] { TABLE_EMPLOYEE_POST_HISTORY };

            if (m_transaction != null)
                SqlHelper.FillDataset(m_transaction, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);
            else
                SqlHelper.FillDataset(m_connection, "EmployeePostHistoryGetListByCompanyID", ds, tablenames, sqlParameters);
            
            // The returned set still has EnforceConstraints false, so callers receive it without
            // constraint checking switched back on.
            return ds;
        }

        /// <summary>
        /// Loads only the post-history table for an employee; both branches set the same table name
        /// and differ only in using the connection or the transaction.
        /// </summary>
        public dsEmployee EmployeePostHistoryGetListByEmployeeID(long RequestingUserID, long EmployeeID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            sqlParameters[1].Value = EmployeeID;

            // Off, as in the other list methods, so rows load without the typed set's constraints
            // being checked.
            ds.EnforceConstraints = false;

            string[] tablenames;

            if (m_transaction == null)
            {
                tablenames = new string[] { TABLE_EMPLOYEE_POST_HISTORY };

                SqlHelper.FillDataset(m_connection, "EmployeePostHistoryGetListByEmployeeID", ds, tablenames, sqlParameters);
            }
            else
            {
                tablenames = new string[] { TABLE_EMPLOYEE_POST_HISTORY };

                SqlHelper.FillDataset(m_transaction, "EmployeePostHistoryGetListByEmployeeID", ds, tablenames, sqlParameters);
            }
            return ds;
        }

        /// <summary>
        /// Loads the post-history rows for one post into a fresh dsEmployee.
        /// </summary>
        public dsEmployee EmployeePostHistoryGetListByPostID(long RequestingUserID, long PostID)
        {
            dsEmployee ds = new dsEmployee();

            SqlParameter[] sqlParameters = new SqlParameter[2];

            sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlParameters[0].Value = RequestingUserID;

            sqlParameters[1] = new SqlParameter("@PostID", SqlDbType.Int);
            sqlParameters[1].Value = PostID;

            ds.EnforceConstraints = false;

            // The array starts as TABLE_POST, but each branch overwrites element 0 with
            // TABLE_EMPLOYEE_POST_HISTORY before filling, so the post table is not filled by this
            // method.
            string[] tablenames = new string[] { TABLE_POST };

            if (m_transaction == null)
            {
                tablenames[0] = TABLE_EMPLOYEE_POST_HISTORY;
                SqlHelper.FillDataset(m_connection, "EmployeePostHistoryGetListByPostID", ds, tablenames, sqlParameters);
            }
            else
            {
                tablenames[0] = TABLE_EMPLOYEE_POST_HISTORY;
                SqlHelper.FillDataset(m_transaction, "EmployeePostHistoryGetListByPostID", ds, tablenames, sqlParameters);

            }


            return ds;
        }

        public int EmployeePostHistorySet(long RequestingUserID, long EmployeePostHistoryID, long EmployeeID, long PostID, DateTime DateAssigned, DateTime DateRemoved)
        {
            int returnEmployeePostHistoryID = 0;

            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[6];

                sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                sqlParameters[0].Value = RequestingUserID;

                sqlParameters[1] = new SqlParameter("@EmployeePostHistoryID", SqlDbType.Int);
                sqlParameters[1].Value = EmployeePostHistoryID;
                sqlParameters[1].Direction = ParameterDirection.InputOutput;

                sqlParameters[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                sqlParameters[2].Value = EmployeeID;

                sqlParameters[3] = new SqlParameter("@PostID", SqlDbType.Int);
                sqlParameters[3].Value = PostID;

                sqlParameters[4] = new SqlParameter("@DateAssigned", SqlDbType.DateTime);

                // Unlike HireDate, an early assignment date is clamped rather than sent as NULL: a
                // DateTime.MinValue input is raised to SQL_SERVER_MINIMUM_DATE, while a date equal
                // to the minimum passes unchanged.
                if (DateAssigned < ProjectConstants.SQL_SERVER_MINIMUM_DATE)
                    DateAssigned = ProjectConstants.SQL_SERVER_MINIMUM_DATE;

                sqlParameters[4].Value = DateAssigned;

                sqlParameters[5] = new SqlParameter("@DateRemoved", SqlDbType.DateTime);
                sqlParameters[5].IsNullable = true;

                // An open-ended assignment is one whose DateRemoved is at or past
                // SQL_SERVER_MAXIMUM_DATE, for example DateTime.MaxValue, and it goes to the
                // procedure as NULL.
                if (DateRemoved >= ProjectConstants.SQL_SERVER_MAXIMUM_DATE)
                    sqlParameters[5].Value = System.DBNull.Value;
                else
                    sqlParameters[5].Value = DateRemoved;

                if (m_transaction != null)
                {
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EmployeePostHistorySet", sqlParameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EmployeePostHistorySet", sqlParameters);
                }

                // Read as in EmployeeSet: the int returned through the InputOutput parameter
                // becomes the method's result.
                returnEmployeePostHistoryID = (int)sqlParameters[1].Value;

            }
            catch (Exception ex)
            {
                // Unlike EmployeeSet, nothing is logged before the ApplicationException is thrown.
                throw new ApplicationException("SQLDataProvider.EmployeePostHistorySet: " + ex.Message);
            }

            return returnEmployeePostHistoryID;
        }

        /// <summary>
        /// Stores a web ID on a post-history row, returning 0 when a row was affected and -1
        /// otherwise.
        /// </summary>
        public int SetEmployeePostHistoryWebID(long RequestingUserID, long EmployeePostHistoryID, long WebID)
        {
            int returncode = -1;

            SqlParameter[] parms = new SqlParameter[3];

            parms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parms[0].Value = RequestingUserID;

            // The EmployeePostHistoryID argument is bound to a parameter named @EmployeeID; stored
            // procedure parameters bind by name, so this must match the name the procedure
            // declares.
            parms[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            parms[1].Value = EmployeePostHistoryID;

            parms[2] = new SqlParameter("@EmployeePostHistoryWebID", SqlDbType.Int);
            parms[2].Value = WebID;

            int rv = 0;

            if (m_transaction != null)
            {
                rv = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "SetEmployeePostHistoryWebID", parms);
            }
            else
            {
                rv = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "SetEmployeePostHistoryWebID", parms);
            }

            // Same row-count mapping as SetEmployeeWebID, including the -1 result when row counts
            // are suppressed.
            if (rv > 0)
                returncode = 0;

            return returncode;

        }
        #endregion

		#region ShiftOvertime Stored Procedures
        /// <summary>
        /// Runs EntriesDelete for a company and turns any failure into an ApplicationException
        /// whose message names this method.
        /// </summary>
        public void EntriesDelete(long RequestingUserID, long CompanyID)
        {
            try
            {
                SqlParameter[] sqlParameters = new SqlParameter[2];

                sqlParameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                sqlParameters[0].Value = RequestingUserID;

                sqlParameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
                sqlParameters[1].Value = CompanyID;

                // Uses the open transaction if there is one, else the plain connection.
                if (m_transaction != null)
                {
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntriesDelete", sqlParameters);
                }
                else
                {
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntriesDelete", sqlParameters);
                }
            }
            catch (Exception ex)
            {
                // Only the message text survives in the new exception; the original is not
                // attached as its inner exception.
                string sMsg = "DataAccess:SQLDataProvider.EntriesDelete - " + ex.Message;
                throw new ApplicationException(sMsg);
            }
        }   
         #endregion       
    }
}
