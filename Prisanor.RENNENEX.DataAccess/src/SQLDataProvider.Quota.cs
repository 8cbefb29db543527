/*
 * Maps quota and graph-scale operations of SQLDataProvider onto SQL Server stored procedures
 * through the Data Application Block's SqlHelper. Every method follows the same path. It builds a
 * fixed-size SqlParameter array from its arguments and runs the procedure inside the shared
 * m_transaction when one is open, or directly on a connection otherwise. Any failure is rethrown
 * as an ApplicationException labelled with the method name. The read methods return a new dsQuota
 * whose quota table is filled from the procedure's result set, while the write methods run through
 * ExecuteScalar. Since m_transaction is the only instance state these methods consult, whether
 * calls commit together depends on whether a transaction was opened before they are called.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.DataAccess
{
    public partial class SQLDataProvider : IDataProvider, IDisposable
    {
        /// <summary>
        /// Sends one graph-scale configuration for a statistic to the GraphScaleForSyncSet
        /// procedure: six values for each of seven periods from daily to yearly, plus the requester
        /// and a last-update timestamp. SqlHelper binds the parameters by name, so each quoted name
        /// must match the procedure exactly. Slot order matters only for the index-based read of
        /// the StatisticID output after the call.
        /// </summary>
        public long GraphScaleSettingForSyncSet(long RequestingUserID, long StatisticID, bool DailyIsAutoScale, short DailyVerticalDivisions, decimal DailyTop, decimal DailyBottom, decimal DailyUnitsPerYDivision, decimal DailyViable, bool WeeklyIsAutoScale, short WeeklyVerticalDivisions, decimal WeeklyTop, decimal WeeklyBottom, decimal WeeklyUnitsPerYDivision, decimal WeeklyViable, bool BiWeeklyIsAutoScale, short BiWeeklyVerticalDivisions, decimal BiWeeklyTop, decimal BiWeeklyBottom, decimal BiWeeklyUnitsPerYDivision, decimal BiWeeklyViable, bool SemiMonthlyIsAutoScale, short SemiMonthlyVerticalDivisions, decimal SemiMonthlyTop, decimal SemiMonthlyBottom, decimal SemiMonthlyUnitsPerYDivision, decimal SemiMonthlyViable, bool MonthlyIsAutoScale, short MonthlyVerticalDivisions, decimal MonthlyTop, decimal MonthlyBottom, decimal MonthlyUnitsPerYDivision, decimal MonthlyViable, bool QuarterlyIsAutoScale, short QuarterlyVerticalDivisions, decimal QuarterlyTop, decimal QuarterlyBottom, decimal QuarterlyUnitsPerYDivision, decimal QuarterlyViable, bool YearlyIsAutoScale, short YearlyVerticalDivisions, decimal YearlyTop, decimal YearlyBottom, decimal YearlyUnitsPerYDivision, decimal YearlyViable, DateTime LastUpdateDate)
        {
            SqlParameter[] parameters = null;
            string[] tableNames = null;
            long returnId = 0;

            try
            {
                // Exactly 45 slots are needed: requester and statistic (2), six values for each of
                // seven periods (42), and the last-update date (1). Adding a field to a period
                // means resizing this array and shifting every later index.
                parameters = new SqlParameter[45];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;
                parameters[0].Direction = ParameterDirection.Input;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;
                // InputOutput lets the procedure overwrite the statistic id it was given. The
                // value is read back from this same slot after execution, so this parameter must
                // stay at index 1.
                parameters[1].Direction = ParameterDirection.InputOutput;

                // Each period block repeats the same shape: a Bit auto-scale flag, a SmallInt
                // division count and four decimals. The division counts arrive as C# short values,
                // whose range matches SmallInt exactly.
                parameters[2] = new SqlParameter("@DailyIsAutoScale", SqlDbType.Bit);
                parameters[2].Value = DailyIsAutoScale;

                parameters[3] = new SqlParameter("@DailyVerticalDivisions", SqlDbType.SmallInt);
                parameters[3].Value = DailyVerticalDivisions;

                parameters[4] = new SqlParameter("@DailyTop", SqlDbType.Decimal, 28);
                parameters[4].Value = DailyTop;

                parameters[5] = new SqlParameter("@DailyBottom", SqlDbType.Decimal, 28);
                parameters[5].Value = DailyBottom;

                parameters[6] = new SqlParameter("@DailyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[6].Value = DailyUnitsPerYDivision;

                parameters[7] = new SqlParameter("@DailyViable", SqlDbType.Decimal, 28);
                parameters[7].Value = DailyViable;

                // The weekly block starts at index 8, six slots after daily's start at 2. Each
                // later period starts six further on: 14, 20, 26, 32 and 38.
                parameters[8] = new SqlParameter("@WeeklyIsAutoScale", SqlDbType.Bit);
                parameters[8].Value = WeeklyIsAutoScale;

                parameters[9] = new SqlParameter("@WeeklyVerticalDivisions", SqlDbType.SmallInt);
                parameters[9].Value = WeeklyVerticalDivisions;

                parameters[10] = new SqlParameter("@WeeklyTop", SqlDbType.Decimal, 28);
                parameters[10].Value = WeeklyTop;

                parameters[11] = new SqlParameter("@WeeklyBottom", SqlDbType.Decimal, 28);
                parameters[11].Value = WeeklyBottom;

                parameters[12] = new SqlParameter("@WeeklyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[12].Value = WeeklyUnitsPerYDivision;

                parameters[13] = new SqlParameter("@WeeklyViable", SqlDbType.Decimal, 28);
                parameters[13].Value = WeeklyViable;

                parameters[14] = new SqlParameter("@BiWeeklyIsAutoScale", SqlDbType.Bit);
                parameters[14].Value = BiWeeklyIsAutoScale;

                parameters[15] = new SqlParameter("@BiWeeklyVerticalDivisions", SqlDbType.SmallInt);
                parameters[15].Value = BiWeeklyVerticalDivisions;

                parameters[16] = new SqlParameter("@BiWeeklyTop", SqlDbType.Decimal, 28);
                parameters[16].Value = BiWeeklyTop;

                parameters[17] = new SqlParameter("@BiWeeklyBottom", SqlDbType.Decimal, 28);
                parameters[17].Value = BiWeeklyBottom;

                parameters[18] = new SqlParameter("@BiWeeklyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[18].Value = BiWeeklyUnitsPerYDivision;

                parameters[19] = new SqlParameter("@BiWeeklyViable", SqlDbType.Decimal, 28);
                parameters[19].Value = BiWeeklyViable;

                parameters[20] = new SqlParameter("@SemiMonthlyIsAutoScale", SqlDbType.Bit);
                parameters[20].Value = SemiMonthlyIsAutoScale;

                parameters[21] = new SqlParameter("@SemiMonthlyVerticalDivisions", SqlDbType.SmallInt);
                parameters[21].Value = SemiMonthlyVerticalDivisions;

                parameters[22] = new SqlParameter("@SemiMonthlyTop", SqlDbType.Decimal, 28);
                parameters[22].Value = SemiMonthlyTop;

                parameters[23] = new SqlParameter("@SemiMonthlyBottom", SqlDbType.Decimal, 28);
                parameters[23].Value = SemiMonthlyBottom;

                parameters[24] = new SqlParameter("@SemiMonthlyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[24].Value = SemiMonthlyUnitsPerYDivision;

                parameters[25] = new SqlParameter("@SemiMonthlyViable", SqlDbType.Decimal, 28);
                parameters[25].Value = SemiMonthlyViable;

                parameters[26] = new SqlParameter("@MonthlyIsAutoScale", SqlDbType.Bit);
                parameters[26].Value = MonthlyIsAutoScale;

                parameters[27] = new SqlParameter("@MonthlyVerticalDivisions", SqlDbType.SmallInt);
                parameters[27].Value = MonthlyVerticalDivisions;

                parameters[28] = new SqlParameter("@MonthlyTop", SqlDbType.Decimal, 28);
                parameters[28].Value = MonthlyTop;

                parameters[29] = new SqlParameter("@MonthlyBottom", SqlDbType.Decimal, 28);
                parameters[29].Value = MonthlyBottom;

                parameters[30] = new SqlParameter("@MonthlyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[30].Value = MonthlyUnitsPerYDivision;

                parameters[31] = new SqlParameter("@MonthlyViable", SqlDbType.Decimal, 28);
                parameters[31].Value = MonthlyViable;

                parameters[32] = new SqlParameter("@QuarterlyIsAutoScale", SqlDbType.Bit);
                parameters[32].Value = QuarterlyIsAutoScale;

                parameters[33] = new SqlParameter("@QuarterlyVerticalDivisions", SqlDbType.SmallInt);
                parameters[33].Value = QuarterlyVerticalDivisions;

                parameters[34] = new SqlParameter("@QuarterlyTop", SqlDbType.Decimal, 28);
                parameters[34].Value = QuarterlyTop;

                parameters[35] = new SqlParameter("@QuarterlyBottom", SqlDbType.Decimal, 28);
                parameters[35].Value = QuarterlyBottom;

                parameters[36] = new SqlParameter("@QuarterlyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[36].Value = QuarterlyUnitsPerYDivision;

                parameters[37] = new SqlParameter("@QuarterlyViable", SqlDbType.Decimal, 28);
                parameters[37].Value = QuarterlyViable;

                parameters[38] = new SqlParameter("@YearlyIsAutoScale", SqlDbType.Bit);
                parameters[38].Value = YearlyIsAutoScale;

                parameters[39] = new SqlParameter("@YearlyVerticalDivisions", SqlDbType.SmallInt);
                parameters[39].Value = YearlyVerticalDivisions;

                parameters[40] = new SqlParameter("@YearlyTop", SqlDbType.Decimal, 28);
                parameters[40].Value = YearlyTop;

                parameters[41] = new SqlParameter("@YearlyBottom", SqlDbType.Decimal, 28);
                parameters[41].Value = YearlyBottom;

                parameters[42] = new SqlParameter("@YearlyUnitsPerYDivision", SqlDbType.Decimal, 28);
                parameters[42].Value = YearlyUnitsPerYDivision;

                parameters[43] = new SqlParameter("@YearlyViable", SqlDbType.Decimal, 28);
                parameters[43].Value = YearlyViable;

                // The timestamp takes the last slot, index 44, right after the yearly block that
                // spans indexes 38 to 43.
                parameters[44] = new SqlParameter("@LastUpdateDate", SqlDbType.DateTime);
                parameters[44].Value = LastUpdateDate;

                tableNames = new string[] { TABLE_GRAPH_SCALE_SETTING };

                // A null m_transaction means no transaction is active, so the command runs on its
                // own through the Connection property. Otherwise it is enlisted in the open
                // transaction and commits or rolls back with the other work in it.
                if (m_transaction == null)
                {
                    // The scalar result is discarded; the only output this method uses is the
                    // StatisticID parameter.
                    SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "GraphScaleForSyncSet", parameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "GraphScaleForSyncSet", parameters);
                }

                // Output parameter values can be read once ExecuteScalar returns. The value is
                // unboxed as an int and widened to long, so a DBNull or non-int value here throws
                // and is wrapped by the catch below.
                returnId = (int)parameters[1].Value;
            }
            catch (Exception ex)
            {
                // Only the original message text is carried into the new exception, so callers
                // cannot reach the inner exception's type or stack trace.
                throw new ApplicationException("SQLDataProvider.GraphScaleForSyncSet (StatisticID = "+returnId.ToString()+") " + ex.Message);
            }

            return returnId;
        }

        /// <summary>
        /// Removes the quota identified by statistic, period and ending date through the
        /// QuotaDelete procedure. Nothing is returned, so callers learn of a failure only through
        /// the thrown ApplicationException, not whether any row matched.
        /// </summary>
        public void QuotaDelete(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            SqlParameter[] parameters = null;
            string[] tableNames = null;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[4];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                // Period arrives as an int but is sent as SmallInt, so it must lie between -32768
                // and 32767 for the command to succeed.
                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;

                tableNames = new string[] { TABLE_QUOTA };

                // These methods test for a non-null transaction first and fall back to the
                // m_connection field rather than the Connection property. Both branches run the
                // same procedure with the same parameters.
                if (m_transaction != null)
                {
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "QuotaDelete", parameters);
                }
                else
                {
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "QuotaDelete", parameters);
                }
            }
            catch (Exception ex)
            {
                // The method label is placed before the database's own message text; the original
                // exception object itself is not kept.
                errorMessage = "DataAccess:SQLDataProvider.QuotaDelete - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }
        }

        /// <summary>
        /// Takes the same parameters and follows the same flow as QuotaDelete, but calls the
        /// separate QuotaDeleteForSync procedure. On the C# side the two differ only in the
        /// procedure name and the error label, so callers choose between them by which procedure
        /// they need.
        /// </summary>
        public void QuotaDeleteForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            SqlParameter[] parameters = null;
            string[] tableNames = null;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[4];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;

                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "QuotaDeleteForSync", parameters);
                }
                else
                {
                    SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "QuotaDeleteForSync", parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaDeleteForSync - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }
        }

        /// <summary>
        /// Returns the quota rows that the QuotaGetByStatistic procedure yields for one statistic,
        /// in a new dsQuota. An empty result gives a dataset whose quota table has no rows, not
        /// null.
        /// </summary>
        public dsQuota QuotaGetByStatistic(long RequestingUserID, long StatisticID)
        {
            // A new dataset per call means the caller owns the result and no rows carry over
            // between calls. Its constraints are switched off before filling, so keys, uniqueness
            // or relations declared on the typed dataset are not checked while rows load, and they
            // stay off on the returned object.
            dsQuota dsObject = new dsQuota();
            SqlParameter[] parameters;
            string[] tableNames;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                (dsObject as DataSet).EnforceConstraints = false;

                // The single table name maps the procedure's first result set onto the TABLE_QUOTA
                // table of dsQuota; only that first result set is mapped by name.
                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    // Inside a transaction the fill runs on that transaction's connection, so it
                    // sees changes made earlier in the same transaction that are not yet
                    // committed.
                    SqlHelper.FillDataset(m_transaction, "QuotaGetByStatistic", dsObject, tableNames, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "QuotaGetByStatistic", dsObject, tableNames, parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetByStatistic - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return dsObject;
        }

        /// <summary>
        /// Narrows QuotaGetByStatistic to one period; the dataset handling and error wrapping are
        /// identical.
        /// </summary>
        public dsQuota QuotaGetByStatisticByPeriod(long RequestingUserID, long StatisticID, int Period)
        {
            dsQuota dsObject = new dsQuota();
            SqlParameter[] parameters;
            string[] tableNames;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[3];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                (dsObject as DataSet).EnforceConstraints = false;

                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "QuotaGetByStatisticByPeriod", dsObject, tableNames, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "QuotaGetByStatisticByPeriod", dsObject, tableNames, parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetByStatisticByPeriod - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return dsObject;
        }

        /// <summary>
        /// Narrows the lookup further to one ending date within a period. QuotaGetValue takes the
        /// same four keys but returns a bare scalar instead of a dataset.
        /// </summary>
        public dsQuota QuotaGetByStatisticByPeriodByDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            dsQuota dsObject = new dsQuota();
            SqlParameter[] parameters;
            string[] tableNames;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[4];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;

                (dsObject as DataSet).EnforceConstraints = false;

                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "QuotaGetByStatisticByPeriodByDate", dsObject, tableNames, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "QuotaGetByStatisticByPeriodByDate", dsObject, tableNames, parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetByStatisticByPeriodByDate - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return dsObject;
        }

        /// <summary>
        /// Fetches quotas for one statistic and period between StartDate and EndDate. Both dates
        /// are passed as given, with no check here that StartDate comes first.
        /// </summary>
        public dsQuota QuotaGetByStatisticByPeriodDateRange(long RequestingUserID, long StatisticID, int Period, DateTime StartDate, DateTime EndDate)
        {
            dsQuota dsObject = new dsQuota();
            SqlParameter[] parameters;
            string[] tableNames;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[5];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@StartDate", SqlDbType.DateTime);
                parameters[3].Value = StartDate;

                parameters[4] = new SqlParameter("@EndDate", SqlDbType.DateTime);
                parameters[4].Value = EndDate;

                (dsObject as DataSet).EnforceConstraints = false;

                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "QuotaGetByStatisticByPeriodDateRange", dsObject, tableNames, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "QuotaGetByStatisticByPeriodDateRange", dsObject, tableNames, parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetByStatisticByPeriodDateRange - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return dsObject;
        }

        /// <summary>
        /// Keyed by AccountID rather than by statistic, this returns the quota rows that
        /// QuotaGetNotSynced selects for that account.
        /// </summary>
        public dsQuota QuotaGetNotSynced(long RequestingUserID, long AccountID)
        {
            dsQuota dsObject = new dsQuota();
            SqlParameter[] parameters;
            string[] tableNames;
            string errorMessage;

            try
            {
                parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
                parameters[1].Value = AccountID;

                (dsObject as DataSet).EnforceConstraints = false;

                tableNames = new string[] { TABLE_QUOTA };

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset(m_transaction, "QuotaGetNotSynced", dsObject, tableNames, parameters);
                }
                else
                {
                    SqlHelper.FillDataset(m_connection, "QuotaGetNotSynced", dsObject, tableNames, parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetNotSynced - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return dsObject;
        }

        /// <summary>
        /// Returns the raw scalar from QuotaGetValue: the first column of the first row, null when
        /// the procedure returns no rows, or DBNull.Value when that cell is NULL. Callers must
        /// check for both before converting it.
        /// </summary>
        public object QuotaGetValue(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate)
        {
            SqlParameter[] parameters;
            string errorMessage;
            object returnValue = null;

            try
            {
                parameters = new SqlParameter[4];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;

                // Here the no-transaction branch comes first and uses the Connection property, as
                // the other scalar methods in this file do.
                if (m_transaction == null)
                {
                    returnValue = SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "QuotaGetValue", parameters);
                }
                else
                {
                    returnValue = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "QuotaGetValue", parameters);
                }
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaGetValue - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return returnValue;
        }

        /// <summary>
        /// Writes one quota amount for a statistic, period and ending date through the QuotaSet
        /// procedure. Whether that inserts a new row or updates an existing one is up to the
        /// procedure.
        /// </summary>
        public long QuotaSet(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, decimal Quota)
        {
            SqlParameter[] parameters;
            string errorMessage;
            long returnId = 0;

            try
            {
                parameters = new SqlParameter[5];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;
                
                parameters[4] = new SqlParameter("@Quota", SqlDbType.Decimal);
                parameters[4].Value = Quota;                

                // With a transaction open, the write becomes visible to other connections only
                // when that transaction commits.
                if (m_transaction == null)
                {
                    SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "QuotaSet", parameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "QuotaSet", parameters);
                }

                returnId = (parameters.GetLongLength(0));
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaSet - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return returnId;
        }

        /// <summary>
        /// The sync variant of QuotaSet also sends a LastUpdateDate and takes the quota as object.
        /// A caller can pass DBNull.Value to send a SQL NULL. A plain null reference instead leaves
        /// the parameter without a value, so SQL Server uses the procedure's default for it or
        /// reports it as missing.
        /// </summary>
        public long QuotaSetForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, object QuotaValue, DateTime LastUpdateDate)
        {
            SqlParameter[] parameters;
            string errorMessage;
            long returnId = 0;

            try
            {
                parameters = new SqlParameter[6];

                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;

                parameters[4] = new SqlParameter("@Quota", SqlDbType.Decimal);
                parameters[4].Value = QuotaValue;

                parameters[5] = new SqlParameter("@LastUpdateDate", SqlDbType.DateTime);
                parameters[5].Value = LastUpdateDate;

                if (m_transaction == null)
                {
                    SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "QuotaSetForSync", parameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "QuotaSetForSync", parameters);
                }

                returnId = (parameters.GetLongLength(0));
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaSetForSync - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return returnId;
        }

        /// <summary>
        /// Moves a quota from EndingDate to NewDate by passing both dates to the QuotaReplaceDate
        /// procedure; the statistic and period stay the same.
        /// </summary>
        public long QuotaReplaceDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, DateTime NewDate)
        {
            SqlParameter[] parameters;
            string errorMessage;
            long returnId = 0;

            try
            {
                parameters = new SqlParameter[5];
                parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
                parameters[0].Value = RequestingUserID;

                parameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
                parameters[1].Value = StatisticID;

                parameters[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
                parameters[2].Value = Period;

                parameters[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
                parameters[3].Value = EndingDate;
                
                // The C# argument is NewDate, but the procedure parameter is @NewEndingDate; the
                // quoted name is the one that must match the database.
                parameters[4] = new SqlParameter("@NewEndingDate", SqlDbType.DateTime);
                parameters[4].Value = NewDate;                

                if (m_transaction == null)
                {
                    SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "QuotaReplaceDate", parameters);
                }
                else
                {
                    SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "QuotaReplaceDate", parameters);
                }

                returnId = (parameters.GetLongLength(0));
            }
            catch (Exception ex)
            {
                errorMessage = "DataAccess:SQLDataProvider.QuotaReplaceDate - " + ex.Message;
                throw new ApplicationException(errorMessage);
            }

            return returnId;
        }
    }
}
