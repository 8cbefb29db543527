/*
 * Wraps the SQL Server stored procedures for companies, their calendars and the company user roles
 * in this partial class, using the SqlHelper application block. Each method builds a SqlParameter
 * array, runs the procedure on m_transaction when one is set and otherwise on m_connection, and
 * turns the result into a return value. Those results are new IDs read from output parameters,
 * status codes (0 for success, -1 or -300 when no rows were reported), a boolean scalar, or typed
 * datasets (dsCompany, dsUser) filled into a single named table. Callers that want several of
 * these calls to commit or roll back together have to set the shared transaction before calling
 * them.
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
		#region Company Calendar

		/// <summary>
		/// Inserts a company together with its calendar settings and precomputed period boundaries
		/// in one call to CompanyCalendarInsert, and returns the new company ID. The procedure
		/// assigns the ID, not the caller. Every date boundary is passed through as given and is
		/// not checked here.
		/// </summary>
		public long CompanyCalendarInsert(	long AccountID,
											string CompanyName,
											string Address1,
											string Address2,
											string Address3,
											string City,
											string StateProvince,
											string Country,
											string PostalCode,
											string Phone,
											string Phone2,
											string Fax,
											string Email,
											string Contact,
											long UserID,
											bool IsActive,
											DateTime CalendarStart,
											DateTime CalendarEnd,
											int DaysOpen,
											DayOfWeek WeekEndingDay,
											DateTime BiWeeklyFirstEndingDate,
											int SemiMonthlyDay1,
											int SemiMonthlyDay2,
											int MonthEndingDay,
											int YearEndingDay,
											ProjectConstants.MonthOfYear YearEndingMonth,
											DateTime FirstWeekStart,
											DateTime FirstWeekEnd,
											DateTime LastWeekEnd,
											DateTime FirstBiWeekStart,
											DateTime FirstBiWeekEnd,
											DateTime LastBiWeekEnd,
											DateTime FirstSemiMonthStart,
											DateTime FirstSemiMonthEnd,
											DateTime LastSemiMonthEnd,
											DateTime FirstMonthStart,
											DateTime FirstMonthEnd,
											DateTime LastMonthEnd,
											DateTime FirstQuarterStart,
											DateTime FirstQuarterEnd,
											DateTime LastQuarterEnd,
											DateTime FirstYearStart,
											DateTime FirstYearEnd,
											DateTime LastYearEnd)
		{
			// Stays 0 only until the output parameter is read; the method either returns the
			// procedure's ID or throws.
			long CompanyID = 0;

			// The array order differs from the method's parameter order (PostalCode sits before
			// Country here), so each value below is placed by index. Adding or moving a parameter
			// means changing both this list and the matching index assignment.
			SqlParameter[] parameters = new SqlParameter[46] {new SqlParameter("@CompanyID", SqlDbType.Int),
															  new SqlParameter("@CalendarID", SqlDbType.Int),
															  new SqlParameter("@AccountID", SqlDbType.Int),
															  new SqlParameter("@CompanyName", SqlDbType.NVarChar, 50),
															  new SqlParameter("@Address1", SqlDbType.NVarChar, 60),
															  new SqlParameter("@Address2", SqlDbType.NVarChar, 60),
															  new SqlParameter("@Address3", SqlDbType.NVarChar, 60),
															  new SqlParameter("@City", SqlDbType.NVarChar, 50),
															  new SqlParameter("@StateProvince", SqlDbType.NVarChar, 20),
															  new SqlParameter("@PostalCode", SqlDbType.NVarChar, 20),
															  new SqlParameter("@Country", SqlDbType.NVarChar, 50),
															  new SqlParameter("@Phone", SqlDbType.NVarChar, 20),
															  new SqlParameter("@Phone2", SqlDbType.NVarChar, 20),
															  new SqlParameter("@Fax", SqlDbType.NVarChar, 20),
															  new SqlParameter("@Email", SqlDbType.NVarChar, 60),
															  new SqlParameter("@Contact", SqlDbType.NVarChar, 50),
															  new SqlParameter("@UserID", SqlDbType.Int),
															  new SqlParameter("@IsActive", SqlDbType.Bit),
															  new SqlParameter("@CalendarStart", SqlDbType.DateTime),
															  new SqlParameter("@CalendarEnd", SqlDbType.DateTime),
															  new SqlParameter("@DaysOpen", SqlDbType.TinyInt),
															  new SqlParameter("@WeekEndingDay", SqlDbType.TinyInt),
															  new SqlParameter("@BiWeeklyFirstEndingDate", SqlDbType.DateTime),
															  new SqlParameter("@SemiMonthlyDay1", SqlDbType.TinyInt),
															  new SqlParameter("@SemiMonthlyDay2", SqlDbType.TinyInt),
															  new SqlParameter("@MonthEndingDay", SqlDbType.TinyInt),
															  new SqlParameter("@YearEndingDay", SqlDbType.TinyInt),
															  new SqlParameter("@YearEndingMonth", SqlDbType.TinyInt),
															  new SqlParameter("@FirstWeekStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstWeekEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastWeekEnd", SqlDbType.DateTime),
															  new SqlParameter("@FirstBiWeekStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstBiWeekEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastBiWeekEnd", SqlDbType.DateTime),
															  new SqlParameter("@FirstSemiMonthStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstSemiMonthEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastSemiMonthEnd", SqlDbType.DateTime),
															  new SqlParameter("@FirstMonthStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstMonthEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastMonthEnd", SqlDbType.DateTime),
															  new SqlParameter("@FirstQuarterStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstQuarterEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastQuarterEnd", SqlDbType.DateTime),
															  new SqlParameter("@FirstYearStart", SqlDbType.DateTime),
															  new SqlParameter("@FirstYearEnd", SqlDbType.DateTime),
															  new SqlParameter("@LastYearEnd", SqlDbType.DateTime)};

			// The procedure fills both outputs, but only @CompanyID (index 0) is read back;
			// nothing is assigned to either output before the call.
			parameters[0].Direction = ParameterDirection.Output;
			parameters[1].Direction = ParameterDirection.Output;
			
			// Indexes 2 to 45 follow the array above, not the method signature. For example, index
			// 9 takes PostalCode and index 10 takes Country.
			parameters[2].Value = AccountID;
			parameters[3].Value = CompanyName;
			parameters[4].Value = Address1;
			parameters[5].Value = Address2;
			parameters[6].Value = Address3;
			parameters[7].Value = City;
			parameters[8].Value = StateProvince;
			parameters[9].Value = PostalCode;
			parameters[10].Value = Country;
			parameters[11].Value = Phone;
			parameters[12].Value = Phone2;
			parameters[13].Value = Fax;
			parameters[14].Value = Email;
			parameters[15].Value = Contact;
			parameters[16].Value = UserID;
			parameters[17].Value = IsActive;
			parameters[18].Value = CalendarStart;
			parameters[19].Value = CalendarEnd;
			parameters[20].Value = DaysOpen;
			// DayOfWeek values run from 0 (Sunday) to 6 (Saturday), so they fit the TinyInt
			// column.
			parameters[21].Value = WeekEndingDay;
			parameters[22].Value = BiWeeklyFirstEndingDate;
			parameters[23].Value = SemiMonthlyDay1;
			parameters[24].Value = SemiMonthlyDay2;
			parameters[25].Value = MonthEndingDay;
			parameters[26].Value = YearEndingDay;
			parameters[27].Value = YearEndingMonth;
			parameters[28].Value = FirstWeekStart;
			parameters[29].Value = FirstWeekEnd;
			parameters[30].Value = LastWeekEnd;
			parameters[31].Value = FirstBiWeekStart;
			parameters[32].Value = FirstBiWeekEnd;
			parameters[33].Value = LastBiWeekEnd;
			parameters[34].Value = FirstSemiMonthStart;
			parameters[35].Value = FirstSemiMonthEnd;
			parameters[36].Value = LastSemiMonthEnd;
			parameters[37].Value = FirstMonthStart;
			parameters[38].Value = FirstMonthEnd;
			parameters[39].Value = LastMonthEnd;
			parameters[40].Value = FirstQuarterStart;
			parameters[41].Value = FirstQuarterEnd;
			parameters[42].Value = LastQuarterEnd;
			parameters[43].Value = FirstYearStart;
			parameters[44].Value = FirstYearEnd;
			parameters[45].Value = LastYearEnd;

			// Running on the open transaction when one exists makes this insert part of the
			// caller's unit of work, so a later rollback removes the company and calendar too.
			if (m_transaction != null)
				SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "CompanyCalendarInsert", parameters);
			else
				SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "CompanyCalendarInsert", parameters);

			// The output comes back boxed as an int and is unboxed, then widened to long. If the
			// procedure leaves @CompanyID as DBNull, this cast throws InvalidCastException instead
			// of returning 0.
			CompanyID = (int) parameters[0].Value;

			return CompanyID;
		}

		#endregion

		#region Company CRUD

		/// <summary>
		/// Deletes a company on behalf of a user and maps the reported row count to a status code.
		/// The two codes are 0 for success and -300 when nothing was reported as affected.
		/// </summary>
		public int CompanyDelete(long UserID, long CompanyID)
		{
			// Both branches below overwrite this, so -1 is never returned.
			int ReturnValue = -1;

			SqlParameter[] parameters = new SqlParameter[]
				{new SqlParameter("@RequestingUserID", SqlDbType.Int),
				 new SqlParameter("@CompanyID", SqlDbType.Int)};

			parameters[0].Value = UserID;
			parameters[1].Value = CompanyID;

			// ExecuteNonQuery returns the affected-row count the server reports for the procedure,
			// and that count alone decides the code below.
			int numAffectedRecs = 0;

			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "CompanyDelete", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "CompanyDelete", parameters);

			// For example, one deleted row gives 0, while zero rows gives -300 whether the company
			// was missing or a related record blocked the delete.
			if(numAffectedRecs > 0)
				ReturnValue = 0;
			else
			{
				//some records were not affected, but we don't know
				//if this is because rec DNE, or some relation that exists
				ReturnValue = -300;
			}
			return ReturnValue;
		}

		/// <summary>
		/// Asks CompanyHasRelationships whether the company is still referenced, which lets callers
		/// check before calling CompanyDelete.
		/// </summary>
		public bool CompanyHasRelationships(long RequestingUserID, long CompanyID)
		{
			// The true default is never returned. The scalar either overwrites it or an exception
			// leaves the method first.
			bool ReturnValue = true;
	
			try{

				SqlParameter[] parameters = new SqlParameter[2];

				parameters[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parameters[0].Value = RequestingUserID;

				parameters[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
				parameters[1].Value = CompanyID;

				Object oReturnValue;

				// ExecuteScalar returns the first column of the first row the procedure produces.
				if (m_transaction != null)
					oReturnValue = SqlHelper.ExecuteScalar(m_transaction, System.Data.CommandType.StoredProcedure, "CompanyHasRelationships", parameters);
				else
					oReturnValue = SqlHelper.ExecuteScalar(m_connection, System.Data.CommandType.StoredProcedure, "CompanyHasRelationships", parameters);
			
				// Convert.ToBoolean turns a scalar of 1 into true and 0 into false, and a null (no
				// rows) into false. A DBNull value throws InvalidCastException.
				ReturnValue = Convert.ToBoolean(oReturnValue);

			}

			catch(Exception ex)
			{
				// Exceptions from building or running the query reach the caller unchanged in
				// type.
				throw ex;
			}

			return ReturnValue;

		}

		/// <summary>
		/// Loads one company into a new dsCompany, under the TABLE_COMPANY table name.
		/// </summary>
		public dsCompany CompanyGet(long RequestingUserID, long CompanyID)
		{
			dsCompany ds = new dsCompany();

			SqlParameter[] parameters = new SqlParameter[2] {new SqlParameter("@RequestingUserID", SqlDbType.Int),
															 new SqlParameter("@CompanyID", SqlDbType.Int)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = CompanyID;

			// Constraints are switched off before the fill, so rows that break the typed dataset's
			// keys or relations load without a ConstraintException.
			ds.EnforceConstraints = false;

			// Names the table that the procedure's first result set is loaded into.
			string[] TableNames = new string[1] {TABLE_COMPANY};

			// This FillDataset overload takes the procedure name without a CommandType, so the
			// array goes in as its parameter-values argument. Its order should therefore line up
			// with the procedure's declared parameters.
			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "CompanyGet", ds, TableNames, parameters);
			else
				SqlHelper.FillDataset(m_connection, "CompanyGet", ds, TableNames, parameters);

			return ds;
		}

		/// <summary>
		/// Lists an account's companies into a dsCompany, filtered by active state.
		/// </summary>
		public dsCompany CompanyGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
		{
			dsCompany ds = new dsCompany();

			SqlParameter[] parameters = new SqlParameter[3] {new SqlParameter("@RequestingUserID", SqlDbType.Int),
															 new SqlParameter("@AccountID", SqlDbType.Int),
															 new SqlParameter("@ShowFilter", SqlDbType.Int)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = AccountID;
			// Copies the filter's integer value into @ShowFilter for the three known members. Any
			// other enum value leaves the parameter's Value null.
			switch (ShowFilter)
			{
				case (ProjectConstants.ShowFilterType.IsActive):
					parameters[2].Value = (int)ProjectConstants.ShowFilterType.IsActive;
					break;
				case (ProjectConstants.ShowFilterType.InActive):
					parameters[2].Value = (int)ProjectConstants.ShowFilterType.InActive;
					break;
				case (ProjectConstants.ShowFilterType.All):
					parameters[2].Value = (int)ProjectConstants.ShowFilterType.All;
					break;
			}
			parameters[2].Direction = ParameterDirection.Input;
			

			// As in CompanyGet, constraint checks stay off during the fill.
			ds.EnforceConstraints = false;

			string[] TableName = new string[1] {TABLE_COMPANY};

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "CompanyGetListByAccountID", ds, TableName, parameters);
			else 
				SqlHelper.FillDataset(m_connection, "CompanyGetListByAccountID", ds, TableName, parameters);

			return ds;
		}

		/// <summary>
		/// Lists the companies for an account and queue into a dsCompany, with the same fill
		/// pattern as the other list methods.
		/// </summary>
		public dsCompany CompanyGetListForSystemUser(long RequestingUserID, long AccountID, long QueueID)
		{
			dsCompany ds = new dsCompany();

			SqlParameter[] parameters = new SqlParameter[3] {new SqlParameter("@RequestingUserID", SqlDbType.Int),
															 new SqlParameter("@AccountID", SqlDbType.Int),
															 new SqlParameter("@QueueID", SqlDbType.Int)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = AccountID;
			parameters[2].Value = QueueID;

			// Constraint checks stay off while the rows load.
			ds.EnforceConstraints = false;

			string[] TableName = new string[1] {TABLE_COMPANY};

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "CompanyGetListForSystemUser", ds, TableName, parameters);
			else 
				SqlHelper.FillDataset(m_connection, "CompanyGetListForSystemUser", ds, TableName, parameters);

			return ds;
		}

		public long CompanySet(long CompanyID, long AccountID, string CompanyName, string Address1, string Address2, string Address3, string City, string StateProvince,
								string Country, string PostalCode, string Phone, string Phone2, string Fax, string Email, string Contact, long LastUpdateUserID, bool IsActive)
		{
			long ReturnValue = -1;
		
			try{

				// The array has 19 slots but only indexes 0 to 16 are filled below, so the last
				// two stay null.
				SqlParameter[] parameters = new SqlParameter[19];

				parameters[0] = new SqlParameter("@CompanyID", SqlDbType.Int);
				// InputOutput sends the caller's CompanyID and lets the procedure write the
				// resulting ID back into the same parameter.
				parameters[0].Direction = ParameterDirection.InputOutput;
				parameters[0].Value = CompanyID;

				
				parameters[1] = new SqlParameter("@AccountID", SqlDbType.Int);
				parameters[1].IsNullable = false;
				parameters[1].Value = AccountID;

				parameters[2] = new SqlParameter("@CompanyName", SqlDbType.NVarChar, 50);
				parameters[2].IsNullable = false;
				parameters[2].Value = CompanyName;

				parameters[3] = new SqlParameter("@Address1", SqlDbType.NVarChar, 60);
				parameters[3].IsNullable = false;
				parameters[3].Value = Address1;

				parameters[4] = new SqlParameter("@Address2", SqlDbType.NVarChar, 60);
				parameters[4].IsNullable = false;
				parameters[4].Value = Address2;

				parameters[5] = new SqlParameter("@Address3", SqlDbType.NVarChar, 60);
				parameters[5].IsNullable = false;
				parameters[5].Value = Address3;

				parameters[6] = new SqlParameter("@City", SqlDbType.NVarChar, 50);
				parameters[6].IsNullable = false;
				parameters[6].Value = City;

				parameters[7] = new SqlParameter("@StateProvince", SqlDbType.NVarChar, 20);
				parameters[7].IsNullable = false;
				parameters[7].Value = StateProvince;

				parameters[8] = new SqlParameter("@Country", SqlDbType.NVarChar, 50);
				parameters[8].IsNullable = false;
				parameters[8].Value = Country;

				parameters[9] = new SqlParameter("@PostalCode", SqlDbType.NVarChar, 20);
				parameters[9].IsNullable = false;
				parameters[9].Value = PostalCode;

				parameters[10] = new SqlParameter("@Phone", SqlDbType.NVarChar, 20);
				parameters[10].IsNullable = false;
				parameters[10].Value = Phone;

				parameters[11] = new SqlParameter("@Phone2", SqlDbType.NVarChar, 20);
				parameters[11].IsNullable = false;
				parameters[11].Value = Phone2;

				parameters[12] = new SqlParameter("@Fax", SqlDbType.NVarChar, 20);
				parameters[12].IsNullable = false;
				parameters[12].Value = Fax;

				parameters[13] = new SqlParameter("@Email", SqlDbType.NVarChar, 60);
				parameters[13].IsNullable = false;
				parameters[13].Value = Email;

				parameters[14] = new SqlParameter("@Contact", SqlDbType.NVarChar, 50);
				parameters[14].IsNullable = false;
				parameters[14].Value = Contact;

				parameters[15] = new SqlParameter("@LastUpdateUserID", SqlDbType.Int);
				parameters[15].IsNullable = false;
				parameters[15].Value = LastUpdateUserID;

				parameters[16] = new SqlParameter("@IsActive", SqlDbType.Bit);
				parameters[16].IsNullable = false;
				parameters[16].Value = IsActive;

				// The scalar result is discarded. The output value in parameters[0] is the only
				// result used.
				if (m_transaction != null)
					SqlHelper.ExecuteScalar(m_transaction, System.Data.CommandType.StoredProcedure, "CompanySet", parameters);
				else
					SqlHelper.ExecuteScalar(m_connection, System.Data.CommandType.StoredProcedure, "CompanySet", parameters);
				
				// Goes through ToString and int.Parse. For example, an output of 42 becomes "42"
				// and then 42L, while a DBNull output gives an empty string and int.Parse throws
				// FormatException.
				ReturnValue = int.Parse(parameters[0].Value.ToString());//parse out CompanyID
			
			}

			catch(Exception ex)
			{
				throw ex;
			}

			return ReturnValue;

		}

		/// <summary>
		/// Sets a company's web-access flag. Returns 0 when at least one row was reported affected
		/// and -1 otherwise.
		/// </summary>
		public int SetCompanyEnableWebAccess(long RequestingUserID, long CompanyID, bool EnableWebAccess)
		{
			int ReturnValue = -1;

			SqlParameter[] parameters = new SqlParameter[3]
				{new SqlParameter("@RequestingUserID", SqlDbType.Int),
				 new SqlParameter("@CompanyID", SqlDbType.Int),
				 new SqlParameter("@EnableWebAccess", SqlDbType.Bit)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = CompanyID;
			parameters[2].Value = EnableWebAccess;

			int numAffectedRecs = 0;
			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "SetCompanyEnableWebAccess", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "SetCompanyEnableWebAccess", parameters);
			// Zero affected rows keeps the initial -1.
			if(numAffectedRecs > 0)
				ReturnValue = 0;
			return ReturnValue;
		}

		/// <summary>
		/// Stores the web ID for a company. Returns 0 when rows were reported affected and -1 when
		/// none were.
		/// </summary>
		public int SetCompanyWebID(long RequestingUserID, long CompanyID, long CompanyWebID)
		{
			int ReturnValue = -1;

			SqlParameter[] parameters = new SqlParameter[3]
				{new SqlParameter("@RequestingUserID", SqlDbType.Int),
				 new SqlParameter("@CompanyID", SqlDbType.Int),
				 new SqlParameter("@CompanyWebID", SqlDbType.Int)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = CompanyID;
			parameters[2].Value = CompanyWebID;

			int numAffectedRecs = 0;
			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "SetCompanyWebID", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "SetCompanyWebID", parameters);
			// Same mapping as SetCompanyEnableWebAccess: a count of 1 or more gives 0, and 0 gives
			// -1.
			if(numAffectedRecs > 0)
				ReturnValue = 0;
			return ReturnValue;
		}

		/// <summary>
		/// Runs SetCompanyForWebDisabled for a company. Because both the initial value and the
		/// success value are 0, the method returns 0 whenever it does not throw.
		/// </summary>
		public int SetCompanyForWebDisabled(long RequestingUserID, long CompanyID)
		{
			int ReturnValue = 0;

			SqlParameter[] parameters = new SqlParameter[2]
				{new SqlParameter("@RequestingUserID", SqlDbType.Int),
				 new SqlParameter("@CompanyID", SqlDbType.Int)};

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = CompanyID;

			int numAffectedRecs = 0;
			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "SetCompanyForWebDisabled", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "SetCompanyForWebDisabled", parameters);
			if(numAffectedRecs > 0)
				ReturnValue = 0;
			return ReturnValue;
		}

		/// <summary>
		/// With a single UserID argument this overload calls CompanyUserRoleDeleteByUserID, which
		/// is a different procedure from the two-argument overload. Returns 0 if rows were reported
		/// affected and -1 otherwise.
		/// </summary>
		public int CompanyUserRoleDelete(long UserID)
		{
			int ReturnValue = -1;

			SqlParameter[] parameters = new SqlParameter[1]
				{new SqlParameter("@UserID", SqlDbType.Int)
				 };

			parameters[0].Value = UserID;

			int numAffectedRecs = 0;
			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "CompanyUserRoleDeleteByUserID", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "CompanyUserRoleDeleteByUserID", parameters);

			if(numAffectedRecs > 0)
				ReturnValue = 0;
			return ReturnValue;
		}

		/// <summary>
		/// Removes one user's role in one company through CompanyUserRoleDelete. Both arguments are
		/// long, so swapping CompanyID and UserID compiles silently and sends the wrong IDs.
		/// </summary>
		public int CompanyUserRoleDelete(long CompanyID, long UserID)
		{
			int ReturnValue = -1;

			SqlParameter[] parameters = new SqlParameter[2]
				{new SqlParameter("@CompanyID", SqlDbType.Int),
				 new SqlParameter("@UserID", SqlDbType.Int)};

			parameters[0].Value = CompanyID;
			parameters[1].Value = UserID;

			int numAffectedRecs = 0;

			if (m_transaction != null)
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_transaction, System.Data.CommandType.StoredProcedure, "CompanyUserRoleDelete", parameters);
			else
				numAffectedRecs = SqlHelper.ExecuteNonQuery(m_connection, System.Data.CommandType.StoredProcedure, "CompanyUserRoleDelete", parameters);

			// For example, one removed role gives 0, while no matching role gives -1.
			if(numAffectedRecs > 0)
				ReturnValue = 0;
			return ReturnValue;
		}

		/// <summary>
		/// Loads the user roles of a company into a dsUser, under the TABLE_COMPANY_USER_ROLE table
		/// name.
		/// </summary>
		public dsUser CompanyUserRoleGetListByCompanyID(long RequestingUserID, long CompanyID)
		{
			dsUser ds = new dsUser();

			SqlParameter[] parameters = new SqlParameter[2]
				{new SqlParameter("@RequestingUserID", SqlDbType.Int),
				 new SqlParameter("@CompanyID", SqlDbType.Int)
				 };

			parameters[0].Value = RequestingUserID;
			parameters[1].Value = CompanyID;

			// Constraint checks are off during this fill.
			ds.EnforceConstraints = false;

			string[] TableName = new string[1] {TABLE_COMPANY_USER_ROLE};

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "CompanyUserRoleGetListByCompanyID", ds, TableName, parameters);
			else
				SqlHelper.FillDataset(m_connection, "CompanyUserRoleGetListByCompanyID", ds, TableName, parameters);

			return ds;
		}

		/// <summary>
		/// Loads all company roles of a user into a dsUser.
		/// </summary>
		public dsUser CompanyUserRoleGetListByUserID(long UserID)
		{
			dsUser ds = new dsUser();

			SqlParameter[] parameters = new SqlParameter[1]
				{new SqlParameter("@UserID", SqlDbType.Int)
				 };

			parameters[0].Value = UserID;
			parameters[0].Direction = ParameterDirection.Input;

			// Unlike the by-company list, this method leaves EnforceConstraints at its default.
			// Rows that break the dataset's constraints can therefore raise a ConstraintException
			// during the fill.
			string[] TableName = new string[1] {TABLE_COMPANY_USER_ROLE};

			if (m_transaction != null)
				SqlHelper.FillDataset(m_transaction, "CompanyUserRoleGetListByUserID", ds, TableName, parameters);
			else
				SqlHelper.FillDataset(m_connection, "CompanyUserRoleGetListByUserID", ds, TableName, parameters);

			return ds;
		}

		#endregion
	}
}
