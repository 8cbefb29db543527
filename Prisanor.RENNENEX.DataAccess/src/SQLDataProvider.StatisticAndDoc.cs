/*
 * Wraps the stored procedures for statistics, statistic groups and documents. Every method fills a
 * SqlParameter array and hands it to SqlHelper, running on m_transaction when one is set and on
 * m_connection otherwise. That shared pair of fields decides whether a call commits on its own or
 * joins the caller's open transaction. The "Set" methods read an ID back from an InputOutput
 * parameter. The Doc methods return datasets or scalar values. Error handling differs by method:
 * some wrap failures in ApplicationException, DocDelete logs them and returns a code, and a few
 * let exceptions pass through unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	public partial class SQLDataProvider:IDataProvider, IDisposable
	{
#region 3.6 Statistic

    public long StatisticSet(long RequestingUserID, long StatisticID, 
        long CompanyID, string Abbreviation, string Name, long PostID, long GraphType, 
        int UnitType, int NumDecPlaces, string NumberPrefix,  string Measurement, int Period, 
        string SumByCategory, string Category, string Description, 
        bool InformationCenter, bool UpsideDown, bool AddsValues, bool RandomPeriod, 
        int EntryOrder, int DisplayOrder, DateTime LastRecalcTime, 
        bool CombinationMatchScales, 
        int CombinationGraphType,
        long CombinationStat1ID, int CombinationStat1ShiftLeftDays,
        long CombinationStat2ID, int CombinationStat2ShiftLeftDays,
        long CombinationStat3ID, int CombinationStat3ShiftLeftDays,
        long CombinationStat4ID, int CombinationStat4ShiftLeftDays,
        bool IsPrivate,  bool IsActive)
    {
        // Stays 0 only if an exception is thrown, and then it is never returned because the catch
        // rethrows.
        long returnValue = 0;
        
        try
        {
            // One slot per procedure parameter, indexes 0 to 33. Index 1 is read back after
            // execution, so @StatisticID must stay at that position if parameters are added or
            // reordered.
            SqlParameter[] sqlparameters = new SqlParameter[34];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Direction = ParameterDirection.Input;
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
            // InputOutput lets the procedure overwrite the value it was given; the method's result
            // comes from this parameter, not from the scalar result.
            sqlparameters[1].Direction = ParameterDirection.InputOutput;
            sqlparameters[1].Value = StatisticID;
            sqlparameters[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlparameters[2].Value = CompanyID;
            sqlparameters[3] = new SqlParameter("@PostID", SqlDbType.Int);
            // Zero or negative means "no post": PostID 0 goes out as NULL, PostID 17 goes out as
            // 17.
            if (PostID > 0)
                sqlparameters[3].Value = PostID;
            else
                sqlparameters[3].Value = DBNull.Value;
            // The declared size caps what is sent for input strings; an Abbreviation longer than
            // 50 characters is cut to 50 by ADO.NET rather than rejected.
            sqlparameters[4] = new SqlParameter("@Abbreviation", SqlDbType.NVarChar, 50);
            sqlparameters[4].Value = Abbreviation;
            sqlparameters[5] = new SqlParameter("@Name", SqlDbType.NVarChar, 50);
            sqlparameters[5].Value = Name;
            sqlparameters[6] = new SqlParameter("@GraphType", SqlDbType.Int);
            sqlparameters[6].Value = GraphType;
            sqlparameters[7] = new SqlParameter("@UnitType", SqlDbType.Int);
            sqlparameters[7].Value = UnitType;
            sqlparameters[8] = new SqlParameter("@NumDecPlaces", SqlDbType.Int);
            sqlparameters[8].Value = NumDecPlaces;
            // Only 4 characters of NumberPrefix are sent; the other string sizes below (20, 30,
            // 1000) cap their fields the same way.
            sqlparameters[9] = new SqlParameter("@NumberPrefix", SqlDbType.NVarChar, 4);
            sqlparameters[9].Value = NumberPrefix;
            sqlparameters[10] = new SqlParameter("@Measurement", SqlDbType.NVarChar, 20);
            sqlparameters[10].Value = Measurement;
            sqlparameters[11] = new SqlParameter("@Period", SqlDbType.Int);
            sqlparameters[11].Value = Period;
            sqlparameters[12] = new SqlParameter("@SumByCategory", SqlDbType.NVarChar, 30);
            sqlparameters[12].Value =  SumByCategory;
            sqlparameters[13] = new SqlParameter("@Category", SqlDbType.NVarChar, 30);
            sqlparameters[13].Value =  Category;
            sqlparameters[14] = new SqlParameter("@Description", SqlDbType.NVarChar, 1000);
            sqlparameters[14].Value =  Description;
            sqlparameters[15] = new SqlParameter("@InformationCenter", SqlDbType.Bit);
            sqlparameters[15].Value = InformationCenter;
            sqlparameters[16] = new SqlParameter("@UpsideDown", SqlDbType.Bit);
            sqlparameters[16].Value = UpsideDown;
            sqlparameters[17] = new SqlParameter("@AddsValues", SqlDbType.Bit);
            sqlparameters[17].Value = AddsValues;
            sqlparameters[18] = new SqlParameter("@RandomPeriod", SqlDbType.Bit);
            sqlparameters[18].Value = RandomPeriod;
            sqlparameters[19] = new SqlParameter("@EntryOrder", SqlDbType.Int);
            sqlparameters[19].Value = EntryOrder;
             sqlparameters[20] = new SqlParameter("@DisplayOrder", SqlDbType.Int);
            sqlparameters[20].Value = DisplayOrder;
            sqlparameters[21] =new SqlParameter("@LastRecalcTime", SqlDbType.DateTime);
            // Only a date strictly after MINIMUM_DATE is stored; a date equal to or earlier than
            // it becomes NULL, so callers can pass that constant to mean "never recalculated".
            if (LastRecalcTime.CompareTo(ProjectConstants.MINIMUM_DATE) > 0)
                sqlparameters[21].Value = LastRecalcTime;
            else
                sqlparameters[21].Value = DBNull.Value;

            sqlparameters[22] = new SqlParameter("@CombinationMatchScales", SqlDbType.Bit);
            sqlparameters[22].Value = CombinationMatchScales;
            sqlparameters[23] = new SqlParameter("@CombinationGraphType", SqlDbType.Int);
            sqlparameters[23].Value = CombinationGraphType;
            sqlparameters[24] = new SqlParameter("@CombinationStat1ID", SqlDbType.Int);
            // Each of the four combination slots follows the same rule: the statistic ID is sent
            // only when positive, otherwise NULL. The paired shift-days value is always sent, even
            // when its ID is NULL.
            if (CombinationStat1ID > 0)
                sqlparameters[24].Value = CombinationStat1ID;
            else
                sqlparameters[24].Value = DBNull.Value;
            // Shift days travel as SmallInt, so values outside -32768 to 32767 make the call fail,
            // and the failure is rethrown as ApplicationException.
            sqlparameters[25] = new SqlParameter("@CombinationStat1ShiftLeftDays", SqlDbType.SmallInt);
            sqlparameters[25].Value = CombinationStat1ShiftLeftDays;
            sqlparameters[26] = new SqlParameter("@CombinationStat2ID", SqlDbType.Int);
            if (CombinationStat2ID > 0)
                sqlparameters[26].Value = CombinationStat2ID;
            else
                sqlparameters[26].Value = DBNull.Value;
            sqlparameters[27] = new SqlParameter("@CombinationStat2ShiftLeftDays", SqlDbType.SmallInt);
            sqlparameters[27].Value = CombinationStat2ShiftLeftDays;
            sqlparameters[28] = new SqlParameter("@CombinationStat3ID", SqlDbType.Int);
            if (CombinationStat3ID > 0)
                sqlparameters[28].Value = CombinationStat3ID;
            else
                sqlparameters[28].Value = DBNull.Value;
            sqlparameters[29] = new SqlParameter("@CombinationStat3ShiftLeftDays", SqlDbType.SmallInt);
            sqlparameters[29].Value = CombinationStat3ShiftLeftDays;
            sqlparameters[30] = new SqlParameter("@CombinationStat4ID", SqlDbType.Int);
            if (CombinationStat4ID > 0)
                sqlparameters[30].Value = CombinationStat4ID;
            else
                sqlparameters[30].Value = DBNull.Value;
            sqlparameters[31] = new SqlParameter("@CombinationStat4ShiftLeftDays", SqlDbType.SmallInt);
            sqlparameters[31].Value = CombinationStat4ShiftLeftDays;

            sqlparameters[32] = new SqlParameter("@IsPrivate", SqlDbType.Bit);
            sqlparameters[32].Value = IsPrivate;
            sqlparameters[33] = new SqlParameter("@IsActive", SqlDbType.Bit);
            sqlparameters[33].Value = IsActive;

            // When a transaction is active the command runs inside it and commits or rolls back
            // with the caller's other work. Otherwise it runs directly on the connection.
            if (m_transaction != null)
            {
                // The scalar result is discarded; the output value of @StatisticID is what
                // matters.
                SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, CommandType.StoredProcedure, 
                    "StatisticSet", sqlparameters);
            }
            else
            {
                SqlHelper.ExecuteScalar((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "StatisticSet", sqlparameters);
            }
            // Parses the output as text; if the procedure leaves @StatisticID NULL, DBNull prints
            // as an empty string, Int32.Parse throws, and the catch rethrows it as
            // ApplicationException.
            returnValue = Int32.Parse(sqlparameters[1].Value.ToString());
        }
        catch (Exception exc)
        {
            // The message reports the StatisticID that was passed in, not any value written back
            // by the procedure.
            throw (new ApplicationException("DataProvider.StatisticSet (StatisticID = " + StatisticID.ToString() + ") " 
                + exc.Message));
        }
        return returnValue;
    }

    /// <summary>
    /// Updates only the recalculation time of one statistic and returns the row count reported by
    /// ExecuteNonQuery. That count can be -1 if the procedure suppresses row counts. Failures are
    /// rethrown as ApplicationException with the StatisticID.
    /// </summary>
    public long StatisticSetLastRecalcTime(long RequestingUserID, long StatisticID, DateTime LastRecalcTime)
    {
        long returnValue = 0;

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[3];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
            sqlparameters[1].Value = StatisticID;
            sqlparameters[2] = new SqlParameter("@LastRecalcTime", SqlDbType.DateTime);
            // Uses a different constant (SQL_SERVER_MINIMUM_DATE) and a different comparison (<=)
            // than StatisticSet; a date equal to the constant or earlier is sent as NULL.
            if (LastRecalcTime <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
                sqlparameters[2].Value = DBNull.Value;
            else
                sqlparameters[2].Value = LastRecalcTime;

            if (m_transaction != null)
            {
                returnValue = SqlHelper.ExecuteNonQuery((SqlTransaction) m_transaction, CommandType.StoredProcedure,
                    "StatisticSetLastRecalcTime", sqlparameters);
            }
            else
            {
                returnValue = SqlHelper.ExecuteNonQuery((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "StatisticSetLastRecalcTime", sqlparameters);
            }
        }
        catch (Exception exc)
        {
            throw (new ApplicationException("DataProvider.StatisticSetLastRecalcTime (StatisticID = " + StatisticID.ToString() + ") "
                + exc.Message));
        }
        return returnValue;
    }

    /// <summary>
    /// Returns 0 when the procedure reports at least one affected row and -1 otherwise. There is no
    /// try/catch, so database errors reach the caller as thrown by SqlHelper, without the
    /// ApplicationException wrapping used elsewhere.
    /// </summary>
    public int SetStatisticEnableWebAccess(long RequestingUserID, long StatisticID, bool EnableWebAccess)
    {
        int iRes = -1;

        SqlParameter[] sqlparameters = new SqlParameter[3];
        sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
        sqlparameters[0].Value = RequestingUserID;
        sqlparameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
        sqlparameters[1].Value =  StatisticID;
        sqlparameters[2] = new SqlParameter("@EnableWebAccess", SqlDbType.Bit);
        sqlparameters[2].Value = EnableWebAccess;
        
        int iRows = 0;

        if (m_transaction != null)
        {
            iRows = SqlHelper.ExecuteNonQuery((SqlTransaction) m_transaction, CommandType.StoredProcedure,
                    "SetStatisticEnableWebAccess", sqlparameters);
        }
        else
        {
            iRows = SqlHelper.ExecuteNonQuery((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "SetStatisticEnableWebAccess", sqlparameters);
        }

        // Example: iRows 1 gives 0; iRows 0, or -1 when row counts are suppressed, leaves -1.
        if (iRows > 0)
            iRes = 0;

        return iRes;
    }

    /// <summary>
    /// Same pattern as SetStatisticEnableWebAccess: returns 0 if at least one row was reported
    /// affected, otherwise -1, and exceptions are not caught.
    /// </summary>
    public int SetStatisticWebID(long RequestingUserID, long StatisticID, long StatisticWebID)
    {
        int iRes = -1;

        SqlParameter[] sqlparameters = new SqlParameter[3];
        sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
        sqlparameters[0].Value = RequestingUserID;
        sqlparameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
        sqlparameters[1].Value =  StatisticID;
        sqlparameters[2] = new SqlParameter("@StatisticWebID", SqlDbType.Int);
        // StatisticWebID is declared Int although the parameter is long; values beyond the 32-bit
        // range fail at execution.
        sqlparameters[2].Value = StatisticWebID;
        
        int iRows = 0;

        if (m_transaction != null)
        {
            iRows = SqlHelper.ExecuteNonQuery((SqlTransaction) m_transaction, CommandType.StoredProcedure,
                    "SetStatisticWebID", sqlparameters);
        }
        else
        {
            iRows = SqlHelper.ExecuteNonQuery((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "SetStatisticWebID", sqlparameters);
        }

        if (iRows > 0)
            iRes = 0;

        return iRes;
    }

    /// <summary>
    /// Runs StatisticGroupDelete for one group and statistic pair. The row count is ignored, so
    /// deleting a pair that matches nothing is silent, and exceptions propagate unwrapped.
    /// </summary>
    public void StatisticGroupDelete(long GroupID, long StatisticID)
    {
        SqlParameter[] sqlparameters = new SqlParameter[2];
        sqlparameters[0] = new SqlParameter("@GroupID", SqlDbType.Int);
        sqlparameters[0].Value = GroupID;
        sqlparameters[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
        sqlparameters[1].Value = StatisticID;

        if (m_transaction != null)
        {

            SqlHelper.ExecuteNonQuery((SqlTransaction) m_transaction, CommandType.StoredProcedure,
                "StatisticGroupDelete", sqlparameters);
        }
        else
        {
            SqlHelper.ExecuteNonQuery((SqlConnection) m_connection, CommandType.StoredProcedure,
                "StatisticGroupDelete", sqlparameters);
        }
    }

    /// <summary>
    /// Runs StatisticGroupDeleteByGroupID with only the group ID. Like StatisticGroupDelete it
    /// returns nothing and does not catch exceptions.
    /// </summary>
    public void StatisticGroupDeleteByGroupID(long GroupID)
    {
        SqlParameter[] sqlparameters = new SqlParameter[1];
        sqlparameters[0] = new SqlParameter("@GroupID", SqlDbType.Int);
        sqlparameters[0].Value = GroupID;

        if (m_transaction != null)
        {

            SqlHelper.ExecuteNonQuery((SqlTransaction) m_transaction, CommandType.StoredProcedure,
                "StatisticGroupDeleteByGroupID", sqlparameters);
        }
        else
        {
            SqlHelper.ExecuteNonQuery((SqlConnection) m_connection, CommandType.StoredProcedure,
                "StatisticGroupDeleteByGroupID", sqlparameters);
        }
    }

    /// <summary>
    /// Stores a statistic's membership and position in a group. Nothing is returned, and failures
    /// are rethrown as ApplicationException naming both GroupID and StatisticID.
    /// </summary>
    public void StatisticGroupSet(long RequestingUserID, 
        long GroupID, long StatisticID, int SortOrder)
    {
        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[4];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Direction = ParameterDirection.Input;
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@GroupID", SqlDbType.Int);
            sqlparameters[1].Direction = ParameterDirection.Input;
            sqlparameters[1].Value = GroupID;
            sqlparameters[2] = new SqlParameter("@StatisticID", SqlDbType.Int);
            sqlparameters[2].Value = StatisticID;
            // SortOrder is sent as SmallInt, so it must fit in -32768 to 32767.
            sqlparameters[3] = new SqlParameter("@SortOrder", SqlDbType.SmallInt);
            sqlparameters[3].Value = SortOrder;
            
            if (m_transaction != null)
            {
                // The scalar result is not used; the call is made only for its effect.
                SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, CommandType.StoredProcedure, 
                    "StatisticGroupSet", sqlparameters);
            }
            else
            {
                SqlHelper.ExecuteScalar((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "StatisticGroupSet", sqlparameters);
            }
        }
        catch (Exception exc)
        {
            throw (new ApplicationException("DataProvider.StatisticGroupSet (GroupID = " + GroupID.ToString() +
                    "; StatisticID = " + StatisticID.ToString() + ") " + exc.Message));
        }
    }

#endregion 

#region 3.8 Doc

    /// <summary>
    /// Loads a document into a new dsDocument. The procedure's first result set lands in the
    /// TABLE_DOCUMENT table. When no row matches, the dataset is returned with that table empty
    /// rather than null.
    /// </summary>
    public dsDocument DocGet(long RequestingUserID, long DocID)
    {
        dsDocument ds = new dsDocument();

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[2];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            sqlparameters[1].Value = DocID;

            // FillDataset maps result sets to these names in order, so only the first result set
            // is bound to TABLE_DOCUMENT.
            string[] tableArray = new string[1] { TABLE_DOCUMENT };

            if (m_transaction != null)
            {
                // This FillDataset overload takes the procedure name directly, without a
                // CommandType argument.
                SqlHelper.FillDataset((SqlTransaction) m_transaction, "DocGet", 
                    (DataSet) ds, tableArray, sqlparameters);
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection) m_connection, "DocGet", 
                    (DataSet) ds, tableArray, sqlparameters);
            }        
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocGet - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return ds;
    }

    /// <summary>
    /// Deletes a document and translates the procedure's scalar code. 0 gives 0, -100 gives -1, and
    /// -300 gives -300. Any other value, or no scalar at all, leaves -1. Exceptions are logged
    /// rather than thrown and give -100, so a database code of -100 and a local exception produce
    /// different results.
    /// </summary>
    public int DocDelete(long RequestingUserID, long DocID)
    {
        int iRes = -1;

        object oValue = null;
        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[2];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            sqlparameters[1].Value = DocID;

            if (m_transaction != null)
            {
                oValue = SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, CommandType.StoredProcedure, 
                    "DocDelete", sqlparameters);
            }
            else
            {
                oValue = SqlHelper.ExecuteScalar((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "DocDelete", sqlparameters);
            }

            // A null scalar means the procedure returned no result set; iRes then stays -1.
            if (oValue != null)
            {
                // Convert.ToInt32 throws on a DBNull or non-numeric value; that lands in the catch
                // and yields -100.
                int iValue = Convert.ToInt32(oValue);

                if (iValue == 0)
                    iRes = 0;
                else if (iValue == -100)
                    iRes = -1;
                else if (iValue == -300)
                    iRes = -300;
            }
        }
        catch (Exception exc)
        {
            // Unlike the other Doc methods, this failure path does not rethrow; callers must check
            // for -100.
            Logger.Log(exc.Message, 4);
            iRes = -100;
        }

        return iRes;
    }

    /// <summary>
    /// Returns the document content as the text of the first column of the first row. No row gives
    /// "" via the null check, and a NULL value also gives "" because DBNull prints as an empty
    /// string. Failures are rethrown as ApplicationException.
    /// </summary>
    public string DocDataGet(long RequestingUserID, long DocID)
    {
        string retData = "";

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[2];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            sqlparameters[1].Value = DocID;
            
            object oData;

            if (m_transaction != null)
            {
                // This ExecuteScalar overload takes the procedure name and the parameter array as
                // parameter values, without a CommandType.
                oData = SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, "DocDataGet",
                    sqlparameters);
            }
            else
            {
                oData = SqlHelper.ExecuteScalar((SqlConnection) m_connection, "DocDataGet", 
                    sqlparameters);
            }        

            if (oData == null)
                retData = "";
            else
                retData = oData.ToString();
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocDataGet - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return retData;
    }

    /// <summary>
    /// Reads one slice of a document through the DocFileGetByBlock procedure; the procedure name
    /// differs from the method name. StartOffset and BlockSize are passed through unchanged as Int,
    /// so values beyond the 32-bit range fail at execution. As in DocDataGet, no row or a NULL
    /// value yields "".
    /// </summary>
    public string DocDataGetByBlock(long RequestingUserID, long DocID, 
            long StartOffset, long BlockSize)
    {
        string retData = "";

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[4];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            sqlparameters[1].Value = DocID;
            sqlparameters[2] = new SqlParameter("@StartOffset", SqlDbType.Int);
            sqlparameters[2].Value = StartOffset;
            sqlparameters[3] = new SqlParameter("@BlockSize", SqlDbType.Int);
            sqlparameters[3].Value = BlockSize;
            
            object oData;

            if (m_transaction != null)
            {
                oData = SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, "DocFileGetByBlock",
                    sqlparameters);
            }
            else
            {
                oData = SqlHelper.ExecuteScalar((SqlConnection) m_connection, "DocFileGetByBlock", 
                    sqlparameters);
            }        

            if (oData == null)
                retData = "";
            else
                retData = oData.ToString();
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocDataGetByBlock - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return retData;
    }

    /// <summary>
    /// Returns the size that the DocGetSize procedure reports for one document. No row gives 0. A
    /// NULL value makes Convert.ToInt32 throw on DBNull, and that is rethrown as
    /// ApplicationException.
    /// </summary>
    public int DocGetSize(long RequestingUserID, long DocID)
    {
        int iRes = 0;

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[2];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            sqlparameters[1].Value = DocID;
            
            object oData;

            if (m_transaction != null)
            {
                oData = SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, "DocGetSize",
                    sqlparameters);
            }
            else
            {
                oData = SqlHelper.ExecuteScalar((SqlConnection) m_connection, "DocGetSize", 
                    sqlparameters);
            }        

            if (oData == null)
                iRes = 0;
            else
                iRes = Convert.ToInt32(oData);
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocGetSize - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return iRes;
    }

    /// <summary>
    /// Asks the database whether DocName is already taken for the company and post. Zero or
    /// negative PostID is sent as NULL. The result starts as true and stays true when no row comes
    /// back, so a missing answer counts as "name used". A numeric scalar converts as nonzero is
    /// true and zero is false.
    /// </summary>
    public bool DocNameUsed(long RequestingUserID, 
            long CompanyID, long PostID, string DocName)
    {
        bool bRes = true;

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[4];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlparameters[1].Value = CompanyID;
            sqlparameters[2] = new SqlParameter("@PostID", SqlDbType.Int);
            if (PostID <= 0)
                sqlparameters[2].Value = DBNull.Value;
            else
                sqlparameters[2].Value = PostID;
            // Names longer than 100 characters are cut to 100 before the check, so two names that
            // differ only after character 100 are compared as the same name.
            sqlparameters[3] = new SqlParameter("@DocName", SqlDbType.NVarChar, 100);
            sqlparameters[3].Value = DocName;
            
            object oData;

            if (m_transaction != null)
            {
                oData = SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, "DocNameUsed",
                    sqlparameters);
            }
            else
            {
                oData = SqlHelper.ExecuteScalar((SqlConnection) m_connection, "DocNameUsed", 
                    sqlparameters);
            }        

            if (oData == null)
                bRes = true;
            else
                bRes = Convert.ToBoolean(oData);
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocNameUsed - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return bRes;
    }

    /// <summary>
    /// Fills a dsDocument with the documents of a company and post filtered by type and date range.
    /// Unlike DocNameUsed and DocPropertiesSet, PostID is sent as given, even when zero or
    /// negative. The dates are not checked, so a value below SQL Server's datetime lower limit
    /// (1753), such as DateTime.MinValue, makes the call fail; that failure is rethrown as
    /// ApplicationException.
    /// </summary>
    public dsDocument DocGetListByCompanyPost(long RequestingUserID, 
            long CompanyID, long PostID, int DocType, 
            DateTime FromDate, DateTime ToDate)
    {
        dsDocument ds = new dsDocument();

        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[6];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
            sqlparameters[1].Value = CompanyID;
            sqlparameters[2] = new SqlParameter("@PostID", SqlDbType.Int);
            sqlparameters[2].Value = PostID;
            sqlparameters[3] = new SqlParameter("@DocType", SqlDbType.SmallInt);
            sqlparameters[3].Value = DocType;
            sqlparameters[4] = new SqlParameter("@FromDate", SqlDbType.DateTime);
            sqlparameters[4].Value = FromDate;
            sqlparameters[5] = new SqlParameter("@ToDate", SqlDbType.DateTime);
            sqlparameters[5].Value = ToDate;

            // As in DocGet, only the first result set is mapped to TABLE_DOCUMENT.
            string[] tableArray = new string[1] { TABLE_DOCUMENT };

            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction) m_transaction, "DocGetListByCompanyPost", 
                    (DataSet) ds, tableArray, sqlparameters);
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection) m_connection, "DocGetListByCompanyPost", 
                    (DataSet) ds, tableArray, sqlparameters);
            }        
        }
        catch(Exception exc)
        {
            string errMess = "DataAccess:SQLDataProvider.DocGetListByCompanyPost - " + exc.Message;
            throw new ApplicationException(errMess);
        }

        return ds;
    }

    public long DocPropertiesSet(long RequestingUserID, 
            long DocID, long PostID, string DocName, int DocType, 
            int ViewRights, int EditRights)
    {
        long returnValue = 0;
        
        try
        {
            SqlParameter[] sqlparameters = new SqlParameter[7];
            sqlparameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            sqlparameters[0].Direction = ParameterDirection.Input;
            sqlparameters[0].Value = RequestingUserID;
            sqlparameters[1] = new SqlParameter("@DocID", SqlDbType.Int);
            // InputOutput lets the procedure write back the document's ID; that output becomes the
            // method's return value.
            sqlparameters[1].Direction = ParameterDirection.InputOutput;
            sqlparameters[1].Value = DocID;
            sqlparameters[2] = new SqlParameter("@PostID", SqlDbType.Int);
            sqlparameters[2].Direction = ParameterDirection.Input;
            if (PostID > 0)
                sqlparameters[2].Value = PostID;
            else
                sqlparameters[2].Value = DBNull.Value;
            sqlparameters[3] = new SqlParameter("@DocName", SqlDbType.NVarChar, 100);
            sqlparameters[3].Direction = ParameterDirection.Input;
            sqlparameters[3].Value = DocName;
            sqlparameters[4] = new SqlParameter("@DocType", SqlDbType.SmallInt);
            sqlparameters[4].Direction = ParameterDirection.Input;
            sqlparameters[4].Value = DocType;
            sqlparameters[5] = new SqlParameter("@ViewRights", SqlDbType.SmallInt);
            sqlparameters[5].Direction = ParameterDirection.Input;
            sqlparameters[5].Value = ViewRights;
            sqlparameters[6] = new SqlParameter("@EditRights", SqlDbType.SmallInt);
            sqlparameters[6].Direction = ParameterDirection.Input;
            sqlparameters[6].Value = EditRights;

            if (m_transaction != null)
            {
                SqlHelper.ExecuteScalar((SqlTransaction) m_transaction, CommandType.StoredProcedure, 
                    "DocPropertiesSet", sqlparameters);
            }
            else
            {
                SqlHelper.ExecuteScalar((SqlConnection) m_connection, CommandType.StoredProcedure,
                    "DocPropertiesSet", sqlparameters);
            }
            // If @DocID comes back NULL, its text is empty, Int32.Parse throws, and the catch
            // rethrows it with the DocID that was passed in.
            returnValue = Int32.Parse(sqlparameters[1].Value.ToString());
        }
        catch (Exception exc)
        {
            throw (new ApplicationException("DataProvider.DocPropertiesSet (DocID = " + DocID.ToString() + ") " 
                + exc.Message));
        }
        return returnValue;
    }

#endregion

	}
}
