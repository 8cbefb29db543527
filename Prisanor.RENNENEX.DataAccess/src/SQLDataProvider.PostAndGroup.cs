/*
 * Maps post and group operations of the data provider onto stored procedures, one procedure per
 * method, with no SQL text built here. Each method packs its arguments into SqlParameter objects,
 * then runs on the shared m_transaction when one is set and otherwise on m_connection, so while a
 * transaction is set every call here joins it. Read methods load rows into a new typed dataset
 * (dsEmployee for posts, dsGroup for groups) under table names from the class constants and return
 * it. Write methods run a non-query, and PostSet reads the saved post's ID back from an output
 * parameter. Every ID goes out as SQL int, so the long values must fit in 32 bits.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	public partial class SQLDataProvider :  IDataProvider, IDisposable
	{
		/// <summary>
		/// Runs one procedure twice with the same arguments so that its rows land in both the post
		/// table and the employee post history table of a single dsEmployee.
		/// </summary>
		public dsEmployee PostGetListByCompanyIDEmployeeID(long RequestingUserID, long CompanyID, long EmployeeID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[3];
			// The ID arguments are long but are sent as SQL int; a value above 2,147,483,647 fails
			// when the command runs, not when the parameter is built.
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
			parm[1].Value = CompanyID;
			parm[2] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			parm[2].Value = EmployeeID;

			// Turned off so that rows loaded into one table are not checked against keys and
			// relations that involve the typed dataset's other, unfilled tables. With it on, a
			// violating row raises an error during the fill.
			ds.EnforceConstraints = false;

			// FillDataset maps result sets to these names in order, so the procedure's first
			// result set goes into tables[0].
			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
			{
				// This overload takes a procedure name and a list of values. SqlHelper looks up
				// the procedure's declared parameters and copies the values from parm by position,
				// so the array order must match the procedure's parameter order, whatever the
				// names.
				SqlHelper.FillDataset(m_transaction, "PostGetListByCompanyIDEmployeeID", ds, tables, parm);

				// Overwriting the single entry sends the next fill's first result set into the
				// history table. The call is otherwise identical, so both tables receive rows from
				// the same query.
				tables[0] = TABLE_EMPLOYEE_POST_HISTORY;
				SqlHelper.FillDataset(m_transaction, "PostGetListByCompanyIDEmployeeID", ds, tables, parm);
			}
			else
			{
				SqlHelper.FillDataset(m_connection, "PostGetListByCompanyIDEmployeeID", ds, tables, parm);

				tables[0] = TABLE_EMPLOYEE_POST_HISTORY;
				SqlHelper.FillDataset(m_connection, "PostGetListByCompanyIDEmployeeID", ds, tables, parm);
			}

			return ds;	
		}
		public dsEmployee PostGetListByCompanyID (long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[3];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
			parm[1].Value = CompanyID;
			parm[1].Direction = ParameterDirection.Input;
			// The enum goes in as its integer value, so the procedure has to use the same
			// numbering as ProjectConstants.ShowFilterType.
			parm[2] = new SqlParameter("@ShowFilter", SqlDbType.Int);
			parm[2].Value = ShowFilter;
			parm[2].Direction = ParameterDirection.Input;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			// An open m_transaction takes precedence; otherwise the command runs directly on
			// m_connection. The other methods make the same choice, except GroupDelete.
			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByCompanyID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByCompanyID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByDepartmentID (long RequestingUserID, long DepartmentID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@DepartmentID", SqlDbType.Int);
			parm[1].Value = DepartmentID;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByDepartmentID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByDepartmentID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByDivisionID (long RequestingUserID, long DivisionID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@DivisionID", SqlDbType.Int);
			parm[1].Value = DivisionID;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByDivisionID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByDivisionID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByEmployeeID (long RequestingUserID, long EmployeeID)
		{
			// Each read method returns its new dataset even when nothing matches; the caller then
			// gets an empty Post table, never a null result.
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@EmployeeID", SqlDbType.Int);
			parm[1].Value = EmployeeID;
			parm[1].Direction = ParameterDirection.Input;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByEmployeeID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByEmployeeID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByUserID (long RequestingUserID, long UserID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@UserID", SqlDbType.Int);
			parm[1].Value = UserID;
			parm[1].Direction = ParameterDirection.Input;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByUserID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByUserID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByUserIDCompanyID (long RequestingUserID, long UserID, long CompanyID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[3];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@UserID", SqlDbType.Int);
			parm[1].Value = UserID;
			parm[1].Direction = ParameterDirection.Input;
			parm[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
			parm[2].Value = CompanyID;
			parm[2].Direction = ParameterDirection.Input;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByUserIDCompanyID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByUserIDCompanyID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListBySeniorPostID (long RequestingUserID, long SeniorPostID)
		{
			// SeniorPostID is sent exactly as given; a 0 here is not turned into NULL the way
			// PostSet does it.
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@SeniorPostID", SqlDbType.Int);
			parm[1].Value = SeniorPostID;
			parm[1].Direction = ParameterDirection.Input;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListBySeniorPostID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListBySeniorPostID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetAllJuniorsByUserIDCompanyID (long RequestingUserID, long UserID, long CompanyID)
		{
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[3];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@UserID", SqlDbType.Int);
			parm[1].Value = UserID;
			parm[1].Direction = ParameterDirection.Input;
			parm[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
			parm[2].Value = CompanyID;
			parm[2].Direction = ParameterDirection.Input;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetAllJuniorsByUserIDCompanyID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetAllJuniorsByUserIDCompanyID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public dsEmployee PostGetListByNoteID (long NoteID)
		{
			// This lookup has no requesting user; only the note ID reaches the procedure.
			dsEmployee ds = new dsEmployee();
			SqlParameter[] parm = new SqlParameter[1];
			parm[0] = new SqlParameter("@NoteID", SqlDbType.Int);
			parm[0].Value = NoteID;
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "PostGetListByNoteID", ds, tables, parm);
			else
				SqlHelper.FillDataset(m_connection, "PostGetListByNoteID", ds, tables, parm);

			return ds;	
		}
		//----------------------------------------------------------------------------------
		public void PostActivate (long RequestingUserID, long PostID)
		{
			// The affected-row count is discarded, so activating a post that matches nothing
			// raises no error here unless the procedure itself raises one.
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@PostID", SqlDbType.Int);
			parm[1].Value = PostID;
			parm[1].Direction = ParameterDirection.Input;
			
			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "PostActivate", parm);
			else
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "PostActivate", parm);
		}
		//----------------------------------------------------------------------------------
		public void PostInactivate (long RequestingUserID, long PostID)
		{
			// Same parameters and handling as PostActivate, but it calls the inactivating
			// procedure.
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parm[0].Value = RequestingUserID;
			parm[0].Direction = ParameterDirection.Input;
			parm[1] = new SqlParameter("@PostID", SqlDbType.Int);
			parm[1].Value = PostID;
			parm[1].Direction = ParameterDirection.Input;
			
			string[] tables = new String[1];
			tables[0] = TABLE_POST;

			if (m_transaction != null)
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "PostInactivate", parm);
			else
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "PostInactivate", parm);
		}
		//----------------------------------------------------------------------------------
		public bool IsPost1SeniorToPost2 (long RequestingUserID, long PostID1, long PostID2)
		{
			// Stays false when the procedure returns no row.
			bool ret = false;			
			try
			{
				SqlParameter[]	parm = new SqlParameter[3];
				parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parm[0].Value = RequestingUserID;
				parm[1] = new SqlParameter("@PostID1", SqlDbType.Int);
				parm[1].Value = PostID1;
				parm[2] = new SqlParameter("@PostID2", SqlDbType.Int);
				parm[2].Value = PostID2;

				string[] tables = new String[1];
				tables[0] = TABLE_POST;

				object result;

				if (m_transaction != null)
				{
					// Values are applied to the procedure's parameters by position, as in the fill
					// calls above.
					result = SqlHelper.ExecuteScalar(m_transaction, "IsPost1SeniorToPost2", parm);
				}
				else
				{
					result = SqlHelper.ExecuteScalar(m_connection, "IsPost1SeniorToPost2", parm);
				}

				// A null from ExecuteScalar means no row came back. A DBNull in the first column
				// passes this check and makes Convert.ToBoolean throw, which ends up in the catch
				// below.
				if (result != null )
				{
					// Any nonzero number converts to true: 1 or 5 give true and 0 gives false. A
					// string result must read "True" or "False".
					ret = Convert.ToBoolean ( result );
				}
			}
			catch(Exception ex)
			{
				// Every failure, database errors included, is rethrown as an ApplicationException
				// that carries only this prefix plus the original message.
				string info = "DataAccess:SQLDataProvider.IsPost1SeniorToPost2 - " + ex.Message;
				throw new System.ApplicationException(info);
			}
			return ret;
		}
		//----------------------------------------------------------------------------------
		public long PostSet (long RequestingUserID, long PostID, long CompanyID, string Title, long SeniorPostID, bool IsActive, string Products, bool IsSeniorExecutive, int IndentLevel, int Style, long XPosition, long YPosition, int JuniorSequence, long DivisionID, long DepartmentID	)
		{			
			long ret = 0;
			try
			{
				// Sixteen slots are allocated and fifteen are filled. SqlHelper attaches only
				// non-null entries, so slot 15 adds no parameter; a new parameter can go there.
				SqlParameter[]	parm = new SqlParameter[16];
				parm[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parm[0].Direction = ParameterDirection.Input;
				parm[0].Value = RequestingUserID;

				parm[1] = new SqlParameter("@PostID", SqlDbType.Int);
				// InputOutput lets the procedure hand back the post's ID. The caller's PostID is
				// sent in, and whatever the procedure writes back is the method's result.
				parm[1].Direction = ParameterDirection.InputOutput;
				parm[1].Value = PostID;

				parm[2] = new SqlParameter("@CompanyID", SqlDbType.Int);
				parm[2].Value = CompanyID;

				// A Title longer than 50 characters, or Products longer than 500, is cut to that
				// size when sent.
				parm[3] = new SqlParameter("@Title", SqlDbType.NVarChar, 50);
				parm[3].Value = Title;

				parm[4] = new SqlParameter("@SeniorPostID", SqlDbType.Int);
				parm[4].IsNullable =true;
				// 0 means no senior post and is sent as SQL NULL. For example, SeniorPostID 0
				// gives NULL and 42 gives 42.
				if(SeniorPostID == 0)
					parm[4].Value = System.DBNull.Value;
				else
					parm[4].Value = SeniorPostID;
				
				parm[5] = new SqlParameter("@IsActive", SqlDbType.Bit);
				parm[5].Value = IsActive;

				parm[6] = new SqlParameter("@Products", SqlDbType.NVarChar,500);
				parm[6].Value = Products;

				parm[7] = new SqlParameter("@IsSeniorExecutive", SqlDbType.Bit);
				parm[7].Value = IsSeniorExecutive;

				// IndentLevel, Style and JuniorSequence are int here but are sent as smallint, so
				// each must lie between -32768 and 32767.
				parm[8] = new SqlParameter("@IndentLevel", SqlDbType.SmallInt);
				parm[8].Value = IndentLevel;

				parm[9] = new SqlParameter("@Style", SqlDbType.SmallInt);
				parm[9].Value = Style;

				parm[10] = new SqlParameter("@XPosition", SqlDbType.Int);
				parm[10].Value = XPosition;

				parm[11] = new SqlParameter("@YPosition", SqlDbType.Int);
				parm[11].Value = YPosition;
				
				parm[12] = new SqlParameter("@JuniorSequence", SqlDbType.SmallInt);
				parm[12].Value = JuniorSequence;

				parm[13] = new SqlParameter("@DivisionID", SqlDbType.Int);
				
				// Division and department follow the senior-post rule: 0 becomes NULL and any
				// other value is sent as is.
				if (DivisionID == 0)
					parm[13].Value = System.DBNull.Value;
				else
					parm[13].Value = DivisionID;

				parm[14] = new SqlParameter("@DepartmentID", SqlDbType.Int);
				
				if (DepartmentID == 0)
					parm[14].Value = System.DBNull.Value;
				else
					parm[14].Value = DepartmentID;

				string[] tables = new String[1];
				tables[0] = TABLE_POST;

				if (m_transaction != null)
				{					
					// The scalar return value is ignored; the result is taken only from the output
					// parameter.
					SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "PostSet", parm);
				}
				else
				{
					SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "PostSet", parm);
				}		

				// The output comes back boxed as an int because the parameter is SqlDbType.Int, so
				// it is unboxed to int and widened to long. A NULL output makes this cast throw,
				// which lands in the catch.
				ret = (int)parm[1].Value;
			}
			catch(Exception ex)
			{	
   				// Wraps any failure, including the cast above, in an ApplicationException with the
   				// original message appended.
   				throw new System.ApplicationException("SQLDataProvider.PostSet2 (postID = " + ret.ToString() + ") " + ex.Message);                
			}
			return ret;
		}
		//----------------------------------------------------------------------------------
		public int SetPostWebID (long RequestingUserID, long PostID, long PostWebID)
		{
			// Result code: -1 by default, and 0 once the update reports at least one affected row.
			int ret = -1;

			SqlParameter[] parm = new SqlParameter[3];
			parm[0] =  new SqlParameter("@RequestingUserID",SqlDbType.Int);
			parm[0].Value = RequestingUserID;

			parm[1] = new SqlParameter("@PostID",SqlDbType.Int);
			parm[1].Value = PostID;			

			parm[2] =  new SqlParameter("@PostWebID", SqlDbType.Int);
			parm[2].Value = PostWebID;

			int retInt = 0;
			if (m_transaction != null)
			{
				retInt = SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "SetPostWebID",parm);
			}
			else
			{
				retInt = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "SetPostWebID",parm);
			}
			// For example, retInt 1 gives 0. A retInt of 0 leaves -1, and so does -1, which
			// ExecuteNonQuery returns when the procedure reports no row counts.
			if (retInt > 0)
				ret = 0;

			return ret;
		}
		//----------------------------------------------------------------------------------
		public void PostJuniorPostBuildTable (long  CompanyID )
		{
			// Takes only a company ID and no requesting user. Nothing is read back from the
			// procedure.
			SqlParameter[] parm = new SqlParameter[1];
			parm[0] = new SqlParameter("@CompanyID", SqlDbType.Int);
			parm[0].Value = CompanyID;
			parm[0].Direction = ParameterDirection.Input;

			if (m_transaction != null)
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "PostJuniorPostBuildTable", parm);
			else
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "PostJuniorPostBuildTable", parm);
		}

		//----------------------------------------------------------------------------------
		public void GroupDelete(long RequestingUserID, long GroupID)
		{
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] =  new SqlParameter("@RequestingUserID",SqlDbType.Int);
			parm[0].Value = RequestingUserID;

			parm[1] = new SqlParameter("@GroupID",SqlDbType.Int);
			parm[1].Value = GroupID;			
			
			// Runs only on m_transaction and never falls back to m_connection, so a transaction
			// must be open before calling. SqlHelper rejects a null transaction with an
			// ArgumentNullException.
			SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "GroupDelete",parm);
		}
		//----------------------------------------------------------------------------------
		public void GroupStatisticRelationshipDelete(long RequestingUserID, long GroupID)
		{
			// Takes the same arguments as GroupDelete, but uses the usual
			// transaction-or-connection choice.
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] =  new SqlParameter("@RequestingUserID",SqlDbType.Int);
			parm[0].Value = RequestingUserID;

			parm[1] = new SqlParameter("@GroupID",SqlDbType.Int);
			parm[1].Value = GroupID;			
			
			if (m_transaction != null)
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "GroupStatisticRelationshipDelete", parm);
			else
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "GroupStatisticRelationshipDelete", parm);
		}
		//----------------------------------------------------------------------------------
		public dsGroup GroupGet(long RequestingUserID, long GroupID)
		{
			// Setup and fill errors are rethrown as ApplicationException with a method-specific
			// prefix. On success the dsGroup is returned, with an empty group table if no row
			// matches.
			dsGroup ds = new dsGroup(); 		
			try{
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] =  new SqlParameter("@RequestingUserID",SqlDbType.Int);
			parm[0].Value = RequestingUserID;

			parm[1] = new SqlParameter("@GroupID",SqlDbType.Int);
			parm[1].Value = GroupID;			

			string[] tables = new String[1];
			tables[0] = TABLE_GROUP;

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "GroupGet", ds ,tables,  parm);
			else
				SqlHelper.FillDataset(m_connection, "GroupGet", ds ,tables,  parm);
			}
			catch(Exception ex)
			{
				string info = "DataAccess:SQLDataProvider.GroupGet - " + ex.Message;
				throw new System.ApplicationException(info);
			}
			return ds;
		}
		//----------------------------------------------------------------------------------
		public dsGroup GroupGetList(long RequestingUserID, long CompanyID)
		{
			dsGroup ds = new dsGroup(); 		
			try{
			SqlParameter[] parm = new SqlParameter[2];
			parm[0] =  new SqlParameter("@RequestingUserID",SqlDbType.Int);
			parm[0].Value = RequestingUserID;

			parm[1] = new SqlParameter("@CompanyID",SqlDbType.Int);
			parm[1].Value = CompanyID;			
			// Constraints are off here, though not in GroupGet, so a company's group list loads
			// without key checks against dsGroup's other tables.
			ds.EnforceConstraints = false;

			string[] tables = new String[1];
			tables[0] = TABLE_GROUP;

			// The procedure name differs from the method name, because the list is read by company
			// ID.
			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "GroupGetListByCompanyID", ds ,tables,  parm);
			else
				SqlHelper.FillDataset(m_connection, "GroupGetListByCompanyID", ds ,tables,  parm);
			}
			catch(Exception ex)
			{
				string info = "DataAccess:SQLDataProvider.GroupGetList - " + ex.Message;
				throw new System.ApplicationException(info);
			}
			return ds;
		}
	}
}
