/*
 * Wraps a set of stored procedures for syncing condition write-ups, tracking and clearing deleted
 * items, and managing departments, divisions and employee deletion. Each method fills a fixed-size
 * SqlParameter array and runs one named procedure through SqlHelper. Most methods run on
 * m_transaction when it is set and otherwise on m_connection or the Connection property.
 * SetConditionIsSyncedFlag and the department and division delete and get methods always use
 * Connection and never look at m_transaction. Save methods send the record ID as an InputOutput
 * parameter and return the ID the procedure writes back, while load methods fill one named table
 * of a typed dataset.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
    public partial class SQLDataProvider : IDataProvider, IDisposable
    {

        public long ConditionWriteupSetForSync(long RequestingUserID,
                                           long ConditionWriteupID,
                                           long EmployeeID,
                                           long PostID,
                                           long StatisticID,
                                           int Status,
                                           Int16 ConditionType,
                                           DateTime StartDate,
                                           DateTime GraphEndingDate,
                                           byte GraphPeriod,
                                           string Information,
                                           string Name,
                                           string Steps,
                                           DateTime LastUpdateDate,
                                           long ConditionWriteupWebID)
        {
            long id = 0;
            try
            {
                SqlParameter[] parameters = new SqlParameter[15];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Direction = ParameterDirection.Input;
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
                parameters[1].Direction = ParameterDirection.InputOutput;
                parameters[1].Value = ConditionWriteupID;

                parameters[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                parameters[2].IsNullable = true;
                // Zero means no employee: EmployeeID 0 is sent as DBNull.Value, while 42 is sent
                // as 42.
                if (EmployeeID == 0)
                    parameters[2].Value = DBNull.Value;
                else
                    parameters[2].Value = EmployeeID;

                parameters[3] = new SqlParameter("@PostID", SqlDbType.Int);
                parameters[3].IsNullable = true;
                if (PostID == 0)
                    parameters[3].Value = DBNull.Value;
                else
                    parameters[3].Value = PostID;

                parameters[4] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[4].IsNullable = true;
                if (StatisticID == 0)
                    parameters[4].Value = DBNull.Value;
                else
                    parameters[4].Value = StatisticID;

                parameters[5] = new SqlParameter("@Status", SqlDbType.Int);
                parameters[5].IsNullable = false;
                parameters[5].Value = Status;

                parameters[6] = new SqlParameter("@ConditionType", SqlDbType.SmallInt);
                parameters[6].IsNullable = false;
                parameters[6].Value = ConditionType;

                parameters[7] = new SqlParameter("@StartDate", SqlDbType.DateTime);
                parameters[7].IsNullable = false;
                parameters[7].Value = StartDate;

                parameters[8] = new SqlParameter("@GraphEndingDate", SqlDbType.DateTime);
                parameters[8].IsNullable = true;
                // Any date at or past the maximum is sent as NULL, so a caller can pass that
                // maximum to mean no ending date; an earlier date is sent unchanged.
                if (GraphEndingDate >= ProjectConstants.SQL_SERVER_MAXIMUM_DATE)
                    parameters[8].Value = DBNull.Value;
                else
                    parameters[8].Value = GraphEndingDate;

                parameters[9] = new SqlParameter("@GraphPeriod", SqlDbType.TinyInt);
                parameters[9].IsNullable = false;
                parameters[9].Value = GraphPeriod;

                // Information is capped at 1000 characters and Name at 100, while Steps uses NText
                // with no length given.
                parameters[10] = new SqlParameter("@Information", SqlDbType.NVarChar, 1000);
                parameters[10].IsNullable = true;
                parameters[10].Value = Information;

                parameters[11] = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
                parameters[11].IsNullable = false;
                parameters[11].Value = Name;

                parameters[12] = new SqlParameter("@Steps", SqlDbType.NText);
                parameters[12].IsNullable = true;
                parameters[12].Value = Steps;

                parameters[13] = new SqlParameter("@LastUpdateDate", SqlDbType.DateTime);
                parameters[13].Value = LastUpdateDate;

                parameters[14] = new SqlParameter("@ConditionWriteupWebID", SqlDbType.Int);
                parameters[14].Value = ConditionWriteupWebID;

                // A set m_transaction makes the call part of that transaction; otherwise it runs
                // directly on m_connection.
                if (m_transaction != null)
                {
                    // The scalar result is discarded; only the output value of parameters[1] is
                    // used afterwards.
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "ConditionWriteupSetForSync", parameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "ConditionWriteupSetForSync", parameters);
                }

                // Goes through ToString and int.Parse, so a DBNull output becomes an empty string
                // and int.Parse throws a FormatException, which the catch rethrows.
                id = int.Parse(parameters[1].Value.ToString());
            }
            catch (Exception ex)
            {
                // Rethrows the same exception object; throw ex restarts its stack trace at this
                // line.
                throw ex;
            }
            return id;
        }

        /// <summary>
        /// Stores the web-side ID for a condition write-up and reports success as 0 or failure as
        /// -1. Success means ExecuteNonQuery returned more than zero.
        /// </summary>
        public int SetConditionWriteUpWebID(long RequestingUserID, long ConditionWriteUpID, long ConditionWriteUpWebID)
        {
            int retVal = -1;
            SqlParameter[] parameters = new SqlParameter[3];

            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
            parameters[1].Value = ConditionWriteUpID;

            parameters[2] = new SqlParameter("@ConditionWriteupWebID", SqlDbType.Int);
            parameters[2].Value = ConditionWriteUpWebID;

            int obj_ret = 0;
            if (m_transaction != null)
            {
                obj_ret = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "SetConditionWriteupWebID", parameters);
            }
            else
            {
                obj_ret = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "SetConditionWriteupWebID", parameters);
            }

            // ExecuteNonQuery returns the affected row count, or -1 when the procedure suppresses
            // counts. For example, 1 gives 0, while 0 or -1 leaves -1.
            if (obj_ret > 0)
                retVal = 0;

            return retVal;
        }

        /// <summary>
        /// Sets or clears the synced flag for one condition write-up. It always runs on
        /// this.Connection, even when m_transaction is set, and ignores the scalar result.
        /// </summary>
        public void SetConditionIsSyncedFlag(long RequestingUserID, long ConditionWriteUpID, bool IsSynced)
        {
            SqlParameter[] parameters = new SqlParameter[3];

            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@ConditionWriteupID", SqlDbType.Int);
            parameters[1].Value = ConditionWriteUpID;

            parameters[2] = new SqlParameter("@IsSynced", SqlDbType.Bit);
            parameters[2].Value = IsSynced;

            SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "SetConditionWriteupIsSyncedFlag", parameters);
        }

        /// <summary>
        /// Loads the condition write-ups returned for one company into a new dsCondition, running
        /// inside m_transaction when one is set.
        /// </summary>
        public dsCondition ConditionsLoadForSyncByCompany(long RequestingUserID, long CompanyID)
        {
            dsCondition ds = new dsCondition();
            SqlParameter[] parameters = new SqlParameter[2];

            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;
            parameters[0].Direction = ParameterDirection.Input;

            parameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            parameters[1].Value = CompanyID;
            parameters[1].Direction = ParameterDirection.Input;

            // The procedure's first result set is loaded into the dataset table with this name.
            string[] tables = { TABLE_CONDITION_WRITEUP };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset(m_transaction, "ConditionsLoadForSyncByCompany", ds, tables, parameters);
            }
            else
            {
                SqlHelper.FillDataset(m_connection, "ConditionsLoadForSyncByCompany", ds, tables, parameters);
            }

            return ds;
        }

        /// <summary>
        /// Loads deleted-item rows of one item type, filtered by SinceDate, from
        /// DeletedItemGetItemsNotSynced into a new dsDeletedItem. ItemType is sent as TinyInt, so
        /// its value must fit in 0 to 255.
        /// </summary>
        public dsDeletedItem DeletedItemGetItemsNotSynced(long RequestingUserID, int ItemType, DateTime SinceDate)
        {
            dsDeletedItem ds = new dsDeletedItem();
            try
            {
                SqlParameter[] parameters = new SqlParameter[3];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@ItemType", SqlDbType.TinyInt);
                parameters[1].Value = ItemType;

                parameters[2] = new SqlParameter("@SinceDate", SqlDbType.DateTime);
                parameters[2].Value = SinceDate;


                // Turns off the typed dataset's constraint checks before the fill, so rows that
                // break its keys or relations do not throw during loading.
                ds.EnforceConstraints = false;

                string[] tables = { TABLE_DELETEDITEM };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "DeletedItemGetItemsNotSynced", ds, tables, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "DeletedItemGetItemsNotSynced", ds, tables, parameters);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Has the same parameters and flow as DeletedItemGetItemsNotSynced, but fills from the
        /// DeletedItemGetItems procedure.
        /// </summary>
        public dsDeletedItem DeletedItemGetItems(long RequestingUserID, int ItemType, DateTime SinceDate)
        {
            dsDeletedItem ds = new dsDeletedItem();
            try
            {
                SqlParameter[] parameters = new SqlParameter[3];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@ItemType", SqlDbType.TinyInt);
                parameters[1].Value = ItemType;

                parameters[2] = new SqlParameter("@SinceDate", SqlDbType.DateTime);
                parameters[2].Value = SinceDate;


                ds.EnforceConstraints = false;

                string[] tables = { TABLE_DELETEDITEM };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "DeletedItemGetItems", ds, tables, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "DeletedItemGetItems", ds, tables, parameters);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Runs the DeletedItemCleanUp procedure with only the requesting user, inside
        /// m_transaction when one is set. No value comes back, and errors are rethrown.
        /// </summary>
        public void DeletedItemCleanUp(long RequestingUserID)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[1];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                if (m_transaction != null)
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DeletedItemCleanUp", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "DeletedItemCleanUp", parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs DeletedItemCleanUpValues with a cutoff date; which rows it affects is decided by
        /// the procedure.
        /// </summary>
        public void DeletedItemCleanUpValues(long RequestingUserID, DateTime OlderThanDate)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@OlderThanDate", SqlDbType.DateTime);
                parameters[1].Value = OlderThanDate;

                if (m_transaction != null)
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DeletedItemCleanUpValues", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "DeletedItemCleanUpValues", parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs DeletedItemCleanUpNonWebEnabled for one account. With no try/catch, any
        /// SqlException reaches the caller unchanged.
        /// </summary>
        public void DeletedItemCleanUpNonWebEnabled(long RequestingUserID, long AccountID)
        {
            SqlParameter[] parameters = new SqlParameter[2];

            parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            parameters[0].Value = RequestingUserID;

            parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
            parameters[1].Value = AccountID;

            if (m_transaction != null)
                SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DeletedItemCleanUpNonWebEnabled", parameters);
            else
                SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "DeletedItemCleanUpNonWebEnabled", parameters);

        }

        /// <summary>
        /// Runs DeletedItemSetSynced with the BeforeTime cutoff, inside m_transaction when one is
        /// set. Errors are rethrown.
        /// </summary>
        public void DeletedItemSetSynced(long RequestingUserID, DateTime BeforeTime)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@BeforeTime", SqlDbType.DateTime);
                parameters[1].Value = BeforeTime;

                if (m_transaction != null)
                {
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DeletedItemSetSynced", parameters);
                }
                else
                {
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "DeletedItemSetSynced", parameters);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one department on Connection with no transaction check. The affected row count
        /// is not returned.
        /// </summary>
        public void DepartmentDelete(long DepartmentID)
        {
            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@DepartmentID", SqlDbType.Int);
            parameters[0].Value = DepartmentID;

            SqlHelper.ExecuteNonQuery(this.Connection, CommandType.StoredProcedure, "DepartmentDelete", parameters);
        }

        /// <summary>
        /// Loads the departments of one division into TABLE_DEPARTMENT of a new dsPost, with
        /// constraint checks off. It always runs on Connection.
        /// </summary>
        public dsPost DepartmentGetListByDivisionID(long DivisionID)
        {
            dsPost ds = new dsPost();
            try
            {
                SqlParameter[] parameters = new SqlParameter[1];

                parameters[0] = new SqlParameter("@DivisionID", SqlDbType.Int);
                parameters[0].Value = DivisionID;

                ds.EnforceConstraints = false;

                string[] tables = { TABLE_DEPARTMENT };

                SqlHelper.FillDataset(this.Connection, "DepartmentGetListByDivisionID", ds, tables, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        /// <summary>
        /// Loads one department into TABLE_DEPARTMENT of a new dsPost on Connection. Unlike the
        /// list load, constraint checks stay at the dataset default.
        /// </summary>
        public dsPost DepartmentGet(long DepartmentID)
        {
            dsPost ds = new dsPost();
            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@DepartmentID", SqlDbType.Int);
            parameters[0].Value = DepartmentID;
            parameters[0].Direction = ParameterDirection.Input;

            string[] tables = { TABLE_DEPARTMENT };

            SqlHelper.FillDataset(this.Connection, "DepartmentGet", ds, tables, parameters);

            return ds;
        }

        public long DepartmentSet(long DepartmentID,
                                  long DivisionID,
                                  string DepartmentNumber,
                                  string DepartmentName,
                                  string Product,
                                  int Sequence,
                                  long DepartmentHeadID)
        {
            long retVal = 0;
            try
            {
                SqlParameter[] parameters = new SqlParameter[7];

                parameters[0] = new SqlParameter("@DepartmentID", SqlDbType.Int);
                parameters[0].Value = DepartmentID;
                parameters[0].Direction = ParameterDirection.InputOutput;

                parameters[1] = new SqlParameter("@DivisionID", SqlDbType.Int);
                parameters[1].Value = DivisionID;

                parameters[2] = new SqlParameter("@DepartmentNumber", SqlDbType.NVarChar, 50);
                parameters[2].Value = DepartmentNumber;

                parameters[3] = new SqlParameter("@DepartmentName", SqlDbType.NVarChar, 50);
                parameters[3].Value = DepartmentName;

                parameters[4] = new SqlParameter("@Product", SqlDbType.NVarChar, 1000);
                parameters[4].Value = Product;

                parameters[5] = new SqlParameter("@Sequence", SqlDbType.Int);
                parameters[5].Value = Sequence;

                parameters[6] = new SqlParameter("@DepartmentHeadID", SqlDbType.Int);
                parameters[6].IsNullable = true;

                if (DepartmentHeadID == 0)
                    parameters[6].Value = DBNull.Value;
                else
                    parameters[6].Value = DepartmentHeadID;


                // The order of the branches is reversed from the methods above, but the rule is
                // the same: use the transaction when one exists.
                if (m_transaction == null)
                    SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "DepartmentSet", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DepartmentSet", parameters);

                // The cast only succeeds when the written-back value is a boxed int. DBNull or any
                // other type throws InvalidCastException, which the catch turns into an
                // ApplicationException.
                retVal = (int)parameters[0].Value;
            }
            catch (Exception ex)
            {
                string msg = "DataAccess:SQLDataProvider.DepartmentSet - " + ex.Message;
                throw new ApplicationException(msg);
            }

            return retVal;
        }

        /// <summary>
        /// Sends a division's department ordering as one string of up to 100 characters to
        /// DepartmentSetOrder. The string's format is left to the procedure.
        /// </summary>
        public void DepartmentSetOrder(long DivisionID, string DepartmentIDs)
        {
            try
            {
                // The limit matches the NVarChar(100) parameter below. A null string throws a
                // NullReferenceException here. Both that and the ArgumentException are caught
                // below and re-wrapped as ApplicationException.
                if (DepartmentIDs.Length > 100)
                    throw new ArgumentException("The DepartmentIDs list is too long (max chars = 100).");

                SqlParameter[] parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@DivisionID", SqlDbType.Int);
                parameters[0].Value = DivisionID;
                parameters[0].Direction = ParameterDirection.Input;

                parameters[1] = new SqlParameter("@DepartmentIDs", SqlDbType.NVarChar, 100);
                parameters[1].Value = DepartmentIDs;


                if (m_transaction == null)
                    SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "DepartmentSetOrder", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DepartmentSetOrder", parameters);

            }
            catch (Exception ex)
            {
                string msg = "DataAccess:SQLDataProvider.DepartmentSetOrder - " + ex.Message;
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Deletes one division on Connection, ignoring m_transaction. The row count is not
        /// returned.
        /// </summary>
        public void DivisionDelete(long DivisionID)
        {
            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@DivisionID", SqlDbType.Int);
            parameters[0].Value = DivisionID;

            SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "DivisionDelete", parameters);
        }

        /// <summary>
        /// Loads one division into TABLE_DIVISION of a new dsPost on Connection.
        /// </summary>
        public dsPost DivisionGet(long DivisionID)
        {
            dsPost ds = new dsPost();
            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@DivisionID", SqlDbType.Int);
            parameters[0].Value = DivisionID;
            parameters[0].Direction = ParameterDirection.Input;

            string[] tables = { TABLE_DIVISION };

            SqlHelper.FillDataset(this.Connection, "DivisionGet", ds, tables, parameters);

            return ds;
        }

        /// <summary>
        /// Loads the divisions of one company into TABLE_DIVISION on Connection, with the dataset's
        /// constraint checks left on.
        /// </summary>
        public dsPost DivisionGetListByCompanyID(long CompanyID)
        {
            dsPost ds = new dsPost();
            SqlParameter[] parameters = new SqlParameter[1];

            parameters[0] = new SqlParameter("@CompanyID", SqlDbType.Int);
            parameters[0].Value = CompanyID;

            string[] tables = { TABLE_DIVISION };

            SqlHelper.FillDataset(this.Connection, "DivisionGetListByCompanyID", ds, tables, parameters);

            return ds;
        }

        public long DivisionSet(long DivisionID,
                                long CompanyID,
                                string DivisionNumber,
                                string DivisionName,
                                string Product,
                                int Sequence,
                                long DivisionHeadID,
                                long SeniorExecutiveID,
                                bool IsRaised)
        {
            long retVal = 0;
            try
            {
                SqlParameter[] parameters = new SqlParameter[9];

                parameters[0] = new SqlParameter("@DivisionID", SqlDbType.Int);
                parameters[0].Value = DivisionID;
                parameters[0].Direction = ParameterDirection.InputOutput;

                parameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
                parameters[1].Value = CompanyID;

                parameters[2] = new SqlParameter("@DivisionNumber", SqlDbType.NVarChar, 50);
                parameters[2].Value = DivisionNumber;

                parameters[3] = new SqlParameter("@DivisionName", SqlDbType.NVarChar, 50);
                parameters[3].Value = DivisionName;

                parameters[4] = new SqlParameter("@Product", SqlDbType.NVarChar, 1000);
                parameters[4].Value = Product;

                parameters[5] = new SqlParameter("@Sequence", SqlDbType.Int);
                parameters[5].Value = Sequence;

                parameters[6] = new SqlParameter("@DivisionHeadID", SqlDbType.Int);
                parameters[6].IsNullable = true;

                // For example, DivisionHeadID 0 with SeniorExecutiveID 7 sends NULL for the head
                // and 7 for the executive.
                if (DivisionHeadID == 0)
                    parameters[6].Value = DBNull.Value;
                else
                    parameters[6].Value = DivisionHeadID;


                parameters[7] = new SqlParameter("@SeniorExecutiveID", SqlDbType.Int);
                parameters[7].IsNullable = true;

                if (SeniorExecutiveID == 0)
                    parameters[7].Value = DBNull.Value;
                else
                    parameters[7].Value = SeniorExecutiveID;


                parameters[8] = new SqlParameter("@IsRaised", SqlDbType.Bit);
                parameters[8].Value = IsRaised;


                if (m_transaction == null)
                    SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "DivisionSet", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DivisionSet", parameters);

                // Needs a boxed int from the procedure's output. Anything else throws and is
                // wrapped by the catch.
                retVal = (int)parameters[0].Value;
            }
            catch (Exception ex)
            {
                string msg = "DataAccess:SQLDataProvider.DivisionSet - " + ex.Message;
                throw new ApplicationException(msg);
            }

            return retVal;
        }

        /// <summary>
        /// Works like DepartmentSetOrder for the divisions of a company, with the same
        /// 100-character limit and the same wrapping of every error, including the length check's
        /// ArgumentException.
        /// </summary>
        public void DivisionSetOrder(long CompanyID, string DivisionIDs)
        {
            SqlParameter[] parameters;

            try
            {
                if (DivisionIDs.Length > 100)
                    throw new ArgumentException("The DivisionIDs list is too long (max chars = 100).");

                parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@CompanyID", SqlDbType.Int);
                parameters[0].Value = CompanyID;
                parameters[0].Direction = ParameterDirection.Input;

                parameters[1] = new SqlParameter("@DivisionIDs", SqlDbType.NVarChar, 100);
                parameters[1].Value = DivisionIDs;


                if (m_transaction == null)
                    SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "DivisionSetOrder", parameters);
                else
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "DivisionSetOrder", parameters);

            }
            catch (Exception ex)
            {
                string msg = "DataAccess:SQLDataProvider.DivisionSetOrder - " + ex.Message;
                throw new ApplicationException(msg);
            }
        }

        /// <summary>
        /// Deletes an employee and maps ExecuteNonQuery's count to 0 for success, -300 when exactly
        /// -300 comes back, or -1 otherwise. Exceptions are rethrown, not mapped.
        /// </summary>
        public int EmployeeDelete(long RequestingUserID, long EmployeeID)
        {
            int retVal = -1;
            try
            {
                SqlParameter[] parameters0 = new SqlParameter[2];
                parameters0[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters0[0].Value = RequestingUserID;
                parameters0[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
                parameters0[1].Value = EmployeeID;

                int obj_ret;
                if (m_transaction != null)
                {
                    obj_ret = SqlHelper.ExecuteNonQuery(m_transaction,
                                                   CommandType.StoredProcedure,
                                                   "EmployeeDelete",
                                                   parameters0);
                }
                else
                {
                    obj_ret = SqlHelper.ExecuteNonQuery(m_connection,
                                                   CommandType.StoredProcedure,
                                                   "EmployeeDelete",
                                                   parameters0);
                }
                // For example, 3 rows gives 0 and 0 rows also gives 0. A -1 from suppressed counts
                // falls through both tests and leaves -1.
                if (obj_ret >= 0)
                    retVal = 0;
                else if (obj_ret == -300)
                    retVal = -300;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retVal;
        }

    }
}
