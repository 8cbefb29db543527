/*
 * Wraps stored-procedure calls for languages, notes and posts through the SqlHelper data block.
 * Each method builds a SqlParameter array named after the procedure's parameters. It then either
 * fills a new typed DataSet into one named table or runs a scalar or non-query call and reads back
 * output parameters or row counts. The methods share the provider's connection (Connection or
 * m_connection) and its m_transaction field. Several reads and the post methods use the
 * transaction when one is set and the connection otherwise. NoteSet and the note link delete and
 * insert methods run only on m_transaction, so they join whatever transaction the provider
 * currently holds.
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
		#region Language

		/// <summary>
		/// Inserts or updates a language.
		/// </summary>
		/// <param name="LanguageID"></param>
		/// <param name="LanguageCode"></param>
		/// <param name="LanguageName"></param>
		public long LanguageSet(long LanguageID, string LanguageCode, string LanguageName, bool IsActive)
		{
			// Holds the ID read back from @LanguageID; it stays 0 if anything fails before that
			// read.
			long returnValue = 0;

			try
			{
				// The array goes whole to SqlHelper, which attaches each parameter to the command
				// by its name.
				SqlParameter[] sqlParameters = new SqlParameter[4];
				sqlParameters[0]				= new SqlParameter("@LanguageID",SqlDbType.Int);
				// InputOutput lets the caller's ID go in and the procedure's value come back in
				// the same parameter; the ID travels as a 32-bit Int although the argument is a
				// long.
				sqlParameters[0].Direction			= ParameterDirection.InputOutput;
				sqlParameters[0].Value				= LanguageID;
	
				sqlParameters[1]				= new SqlParameter("@LanguageCode", SqlDbType.VarChar, 10);
				sqlParameters[1].Value				= LanguageCode;

				sqlParameters[2]				= new SqlParameter("@LanguageName", SqlDbType.NVarChar, 50);
				sqlParameters[2].Value				= LanguageName;

				sqlParameters[3]				= new SqlParameter("@IsActive", SqlDbType.Bit);
				sqlParameters[3].Value				= IsActive;
		
				// The scalar result is discarded; the outcome travels only through the output
				// parameter, which is readable once execution has finished.
				SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "LanguageSet", sqlParameters);

				// Unboxes the output as int and widens it to long; if the procedure writes 17
				// back, the method returns 17. A DBNull output fails the cast and ends up in the
				// catch below.
				returnValue		= (int)sqlParameters[0].Value;
			}
			catch(Exception ex)
			{
				// Any failure, SQL error or cast, becomes an ApplicationException whose text
				// carries the original exception's message.
				throw new ApplicationException("DataProvider.LanguageSet (LanguageID = " + returnValue + ") " + ex.Message);
			}
		
			return returnValue;
		}

		/// <summary>
		/// Get all available languages from the database
		/// </summary>
		/// <returns></returns>
		public dsLanguageString LanguageGetList()
		{
			// Each call returns a fresh typed DataSet in which only the language table is filled.
			dsLanguageString dsLanguageString = new dsLanguageString();

			// Turning off constraint checking keeps the typed DataSet's keys and relations to its
			// other, empty tables from rejecting the rows loaded into this one table.
			dsLanguageString.EnforceConstraints = false;

			// The procedure's result set is mapped to the table named by TABLE_LANGUAGE.
			string[] srcTables = {TABLE_LANGUAGE};

			// There is no try block here, so database errors reach the caller as thrown, without
			// the ApplicationException wrapping used in LanguageSet.
			SqlHelper.FillDataset(Connection, "LanguageGetList", dsLanguageString, srcTables);

			return dsLanguageString;
		}

		/// <summary>
		/// Get the language record with LanguageID = @LanguageID
		/// </summary>
		/// <param name="LanguageID"></param>
		/// <returns></returns>
		public dsLanguageString LanguageGet(long LanguageID)
		{
			dsLanguageString dsLanguageString = new dsLanguageString();

			SqlParameter[] parameters						= new SqlParameter[1];
			parameters[0]									= new SqlParameter("@LanguageID", SqlDbType.Int);
			parameters[0].Value								= LanguageID;

			dsLanguageString.EnforceConstraints = false;

			string[] srcTables = {TABLE_LANGUAGE};
			
			// Same table mapping and constraint setting as LanguageGetList, narrowed to one ID.
			SqlHelper.FillDataset(Connection, "LanguageGet", dsLanguageString, srcTables, parameters);

			return dsLanguageString;
		}

		/// <summary>
		/// Get the language record with LanguageCode = @LanguageCode
		/// </summary>
		/// <param name="LanguageCode"></param>
		/// <returns></returns>
		public dsLanguageString LanguageGetByCode(string LanguageCode)
		{
			dsLanguageString dsLanguageString = new dsLanguageString();

			SqlParameter[] parameters						= new SqlParameter[1];
			// The code is sent as NVarChar with a declared size of 10.
			parameters[0]									= new SqlParameter("@LanguageCode", SqlDbType.NVarChar, 10);
			parameters[0].Value								= LanguageCode;

			dsLanguageString.EnforceConstraints = false;

			string[] srcTables = {TABLE_LANGUAGE};
			
			SqlHelper.FillDataset(Connection, "LanguageGetByCode", dsLanguageString, srcTables, parameters);

			return dsLanguageString;
		}

		/// <summary>
		/// Delete the Language with LanguageID = @LanguageID
		/// </summary>
		/// <param name="LanguageID"></param>
		public void LanguageDelete(long LanguageID)
		{
			SqlParameter[] parameters						= new SqlParameter[1];
			parameters[0]									= new SqlParameter("@LanguageID", SqlDbType.Int);
			parameters[0].Value								= LanguageID;

			// Runs the delete directly on Connection, outside any transaction test, and reports
			// nothing back to the caller; SQL errors propagate as thrown.
			int numAffected = SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "LanguageDelete", parameters);
		}

		/// <summary>
		/// Activates a language by its code and turns the affected-row count into a status: 0 for
		/// success, -1 otherwise.
		/// </summary>
		public int LanguageActivate(string LanguageCode)
		{
			int retVal = -1;

			SqlParameter[] parameters						= new SqlParameter[1];
			parameters[0]									= new SqlParameter("@LanguageCode", SqlDbType.NVarChar, 10);
			parameters[0].Value								= LanguageCode;

			int numAffected = SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "LanguageActivateByLanguageCode", parameters);

			// Example: a count of 1 gives 0 and a count of 0 gives -1. A count of -1, which
			// ADO.NET reports when row counts are suppressed, also gives -1.
			if (numAffected > 0)
				retVal = 0;
			else
				retVal = -1;

			return retVal;
		}
		#endregion

		#region Note


		/// <summary>
		/// Returns the affected-row count from the NoteDelete procedure; the requesting user's ID
		/// is passed along with the note ID.
		/// </summary>
		public int NoteDelete(long RequestingUserID, long noteID)
		{
			int returnedVal = 0;

			SqlParameter[] parameters = new SqlParameter[2];
			parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parameters[0].Value							= RequestingUserID;
			parameters[1]								= new SqlParameter("@NoteID", SqlDbType.Int);
			parameters[1].Value							= noteID;
			
			// ExecuteNonQuery returns an int, so after boxing, Convert.ToInt32 yields that same
			// row count.
			object temp = SqlHelper.ExecuteNonQuery(Connection, CommandType.StoredProcedure, "NoteDelete", parameters);

			if (temp != null)
				returnedVal = Convert.ToInt32(temp);

			return returnedVal;
		}
		
		/// <summary>
		/// Fills TABLE_NOTE from NoteGet; EnforceConstraints is left as the typed DataSet sets it,
		/// unlike in the language readers.
		/// </summary>
		public dsNote NoteGet(long NoteID)
		{
			dsNote dsNote = new dsNote();

			try
			{
				SqlParameter[] parameters					= new SqlParameter[1];
				parameters[0]								= new SqlParameter("@NoteID", SqlDbType.Int);	
				parameters[0].Value							= NoteID;
				parameters[0].Direction						= ParameterDirection.Input;

				string[] srcTables = {TABLE_NOTE};

				SqlHelper.FillDataset(Connection, "NoteGet", dsNote, srcTables, parameters);
			}
			catch(Exception exc)
			{
				// Wraps any failure in an ApplicationException whose text is a fixed prefix
				// followed by the original message.
				string Message = "SQLDataProvider.NoteGetDetails: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}
		
		/// <summary>
		/// Lists a company's notes between FromDate and ToDate, filtered by a search string
		/// declared up to 100 characters.
		/// </summary>
		public dsNote NoteGetListByCompanyIDDate(long companyID, DateTime FromDate, DateTime ToDate, string SearchString)
		{
			dsNote dsNote = new dsNote();

			try
			{

				// A null SearchString leaves the parameter Value null, which SqlClient treats as
				// not supplied, so the procedure's own default for @SearchString decides the
				// outcome.
				SqlParameter[] parameters					= new SqlParameter[4];
				parameters[0]								= new SqlParameter("@CompanyID", SqlDbType.Int);	
				parameters[0].Value							= companyID;	
				parameters[1]								= new SqlParameter("@FromDate", SqlDbType.DateTime);			
				parameters[1].Value							= FromDate;			
				parameters[2]								= new SqlParameter("@ToDate", SqlDbType.DateTime);			
				parameters[2].Value							= ToDate;			
				parameters[3]								= new SqlParameter("@SearchString", SqlDbType.NVarChar,100);			
				parameters[3].Value							= SearchString;			

				string[] srcTables = {TABLE_NOTE};

				SqlHelper.FillDataset(Connection, "NoteGetListByCompanyIDDate", dsNote, srcTables, parameters);
			}
			catch(Exception exc)
			{
				string Message = "SQLDataProvider.NoteGetListByCompanyIDDate: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}

		/// <summary>
		/// Lists one employee's notes in a date range; ForAllObjects and IncludeAllJuniors are sent
		/// as Bit flags whose meaning lives in the procedure.
		/// </summary>
		public dsNote NoteGetListByEmployeeIDDate(long RequestingUserID, long CompanyID, long EmployeeID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
		{
			dsNote dsNote = new dsNote();

			try
			{

				SqlParameter[] parameters					= new SqlParameter[7];
				parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);	
				parameters[0].Value							= RequestingUserID;	
				parameters[1]								= new SqlParameter("@EmployeeID", SqlDbType.Int);	
				parameters[1].Value							= EmployeeID;	
				parameters[2]								= new SqlParameter("@FromDate", SqlDbType.DateTime);			
				parameters[2].Value							= FromDate;			
				parameters[3]								= new SqlParameter("@ToDate", SqlDbType.DateTime);			
				parameters[3].Value							= ToDate;			
				parameters[4]								= new SqlParameter("@SearchString", SqlDbType.NVarChar,100);			
				parameters[4].Value							= SearchString;			
				parameters[5]								= new SqlParameter("@ForAllObjects", SqlDbType.Bit);			
				parameters[5].Value							= ForAllObjects;			
				parameters[6]								= new SqlParameter("@IncludeAllJuniors", SqlDbType.Bit);			
				parameters[6].Value							= IncludeAllJuniors;			


				string[] srcTables = {TABLE_NOTE};

				// While the provider holds an open transaction, commands on its connection must
				// enlist in it, and running there also lets the read see changes made earlier in
				// that transaction. Otherwise the read runs on m_connection.
				if (m_transaction != null)
				{
					SqlHelper.FillDataset(m_transaction, "NoteGetListByEmployeeIDDate", dsNote, srcTables, parameters);
				}
				else
				{
					SqlHelper.FillDataset(m_connection, "NoteGetListByEmployeeIDDate", dsNote, srcTables, parameters);
				}
				
			}
			catch(Exception exc)
			{
				string Message = "SQLDataProvider.NoteGetListByEmployeeIDDate: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}

		public dsNote NoteGetListByPostIDDate(long RequestingUserID, long CompanyID, long PostID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
		{
			dsNote dsNote = new dsNote();

			try
			{

				SqlParameter[] parameters					= new SqlParameter[7];
				parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);	
				parameters[0].Value							= RequestingUserID;	
				parameters[1]								= new SqlParameter("@PostID", SqlDbType.Int);	
				parameters[1].Value							= PostID;	
				parameters[2]								= new SqlParameter("@FromDate", SqlDbType.DateTime);			
				parameters[2].Value							= FromDate;			
				parameters[3]								= new SqlParameter("@ToDate", SqlDbType.DateTime);			
				parameters[3].Value							= ToDate;			
				parameters[4]								= new SqlParameter("@SearchString", SqlDbType.NVarChar,100);			
				parameters[4].Value							= SearchString;			
				parameters[5]								= new SqlParameter("@ForAllObjects", SqlDbType.Bit);			
				parameters[5].Value							= ForAllObjects;			
				parameters[6]								= new SqlParameter("@IncludeAllJuniors", SqlDbType.Bit);			
				parameters[6].Value							= IncludeAllJuniors;			


				string[] srcTables = {TABLE_NOTE};

				// Same transaction-or-connection choice as the employee variant.
				if (m_transaction != null)
				{
					SqlHelper.FillDataset(m_transaction, "NoteGetListByPostIDDate", dsNote, srcTables, parameters);
				}
				else
				{
					SqlHelper.FillDataset(m_connection, "NoteGetListByPostIDDate", dsNote, srcTables, parameters);
				}
				
			}
			catch(Exception exc)
			{
				string Message = "SQLDataProvider.NoteGetListByPostIDDate: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}

		public dsNote NoteGetListByStatisticIDDate(long RequestingUserID, long CompanyID, long StatisticID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors)
		{
			dsNote dsNote = new dsNote();

			try
			{

				SqlParameter[] parameters					= new SqlParameter[7];
				parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);	
				parameters[0].Value							= RequestingUserID;	
				parameters[1]								= new SqlParameter("@StatisticID", SqlDbType.Int);	
				parameters[1].Value							= StatisticID;	
				parameters[2]								= new SqlParameter("@FromDate", SqlDbType.DateTime);			
				parameters[2].Value							= FromDate;			
				parameters[3]								= new SqlParameter("@ToDate", SqlDbType.DateTime);			
				parameters[3].Value							= ToDate;			
				parameters[4]								= new SqlParameter("@SearchString", SqlDbType.NVarChar,100);			
				parameters[4].Value							= SearchString;			
				parameters[5]								= new SqlParameter("@ForAllObjects", SqlDbType.Bit);			
				parameters[5].Value							= ForAllObjects;			
				parameters[6]								= new SqlParameter("@IncludeAllJuniors", SqlDbType.Bit);			
				parameters[6].Value							= IncludeAllJuniors;			


				string[] srcTables = {TABLE_NOTE};

				if (m_transaction != null)
				{
					SqlHelper.FillDataset(m_transaction, "NoteGetListByStatisticIDDate", dsNote, srcTables, parameters);
				}
				else
				{
					// Without a transaction this variant goes through the Connection property.
					SqlHelper.FillDataset(Connection, "NoteGetListByStatisticIDDate", dsNote, srcTables, parameters);
				}
				
			}
			catch(Exception exc)
			{
				string Message = "SQLDataProvider.NoteGetListByStatisticIDDate: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}

		/// <summary>
		/// Reads the notes for one statistic over a date range, with no search text or scope flags,
		/// for the graph procedure.
		/// </summary>
		public dsNote NoteGetListForGraph(long RequestingUserID, long StatisticID, DateTime FromDate, DateTime ToDate)
		{
			dsNote dsNote = new dsNote();

			try
			{

				SqlParameter[] parameters					= new SqlParameter[4];
				parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);	
				parameters[0].Value							= RequestingUserID;	
				parameters[1]								= new SqlParameter("@StatisticID", SqlDbType.Int);	
				parameters[1].Value							= StatisticID;	
				parameters[2]								= new SqlParameter("@FromDate", SqlDbType.DateTime);			
				parameters[2].Value							= FromDate;			
				parameters[3]								= new SqlParameter("@ToDate", SqlDbType.DateTime);			
				parameters[3].Value							= ToDate;			

				string[] srcTables = {TABLE_NOTE};

				if (m_transaction != null)
				{
					SqlHelper.FillDataset(m_transaction, "NoteGetListForGraph", dsNote, srcTables, parameters);
				}
				else
				{
					SqlHelper.FillDataset(Connection, "NoteGetListForGraph", dsNote, srcTables, parameters);
				}
				
			}
			catch(Exception exc)
			{
				string Message = "SQLDataProvider.NoteGetListForGraph: " + exc.Message; 
				throw new ApplicationException(Message);
			}

			return dsNote;
		}

		/// <summary>
		/// Inserts or updates a note through the NoteSet procedure and returns the ID the procedure
		/// writes back. Post, employee and statistic targets are each optional.
		/// </summary>
		public long NoteSet(long RequestingUserID, long NoteID, long CompanyID, long PostID, long EmployeeID, long StatisticID, string NoteText, DateTime NoteDate)
		{

			long noteID = 0;

			try
			{
				SqlParameter[] parameters					= new SqlParameter[8];
				parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);	
				parameters[0].IsNullable					= false;	
				parameters[0].Value							= RequestingUserID;	
				parameters[1]								= new SqlParameter("@NoteID", SqlDbType.Int);	
				// The caller's NoteID goes in and the procedure's value comes back in the same
				// parameter.
				parameters[1].Direction						= ParameterDirection.InputOutput;
				parameters[1].Value							= NoteID;	
				parameters[2]								= new SqlParameter("@CompanyID", SqlDbType.Int);	
				parameters[2].IsNullable					= false;	
				parameters[2].Value							= CompanyID;	
				parameters[3]								= new SqlParameter("@PostID", SqlDbType.Int);
				parameters[3].IsNullable					= false;	
				// Zero means "no post" and is sent as NULL; the employee and statistic blocks
				// below follow the same rule. Example: PostID 0, EmployeeID 42, StatisticID 0
				// become @PostID NULL, @EmployeeID 42, @StatisticID NULL.
				if (PostID == 0)
					parameters[3].Value = DBNull.Value;
				else
					parameters[3].Value						= PostID;			
				parameters[4]								= new SqlParameter("@EmployeeID", SqlDbType.Int);					
				parameters[4].IsNullable					= false;	
				if (EmployeeID == 0)
					parameters[4].Value = DBNull.Value;
				else
					parameters[4].Value							= EmployeeID;			
				parameters[5]								= new SqlParameter("@StatisticID", SqlDbType.Int);					
				parameters[5].IsNullable					= false;	
				if (StatisticID == 0)
					parameters[5].Value = DBNull.Value;
				else
					parameters[5].Value							= StatisticID;			
				// The note text is declared as NVarChar with a size of 1000.
				parameters[6]								= new SqlParameter("@NoteText", SqlDbType.NVarChar, 1000);			
				parameters[6].Value							= NoteText;			
				parameters[7]								= new SqlParameter("@NoteDate", SqlDbType.DateTime);			
				parameters[7].Value							= NoteDate;			

				// There is no connection branch here; the save runs on m_transaction alone.
				SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "NoteSet", parameters);

				// Reads the output back through its string form: an output of 1234 becomes "1234",
				// is parsed to 1234 and widened to long.
				noteID = int.Parse(parameters[1].Value.ToString());
			}
			catch(Exception exc)
			{
				// Rethrows the caught exception object itself, without the ApplicationException
				// wrapping the other note methods use.
				throw exc;
			}
			return noteID;
		}


		
		/// <summary>
		/// Removes every employee link of one note through the procedure, on m_transaction, with no
		/// try block.
		/// </summary>
		public void NoteEmployeeDeleteByNoteID(long NoteID)
		{
			SqlParameter[] parameters = new SqlParameter[1];
			parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
			parameters[0].Value						= NoteID;

			SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "NoteEmployeeDeleteByNoteID", parameters);
		}

		/// <summary>
		/// Adds one note–employee link; the scalar result is ignored.
		/// </summary>
		public void NoteEmployeeInsert(long NoteID, long EmployeeID)
		{
			try
			{
				SqlParameter[] parameters = new SqlParameter[2];
				parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
				parameters[0].Direction					= ParameterDirection.Input;
				parameters[0].Value						= NoteID;
				parameters[1]							= new SqlParameter("@EmployeeID", SqlDbType.Int);
				parameters[1].Value						= EmployeeID;

				SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "NoteEmployeeInsert", parameters);
			}
			catch(Exception ex)
			{
				// The error text carries both IDs, e.g. "DataProvider.NoteEmployeeInsert (NoteID =
				// 5; EmployeeID = 9) " followed by the original message.
				throw new ApplicationException("DataProvider.NoteEmployeeInsert (NoteID = " + NoteID.ToString() + "; EmployeeID = " + EmployeeID.ToString() + ") " + ex.Message);
			}
		}

		/// <summary>
		/// Removes the post links of one note on m_transaction, with no error wrapping.
		/// </summary>
		public void NotePostDeleteByNoteID(long NoteID)
		{
			SqlParameter[] parameters = new SqlParameter[1];
			parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
			parameters[0].Value						= NoteID;

			SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "NotePostDeleteByNoteID", parameters);

		}

		/// <summary>
		/// Adds one note–post link on m_transaction; failures are wrapped with both IDs in the
		/// message.
		/// </summary>
		public void NotePostInsert(long NoteID, long PostID)
		{
			try
			{
				SqlParameter[] parameters = new SqlParameter[2];
				parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
				parameters[0].Direction					= ParameterDirection.Input;
				parameters[0].Value						= NoteID;
				parameters[1]							= new SqlParameter("@PostID", SqlDbType.Int);
				parameters[1].Value						= PostID;


				SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "NotePostInsert", parameters);
			}
			catch(Exception ex)
			{
				throw new ApplicationException("DataProvider.NotePostInsert (NoteID = " + NoteID.ToString() + "; PostID = " + PostID.ToString() + ") " + ex.Message);
			}
		}

		/// <summary>
		/// Removes the statistic links of one note on m_transaction, with no error wrapping.
		/// </summary>
		public void NoteStatisticDeleteByNoteID(long NoteID)
		{
			SqlParameter[] parameters = new SqlParameter[1];
			parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
			parameters[0].Value						= NoteID;

			SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "NoteStatisticDeleteByNoteID", parameters);

		}

		/// <summary>
		/// Adds one note–statistic link on m_transaction; failures are wrapped with both IDs in the
		/// message.
		/// </summary>
		public void NoteStatisticInsert(long NoteID, long StatisticID)
		{
			try
			{
				SqlParameter[] parameters = new SqlParameter[2];
				parameters[0]							= new SqlParameter("@NoteID", SqlDbType.Int);
				parameters[0].Direction					= ParameterDirection.Input;
				parameters[0].Value						= NoteID;
				parameters[1]							= new SqlParameter("@StatisticID", SqlDbType.Int);
				parameters[1].Value						= StatisticID;


				SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "NoteStatisticInsert", parameters);
			}
			catch(Exception ex)
			{
				throw new ApplicationException("DataProvider.NoteStatisticInsert (NoteID = " + NoteID.ToString() + "; StatisticID = " + StatisticID.ToString() + ") " + ex.Message);
			}
		}
		#endregion

		#region Post

		/// <summary>
		/// Deletes a post on behalf of the requesting user, inside the current transaction when one
		/// is set and on m_connection otherwise.
		/// </summary>
		public void PostDelete(long RequestingUserID, long PostID)
		{
			SqlParameter[] parameters = new SqlParameter[2];
			parameters[0]						= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parameters[0].Value					= RequestingUserID;
			parameters[1]						= new SqlParameter("@PostID", SqlDbType.Int);
			parameters[1].Value					= PostID;

			if (m_transaction != null)
			{
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "PostDelete", parameters);
			}
			else
			{
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "PostDelete", parameters);
			}
		}
	
		/// <summary>
		/// Asks the PostHasRelationships procedure whether the post is still referenced; the local
		/// starts as true and is overwritten by the converted scalar.
		/// </summary>
		public bool PostHasRelationships(long RequestingUserID, long PostID)
		{
			bool returnVal = true;

			try
			{
				SqlParameter[] parameters						= new SqlParameter[2];
				parameters[0]									= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parameters[0].Value								= RequestingUserID;
				parameters[1]									= new SqlParameter("@PostID", SqlDbType.Int);
				parameters[1].Value								= PostID;

				object result;
				
				if (m_transaction != null)
				{
					result = SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "PostHasRelationships", parameters);
				}
				else
				{
					result = SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "PostHasRelationships", parameters);
				}

				// Convert.ToBoolean maps a scalar of 1 to true and 0 to false, and a null result
				// (no row) to false. A DBNull or other non-convertible value throws, and the catch
				// rethrows it.
				returnVal = Convert.ToBoolean(result);
			}
			catch(Exception exc)
			{
				throw exc;
			}

			return returnVal;
		}

		/// <summary>
		/// Returns a dsEmployee DataSet in which only TABLE_POST is filled, with constraint
		/// checking off for the same reason as the language readers.
		/// </summary>
		public dsEmployee PostGet(long RequestingUserID, long PostID)
		{
			dsEmployee dsPost = new dsEmployee();			

			SqlParameter[] parameters					= new SqlParameter[2];
			parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parameters[0].Value							= RequestingUserID;	
			parameters[0].Direction						= ParameterDirection.Input;
			parameters[1]								= new SqlParameter("@PostID", SqlDbType.Int);	
			parameters[1].Value							= PostID;	
			parameters[1].Direction						= ParameterDirection.Input;

			dsPost.EnforceConstraints = false;

			string[] srcTables = {TABLE_POST};
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset(m_transaction, "PostGet", dsPost, srcTables, parameters);
			}
			else
			{
				SqlHelper.FillDataset(m_connection, "PostGet", dsPost, srcTables, parameters);
			}

			return dsPost;
		}
	
		/// <summary>
		/// This overload finds a post by title, sent as NVarChar with a size of 50, together with a
		/// company ID, and uses the PostGetByTitleAndCompanyID procedure.
		/// </summary>
		public dsEmployee PostGet(long RequestingUserID, string PostTitle, long CompanyID)
		{
			dsEmployee dsPost = new dsEmployee();			

			SqlParameter[] parameters					= new SqlParameter[3];
			parameters[0]								= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parameters[0].Value							= RequestingUserID;	
			parameters[0].Direction						= ParameterDirection.Input;
			parameters[1]								= new SqlParameter("@PostTitle", SqlDbType.NVarChar,50);	
			parameters[1].Value							= PostTitle;	
			parameters[2]								= new SqlParameter("@CompanyID", SqlDbType.Int);	
			parameters[2].Value							= CompanyID;	

			dsPost.EnforceConstraints = false;

			string[] srcTables = {TABLE_POST};
			
			// Same transaction-or-connection choice as the ID-based overload.
			if (m_transaction != null)
			{
				SqlHelper.FillDataset(m_transaction, "PostGetByTitleAndCompanyID", dsPost, srcTables, parameters);
			}
			else
			{
				SqlHelper.FillDataset(m_connection, "PostGetByTitleAndCompanyID", dsPost, srcTables, parameters);
			}

			return dsPost;
		}
	
		#endregion

	}
}
