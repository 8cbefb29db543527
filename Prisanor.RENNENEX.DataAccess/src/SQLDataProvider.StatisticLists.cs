/*
 * Loads lists of statistic rows for a user, group, note, report or post by running a named stored
 * procedure and filling a new dsStatistic. Every method follows the same path: it builds an array
 * of parameters, copies its arguments into them, then calls SqlHelper.FillDataset with the single
 * table name TABLE_STATISTIC, so the rows land in that table. The shared m_transaction and
 * m_connection fields decide where the command runs, and an open transaction takes precedence over
 * the plain connection. Any failure is rethrown as ApplicationException whose message starts with
 * the failing method's name.
 */
namespace Prisanor.RENNENEX.DataAccess
{
    using System;
    using System.Data;
    using System.Data.SqlClient;


    using Prisanor.RENNENEX.Common;

    using Microsoft.ApplicationBlocks.Data;



    public partial class SQLDataProvider: IDataProvider, IDisposable
    {
        /// <summary>
        /// Runs StatisticGetListByGroupIDForEntry for the requesting user, group and company and
        /// returns the filled dataset. When no rows match, the caller gets the dataset with an
        /// empty statistic table rather than null.
        /// </summary>
        public dsStatistic StatisticGetListByGroupIDForEntry(long RequestingUserID, long GroupID, long CompanyID)
        {
            // A fresh dataset is built on every call, so rows from one call never mix with those
            // of an earlier one.
            dsStatistic ds = new dsStatistic();
            try
            {
                // The array is passed to the SqlHelper overload that takes a procedure name and a
                // list of values. That overload binds each value by position to the procedure's
                // discovered parameters, so this order has to match the order the procedure
                // declares.
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@RequestingUserID", SqlDbType.Int), 
                    new SqlParameter("@GroupID", SqlDbType.Int),
                    new SqlParameter("@CompanyID", SqlDbType.Int) };
                // Input is already the default direction of a new SqlParameter, so this line
                // leaves behavior as it would be without it. The other parameters are input as
                // well.
                paramArray[0].Direction = ParameterDirection.Input;

                // The long arguments are converted when the command executes. A conversion failure
                // there surfaces through the catch below like any other database error.
                paramArray[0].Value = RequestingUserID;
                paramArray[1].Value = GroupID;
                paramArray[2].Value = CompanyID;

                // With constraint checking off, the fill loads rows that break the typed dataset's
                // keys, non-null columns or relations instead of throwing. Only this method and
                // the NoteID and ReportID lookups relax it; the others keep the dataset's default.
                ds.EnforceConstraints = false;
                // The one name maps the procedure's first result set onto the TABLE_STATISTIC
                // table of the typed dataset instead of a default-named table.
                string[] strArray = new string[] {TABLE_STATISTIC};

                // While a transaction is open, the command runs inside it. That way the read sees
                // the transaction's uncommitted changes, and ADO.NET does not reject it, as it
                // does with commands that are not enlisted in a connection's pending local
                // transaction.
                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByGroupIDForEntry", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByGroupIDForEntry", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                // The message is prefixed with the method name. For example, an inner message
                // "Timeout expired." reaches the caller as
                // "DataAccess:SQLDataProvider.StatisticGetListByGroupIDForEntry - Timeout
                // expired."
                string message = "DataAccess:SQLDataProvider.StatisticGetListByGroupIDForEntry - " + exception.Message;
                // Only the text is carried over. The original exception is not attached as
                // InnerException, so its type and stack trace do not reach the caller.
                throw new ApplicationException(message);
            }
            return ds;
        }



        /// <summary>
        /// Loads the statistics linked to one note. Only the note id is sent, with no requesting
        /// user or company, so any narrowing is left to the procedure.
        /// </summary>
        public dsStatistic StatisticGetListByNoteID(long NoteID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] {
                    new SqlParameter("@NoteID", SqlDbType.Int) };

                paramArray[0].Value = NoteID;

                // Relaxed in the same way as the group lookup, so rows that fail the typed
                // dataset's constraints still load.
                ds.EnforceConstraints = false;

                string[] strArray = new string[] {TABLE_STATISTIC};

                // The same transaction-first choice as in every method here keeps this read inside
                // an open unit of work.
                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByNoteID", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByNoteID", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByNoteID - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// This has the same three-value shape as the group lookup, with the report id second.
        /// Because values bind by position, swapping ReportID and CompanyID in the array would send
        /// each one to the other's parameter.
        /// </summary>
        public dsStatistic StatisticGetListByReportID(long RequestingUserID, long ReportID, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@RequestingUserID", SqlDbType.Int), 
                    new SqlParameter("@ReportID", SqlDbType.Int),
                    new SqlParameter("@CompanyID", SqlDbType.Int) 
                };
                paramArray[0].Direction = ParameterDirection.Input;

                paramArray[0].Value = RequestingUserID;
                paramArray[1].Value = ReportID;
                paramArray[2].Value = CompanyID;

                // This is the last of the three methods that switch constraint checking off before
                // filling.
                ds.EnforceConstraints = false;
                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByReportID", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByReportID", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByReportID - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// Constraint checking stays at the dataset's default here. If the default enforces
        /// constraints, a returned row that breaks a dsStatistic constraint makes the fill throw,
        /// and the caller receives that as ApplicationException from the catch below.
        /// </summary>
        public dsStatistic StatisticGetListByUserID(long RequestingUserID, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@RequestingUserID", SqlDbType.Int),
                    new SqlParameter("@CompanyID", SqlDbType.Int)
                };

                // Two values are sent, user then company, matching the array order above.
                paramArray[0].Value = RequestingUserID;
                paramArray[1].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByUserID", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByUserID", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByUserID - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// Sends only the requesting user, with no company, unlike StatisticGetListByUserID, which
        /// also passes a company.
        /// </summary>
        public dsStatistic StatisticGetListByUserIDOwnOnly(long RequestingUserID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] { 
                    new SqlParameter("@RequestingUserID", SqlDbType.Int) };

                paramArray[0].Value = RequestingUserID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByUserIDOwnOnly", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByUserIDOwnOnly", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByUserIDOwnOnly - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// GraphType arrives as an int, so unlike the id arguments it needs no narrowing. It is
        /// passed through as the second value.
        /// </summary>
        public dsStatistic StatisticGetListByUserIDGraphType(long RequestingUserID, int GraphType, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@RequestingUserID", SqlDbType.Int), 
                    new SqlParameter("@GraphType", SqlDbType.Int),
                    new SqlParameter("@CompanyID", SqlDbType.Int)
                };

                paramArray[0].Value = RequestingUserID;
                paramArray[1].Value = GraphType;
                paramArray[2].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByUserIDGraphType", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByUserIDGraphType", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByUserIDGraphType - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        public dsStatistic StatisticGetListByUserIDGraphTypePeriodType(long UserID, int GraphType, int PeriodType)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@UserID", SqlDbType.Int), 
                        new SqlParameter("@GraphType", SqlDbType.Int), 
                        new SqlParameter("@PeriodType", SqlDbType.Int) };

                paramArray[0].Value = UserID;
                paramArray[1].Value = GraphType;
                paramArray[2].Value = PeriodType;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByUserIDGraphTypePeriodType", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByUserIDGraphTypePeriodType", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListByUserIDGraphTypePeriodType - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// The company-scoped form of the previous lookup. It sends four values in the order user,
        /// graph type, period type, company.
        /// </summary>
        public dsStatistic StatisticGetListByUserIDGraphTypePeriodTypeCompanyID(long RequestingUserID, int GraphType, int PeriodType, 
            long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@RequestingUserID", SqlDbType.Int), 
                        new SqlParameter("@GraphType", SqlDbType.Int), 
                        new SqlParameter("@PeriodType", SqlDbType.Int),
                        new SqlParameter("@CompanyID", SqlDbType.Int) 
                    };

                paramArray[0].Value = RequestingUserID;
                paramArray[1].Value = GraphType;
                paramArray[2].Value = PeriodType;
                paramArray[3].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListByUserIDGraphTypePeriodTypeCompanyID", ds, 
                        strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListByUserIDGraphTypePeriodTypeCompanyID", ds, 
                        strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                // The message is built across several lines only for length. The result has the
                // same prefix-plus-message form as the other methods.
                string message = 
                    "DataAccess:SQLDataProvider.StatisticGetListByUserIDGraphTypePeriodTypeCompanyID - " 
                    + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }


        /// <summary>
        /// Sends five values, user, graph type, period type, role and company, in that order.
        /// RoleID is an int like the two type arguments.
        /// </summary>
        public dsStatistic StatisticGetListForUserUpdate(long UserID, int GraphType, int PeriodType, int RoleID, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@UserID", SqlDbType.Int), 
                        new SqlParameter("@GraphType", SqlDbType.Int), 
                        new SqlParameter("@PeriodType", SqlDbType.Int),
                        new SqlParameter("@RoleID", SqlDbType.Int),
                        new SqlParameter("@CompanyID", SqlDbType.Int)
                    };

                paramArray[0].Value = UserID;
                paramArray[1].Value = GraphType;
                paramArray[2].Value = PeriodType;
                paramArray[3].Value = RoleID;
                paramArray[4].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListForUserUpdate", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListForUserUpdate", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListForUserUpdate - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }


        public dsStatistic StatisticGetListForUserQuotaUpdate(long UserID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                // This array differs from the others only by its variable name. It is built and
                // passed the same way.
                SqlParameter[] parameterArray = new SqlParameter[] {
                    new SqlParameter("@RequestingUserID", SqlDbType.Int) };

                parameterArray[0].Value = UserID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListForUserQuotaUpdate", ds, strArray, parameterArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListForUserQuotaUpdate", ds, strArray, parameterArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListForUserQuotaUpdate - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        public dsStatistic StatisticGetListForUserQuotaUpdateByCompanyID(long UserID, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] parameterArray = new SqlParameter[] { 
                    new SqlParameter("@RequestingUserID", SqlDbType.Int), 
                    new SqlParameter("@CompanyID", SqlDbType.Int) 
                };

                parameterArray[0].Value = UserID;
                parameterArray[1].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListForUserQuotaUpdateByCompanyID", ds, strArray, parameterArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListForUserQuotaUpdateByCompanyID", ds, strArray, parameterArray);
                }
            }
            catch (Exception exception)
            {
                // The prefix names the ByCompanyID variant, which keeps its errors apart from
                // those of the user-only quota lookup in logs.
                string message = "DataAccess:SQLDataProvider.StatisticGetListForUserQuotaUpdateByCompanyID - " 
                    + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }


        public dsStatistic StatisticGetListForUserValueUpdate(long UserID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] parameterArray = new SqlParameter[] { 
                    new SqlParameter("@RequestingUserID", SqlDbType.Int) };

                parameterArray[0].Value = UserID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListForUserValueUpdate", ds, strArray, parameterArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListForUserValueUpdate", ds, strArray, parameterArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatisticGetListForUserValueUpdate - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }


        /// <summary>
        /// The company-scoped variant of the value update lookup. It sends the user and then the
        /// company.
        /// </summary>
        public dsStatistic StatisticGetListForUserValueUpdateByCompanyID(long UserID, long CompanyID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] parameterArray = new SqlParameter[] { 
                    new SqlParameter("@RequestingUserID", SqlDbType.Int),
                new SqlParameter("@CompanyID", SqlDbType.Int) 
                };

                parameterArray[0].Value = UserID;
                parameterArray[1].Value = CompanyID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatisticGetListForUserValueUpdateByCompanyID", 
                        ds, strArray, parameterArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatisticGetListForUserValueUpdateByCompanyID", 
                        ds, strArray, parameterArray);
                }
            }
            catch (Exception exception)
            {
                // The prefix again names this exact method, so an error message shows which of the
                // two value update lookups failed.
                string message = "DataAccess:SQLDataProvider.StatisticGetListForUserValueUpdateByCompanyID - " 
                    + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        public dsStatistic StatListUserCanEnterValuesForByGroup(long UserID, long GroupID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@UserID", SqlDbType.Int), 
                    new SqlParameter("@GroupID", SqlDbType.Int)
                    };

                // The user is first and the group second. Swapping them would pass each id into
                // the other's slot.
                paramArray[0].Value = UserID;
                paramArray[1].Value = GroupID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatListUserCanEnterValuesForByGroup", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatListUserCanEnterValuesForByGroup", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatListUserCanEnterValuesForByGroup - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// The post form of the same lookup. The post id takes the second position that the group
        /// id held.
        /// </summary>
        public dsStatistic StatListUserCanEnterValuesForByPost(long UserID, long PostID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@UserID", SqlDbType.Int), 
                    new SqlParameter("@PostID", SqlDbType.Int)
                    };

                // Both values are longs converted at execution, like the ids in the methods above.
                paramArray[0].Value = UserID;
                paramArray[1].Value = PostID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatListUserCanEnterValuesForByPost", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatListUserCanEnterValuesForByPost", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatListUserCanEnterValuesForByPost - " + exception.Message;
                throw new ApplicationException(message);
            }
            return ds;
        }

        /// <summary>
        /// The report form of the same lookup. The report id is the second value, after the user.
        /// </summary>
        public dsStatistic StatListUserCanEnterValuesForByReport(long UserID, long ReportID)
        {
            dsStatistic ds = new dsStatistic();
            try
            {
                SqlParameter[] paramArray = new SqlParameter[] 
                    { new SqlParameter("@UserID", SqlDbType.Int), 
                    new SqlParameter("@ReportID", SqlDbType.Int)
                    };

                paramArray[0].Value = UserID;
                paramArray[1].Value = ReportID;

                string[] strArray = new string[] {TABLE_STATISTIC};

                // The transaction check is the same as in every other method. It keeps this read
                // consistent with pending changes.
                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "StatListUserCanEnterValuesForByReport", ds, strArray, paramArray);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "StatListUserCanEnterValuesForByReport", ds, strArray, paramArray);
                }
            }
            catch (Exception exception)
            {
                string message = "DataAccess:SQLDataProvider.StatListUserCanEnterValuesForByReport - " + exception.Message;
                throw new ApplicationException(message);
            }
            // The dataset is returned only on success. Any failure ends in the throw above, so
            // callers never receive a partly filled dataset.
            return ds;
        }
    }
}
