/*
 * Maps the entry operations of the data provider onto stored procedures of the same names, called
 * through the Microsoft Application Blocks SqlHelper. Each method builds a fixed SqlParameter
 * array from its arguments and runs on m_transaction when that field is set, otherwise on
 * m_connection (the two first/last date lookups use this.Connection instead). Reads fill a fresh
 * dsEntry under the TABLE_ENTRY table name and return it, and writes use ExecuteNonQuery. Except
 * for the two date lookups, every method catches any exception and rethrows an
 * ApplicationException whose message is the method name prefix plus only the original message
 * text.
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
		#region public void EntriesDeleteByPeriod(long RequestingUserID, long StatisticID, DateTime AfterDate, int Period)
		/// <summary>
		/// Deletes the entries of one statistic chosen by AfterDate and Period, leaving the
		/// selection itself to the stored procedure; nothing is returned and no row count is read.
		/// </summary>
		public void EntriesDeleteByPeriod(long RequestingUserID, long StatisticID, DateTime AfterDate, int Period)
		{
			try
			{
				// The long IDs are bound to SqlDbType.Int parameters, so they are converted to
				// 32-bit values when the command runs; an ID outside the Int32 range fails at
				// execution and surfaces as the wrapped ApplicationException from the catch below.
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@AfterDate", SqlDbType.DateTime);
				paramList[2].Value = AfterDate;
				// Period goes out as SmallInt here, while EntrySet, EntryReplace and
				// EntrySetForSync send it as TinyInt and the by-period range query sends it as
				// Int, so the accepted range depends on the method called.
				paramList[3] = new SqlParameter("@Period", SqlDbType.SmallInt);
				paramList[3].Value = Period;
					
				// Joins the current transaction when one is open. Otherwise it runs on the plain
				// connection.
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntriesDeleteByPeriod", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntriesDeleteByPeriod", paramList);
				}
			}
			catch(Exception e)
			{
				// Only e.Message is copied into the new exception, so callers see
				// ApplicationException whatever the cause, for example
				// "DataAccess:SQLDataProvider.EntriesDeleteByPeriod - " followed by the SQL error
				// text.
				string strMessage = "DataAccess:SQLDataProvider.EntriesDeleteByPeriod - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public dsEntry EntriesGetChangedSinceTime(long RequestingUserID, DateTime ChangedSinceTime, long AccountID)
		/// <summary>
		/// Get all Entries changed since specified UTC Time
		/// </summary>
		public dsEntry EntriesGetChangedSinceTime(long RequestingUserID, DateTime ChangedSinceTime, long AccountID)
		{
			// The dataset is created before the try so it can be returned after the fill; if the
			// fill throws, the method exits through the catch instead and nothing is returned.
			dsEntry retDS = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[3];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@ChangedSinceTime", SqlDbType.DateTime);
				paramList[1].Value = ChangedSinceTime;
				paramList[2] = new SqlParameter("@AccountID", SqlDbType.Int);
				paramList[2].Value = AccountID;
				string [] resultTables = { TABLE_ENTRY };

				// Turning off constraint checking lets the fill load rows that would break the
				// typed dataset's keys or non-null columns without throwing; the caller receives
				// the dataset with constraints still switched off.
				retDS.EnforceConstraints = false;
				if(m_transaction!=null)
				{
					SqlHelper.FillDataset(m_transaction, "EntriesGetChangedSinceTime", retDS, resultTables, paramList);
				}
				else
				{
					SqlHelper.FillDataset(m_connection, "EntriesGetChangedSinceTime", retDS, resultTables, paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntriesGetChangedSinceTime - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			// An empty result is not an error: the caller gets a dsEntry whose entry table has no
			// rows.
			return retDS;
		}
		#endregion
		#region public dsEntry EntriesGetByCompanyPeriodDateForEntry(long RequestingUserID, long CompanyID, int Period, DateTime EndingDate)
		/// <summary>
		/// Get List of Entries from Database for Data Entry Purposes: Company Period and Date
		/// </summary>
		/// <param name="RequestingUserID">User requesting the EntriesGetByCompanyPeriodDateForEntry, required for the result assertions.</param>
		/// <param name="CompanyID">Client data will be retreived for / from.</param>
		/// <param name="Period">Period for which the Entries should be loaded.</param>
		/// <param name="EndingDate">Ending Date used for RDP and RSP Reports.</param>
		/// <returns>Return result stored in DataSet</returns>
		public dsEntry EntriesGetByCompanyPeriodDateForEntry(long RequestingUserID, long CompanyID, int Period, DateTime EndingDate)
		{
			// Same pattern as the changed-since query: four input parameters, constraints off, and
			// the rows land in the TABLE_ENTRY table of a new dsEntry.
			dsEntry retDS = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
				paramList[1].Value = CompanyID;
				paramList[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
				paramList[2].Value = Period;
				paramList[3] = new SqlParameter("@EndingDate", SqlDbType.DateTime);
				paramList[3].Value = EndingDate;
				string [] resultTables = { TABLE_ENTRY };

				// Disabled for the same reason as in EntriesGetChangedSinceTime, so the returned
				// dataset may hold rows that fail its own constraints.
				retDS.EnforceConstraints = false;
				if(m_transaction!=null)
				{
					SqlHelper.FillDataset(m_transaction,"EntriesGetByCompanyPeriodDateForEntry", retDS, resultTables, paramList);
				}
				else
				{
					SqlHelper.FillDataset(m_connection, "EntriesGetByCompanyPeriodDateForEntry", retDS, resultTables, paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntriesGetByCompanyPeriodDateForEntry - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDS;
		}
		#endregion
		#region public dsEntry EntriesGetNotSynced(long RequestingUserID, long AccountID)
		/// <summary>
		/// Gets the Entries that we tagged not synced
		/// </summary>
		public dsEntry EntriesGetNotSynced(long RequestingUserID, long AccountID)
		{
			// Which entries count as not synced is decided by the stored procedure; this method
			// only passes the requesting user and the account.
			dsEntry retDS = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[2];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@AccountID", SqlDbType.Int);
				paramList[1].Value = AccountID;
				string [] resultTables = { TABLE_ENTRY };

				// As in the other list reads, constraints stay off for the fill and for the caller
				// afterwards.
				retDS.EnforceConstraints = false;
				if(m_transaction!=null)
				{
					SqlHelper.FillDataset(m_transaction, "EntriesGetNotSynced", retDS, resultTables, paramList);
				}
				else
				{
					SqlHelper.FillDataset(m_connection, "EntriesGetNotSynced", retDS, resultTables, paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntriesGetNotSynced - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDS;
		}
		#endregion
		#region public void EntryBulkInsert(string FullFilePath)
		/// <summary>
		/// Passes only a file path to the EntryBulkInsert procedure, with no user ID, so the file
		/// must be readable where that procedure runs it rather than where this code runs.
		/// </summary>
		public void EntryBulkInsert(string FullFilePath)
		{
			try
			{
				SqlParameter [] paramList = new SqlParameter[1];
				// The parameter is VarChar with size 250, so at most 250 non-Unicode characters of
				// the path are sent; a longer path reaches the procedure cut short.
				paramList[0] = new SqlParameter("@FullFilePath", SqlDbType.VarChar, 250);
				paramList[0].Value = FullFilePath;
					
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryBulkInsert", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryBulkInsert", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryBulkInsert - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public void EntryDelete(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
		/// <summary>
		/// Removes one entry identified by statistic, entry date and create date; CreateDate is
		/// sent as given, with no null substitution as EntrySet does.
		/// </summary>
		public void EntryDelete(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
		{
			try
			{
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;
				paramList[3] = new SqlParameter("@CreateDate", SqlDbType.DateTime);
				paramList[3].Value = CreateDate;
					
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryDelete", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryDelete", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryDelete - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public void EntryDeleteForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period)
		/// <summary>
		/// Identifies the entry by statistic, entry date and Period instead of a create date,
		/// unlike EntryDelete.
		/// </summary>
		public void EntryDeleteForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period)
		{
			try
			{
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;
				paramList[3] = new SqlParameter("@Period", SqlDbType.SmallInt);
				paramList[3].Value = Period;
					
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryDeleteForSync", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryDeleteForSync", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryDeleteForSync - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public void EntryDeleteExceptForPeriod(long RequestingUserID, long StatisticID, int Period)
		/// <summary>
		/// Requires an open transaction: it only ever executes through m_transaction, so a caller
		/// must start one on this provider before the call and commit or roll it back afterwards.
		/// </summary>
		public void EntryDeleteExceptForPeriod(long RequestingUserID, long StatisticID, int Period)
		{
			try
			{
				SqlParameter [] paramList = new SqlParameter[3];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@Period", SqlDbType.SmallInt);
				paramList[2].Value = Period;
					
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryDeleteExceptForPeriod", paramList);
				}
				else
				{
					// This throw is caught by the catch below, so the caller gets an
					// ApplicationException reading
					// "DataAccess:SQLDataProvider.EntryDeleteExceptForPeriod - This function can
					// only be called within a transaction."
					throw new Exception("This function can only be called within a transaction.");
				}
			}
			catch(Exception e)
			{
				// Also wraps SQL errors from the transactional call the same way, so the message
				// prefix alone does not tell the missing-transaction case apart from a database
				// failure.
				string strMessage = "DataAccess:SQLDataProvider.EntryDeleteExceptForPeriod - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public DateTime EntryGetFirstEntryDateByStatisticID(long StatisticID)
		/// <summary>
		/// Retrieves the First Date in the History for this Statistic
		/// </summary>
		public DateTime EntryGetFirstEntryDateByStatisticID(long StatisticID)
		{
			// The return value starts at the project's SQL Server minimum date and keeps that
			// value when the procedure yields DBNull, so callers test against that constant rather
			// than for null.
			DateTime retVal = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			SqlParameter[] paramList = new SqlParameter[1];
			paramList[0] = new SqlParameter("@StatisticID", SqlDbType.Int);
			paramList[0].Value = StatisticID;
			object val = null;
			// Unlike the wrapped methods, neither scalar date lookup has a try/catch, so SQL and
			// conversion exceptions reach the caller with their original type.
			if(m_transaction == null)
				val = SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "EntryGetFirstEntryDateByStatisticID", paramList);
			else
				val = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EntryGetFirstEntryDateByStatisticID", paramList);
			// A DBNull result, meaning no date came back for this statistic, leaves retVal at the
			// minimum date; any other value is converted with Convert.ToDateTime.
			if(val != System.DBNull.Value)
				retVal = Convert.ToDateTime(val);
			return retVal;
		}
		#endregion
		#region public DateTime EntryGetLastEntryDateByStatisticID(long StatisticID)
		/// <summary>
		/// Retrieves the Last Date in the History for this Statistic
		/// </summary>
		public DateTime EntryGetLastEntryDateByStatisticID(long StatisticID)
		{
			// Same default as the first-date lookup: SQL_SERVER_MINIMUM_DATE is returned when the
			// procedure reports no date.
			DateTime retDateTime = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			SqlParameter[] paramList = new SqlParameter[1];
			paramList[0] = new SqlParameter("@StatisticID", SqlDbType.Int);
			paramList[0].Value = StatisticID;
			object val = null;
			if(m_transaction!=null)
			{
				val = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EntryGetLastEntryDateByStatisticID", paramList);
			}
			else
			{
				val = SqlHelper.ExecuteScalar(this.Connection, CommandType.StoredProcedure, "EntryGetLastEntryDateByStatisticID", paramList);
			}
			// Here the scalar is turned into text and parsed back with DateTime.Parse, rather than
			// converted directly as in EntryGetFirstEntryDateByStatisticID.
			if(val != System.DBNull.Value)
				retDateTime = DateTime.Parse(val.ToString());
			return retDateTime;
		}
		#endregion
		#region public dsEntry EntryGet(long RequestingUserID, long StatisticID, DateTime EntryDate)
		/// <summary>
		/// Retrieves the Entry of this Statistic for the date provided
		/// </summary>
		/// <returns>Result is Stored in a Data Set</returns>
		public dsEntry EntryGet(long RequestingUserID, long StatisticID, DateTime EntryDate)
		{
			// Fills a fresh dataset with the entry rows the procedure returns for this statistic
			// and date; EnforceConstraints is left at its default here, so rows breaking the
			// dataset's constraints make the fill throw, and the error is wrapped.
			dsEntry retDataSet = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[3];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[0].Direction = ParameterDirection.Input;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;
				string [] resultTables = { TABLE_ENTRY };

				// Both branches pass the same procedure name and tables; only the connection
				// object differs.
				if(m_transaction!=null)
					SqlHelper.FillDataset(m_transaction, "EntryGet", retDataSet, resultTables, paramList);
				else
					SqlHelper.FillDataset(m_connection, "EntryGet", retDataSet, resultTables, paramList);
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryGet - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDataSet;
		}
		#endregion
		#region public dsEntry EntryGetWithCreateDate(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
		/// <summary>
		/// Retrieves the Entry of this Statistic for the entry date and create date provided
		/// </summary>
		/// <returns>Result is Stored in a Data Set</returns>
		public dsEntry EntryGetWithCreateDate(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate)
		{
			// Narrows EntryGet by CreateDate as well, sent as given; a default DateTime is not
			// mapped to NULL here and is sent unchanged.
			dsEntry retDataSet = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[0].Direction = ParameterDirection.Input;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;
				paramList[3] = new SqlParameter("@CreateDate", SqlDbType.DateTime);
				paramList[3].Value = CreateDate;
				string [] resultTables = { TABLE_ENTRY };

				if(m_transaction!=null)
					SqlHelper.FillDataset(m_transaction, "EntryGetWithCreateDate", retDataSet, resultTables, paramList);
				else
					SqlHelper.FillDataset(m_connection, "EntryGetWithCreateDate", retDataSet, resultTables, paramList);
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryGetWithCreateDate - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDataSet;
		}
		#endregion
		#region public void EntrySet(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
		/// <summary> 
		/// Inserts or Replaces the Entry with the new data recieved. This SP always sets the LastUpdateDate for you.
		/// </summary> 
		public void EntrySet(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
		{
			// Inserts or replaces one entry through the EntrySet procedure; the argument checks
			// below run before any database call, so a bad EntryValue never reaches SQL Server.
			try
			{
				SqlParameter[] paramList = new SqlParameter[7];

				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;

				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value	= StatisticID;

				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;

				paramList[3] = new SqlParameter("@CreateDate", SqlDbType.DateTime);
				// A CreateDate at or below the project's minimum date, such as an unset
				// default(DateTime) of year 1, is sent as NULL instead of a date that SQL Server's
				// DateTime type could not store.
				if(CreateDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
					paramList[3].Value = System.DBNull.Value;
				else
					paramList[3].Value = CreateDate;

				// TinyInt holds 0 to 255, so a Period outside that range fails when the command
				// runs and comes back wrapped.
				paramList[4] = new SqlParameter("@Period", SqlDbType.TinyInt);
				paramList[4].Value = Period;					

				// The decimal parameter is marked nullable so a missing value can be sent as
				// DBNull.
				paramList[5] = new SqlParameter("@EntryValue", SqlDbType.Decimal, 19);
				paramList[5].IsNullable = true;
				// A null EntryValue becomes SQL NULL; a value that Utilities.IsNumeric accepts is
				// turned into text and parsed, so the string "12.5" and the double 12.5 both
				// arrive as the decimal 12.5; anything else throws, and the catch adds the method
				// prefix to that message.
				if(EntryValue == null)
					paramList[5].Value = System.DBNull.Value;
				else if(Utilities.IsNumeric(EntryValue))
					paramList[5].Value = decimal.Parse(EntryValue.ToString());
				else
					throw new ApplicationException("EntrySet: EntryValue was neither null, nor numeric.");

				// The note is sent as Unicode text with size 1000, so at most 1000 characters are
				// sent.
				paramList[6] = new SqlParameter("@Note", SqlDbType.NVarChar, 1000);
				paramList[6].Value = Note;

				string [] resultTables = { TABLE_ENTRY };

				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntrySet", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntrySet", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntrySet - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public void EntryReplace(long RequestingUserID, long StatisticID, DateTime OriginalDate, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
		/// <summary>
		/// Sends both OriginalDate and EntryDate to the EntryReplace procedure, together with the
		/// new create date, period, value and note; unlike EntrySet, CreateDate is passed through
		/// without mapping early dates to NULL.
		/// </summary>
		public void EntryReplace(long RequestingUserID, long StatisticID, DateTime OriginalDate, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note)
		{
			try
			{
				SqlParameter[] paramList = new SqlParameter[8];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value	= StatisticID;
				paramList[2] = new SqlParameter("@OriginalDate", SqlDbType.DateTime);
				paramList[2].Value	= OriginalDate;
				paramList[3] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[3].Value = EntryDate;
				paramList[4] = new SqlParameter("@CreateDate", SqlDbType.DateTime);
				// The date is passed as given, so a default DateTime reaches the driver as a
				// year-1 value instead of NULL.
				paramList[4].Value = CreateDate;
				paramList[5] = new SqlParameter("@Period", SqlDbType.TinyInt);
				paramList[5].Value = Period;					
				paramList[6] = new SqlParameter("@EntryValue", SqlDbType.Decimal, 19);
				paramList[6].IsNullable = true;
				// Same null-or-numeric rule as EntrySet, but numeric values go through
				// Convert.ToDecimal directly instead of a text round trip.
				if(EntryValue == null)
					paramList[6].Value = System.DBNull.Value;
				else if(Utilities.IsNumeric(EntryValue))
					paramList[6].Value = Convert.ToDecimal(EntryValue);
				else
					throw new ApplicationException("EntryReplace: EntryValue was neither null, nor numeric.");
				paramList[7] = new SqlParameter("@Note", SqlDbType.NVarChar, 1000);
				paramList[7].Value = Note;
				string [] resultTables = { TABLE_ENTRY };

				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryReplace", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryReplace", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryReplace - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public void EntrySetForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note, DateTime LastUpdateDate)
		/// <summary> 
		/// This Method sets the LastUpdateDate to the values specified in the LastUpdateDate field, 
		/// useful for when the user copies the Entries across from one Lead to another, requiring Sync to be aware that theFields have been overwritten.
		/// </summary> 
		public void EntrySetForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note, DateTime LastUpdateDate)
		{
			// Writes an entry like EntrySet but with a LastUpdateDate supplied by the caller as
			// its eighth parameter; CreateDate is sent unchanged here, not mapped to NULL.
			try
			{
				SqlParameter[] paramList = new SqlParameter[8];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value	= StatisticID;
				paramList[2] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				paramList[2].Value = EntryDate;
				paramList[3] = new SqlParameter("@CreateDate", SqlDbType.DateTime);
				paramList[3].Value = CreateDate;
				paramList[4] = new SqlParameter("@Period", SqlDbType.TinyInt);
				paramList[4].Value = Period;					
				paramList[5] = new SqlParameter("@EntryValue", SqlDbType.Decimal, 19);
				paramList[5].IsNullable = true;
				if(EntryValue == null)
					paramList[5].Value = System.DBNull.Value;
				else if(Utilities.IsNumeric(EntryValue))
					paramList[5].Value = Convert.ToDecimal(EntryValue);
				else
					throw new ApplicationException("EntrySetForSync: EntryValue was neither null, nor numeric.");
				paramList[6] = new SqlParameter("@Note", SqlDbType.NVarChar, 1000);
				paramList[6].Value = Note;
				// The caller's LastUpdateDate is passed straight through, so the value written for
				// the entry is whatever the caller provides rather than the time of the call.
				paramList[7] = new SqlParameter("@LastUpdateDate", SqlDbType.DateTime);
				paramList[7].Value = LastUpdateDate;

				string [] resultTables = { TABLE_ENTRY };
				if(m_transaction!=null)
				{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntrySetForSync", paramList);
				}
				else
				{
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntrySetForSync", paramList);
				}
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntrySetForSync - " + e.Message;
				throw new ApplicationException(strMessage);
			}
		}
		#endregion
		#region public dsEntry EntryGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate)
		/// <summary> 
		/// Gets the entry for the statistic between the two dates specified.
		/// </summary> 
		public dsEntry EntryGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate)
		{
			// Fills the entry table with this statistic's rows between StartDate and EndDate;
			// whether the bounds are inclusive is up to the stored procedure.
			dsEntry retDataSet = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[4];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[0].Direction = ParameterDirection.Input;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@StartDate", SqlDbType.DateTime);
				paramList[2].Value = StartDate;
				paramList[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
				paramList[3].Value = EndDate;
				string [] resultTables = { TABLE_ENTRY };

				if(m_transaction!=null)
					SqlHelper.FillDataset(m_transaction, "EntryGetListByStatisticIDDateRange", retDataSet, resultTables, paramList);
				else
					SqlHelper.FillDataset(m_connection, "EntryGetListByStatisticIDDateRange", retDataSet, resultTables, paramList);
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryGetListByStatisticIDDateRange - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDataSet;
		}
		#endregion
		#region public dsEntry EntryGetListByStatisticIDDateRangeByPeriod(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate, int Period)
		/// <summary> 
		/// Gets the entry for the statistic period and date range specified.
		/// </summary> 
		public dsEntry EntryGetListByStatisticIDDateRangeByPeriod(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate, int Period)
		{
			// Adds a Period filter to the date range query; constraints remain enforced during
			// this fill, as in EntryGet.
			dsEntry retDataSet = new dsEntry();
			try
			{
				SqlParameter [] paramList = new SqlParameter[5];
				paramList[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				paramList[0].Value = RequestingUserID;
				paramList[0].Direction = ParameterDirection.Input;
				paramList[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
				paramList[1].Value = StatisticID;
				paramList[2] = new SqlParameter("@StartDate", SqlDbType.DateTime);
				paramList[2].Value = StartDate;
				paramList[3] = new SqlParameter("@EndDate", SqlDbType.DateTime);
				paramList[3].Value = EndDate;
				// Period is bound as a full Int in this query, so values that would overflow the
				// TinyInt or SmallInt parameters of the write and delete methods are still
				// accepted here.
				paramList[4] = new SqlParameter("@Period", SqlDbType.Int);
				paramList[4].Value = Period;
				string [] resultTables = { TABLE_ENTRY };

				if(m_transaction!=null)
					SqlHelper.FillDataset(m_transaction, "EntryGetListByStatisticIDDateRangeByPeriod", retDataSet, resultTables, paramList);
				else
					SqlHelper.FillDataset(m_connection, "EntryGetListByStatisticIDDateRangeByPeriod", retDataSet, resultTables, paramList);
			}
			catch(Exception e)
			{
				string strMessage = "DataAccess:SQLDataProvider.EntryGetListByStatisticIDDateRangeByPeriod - " + e.Message;
				throw new ApplicationException(strMessage);
			}
			return retDataSet;
		}
		#endregion
	}
}
