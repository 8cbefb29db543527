/*
 * Wraps stored procedures for documents and users, each method building a typed SqlParameter
 * array, running one procedure through SqlHelper and turning the scalar, output parameter or
 * filled dsUser dataset into a plain return value. Every call runs on m_transaction when it is set
 * and otherwise on m_connection, so callers that open a transaction first get all of these reads
 * and writes inside it. Document saving and locking wrap every failure in an ApplicationException
 * that carries context. Most user queries let provider exceptions propagate unchanged, and each
 * boolean check turns the procedure's single scalar into a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;


namespace Prisanor.RENNENEX.DataAccess
{
    public partial class SQLDataProvider : IDataProvider
    {
        #region Public Interface Methods

        public long DocSet(long RequestingUserID, long DocID, long CompanyID, long PostID, string DocName, 
            int DocType, int ViewRights, int EditRights, string DocText)
        {
            // Stays 0 only if the method exits through the exception path, which rethrows, so a
            // normal return always carries the value parsed from @DocID.
            long docID = 0;
            SqlParameter[] parameters;
            object returnValue = null;
            string ErrorMessage;

            try
            {
                // The nine parameters must match DocSet's signature by name. Their order in the
                // array only matters for reading @DocID back through index 1.
                parameters = new SqlParameter[9];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Direction = ParameterDirection.Input;
                parameters[0].Value = RequestingUserID;

                // Declared InputOutput so the procedure can overwrite it with the saved document's
                // ID, which is read back after execution. The long is sent as a SQL int.
                parameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
                parameters[1].Direction = ParameterDirection.InputOutput;
                parameters[1].Value = DocID;

                parameters[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
                parameters[2].Direction = ParameterDirection.Input;
                parameters[2].Value = CompanyID;

                parameters[3] = new SqlParameter("@PostID", SqlDbType.Int);
                parameters[3].Direction = ParameterDirection.Input;
                // A PostID of zero or below is sent as SQL NULL, meaning the document is not tied
                // to a post. For example, PostID = 0 gives DBNull and PostID = 17 gives 17.
                if (PostID <= 0) parameters[3].Value = DBNull.Value;
                else parameters[3].Value = PostID;

                parameters[4] = new SqlParameter("@DocName", SqlDbType.NVarChar, 100);
                parameters[4].Direction = ParameterDirection.Input;
                parameters[4].Value = DocName;

                parameters[5] = new SqlParameter("@DocType", SqlDbType.SmallInt);
                parameters[5].Direction = ParameterDirection.Input;
                parameters[5].Value = DocType;

                parameters[6] = new SqlParameter("@ViewRights", SqlDbType.SmallInt);
                parameters[6].Direction = ParameterDirection.Input;
                parameters[6].Value = ViewRights;

                parameters[7] = new SqlParameter("@EditRights", SqlDbType.SmallInt);
                parameters[7].Direction = ParameterDirection.Input;
                parameters[7].Value = EditRights;

                // A size of -1 declares NVARCHAR(MAX), so the document body is not truncated the
                // way DocName is at 100 characters.
                parameters[8] = new SqlParameter("@DocText", SqlDbType.NVarChar, -1);
                parameters[8].Direction = ParameterDirection.Input;
                parameters[8].Value = DocText;

                // The scalar result is captured but not used for the return value. The ID comes
                // from the output parameter instead.
                if (m_transaction != null)
                {
                    returnValue = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "DocSet", parameters);
                }
                else
                {
                    returnValue = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "DocSet", parameters);
                }

                // Parsing through int means the returned ID must fit in 32 bits, even though the
                // method returns long. A null or non-numeric output would throw here and end up in
                // the catch below.
                docID = int.Parse(parameters[1].Value.ToString());

            }
            catch (Exception ex)
            {
                // Builds a readable suffix from the exception message. A message made up only of
                // an unsigned number is treated as an error code, and any other message is passed
                // through as text.
                ErrorMessage = "";
                uint uiErrorCode = 0;
                // For example, a message of "42" parses and gives "Error #: 42", while "Timeout
                // expired" does not parse and gives "Error : Timeout expired".
                if (uint.TryParse(ex.Message, out uiErrorCode))
                {
                    // This one code is matched and replaced with the access-denied explanation
                    // about document storage permissions on the server.
                    if (uiErrorCode == 0x800A0046)
                    {
                        ErrorMessage = "Error: Access denied (0x800A0046) to either the file or folder where the documents are stored on the server. " +
                        "The user account being used on the server must have full access to the drive and folder where the documents are stored.";
                    }
                    else
                    {
                        ErrorMessage = "Error #: " + ex.Message;
                    }
                }
                else
                {
                    ErrorMessage = "Error : " + ex.Message;
                }

                // The original exception is not attached as an inner exception, so only its
                // message survives in the new exception.
                throw new ApplicationException("Saving document failed. (DocID = " + DocID.ToString() + ") " + ErrorMessage);
            }

            return docID;
        }

        /// <summary>
        /// Asks the DocLock procedure to lock a document for the requesting user and returns the
        /// procedure's integer scalar unchanged, with no interpretation of its meaning here.
        /// Failures are rethrown with a "DataAccess:SQLDataProvider.DocLock" prefix so the source
        /// is visible in logs.
        /// </summary>
        public int DocLock(long RequestingUserID, long DocID)
        {
            int lockSuccess = 0;

            SqlParameter[] parameters;
            string[] tableNames = new string[] { TABLE_DOCUMENT };
            object returnObj;
            string errMessage;
            try
            {
                parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
                parameters[1].Value = DocID;


                if (m_transaction != null)
                {
                    returnObj = SqlHelper.ExecuteScalar(m_transaction, "DocLock", parameters);
                }
                else
                {
                    returnObj = SqlHelper.ExecuteScalar(m_connection, "DocLock", parameters);
                }
                // A null scalar, meaning the procedure selected nothing, leaves the result at 0. A
                // non-numeric scalar would make Convert.ToInt32 throw, and that is wrapped by the
                // catch.
                if (returnObj != null)
                {
                    lockSuccess = Convert.ToInt32(returnObj);
                }
            }
            catch (Exception ex)
            {
                errMessage = "DataAccess:SQLDataProvider.DocLock - " + ex.Message;
                throw new ApplicationException(errMessage);
            }

            return lockSuccess;
        }

        /// <summary>
        /// Mirrors DocLock for the DocReleaseLock procedure, taking the same two IDs and returning
        /// its integer scalar, or 0 when nothing is selected. Callers that lock a document through
        /// DocLock would pair it with this release.
        /// </summary>
        public int DocReleaseLock(long RequestingUserID, long DocID)
        {
            int lockSuccess = 0;

            SqlParameter[] parameters;
            string[] tableNames = new string[] { TABLE_DOCUMENT };
            object returnObj;
            string errMessage;
            try
            {
                parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
                parameters[1].Value = DocID;


                if (m_transaction != null)
                {
                    returnObj = SqlHelper.ExecuteScalar(m_transaction, "DocReleaseLock", parameters);
                }
                else
                {
                    returnObj = SqlHelper.ExecuteScalar(m_connection, "DocReleaseLock", parameters);
                }
                // As in DocLock, a null result gives 0 and a non-numeric one throws inside the
                // try.
                if (returnObj != null)
                {
                    lockSuccess = Convert.ToInt32(returnObj);
                }
            }
            catch (Exception ex)
            {
                errMessage = "DataAccess:SQLDataProvider.DocReleaseLock - " + ex.Message;
                throw new ApplicationException(errMessage);
            }

            return lockSuccess;
        }

        /// <summary>
        /// Checks credentials with IsValidUserEX and returns its scalar as a bool. The passphrase
        /// is expected already hashed and is sent as-is in a 50-character NVARCHAR. There is no
        /// try/catch, so connection or procedure errors reach the caller unwrapped.
        /// </summary>
        public bool IsValidUser(string AccountName, string UserName, string HashedPassphrase)
        {
            bool bValid = false;

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@AccountName", SqlDbType.NVarChar, 50);
            parameters[0].Value = AccountName;

            parameters[1] = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
            parameters[1].Value = UserName;

            parameters[2] = new SqlParameter("@Passphrase", SqlDbType.NVarChar, 50);
            parameters[2].Value = HashedPassphrase;

            object result;
            if (m_transaction != null)
            {
                result = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "IsValidUserEX", parameters);
                // Convert.ToBoolean turns a null scalar into false and a numeric 1 into true. A
                // DBNull or a non-boolean string would throw instead.
                bValid = Convert.ToBoolean(result);
            }
            else
            {
                result = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "IsValidUserEX", parameters);
                bValid = Convert.ToBoolean(result);
            }

            return bValid;
        }

        /// <summary>
        /// Asks IsUserSiteLogIDActive whether the given site log entry is still active for the user
        /// and converts the scalar to a bool. A null result gives false, and errors propagate
        /// unwrapped.
        /// </summary>
        public bool IsUserSignedIn(long RequestingUserID, long SiteLogID)
        {
            bool bValid = false;

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@SiteLogID", SqlDbType.Int);
            parameters[1].Value = SiteLogID;

            if (m_transaction != null)
            {
                object result = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "IsUserSiteLogIDActive", parameters);
                bValid = Convert.ToBoolean(result);
            }
            else
            {
                object result = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "IsUserSiteLogIDActive", parameters);
                bValid = Convert.ToBoolean(result);
            }

            return bValid;
        }

        /// <summary>
        /// Deletes a user through UserDelete. It returns 0 when the command reports at least one
        /// affected row and -1 otherwise, so the caller gets a status code rather than a row count.
        /// </summary>
        public int UserDelete(long RequestingUserID, long UserID)
        {
            int totalRows = -1;

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;

            int rowsAffected;
            if (m_transaction == null) rowsAffected = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "UserDelete", parameters);
            else rowsAffected = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "UserDelete", parameters);

            // For example, 3 affected rows give 0, and 0 rows give -1. ADO.NET also reports -1
            // rows when the procedure suppresses row counts, and that too ends as -1.
            if (rowsAffected > 0) totalRows = 0;

            return totalRows;
        }

        /// <summary>
        /// Reports whether the target user is still linked to other data according to
        /// UserHasRelationships, which callers can check before calling UserDelete.
        /// </summary>
        public bool UserHasRelationships(long RequestingUserID, long TargetUserID)
        {
            // The true default is overwritten whenever the call succeeds. On failure the exception
            // is rethrown, so this default is never returned by itself.
            bool hasRelationship = true; // assume yes until proven otherwise.
            try
            {

                SqlParameter[] parameters = new SqlParameter[2];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@TargetUserID", SqlDbType.Int);
                parameters[1].Value = TargetUserID;

                object returnValue;
                if (m_transaction != null)
                {
                    returnValue = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "UserHasRelationships", parameters);
                    hasRelationship = Convert.ToBoolean(returnValue);
                }
                else
                {
                    returnValue = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "UserHasRelationships", parameters);
                    hasRelationship = Convert.ToBoolean(returnValue);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return hasRelationship;
        }

        /// <summary>
        /// Returns true only when UserIsOnPostFromApp yields a scalar that converts to exactly 1. A
        /// null result, 0 or any other number gives false.
        /// </summary>
        public bool UserIsOnPost(long RequestingUserID, long UserID, long PostID)
        {
            bool bRet = false;

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;

            parameters[2] = new SqlParameter("@PostID", SqlDbType.Int);
            parameters[2].Value = PostID;

            object returnObj = null;
            if (m_transaction == null) returnObj = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "UserIsOnPostFromApp", parameters);
            else returnObj = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "UserIsOnPostFromApp", parameters);

            if (returnObj != null)
            {
                // A non-numeric scalar would make Convert.ToInt32 throw. There is no catch, so
                // that exception reaches the caller.
                if (Convert.ToInt32(returnObj) == 1) bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Checks admin rights for a company through IsUserAccountAdminForCompany, using the same
        /// conversion rules as the other checks. A null scalar gives false, and errors propagate.
        /// </summary>
        public bool UserIsAccountAdminForCompany(long RequestingUserID, long UserID, long CompanyID)
        {
            bool bValid = false;

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;

            parameters[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            parameters[2].Value = CompanyID;

            object result;
            if (m_transaction != null)
            {
                result = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "IsUserAccountAdminForCompany", parameters);
                bValid = Convert.ToBoolean(result);
            }
            else
            {
                result = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "IsUserAccountAdminForCompany", parameters);
                bValid = Convert.ToBoolean(result);
            }

            return bValid;
        }

        /// <summary>
        /// Checks admin rights for an account through IsUserAccountAdminForAccount. Unlike the
        /// company check, it parses the scalar's text instead of converting it.
        /// </summary>
        public bool UserIsAccountAdminForAccount(long RequestingUserID, long UserID, long AccountID)
        {
            bool bValid = false;

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;

            parameters[2] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[2].Value = AccountID;

            if (m_transaction != null)
            {
                // bool.Parse accepts only "True" or "False" text, ignoring case, so a bit result
                // works but an integer 1 would throw a FormatException. A null scalar would throw
                // on ToString.
                bValid = bool.Parse(SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "IsUserAccountAdminForAccount", parameters).ToString());
            }
            else
            {
                bValid = bool.Parse(SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "IsUserAccountAdminForAccount", parameters).ToString());
            }

            return bValid;
        }

        /// <summary>
        /// Loads one user's rows from UserGet into a new typed dsUser under TABLE_USER. It returns
        /// an empty dataset rather than null when no row matches.
        /// </summary>
        public dsUser UserGet(long RequestingUserID, long UserID)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;
            parameters[1].Direction = ParameterDirection.Input;

            // Turning off constraint checks lets the typed dataset accept result rows that omit
            // columns or related rows its schema would otherwise require.
            ds.EnforceConstraints = false;
            string[] tableNames = new string[] { TABLE_USER };

            if (m_transaction == null) SqlHelper.FillDataset(m_connection, "UserGet", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_transaction, "UserGet", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Loads the user tied to a log entry through UserGetByLogID, with constraints disabled as
        /// in UserGet. Unlike most calls here it sends no requesting-user ID.
        /// </summary>
        public dsUser UserGetByLogID(long LogID)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@LogID", SqlDbType.Int);
            parameters[0].Value = LogID;
            parameters[0].Direction = ParameterDirection.Input;

            ds.EnforceConstraints = false;
            string[] tableNames = new string[] { TABLE_USER };

            if (m_transaction == null) SqlHelper.FillDataset(m_connection, "UserGetByLogID", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_transaction, "UserGetByLogID", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Returns UserGetActivePostCount's scalar as an int. The -1 start value is always replaced
        /// on success, because a failed parse or a null result throws rather than returning it.
        /// </summary>
        public int UserGetActivePostCount(long RequestingUserID, long UserID)
        {
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@UserID", SqlDbType.Int);
            parameters[1].Value = UserID;

            int iRetVal = -1;
            // Without a transaction this call goes through the Connection property rather than the
            // m_connection field that the other methods use.
            if (m_transaction == null) iRetVal = int.Parse(SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "UserGetActivePostCount", parameters).ToString());
            else iRetVal = int.Parse(SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "UserGetActivePostCount", parameters).ToString());

            return iRetVal;
        }

        /// <summary>
        /// Looks a user up by account and user name, each sent as a 50-character NVARCHAR.
        /// Constraint checks stay enabled here, unlike UserGet, so rows that break the dsUser
        /// schema would fail the fill.
        /// </summary>
        public dsUser UserGetByName(long RequestingUserID, string AccountName, string UserName)
        {
            dsUser ds = new dsUser();
            string ErrMsg;
            try
            {
                SqlParameter[] parameters = new SqlParameter[3];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@AccountName", SqlDbType.NVarChar, 50);
                parameters[1].Value = AccountName;

                parameters[2] = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
                parameters[2].Value = UserName;


                string[] tableNames = new string[] { TABLE_USER };

                if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetByName", ds, tableNames, parameters);
                else SqlHelper.FillDataset(m_connection, "UserGetByName", ds, tableNames, parameters);

            }
            catch (Exception ex)
            {
                // The wrapped message keeps only the original text behind a method-name prefix,
                // and the original exception is not attached.
                ErrMsg = "SQLDataProvider.UserGetByName: " + ex.Message;
                throw new ApplicationException(ErrMsg);
            }

            return ds;
        }

        /// <summary>
        /// Fills dsUser with the user list that UserGetList returns for the requesting user. Any
        /// filtering by that user is left to the procedure.
        /// </summary>
        public dsUser UserGetList(long RequestingUserID)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[1];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            string[] tableNames = new string[] { TABLE_USER };
            if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetList", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_connection, "UserGetList", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Fills dsUser with the users UserGetListHasRoleInCompany returns for one company.
        /// </summary>
        public dsUser UserGetListHasRoleInCompany(long RequestingUserID, long CompanyID)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            parameters[1].Value = CompanyID;
            parameters[1].Direction = ParameterDirection.Input;

            string[] tableNames = new string[] { TABLE_USER };
            if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetListHasRoleInCompany", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_connection, "UserGetListHasRoleInCompany", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Lists an account's users through UserGetListByAccountID, translating the filter enum
        /// into the integer code the procedure expects.
        /// </summary>
        public dsUser UserGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[1].Value = AccountID;
            parameters[1].Direction = ParameterDirection.Input;

            parameters[2] = new SqlParameter("@ShowFilter", SqlDbType.Int);
            // Mapping: Disabled sends 0, Enabled sends 1 and Super_Admin sends 2. Any other enum
            // value leaves the parameter's Value unset, so no value is supplied for @ShowFilter.
            switch (ShowFilter)
            {
                case ProjectConstants.ShowFilterType.Disabled:
                    {
                        parameters[2].Value = 0;
                        break;
                    }
                case ProjectConstants.ShowFilterType.Enabled:
                    {
                        parameters[2].Value = 1;
                        break;
                    }
                case ProjectConstants.ShowFilterType.Super_Admin:
                    {
                        parameters[2].Value = 2;
                        break;
                    }
            }
            parameters[2].Direction = ParameterDirection.Input;

            string[] tableNames = new string[] { TABLE_USER };
            if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetListByAccountID", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_connection, "UserGetListByAccountID", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Same inputs and filter mapping as UserGetListByAccountID, but it calls the NamesOnly
        /// procedure. Constraint checks stay on, so the dsUser schema must tolerate the reduced
        /// columns.
        /// </summary>
        public dsUser UserGetListByAccountIDNamesOnly(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[1].Value = AccountID;
            parameters[1].Direction = ParameterDirection.Input;

            parameters[2] = new SqlParameter("@ShowFilter", SqlDbType.Int);
            // Must stay in step with the mapping in UserGetListByAccountID. Disabled is 0, Enabled
            // is 1 and Super_Admin is 2, and any other value leaves @ShowFilter without a value.
            switch (ShowFilter)
            {
                case ProjectConstants.ShowFilterType.Disabled:
                    {
                        parameters[2].Value = 0;
                        break;
                    }
                case ProjectConstants.ShowFilterType.Enabled:
                    {
                        parameters[2].Value = 1;
                        break;
                    }
                case ProjectConstants.ShowFilterType.Super_Admin:
                    {
                        parameters[2].Value = 2;
                        break;
                    }
            }
            parameters[2].Direction = ParameterDirection.Input;

            string[] tableNames = new string[] { TABLE_USER };
            if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetListByAccountIDNamesOnly", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_connection, "UserGetListByAccountIDNamesOnly", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Fills dsUser with the users that UserGetExternalList returns for the given account.
        /// </summary>
        public dsUser UserGetExternalList(long RequestingUserID, long AccountID)
        {
            dsUser ds = new dsUser();

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[1].Value = AccountID;
            parameters[1].Direction = ParameterDirection.Input;

            string[] tableNames = new string[] { TABLE_USER };
            if (m_transaction != null) SqlHelper.FillDataset(m_transaction, "UserGetExternalList", ds, tableNames, parameters);
            else SqlHelper.FillDataset(m_connection, "UserGetExternalList", ds, tableNames, parameters);

            return ds;
        }

        /// <summary>
        /// Returns the active user count for an account from UserGetActiveCountByAccountID, parsed
        /// as a long.
        /// </summary>
        public long UserGetActiveCountByAccountID(long RequestingUserID, long AccountID)
        {
            long retVal = 0;

            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[1].Value = AccountID;
            parameters[1].Direction = ParameterDirection.Input;

            // The scalar is converted to text and parsed, so a null result throws a
            // NullReferenceException and a non-numeric one throws a FormatException. Neither is
            // caught here.
            if (m_transaction != null) retVal = long.Parse(SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "UserGetActiveCountByAccountID", parameters).ToString());
            else retVal = long.Parse(SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "UserGetActiveCountByAccountID", parameters).ToString());

            return retVal;
        }

        #endregion
    }
}
