/*
 * Wraps the user-related stored procedures behind typed methods, covering user lists, rights,
 * settings, sign-in and sign-out logging, and the links between users and employees. Nearly every
 * method follows the same path: it builds a SqlParameter array whose names must match the
 * procedure's parameters, then runs the procedure through SqlHelper. If the shared m_transaction
 * field is set, the call runs on that transaction; otherwise it runs on m_connection, so callers
 * that open a transaction get every call enlisted in it. The sign-in and sign-out methods use the
 * Connection member instead. Results come back as typed datasets, scalars, output parameters or
 * status codes.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	/// <summary>
	/// Summary for SQLDataProvider abstracts.
	/// </summary>
    public partial class SQLDataProvider : IDataProvider, IDisposable
	{
        /// <summary>
        /// Returns a dsUser holding two tables: users matching the account and role, and their
        /// company-user-role rows. Each table comes from its own call to the same procedure. Any
        /// SQL error propagates unchanged to the caller.
        /// </summary>
        public Common.dsUser UserGetListByAccountIDRoleID(long RequestingUserID,
           long AccountID, long RoleID)
        {
            Common.dsUser dsTmp = new Common.dsUser();
            // Constraint checking is turned off before filling, so rows loaded into the typed set
            // are not checked against its keys and relations while the two tables are filled
            // separately.
            dsTmp.EnforceConstraints = false;

            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Value = RequestingUserID;
            arParams[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            arParams[1].Value = AccountID;
            arParams[2] = new SqlParameter("@RoleID", SqlDbType.Int);
            arParams[2].Value = RoleID;

            // The one-element table-name array tells FillDataset which DataTable in dsTmp receives
            // the first result set. It is reused below by overwriting its only element.
            string[] srcTables = { TABLE_USER };
            if (m_transaction != null)
            {
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                    m_transaction, "UserGetListByAccountIDRoleID",
                    dsTmp, srcTables, arParams);

                // The second call runs the same procedure again but maps its first result set into
                // the company-user-role table instead. Both calls share the same arParams array.
                srcTables[0] = TABLE_COMPANY_USER_ROLE;
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                    m_transaction, "UserGetListByAccountIDRoleID",
                    dsTmp, srcTables, arParams);
            }
            else
            {
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(m_connection,
                    "UserGetListByAccountIDRoleID", dsTmp,
                    srcTables, arParams);

                srcTables[0] = TABLE_COMPANY_USER_ROLE;
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(m_connection,
                    "UserGetListByAccountIDRoleID", dsTmp,
                    srcTables, arParams);
            }
            return dsTmp;
        }

        /// <summary>
        /// Returns the count that the procedure yields as its first column of its first row, scoped
        /// by the requesting user. No try/catch is used, so SQL errors reach the caller.
        /// </summary>
        public int UserGetPostsInCompanyCount(long RequestingUserID,
            long UserID, long CompanyID)
        {
            int iResult = 0;

            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Value = RequestingUserID;
            arParams[1] = new SqlParameter("@UserID", SqlDbType.Int);
            arParams[1].Value = UserID;
            arParams[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            arParams[2].Value = CompanyID;

            if (m_transaction != null)
            {
                // The unboxing cast needs a boxed int. If the procedure returns no row, the scalar
                // is null and the cast throws; a DBNull or a different numeric type also throws.
                iResult = (int)Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(
                    m_transaction, CommandType.StoredProcedure, "UserGetPostsInCompanyCount",
                    arParams);
            }
            else
            {
                iResult = (int)Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteScalar(
                    m_connection, CommandType.StoredProcedure, "UserGetPostsInCompanyCount",
                    arParams);
            }

            return iResult;
        }

        /// <summary>
        /// Fills only the user table of a new dsUser with the user tied to the given employee. If
        /// nothing matches, the returned set has an empty table rather than null.
        /// </summary>
        public Common.dsUser UserGetByEmployee(long RequestingUserID, long EmployeeID)
            {
                Common.dsUser dsTmp = new Common.dsUser();
                try
                {
                    SqlParameter[] arParams = new SqlParameter[2];
                    arParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                    arParams[0].Value = RequestingUserID;
                    arParams[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                    arParams[1].Value = EmployeeID;

                    string[] srcTables = { TABLE_USER };

                    if (m_transaction != null)
                    {
                        Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                            m_transaction, "UserGetByEmployee",
                            dsTmp, srcTables, arParams);
                    }
                    else
                    {
                        Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(m_connection,
                            "UserGetByEmployee", dsTmp,
                            srcTables, arParams);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including connection or parameter errors, is rethrown as an
                    // ApplicationException whose text starts with the method name. The original
                    // exception is not attached as the inner exception, only its message.
                    string strError = "SQLDataProvider.UserGetByEmployee: "
                        + ex.Message;
                    throw new ApplicationException(strError);
                }
                return dsTmp;
        }

        /// <summary>
        /// Returns a status code instead of throwing: 0 when the procedure reports at least one
        /// affected row, -1 when it reports none, and -100 when any exception occurs.
        /// </summary>
        public int UserInactivate(long RequestingUserID, long UserID)
        {
            int iResult = -1;
            try
            {
                SqlParameter[] arParams = new SqlParameter[2];
                arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
                arParams[0].Value = RequestingUserID;	
                arParams[1]	= new SqlParameter("@UserID", SqlDbType.Int);
                arParams[1].Value = UserID;	

                int returnValue = 0;
                if (m_transaction != null)
                {

                    returnValue = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                        m_transaction, CommandType.StoredProcedure,
                        "UserInactivate", arParams);
                }
                else
                {
                    returnValue = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                        m_connection, CommandType.StoredProcedure,
                        "UserInactivate", arParams);
                }
                
                // ExecuteNonQuery yields the affected-row count. For example, an update touching 1
                // row gives 1, which maps to 0. A count of 0, or -1 when the procedure suppresses
                // row counts, leaves iResult at -1.
                if ( returnValue > 0 ) // SQL Server Update Query return 1.
                    iResult = 0;
            }
            catch( Exception ex )
            {
                // The exception message is written to the Logger at level 4 and then discarded;
                // callers only see -100.
                Logger.Log(ex.Message, 4);
                iResult = -100;
            }
            
            return iResult;
        }

        /// <summary>
        /// Sends the new password to the procedure as an NVarChar(50) parameter. Nothing is
        /// returned, and any SQL error propagates to the caller.
        /// </summary>
        public void UserResetPassword(long RequestingUserID, long UserID, string Pwd)
        {
            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Value = RequestingUserID;	
            arParams[1]	= new SqlParameter("@UserID", SqlDbType.Int);
            arParams[1].Value = UserID;	
            arParams[2]	= new SqlParameter("@Pwd", SqlDbType.NVarChar, 50);
            arParams[2].Value = Pwd;	

            if (m_transaction != null)
            {

                Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "UserResetPassword", arParams);
            }
            else
            {
                Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "UserResetPassword", arParams);
            }

        }

        /// <summary>
        /// Asks the procedure for the requesting user's access rights on one object and returns
        /// them as a string. It returns an empty string when the procedure leaves the output NULL.
        /// </summary>
        public string UserRightsForObject(long RequestingUserID, long ObjectID, ProjectConstants.ObjectTypes ObjectType )
        {
            int iResult  = 0;
            string strRightsResult = "";

            SqlParameter[] arParams = new SqlParameter[4];
            arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Direction  = ParameterDirection.Input;
            arParams[0].Value = RequestingUserID;
            arParams[1]	= new SqlParameter("@ObjectID", SqlDbType.Int);
            arParams[1].Direction  = ParameterDirection.Input;
            arParams[1].Value = ObjectID;	
            arParams[2]	= new SqlParameter("@ObjectType", SqlDbType.Int);
            arParams[2].Direction  = ParameterDirection.Input;
            // The ObjectTypes enum is sent as its underlying int, so the numeric enum values must
            // agree with what the procedure expects.
            arParams[2].Value = (int) ObjectType;	
            // @AccessRights is an output parameter, and its size of 300 caps the string that can
            // come back. Its initial empty value is only a placeholder, because SQL overwrites it.
            arParams[3]	= new SqlParameter("@AccessRights", SqlDbType.NVarChar,300);
            arParams[3].Direction  = ParameterDirection.Output;
            arParams[3].Value = strRightsResult;	

            if (m_transaction != null)
            {
                iResult = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "UserRightsForObject", arParams);
            }
            else
            {
                iResult = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "UserRightsForObject", arParams);
            }

            // Output parameters are read only after ExecuteNonQuery returns. A SQL NULL arrives as
            // DBNull.Value, so this check keeps the empty-string default instead of returning the
            // text of DBNull.
            if (arParams[3].Value != System.DBNull.Value)
            {
                strRightsResult = arParams[3].Value.ToString();
            }
            return strRightsResult;
        }

        public long UserSet(long RequestingUserID, long UserID, long AccountID, 
            string UserName, long LanguageID, ProjectConstants.Roles AccountRole,bool ViewsPrivateStats,bool IsActive,string Email)
        {
            long returnValue  = 0;

            SqlParameter[] arParams = new SqlParameter[9];
            arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Direction  = ParameterDirection.Input;
            arParams[0].Value = RequestingUserID;
            arParams[1]	= new SqlParameter("@UserID", SqlDbType.Int);
            // @UserID is InputOutput: the caller's ID is sent in, and the procedure overwrites it.
            // The value read back after the call becomes the method's result.
            arParams[1].Direction  = ParameterDirection.InputOutput;
            arParams[1].Value = UserID;	
            arParams[2]	= new SqlParameter("@AccountID", SqlDbType.Int);
            arParams[2].Value = AccountID;	
            arParams[3]	= new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
            arParams[3].Value = UserName;	
            arParams[4]	= new SqlParameter("@LanguageID", SqlDbType.Int);
            arParams[4].Value = LanguageID;
            arParams[5]	= new SqlParameter("@AccountRole", SqlDbType.Int);
            arParams[5].Value = AccountRole;	            
            arParams[6]	= new SqlParameter("@ViewsPrivateStats", SqlDbType.Bit);
            arParams[6].Value = ViewsPrivateStats;	
            arParams[7]	= new SqlParameter("@IsActive", SqlDbType.Bit);
            arParams[7].Value = IsActive;	
            arParams[8]	= new SqlParameter("@Email", SqlDbType.NVarChar, 60);
            arParams[8].Value = Email;
            
            try
            {
                if (m_transaction != null)
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(m_transaction,
                        CommandType.StoredProcedure, "UserSet2", arParams);
                }
                else
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(m_connection,
                        CommandType.StoredProcedure, "UserSet2", arParams);
                }
                                
            }
            catch (Exception ex)
            {
                // SQL failures are rewrapped as an ApplicationException that names UserSet2 and
                // carries the original message.
                throw new ApplicationException(
                    "SQLDataProvider.UserSet2 (returnUserID = " + returnValue.ToString() + ") " + ex.Message);
            }
            // The written-back @UserID is unboxed as int and then widened to long. If the
            // procedure leaves it NULL, this cast throws.
            returnValue = (int) arParams[1].Value;

            return returnValue;
        }
            
        /// <summary>
        /// Sets the web-access flag for a target user. It returns 0 when at least one row is
        /// affected and -1 otherwise; SQL errors propagate.
        /// </summary>
        public int SetUserEnableWebAccess(long RequestingUserID, long UserID, 
            bool EnableWebAccess)
        {
            int iResult = -1;
            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Value = RequestingUserID;	
            // The procedure names this parameter @TargetUserID, not @UserID, even though it
            // receives the UserID argument.
            arParams[1]	= new SqlParameter("@TargetUserID", SqlDbType.Int);
            arParams[1].Value = UserID;	
            arParams[2]	= new SqlParameter("@EnableWebAccess", SqlDbType.Bit);
            arParams[2].Value = EnableWebAccess;	

            int returnValue = 0;
            if (m_transaction != null)
            {
                returnValue = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "SetUserEnableWebAccess", arParams);
            }
            else
            {
                returnValue = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "SetUserEnableWebAccess", arParams);
            }

            if ( returnValue > 0 ) // SQL Server Update Query return 1.
                iResult = 0;

            return iResult;
        }

        /// <summary>
        /// Looks a user up by name and returns the value in the first column of the first row as a
        /// long. It returns 0 when no row comes back.
        /// </summary>
        public long GetUserID(string UserName)
        {
            long lReturnValue = 0;
            DataSet tmpSet = new DataSet();
            SqlParameter[] arParams = new SqlParameter[1];
            arParams[0]	= new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
            arParams[0].Value = UserName;	

            // Maps the procedure's first result set into a table named TABLE_USER in an untyped
            // DataSet. That is why Tables[0] and Tables[TABLE_USER] below refer to the same table.
            string[] srcUserTables = {TABLE_USER};

            if(m_transaction != null)
            {
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                    m_transaction, CommandType.StoredProcedure,
                    "UserGetID",
                    tmpSet, srcUserTables, arParams);
            }
            else
            {
                Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                    m_connection, CommandType.StoredProcedure, 
                    "UserGetID", 
                    tmpSet, srcUserTables, arParams);
            }

            // Guards against an empty result. With zero rows the method keeps 0. With one row
            // whose first column is 42, for example, Convert.ToInt64 turns it into 42L.
            if (tmpSet.Tables[0] != null && tmpSet.Tables[0].Rows.Count > 0 
                && tmpSet.Tables[0].Rows[0].ItemArray.Length > 0)
            {
                object itmVal = 
                    tmpSet.Tables[TABLE_USER].Rows[0].ItemArray.GetValue(0);
                lReturnValue = System.Convert.ToInt64(itmVal);
            }
            return lReturnValue;	
            
        }

        /// <summary>
        /// Stores a web ID for the user. It returns 0 when the procedure reports at least one
        /// affected row and -1 otherwise; SQL errors propagate.
        /// </summary>
        public int SetUserWebID(long RequestingUserID, long UserID, long UserWebID)
        {
            int returnValue= -1;

            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0]	= new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Value = RequestingUserID;	
            arParams[1]	= new SqlParameter("@UserID", SqlDbType.Int);
            arParams[1].Value = UserID;	
            arParams[2]	= new SqlParameter("@UserWebID", SqlDbType.Int);
            arParams[2].Value = UserWebID;
            
            int Result = 0;
            if (m_transaction != null)
            {
                Result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "SetUserWebID", arParams);
            }
            else
            {
                Result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "SetUserWebID", arParams);
            }

            if ( Result > 0 ) // SQL Server Update Query return 1.
                returnValue = 0;

            return returnValue;
        }

        public long SystemUserSignIn(string AccountName, string UserName, 
            string Passphrase, string Software, string WindowsUser, 
            string WebSessionID, string Computer, string IPAddress)
        {
            long result = 0;
            try
            {
                DateTime dtNow = DateTime.Now;
                SqlParameter[] arParams = new SqlParameter[9];
                // @LogID is output-only, so its starting value of 0 is not sent; the procedure
                // supplies the real value.
                arParams[0] = new SqlParameter("@LogID", System.Data.SqlDbType.Int);
                arParams[0].Direction = ParameterDirection.Output;
                arParams[0].Value = 0;
                arParams[1] = new SqlParameter("@AccountName", System.Data.SqlDbType.NVarChar, 50);
                arParams[1].Value = AccountName;
                arParams[2] = new SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 50);
                arParams[2].Value = UserName;
                arParams[3] = new SqlParameter("@Passphrase", System.Data.SqlDbType.NVarChar, 50);
                arParams[3].Value = Passphrase;
                arParams[4] = new SqlParameter("@Software", System.Data.SqlDbType.NVarChar, 50);
                arParams[4].Value = Software;
                arParams[5] = new SqlParameter("@WindowsUser", System.Data.SqlDbType.NVarChar, 100);
                arParams[5].Value = WindowsUser;
                arParams[6] = new SqlParameter("@WebSessionID", System.Data.SqlDbType.NVarChar, 100);
                arParams[6].Value = WebSessionID;
                arParams[7] = new SqlParameter("@Computer", System.Data.SqlDbType.NVarChar, 50);
                arParams[7].Value = Computer;
                arParams[8] = new SqlParameter("@IPAddress", System.Data.SqlDbType.NVarChar, 50);
                arParams[8].Value = IPAddress;
                Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection,
                    CommandType.StoredProcedure, "SystemUserSignIn", arParams);
                // The output value is unboxed as int. A NULL @LogID therefore throws here and
                // lands in the catch below.
                result = (int)arParams[0].Value;
            }
            catch (Exception )
            {
            }

            // Because the catch block is empty, any failure, including a rejected sign-in that
            // raises a SQL error, returns 0. Callers must treat 0 as "no sign-in logged".
            return result;
        }

        /// <summary>
        /// Closes the sign-in log entry identified by LogID, recording a reason of up to 200
        /// characters. Errors propagate.
        /// </summary>
        public void SystemUserSignOut(long LogID, string Reason)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@LogID", System.Data.SqlDbType.Int);
            arParams[0].Value = LogID;
            arParams[1] = new SqlParameter("@Reason", System.Data.SqlDbType.NVarChar, 200);
            arParams[1].Value = Reason;
            Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection,
                CommandType.StoredProcedure, "SystemUserSignOut", arParams);
        }


        public long UserSignIn(string AccountName, string UserName, string Passphrase, 
            string Software, string WindowsUser, string WebSessionID, 
            string Computer, string IPAddress, bool AutoSignOut)
        {

            long result = 0;
            try
            {
                DateTime dtNow = DateTime.Now;
                SqlParameter[] arParams = new SqlParameter[11];
                arParams[0] = new SqlParameter("@LogID", System.Data.SqlDbType.Int);
                arParams[0].Direction = ParameterDirection.Output;
                arParams[0].Value = 0;
                arParams[1] = new SqlParameter("@AccountName", System.Data.SqlDbType.NVarChar, 50);
                arParams[1].Value = AccountName;
                arParams[2] = new SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 50);
                arParams[2].Value = UserName;
                arParams[3] = new SqlParameter("@Passphrase", System.Data.SqlDbType.NVarChar, 50);
                arParams[3].Value = Passphrase;
                arParams[4] = new SqlParameter("@Software", System.Data.SqlDbType.NVarChar, 50);
                arParams[4].Value = Software;
                arParams[5] = new SqlParameter("@WindowsUser", System.Data.SqlDbType.NVarChar, 100);
                arParams[5].Value = WindowsUser;
                arParams[6] = new SqlParameter("@WebSessionID", System.Data.SqlDbType.NVarChar, 100);
                arParams[6].Value = WebSessionID;
                arParams[7] = new SqlParameter("@Computer", System.Data.SqlDbType.NVarChar, 50);
                arParams[7].Value = Computer;
                arParams[8] = new SqlParameter("@IPAddress", System.Data.SqlDbType.NVarChar, 50);
                arParams[8].Value = IPAddress;
                arParams[9] = new SqlParameter("@MaxNumOfSignIns", System.Data.SqlDbType.Int);
                // The limit depends on an exact, case-sensitive match on the Software string:
                // "RecalcService" is sent a maximum of 50 concurrent sign-ins, and every other
                // value, including null, is sent 1.
                if (Software == "RecalcService") {
                    arParams[9].Value = 50;
                } else {
                    arParams[9].Value = 1;
                }
                arParams[10] = new SqlParameter("@AutoSignOut", System.Data.SqlDbType.Bit);
                // AutoSignOut is passed straight to the procedure as a bit. What the procedure
                // does with it, together with the limit, is decided on the SQL side.
                arParams[10].Value = AutoSignOut;
                Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection, 
                    CommandType.StoredProcedure, "UserSignIn", arParams);
                result = (int)arParams[0].Value;
            }
            catch (Exception ex)
            {
                // The exception is rethrown to the caller. Because this uses throw ex rather than
                // a bare throw, the stack trace restarts at this line.
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Ends the sign-in log entry returned by UserSignIn, recording the reason. It runs on
        /// Connection, and errors propagate.
        /// </summary>
        public void UserSignOut(long LogID, string Reason)
        {
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@LogID", System.Data.SqlDbType.Int);
            arParams[0].Value = LogID;
            arParams[1] = new SqlParameter("@Reason", System.Data.SqlDbType.NVarChar, 200);
            arParams[1].Value = Reason;
            Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection, 
                CommandType.StoredProcedure, "UserSignOut", arParams);
        }

        /// <summary>
        /// Signs a user out by user ID and software name rather than by log ID. This serves callers
        /// that do not hold the log ID.
        /// </summary>
        public void UserSignOutByUserID(long UserID, string Software, string Reason)
        {
            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
            arParams[0].Value = UserID;
            arParams[1] = new SqlParameter("@Software", System.Data.SqlDbType.NVarChar, 50);
            arParams[1].Value = Software;
            arParams[2] = new SqlParameter("@Reason", System.Data.SqlDbType.NVarChar, 200);
            arParams[2].Value = Reason;
            Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection, 
                CommandType.StoredProcedure, "UserSignOutByUserID", arParams);
        }

        /// <summary>
        /// Signs out by account name and user name for the given software. The name lengths match
        /// the 50-character limits used at sign-in.
        /// </summary>
        public void UserSignOutByAccountUserName(string AccountName, string UserName, 
            string Software, string Reason)
        {
            SqlParameter[] arParams = new SqlParameter[4];
            arParams[0] = new SqlParameter("@AccountName", System.Data.SqlDbType.NVarChar, 50);
            arParams[0].Value = AccountName;
            arParams[1] = new SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 50);
            arParams[1].Value = UserName;
            arParams[2] = new SqlParameter("@Software", System.Data.SqlDbType.NVarChar, 50);
            arParams[2].Value = Software;
            arParams[3] = new SqlParameter("@Reason", System.Data.SqlDbType.NVarChar, 200);
            arParams[3].Value = Reason;
            Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(Connection, 
                CommandType.StoredProcedure, "UserSignOutByAccountUserName", arParams);
        }

        /// <summary>
        /// Deletes the user's employee links and returns ExecuteNonQuery's raw affected-row count.
        /// Unlike the status-code methods above, the count is not mapped to 0 or -1.
        /// </summary>
        public int UserEmployeeDeleteByUserID(long RequestingUserID, long UserID)
        {
            int result = 0;
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
            arParams[0].Value = RequestingUserID;
            arParams[1] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
            arParams[1].Value = UserID;
            if (m_transaction != null)
            {
                result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "UserEmployeeDeleteByUserID", arParams);
            }
            else
            {
                result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "UserEmployeeDeleteByUserID", arParams);
            }
            
            return result;
        }
        /// <summary>
        /// Same as UserEmployeeDeleteByUserID but limited to one company. The raw affected-row
        /// count is returned, so 0 means nothing matched.
        /// </summary>
        public int UserEmployeeDeleteByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID)
        {
            int result = 0;

            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@RequestingUserID", System.Data.SqlDbType.Int);
            arParams[0].Value = RequestingUserID;
            arParams[1] = new SqlParameter("@UserID", System.Data.SqlDbType.Int);
            arParams[1].Value = UserID;
            arParams[2] = new SqlParameter("@CompanyID", System.Data.SqlDbType.Int);
            arParams[2].Value = CompanyID;

            if (m_transaction != null)
            {
                result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_transaction, CommandType.StoredProcedure,
                    "UserEmployeeDeleteByUserIDCompanyID", arParams);
            }
            else
            {
                result = Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                    m_connection, CommandType.StoredProcedure,
                    "UserEmployeeDeleteByUserIDCompanyID", arParams);
            }

            return result;
        }


        /// <summary>
        /// Links a user to an employee within a company through the UserEmployeeSet procedure.
        /// Failures are logged at level 4 and then rethrown as an ApplicationException that carries
        /// the three IDs.
        /// </summary>
        public long UserEmployeeSet(long RequestingUserID, long UserID, long CompanyID, long EmployeeID)
        {

            long returnValue = 0;

            SqlParameter[] arParams = new SqlParameter[4];
            arParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = RequestingUserID;
            arParams[1] = new SqlParameter("@UserID", SqlDbType.Int);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = UserID;
            arParams[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = CompanyID;
            arParams[3] = new SqlParameter("@EmployeeID", SqlDbType.Int);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = EmployeeID;


            try
            {
                if (m_transaction != null)
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                        m_transaction, CommandType.StoredProcedure, "UserEmployeeSet",
                        arParams);
                }
                else
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.ExecuteNonQuery(
                        m_connection, CommandType.StoredProcedure, "UserEmployeeSet",
                        arParams);
                }

            }
            catch (Exception ex)
            {
                // The log entry is written before the new exception is built, so the failure is
                // recorded even if the caller swallows the exception.
                Logger.Log("UserEmployeeSet" + ex.Message, 4);
                throw new ApplicationException(
                    "SQLDataProvider.UserEmployeeSet (UserID = " + UserID.ToString()
                    + ", CompanyID = " + CompanyID.ToString() + ", EmployeeID = " + EmployeeID.ToString()
                    + ") " + ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Fills the user table of a new dsUser with the users linked to employees of the given
        /// company. Errors are rewrapped as an ApplicationException prefixed with the method name.
        /// </summary>
        public Common.dsUser UserEmployeeGetForCompany(long RequestingUserID, long CompanyID)
        {
            Common.dsUser dsTmp = new Common.dsUser();
            try
            {

                SqlParameter[] arParams = new SqlParameter[2];
                arParams[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                arParams[0].Value = RequestingUserID;
                arParams[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
                arParams[1].Value = CompanyID;

                // Only TABLE_USER is mapped here. If the procedure returns any further result
                // sets, FillDataset places them in tables named by its own default scheme rather
                // than a typed table.
                string[] srcTables = { TABLE_USER };

                if (m_transaction != null)
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(
                        m_transaction, "UserEmployeeGetForCompany",
                        dsTmp, srcTables, arParams);
                }
                else
                {
                    Microsoft.ApplicationBlocks.Data.SqlHelper.FillDataset(m_connection,
                        "UserEmployeeGetForCompany", dsTmp,
                        srcTables, arParams);
                }
            }
            catch (Exception ex)
            {
                string strError = "SQLDataProvider.UserEmployeeGetForCompany: "
                    + ex.Message;
                throw new ApplicationException(strError);
            }
            return dsTmp;
        }
	}
} // namespace Prisanor.RENNENEX.DataAccess
