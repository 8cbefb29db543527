/*
 * Sends parameter arrays to SQL Server stored procedures through SqlHelper, for staged entries,
 * equations and their elements, and per-statistic graph scale settings. Each method builds a
 * SqlParameter array bound by @ name. It then runs the procedure inside m_transaction when one is
 * set, and otherwise on the provider's connection. Because of this shared field, callers that open
 * a transaction get all these writes committed or rolled back together. Read methods fill tables
 * of a new dsStatistic typed dataset, and EquationSet and GraphScaleSettingSet read an id back
 * from an InputOutput parameter. Most methods rewrap failures as ApplicationException with a
 * method prefix, but a few let them propagate.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Prisanor.RENNENEX.Common;
using Microsoft.ApplicationBlocks.Data;

namespace Prisanor.RENNENEX.DataAccess
	{
	public partial class SQLDataProvider : IDataProvider,IDisposable
		{
		#region EntryStaging

		/// <summary>
		/// Inserts or updates a row in the EntryStage staging table.
		/// </summary>
		/// <param name="RequestingUserID">Requesting user id</param>
		/// <param name="CompanyID">Company id</param>
		/// <param name="StatisticID">Statistic ID</param>
		/// <param name="EntryDate">Entry Date</param>
		/// <param name="Period">Period</param>
		/// <param name="EntryValue">Entry Value</param>
		/// <param name="Note">Note</param>
		public void EntryStagingSet(long RequestingUserID, long CompanyID, long StatisticID, DateTime EntryDate, int Period, object EntryValue, string Note)
			{
			// The validation throw further down also sits inside this try, so every failure
			// reaches the caller as an ApplicationException that carries the method prefix.
			try
				{
				// Seven parameters are matched to the EntryStagingSet procedure by their @ names,
				// not by their position in the array.
				SqlParameter[]    parOracle = new SqlParameter[7];

				// The ids are long in C# but go out as SQL Int, so each must fit in the 32-bit
				// signed range for the command to run.
				parOracle[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value = (object) RequestingUserID;

				parOracle[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
				parOracle[1].Value = (object) CompanyID;

				parOracle[2] = new SqlParameter("@StatisticID", SqlDbType.Int);
				parOracle[2].Value = (object) StatisticID;

				parOracle[3] = new SqlParameter("@EntryDate", SqlDbType.DateTime);
				parOracle[3].Value = (object) EntryDate;

				// Period is sent as TinyInt, which holds 0 to 255, so the int argument has to stay
				// inside that range.
				parOracle[4] = new SqlParameter("@Period", SqlDbType.TinyInt);
				parOracle[4].Value = (object) Period;

				// The third constructor argument sets the parameter Size. IsNullable is set
				// because this parameter is the one that can carry NULL.
				parOracle[5] = new SqlParameter("@EntryValue", SqlDbType.Decimal,28);
				parOracle[5].IsNullable = true;
				// Null becomes DBNull and is stored as SQL NULL. A value that Utilities.IsNumeric
				// accepts is converted with Convert.ToDecimal, so a boxed int 7 is sent as 7m.
				// Anything else throws, and the catch rewraps it as
				// "DataAccess:SQLDataProvider.EntryStagingSet - EntrySet: EntryValue was neither
				// null, nor numeric."
				if (EntryValue == null)
				    parOracle[5].Value = DBNull.Value;
				else
				if (Utilities.IsNumeric(EntryValue))
				    parOracle[5].Value = (object) Convert.ToDecimal(EntryValue);
				else
					throw new System.ApplicationException("EntrySet: EntryValue was neither null, nor numeric.");

				parOracle[6] = new SqlParameter("@Note", SqlDbType.NVarChar,1000);
				parOracle[6].Value = (object) Note;

				string[]    arrTables = {TABLE_ENTRYSTAGE};

				// With a transaction open on this provider, the insert or update joins it and
				// commits or rolls back with the caller's other work. Without one, it runs
				// directly on the connection.
				if (m_transaction != null)
					{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryStagingSet", parOracle);
					}
				else
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryStagingSet", parOracle);
				}
			catch(Exception e)
				{
				// Only the caught exception's message is carried forward, behind this
				// class-and-method prefix.
				string strError = "DataAccess:SQLDataProvider.EntryStagingSet - " + e.Message;

				throw new System.ApplicationException(strError);
				}
			}

		/// <summary>
		/// Move records from entry staging to entry.  Update the staging table too.
		/// </summary>
		/// <param name="RequestingUserID">Requesting User ID</param>
		/// <param name="CompanyID">Company ID</param>
		public void EntryStagingMove(long RequestingUserID, long CompanyID)
			{
			try
				{
				// The procedure receives only the requesting user and the company, so the choice
				// of which staged rows to move rests entirely with it.
				SqlParameter[]     parOracle = new SqlParameter[2];

				parOracle[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value = (object) RequestingUserID;

				parOracle[1] = new SqlParameter("@CompanyID", SqlDbType.Int);
				parOracle[1].Value = (object) CompanyID;

				// This uses the same transaction-or-connection choice as EntryStagingSet. If a
				// transaction is set for both calls, staging rows and moving them form a single
				// unit of work.
				if (m_transaction != null)
					{
					SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EntryStagingMove", parOracle);
					}
				else
					SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EntryStagingMove", parOracle);
				}
			catch(Exception e)
				{
				// Any failure, including a failed connection or procedure error, is reported under
				// this prefix.
				string strError = "DataAccess:SQLDataProvider.EntryStagingMove - " + e.Message;

				throw new System.ApplicationException(strError);
				}
			}

		#endregion EntryStaging

		#region Equation

		/// <summary>Deletes an equation.</summary>
		/// <param name="RequestingUserID">Requesting user ID</param>
		/// <param name="EquationID">The ID for this Equation</param>
		/// <returns>The number of rows affected.</returns>
		public int EquationDelete(long RequestingUserID, long EquationID)
			{
			// Holds the row count from ExecuteNonQuery. The starting -1 is always overwritten by
			// one of the two branches below.
			int				nReturn				= -1;

			// There is no try block in this method, so a SqlException reaches the caller
			// unchanged, without the DataAccess prefix most other methods add.
			SqlParameter[]	parOracle			= new SqlParameter[2];

			parOracle[0]					= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parOracle[0].Value				= (object) RequestingUserID;

			parOracle[1]					= new SqlParameter("@EquationID", SqlDbType.Int);
			parOracle[1].Value				= (object) EquationID;

			// ExecuteNonQuery reports rows affected. If the procedure uses SET NOCOUNT ON, that
			// count comes back as -1 instead of the number of deleted rows.
			if (m_transaction != null)
				nReturn =  SqlHelper.ExecuteNonQuery(m_transaction, CommandType.StoredProcedure, "EquationDelete", parOracle);
			else 
				nReturn = SqlHelper.ExecuteNonQuery(m_connection, CommandType.StoredProcedure, "EquationDelete", parOracle);

			return nReturn;
			}

		/// <summary>
		/// Gets a list of equations by statistic ID
		/// </summary>
		public dsStatistic EquationGetListByStatisticID(long RequestingUserID, long StatisticID)
			{
			// A fresh typed dataset is created on every call. Only the Equation table gets rows,
			// and the other tables stay empty.
			dsStatistic dsStatisticReturn = new dsStatistic();

			try
				{
				SqlParameter[]	parOracle			= new SqlParameter[2];
					
				parOracle[0]						= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value					= (object) RequestingUserID;

				parOracle[1]						= new SqlParameter("@StatisticID", SqlDbType.Int);
				parOracle[1].Value					=  (object)StatisticID;

				// Constraint checking is turned off, so filling one table of the typed dataset
				// does not fail on relations or non-null rules tied to tables left empty.
				dsStatisticReturn.EnforceConstraints = false;			

				// FillDataset maps the procedure's result sets, in order, onto the names in this
				// array, so the first result set lands in the Equation table.
				string[] arrTables = {TABLE_EQUATION};

				if (m_transaction != null)
					{
					SqlHelper.FillDataset(m_transaction, "EquationGetListByStatisticID", dsStatisticReturn, arrTables, parOracle);
					}
				else SqlHelper.FillDataset(m_connection, "EquationGetListByStatisticID", dsStatisticReturn, arrTables, parOracle);
				}
			catch(Exception e)
				{
				string strError = "DataAccess:SQLDataProvider.EquationGetListByStatisticID - " + e.Message;

				throw new System.ApplicationException(strError);
				}

			// When the statistic has no equations, the caller gets an empty Equation table rather
			// than null.
			return dsStatisticReturn;
			}
	
		/// <summary>
		/// Saves an Equation
		/// </summary>
		/// <param name="RequestingUserID">Requesting User ID</param>
		/// <param name="EquationID">Equation ID (pass in zero if new)</param>
		/// <param name="StatisticID">Statistic ID for this Equation</param>
		/// <param name="StartDate">Start date of the equation</param>
		public long EquationSet(long RequestingUserID, long EquationID, long StatisticID, DateTime StartDate)
			{
			long lReturn = 0;

			try
				{
				// Four parameters are built here. The second is InputOutput so the procedure can
				// hand back the equation id it used.
				SqlParameter[]	parAba		= new SqlParameter[4];

				parAba[0]					= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parAba[0].Value				= (object) RequestingUserID;

				// Pass 0 to create an equation. Whatever the procedure leaves in @EquationID is
				// returned, so 0 going in and 57 set by the procedure gives 57L out.
				parAba[1]					= new SqlParameter("@EquationID", SqlDbType.Int);
				parAba[1].Direction			= ParameterDirection.InputOutput;
				parAba[1].Value				= (object) EquationID;

				parAba[2]					= new SqlParameter("@StatisticID", SqlDbType.Int);
				parAba[2].Value				= (object) StatisticID;

				parAba[3]					= new SqlParameter("@StartDate", SqlDbType.DateTime);
				parAba[3].Value				= (object) StartDate;

				// ExecuteScalar's own result is ignored. Only the output parameter matters, and
				// its value can be read once the command has completed.
				if (m_transaction != null)
					{
					SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EquationSet", parAba);
					}
				else SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EquationSet", parAba);
			
				// The unboxing cast needs an Int32 in the output. A DBNull there throws
				// InvalidCastException, which the catch wraps, and a valid int is then widened to
				// long.
				lReturn     = (int) parAba[1].Value;
				}
			catch(Exception e)
				{
				// The message names the EquationID that was passed in, so a failed create shows 0.
				throw new ApplicationException("SQLDataProvider.EquationSet (equationID = " + EquationID.ToString() + ") " + e.Message); 
				}
			
			return lReturn;
			}

		/// <summary>
		/// Gets an Equation
		/// </summary>
		public dsStatistic EquationGet(long RequestingUserID, long EquationID)
			{
			// Unlike the list methods, this one leaves EnforceConstraints at its default of true,
			// so the fill itself throws if the returned rows break a constraint of the typed
			// dataset.
			dsStatistic dsStatisticReturn = new dsStatistic();

			try
				{
				SqlParameter[]	parAba		= new SqlParameter[2];

				parAba[0]					= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parAba[0].Value				= (object) RequestingUserID;

				parAba[1]					= new SqlParameter("@EquationID", SqlDbType.Int);
				parAba[1].Value				= (object) EquationID;

				string[] arrTables = {TABLE_EQUATION};

				if (m_transaction != null)
					{
					SqlHelper.FillDataset(m_transaction, "EquationGet", dsStatisticReturn, arrTables, parAba);
					}
				else SqlHelper.FillDataset(m_connection, "EquationGet", dsStatisticReturn, arrTables, parAba);
				}
			catch(Exception e)
				{
				// The failure is logged at level 1 and the same exception object is rethrown.
				// Callers therefore see the original exception type, not an ApplicationException.
				Logger.Log(e.Message,1);
				throw e;
				}
			
			// When no row matches the id, the Equation table is returned empty.
			return dsStatisticReturn;
			}

		#endregion Equation

		#region EquationElement

		/// <summary>
		/// Gets a list of equation elements.
		/// </summary>
		public dsStatistic EquationElementGetListByEquationID(long RequestingUserID, long EquationID)
			{
			dsStatistic dsStatisticReturn = new dsStatistic();

			try
				{
				SqlParameter[]	parOracle			= new SqlParameter[2];
					
				parOracle[0]						= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value					=  (object)RequestingUserID;

				parOracle[1]						= new SqlParameter("@EquationID", SqlDbType.Int);
				parOracle[1].Value					=  (object)EquationID;

				// Constraints are off because the two tables are filled by separate calls, and
				// either table alone may not satisfy the dataset's relations.
				dsStatisticReturn.EnforceConstraints = false;			

				// This array is reused. It names the element table for the first fill and is then
				// repointed at the Statistic table for the second.
				string[] arrTables = {TABLE_EQUATION_ELEMENT};

				// Both branches run the same procedure twice with the same parameters. Each run's
				// first result set goes into whichever table arrTables names at that moment, so
				// both the element table and the Statistic table get rows.
				if (m_transaction != null)
					{
					SqlHelper.FillDataset(m_transaction, "EquationElementGetListByEquationID", dsStatisticReturn, arrTables, parOracle);

					// Load Statistic table as well
					arrTables[0] = TABLE_STATISTIC;

					SqlHelper.FillDataset(m_transaction, "EquationElementGetListByEquationID", dsStatisticReturn, arrTables, parOracle);
					}
				else
					{
					SqlHelper.FillDataset(m_connection, "EquationElementGetListByEquationID", dsStatisticReturn, arrTables, parOracle);

					// Load Statistic table as well
					arrTables[0] = TABLE_STATISTIC;

					SqlHelper.FillDataset(m_connection, "EquationElementGetListByEquationID", dsStatisticReturn, arrTables, parOracle);
					}
				}
			catch(Exception e)
				{
				string strError = "DataAccess:SQLDataProvider.EquationElementGetListByEquationID - " + e.Message;

				throw new System.ApplicationException(strError);
				}

			// On success, the element table and the Statistic table come back in one dataset.
			return dsStatisticReturn;
			}
		
		/// <summary>
		/// Inserts a EquationElement or updates an EquationElement
		/// </summary>
		/// <param name="RequestingUserID">RequestingUserID</param>
		/// <param name="EquationID">EquationID</param>
		/// <param name="Sequence">Sequence</param>
		/// <param name="StatisticID">StatisticID</param>
		/// <param name="PeriodsPrior">PeriodsPrior</param>
		/// <param name="Operator">Operator</param>
		public int EquationElementSet(long RequestingUserID, long EquationID, int Sequence, long StatisticID, int PeriodsPrior, string Operator)
			{
			int nEquationID = -1;

			try
				{
				// Six parameters are built, one for each argument of the method.
				SqlParameter[]	parOracle		= new SqlParameter[6];

				parOracle[0]				= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value			= (object) RequestingUserID;

				parOracle[1]				= new SqlParameter("@EquationID", SqlDbType.Int);
				parOracle[1].Value			= (object) EquationID;

				// Sequence is sent as SmallInt, so it must lie between -32768 and 32767.
				parOracle[2]				= new SqlParameter("@Sequence", SqlDbType.SmallInt);
				parOracle[2].Value			= (object) Sequence;

				parOracle[3]				= new SqlParameter("@StatisticID", SqlDbType.Int);
				// A StatisticID of 0 is sent as SQL NULL, so 0 stands for an element with no
				// statistic, and any other id passes through unchanged.
				if (StatisticID == 0 )
					parOracle[3].Value			= DBNull.Value;
				else
					parOracle[3].Value			= (object) StatisticID;

				parOracle[4]				= new SqlParameter("@PeriodsPrior", SqlDbType.Int);
				// Every PeriodsPrior value, including 0, is sent as an int. The zero-to-NULL rule
				// applies only to StatisticID.
				parOracle[4].IsNullable = true;
				parOracle[4].Value			= (object) PeriodsPrior;

				parOracle[5]				= new SqlParameter("@Operator", SqlDbType.VarChar,20);
				parOracle[5].Value			= (object) Operator;

				// The scalar result of the procedure is discarded. With a transaction set, each
				// element write joins it alongside any earlier EquationElementClear call.
				if (m_transaction != null)
					{
					SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EquationElementSet", parOracle);
					}
				else SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EquationElementSet", parOracle);
				}
			catch(Exception e)
				{
				// The message carries the EquationID argument to show which equation's element
				// failed.
				throw new ApplicationException("SQLDataProvider.EquationElementSet (equationID = " + EquationID.ToString() + ") " + e.Message); 
				}
			
			return nEquationID;
			}

		/// <summary>
		/// Deletes all EquationElements for a given Equation ID.
		/// </summary>
		/// <param name="RequestingUserID">Requesting User ID</param>
		/// <param name="EquationID">Equation ID</param>
		public int EquationElementClear(long RequestingUserID, long EquationID)
			{
			int nEquationID = -1;

			try
				{
				// The elements of one equation are removed by a single call keyed only on the
				// equation id.
				SqlParameter[]	parOracle		= new SqlParameter[2];

				parOracle[0]				= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value			= (object) RequestingUserID;

				parOracle[1]				= new SqlParameter("@EquationID", SqlDbType.Int);
				parOracle[1].Value			= (object) EquationID;

				// The procedure's scalar result is not used, and the method's return value does
				// not depend on how many rows were removed.
				if (m_transaction != null)
					{
					SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "EquationElementClear", parOracle);
					}
				else SqlHelper.ExecuteScalar(m_connection, CommandType.StoredProcedure, "EquationElementClear", parOracle);
				}
			catch(Exception e)
				{
				// Failures are wrapped with the equation id, in the same form as
				// EquationElementSet.
				throw new ApplicationException("SQLDataProvider.EquationElementClear (equationID = " + EquationID.ToString() + ") " + e.Message); 
				}
			
			return nEquationID;
			}
		
		#endregion EquationElement

		#region GraphScaleSetting

		/// <summary>
		/// Deletes a graph scale setting with specified criteria
		/// </summary>
		/// <param name="RequestingUserID">Requesting User ID</param>
		/// <param name="StatisticID">Statistic ID</param>
		public void GraphScaleSettingDelete(long RequestingUserID, long StatisticID)
			{
				// There is no try block, so errors surface from SqlHelper unwrapped. The procedure
				// called is named GraphScaleSettingsDelete, in plural form, unlike the Get and Set
				// procedures.
				SqlParameter[]	parOracle		= new SqlParameter[2];

				parOracle[0]				= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value			= (object) RequestingUserID;

				parOracle[1]				= new SqlParameter("@StatisticID", SqlDbType.Int);
				parOracle[1].Value			= (object) StatisticID;

				// A set transaction covers the delete, which lets a caller delete settings and
				// write new ones atomically.
				if (m_transaction != null)
					{
						SqlHelper.ExecuteNonQuery( m_transaction, CommandType.StoredProcedure, "GraphScaleSettingsDelete", parOracle );
					}
				else SqlHelper.ExecuteNonQuery( m_connection, CommandType.StoredProcedure, "GraphScaleSettingsDelete", parOracle );
			}

		/// <summary>
		/// Returns a graph scale setting with specified criteria
		/// </summary>
		/// <param name="RequestingUserID">Requesting User ID</param>
		/// <param name="StatisticID">Statistic ID</param>
		/// <returns>A query with all the graph scale setings over the time periods for a statistic.</returns>
		public dsStatistic GraphScaleSettingGet(long RequestingUserID, long StatisticID)
			{
			// Returns the statistic's setting rows in the graph scale table of a new dataset.
			// Constraint checks are off as in the list methods, and errors are not wrapped.
			dsStatistic dsStatisticReturn = new dsStatistic();

			SqlParameter[]	parOracle			= new SqlParameter[2];
				
			parOracle[0]						= new SqlParameter("@RequestingUserID", SqlDbType.Int);
			parOracle[0].Value					=  (object)RequestingUserID;

			parOracle[1]						= new SqlParameter("@StatisticID", SqlDbType.Int);
			parOracle[1].Value					=  (object)StatisticID;

			// Only the graph scale table is filled, so relation checks against empty tables have
			// to stay disabled.
			dsStatisticReturn.EnforceConstraints = false;			

			string[] arrTables = {TABLE_GRAPH_SCALE_SETTING};

			if (m_transaction !=null)
				{
				SqlHelper.FillDataset(m_transaction, "GraphScaleSettingGet", dsStatisticReturn, arrTables, parOracle);
				}
			else SqlHelper.FillDataset(m_connection, "GraphScaleSettingGet", dsStatisticReturn, arrTables, parOracle);

			// An empty table is returned when the statistic has no settings.
			return dsStatisticReturn;
			}

		/// <summary>
		/// Create or update a graph scale setting.
		/// </summary>
		public long GraphScaleSettingSet(	long RequestingUserID, 
										long StatisticID, 
										bool DailyIsAutoScale, 
										short DailyVerticalDivisions, 
										decimal DailyTop, 
										decimal DailyBottom, 
										decimal DailyUnitsPerYDivision, 
										decimal DailyViable,
										bool WeeklyIsAutoScale, 
										short WeeklyVerticalDivisions, 
										decimal WeeklyTop, 
										decimal WeeklyBottom, 
										decimal WeeklyUnitsPerYDivision, 
										decimal WeeklyViable,
										bool BiWeeklyIsAutoScale, 
										short BiWeeklyVerticalDivisions, 
										decimal BiWeeklyTop, 
										decimal BiWeeklyBottom, 
										decimal BiWeeklyUnitsPerYDivision, 
										decimal BiWeeklyViable,
										bool SemiMonthlyIsAutoScale, 
										short SemiMonthlyVerticalDivisions, 
										decimal SemiMonthlyTop, 
										decimal SemiMonthlyBottom, 
										decimal SemiMonthlyUnitsPerYDivision, 
										decimal SemiMonthlyViable,
										bool MonthlyIsAutoScale, 
										short MonthlyVerticalDivisions, 
										decimal MonthlyTop, 
										decimal MonthlyBottom, 
										decimal MonthlyUnitsPerYDivision, 
										decimal MonthlyViable,
										bool QuarterlyIsAutoScale, 
										short QuarterlyVerticalDivisions, 
										decimal QuarterlyTop, 
										decimal QuarterlyBottom, 
										decimal QuarterlyUnitsPerYDivision, 
										decimal QuarterlyViable,						  
										bool YearlyIsAutoScale, 
										short YearlyVerticalDivisions, 
										decimal YearlyTop, 
										decimal YearlyBottom, 
										decimal YearlyUnitsPerYDivision, 
										decimal YearlyViable	)
			{
			long lReturn = 0;

			try
				{
				// There are 44 parameters: the two ids, then seven period blocks (Daily, Weekly,
				// BiWeekly, SemiMonthly, Monthly, Quarterly, Yearly) of six settings each, giving
				// 2 + 7 × 6 = 44. Block k starts at index 2 + 6k, so Monthly (k = 4) fills 26 to
				// 31. Adding a period means growing this array and extending the layout.
				SqlParameter[]	parOracle		= new SqlParameter[44];

				parOracle[0]					= new SqlParameter("@RequestingUserID", SqlDbType.Int);
				parOracle[0].Value				= (object) RequestingUserID;
				parOracle[0].Direction			= ParameterDirection.Input;

				// StatisticID is InputOutput, so the value the procedure leaves in it is what this
				// method returns.
				parOracle[1]					= new SqlParameter("@StatisticID", SqlDbType.Int);
				parOracle[1].Value				= (object) StatisticID;
				parOracle[1].Direction			= ParameterDirection.InputOutput;

				// Each block runs IsAutoScale as Bit, VerticalDivisions as SmallInt, then Top,
				// Bottom, UnitsPerYDivision and Viable as Decimal with Size 28.
				parOracle[2]					= new SqlParameter("@DailyIsAutoScale", SqlDbType.Bit);
				parOracle[2].Value				= (object) DailyIsAutoScale;

				parOracle[3]					= new SqlParameter("@DailyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[3].Value				= (object) DailyVerticalDivisions;

				parOracle[4]					= new SqlParameter("@DailyTop", SqlDbType.Decimal,28);
				parOracle[4].Value				= (object) DailyTop;

				parOracle[5]					= new SqlParameter("@DailyBottom", SqlDbType.Decimal,28);
				parOracle[5].Value				= (object) DailyBottom;

				parOracle[6]					= new SqlParameter("@DailyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[6].Value				= (object) DailyUnitsPerYDivision;

				parOracle[7]					= new SqlParameter("@DailyViable", SqlDbType.Decimal,28);
				parOracle[7].Value				= (object) DailyViable;

				// The Weekly block occupies indices 8 to 13 and follows the Daily field order.
				parOracle[8]						= new SqlParameter("@WeeklyIsAutoScale", SqlDbType.Bit);
				parOracle[8].Value					= (object) WeeklyIsAutoScale;

				parOracle[9]						= new SqlParameter("@WeeklyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[9].Value					= (object) WeeklyVerticalDivisions;

				parOracle[10]						= new SqlParameter("@WeeklyTop", SqlDbType.Decimal,28);
				parOracle[10].Value					= (object) WeeklyTop;

				parOracle[11]						= new SqlParameter("@WeeklyBottom", SqlDbType.Decimal,28);
				parOracle[11].Value					= (object) WeeklyBottom;

				parOracle[12]						= new SqlParameter("@WeeklyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[12].Value					= (object) WeeklyUnitsPerYDivision;

				parOracle[13]						= new SqlParameter("@WeeklyViable", SqlDbType.Decimal,28);
				parOracle[13].Value					= (object) WeeklyViable;

				// BiWeekly fills 14 to 19 and SemiMonthly fills 20 to 25, so each new block starts
				// six places after the previous one.
				parOracle[14]						= new SqlParameter("@BiWeeklyIsAutoScale", SqlDbType.Bit);
				parOracle[14].Value					= (object) BiWeeklyIsAutoScale;

				parOracle[15]						= new SqlParameter("@BiWeeklyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[15].Value					= (object) BiWeeklyVerticalDivisions;

				parOracle[16]						= new SqlParameter("@BiWeeklyTop", SqlDbType.Decimal,28);
				parOracle[16].Value					= (object) BiWeeklyTop;

				parOracle[17]						= new SqlParameter("@BiWeeklyBottom", SqlDbType.Decimal,28);
				parOracle[17].Value					= (object) BiWeeklyBottom;

				parOracle[18]						= new SqlParameter("@BiWeeklyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[18].Value					= (object) BiWeeklyUnitsPerYDivision;

				parOracle[19]						= new SqlParameter("@BiWeeklyViable", SqlDbType.Decimal,28);
				parOracle[19].Value					= (object) BiWeeklyViable;

				parOracle[20]						= new SqlParameter("@SemiMonthlyIsAutoScale", SqlDbType.Bit);
				parOracle[20].Value					= (object) SemiMonthlyIsAutoScale;

				parOracle[21]						= new SqlParameter("@SemiMonthlyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[21].Value					= (object) SemiMonthlyVerticalDivisions;

				parOracle[22]						= new SqlParameter("@SemiMonthlyTop", SqlDbType.Decimal,28);
				parOracle[22].Value					= (object) SemiMonthlyTop;

				parOracle[23]						= new SqlParameter("@SemiMonthlyBottom", SqlDbType.Decimal,28);
				parOracle[23].Value					= (object) SemiMonthlyBottom;

				parOracle[24]						= new SqlParameter("@SemiMonthlyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[24].Value					= (object) SemiMonthlyUnitsPerYDivision;

				parOracle[25]						= new SqlParameter("@SemiMonthlyViable", SqlDbType.Decimal,28);
				parOracle[25].Value					= (object) SemiMonthlyViable;

				parOracle[26]						= new SqlParameter("@MonthlyIsAutoScale", SqlDbType.Bit);
				parOracle[26].Value					= (object) MonthlyIsAutoScale;

				parOracle[27]						= new SqlParameter("@MonthlyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[27].Value					= (object) MonthlyVerticalDivisions;

				parOracle[28]						= new SqlParameter("@MonthlyTop", SqlDbType.Decimal,28);
				parOracle[28].Value					= (object) MonthlyTop;

				parOracle[29]						= new SqlParameter("@MonthlyBottom", SqlDbType.Decimal,28);
				parOracle[29].Value					= (object) MonthlyBottom;

				parOracle[30]						= new SqlParameter("@MonthlyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[30].Value					= (object) MonthlyUnitsPerYDivision;

				parOracle[31]						= new SqlParameter("@MonthlyViable", SqlDbType.Decimal,28);
				parOracle[31].Value					= (object) MonthlyViable;

				// Quarterly is block k = 5, starting at 2 + 6 × 5 = 32.
				parOracle[32]						= new SqlParameter("@QuarterlyIsAutoScale", SqlDbType.Bit);
				parOracle[32].Value					= (object) QuarterlyIsAutoScale;

				parOracle[33]						= new SqlParameter("@QuarterlyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[33].Value					= (object) QuarterlyVerticalDivisions;

				parOracle[34]						= new SqlParameter("@QuarterlyTop", SqlDbType.Decimal,28);
				parOracle[34].Value					= (object) QuarterlyTop;

				parOracle[35]						= new SqlParameter("@QuarterlyBottom", SqlDbType.Decimal,28);
				parOracle[35].Value					= (object) QuarterlyBottom;

				parOracle[36]						= new SqlParameter("@QuarterlyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[36].Value					= (object) QuarterlyUnitsPerYDivision;

				parOracle[37]						= new SqlParameter("@QuarterlyViable", SqlDbType.Decimal,28);
				parOracle[37].Value					= (object) QuarterlyViable;
			
				// Yearly is the last block, at indices 38 to 43, and it fills the array exactly.
				parOracle[38]						= new SqlParameter("@YearlyIsAutoScale", SqlDbType.Bit);
				parOracle[38].Value					= (object) YearlyIsAutoScale;

				parOracle[39]						= new SqlParameter("@YearlyVerticalDivisions", SqlDbType.SmallInt);
				parOracle[39].Value					= (object) YearlyVerticalDivisions;

				parOracle[40]						= new SqlParameter("@YearlyTop", SqlDbType.Decimal,28);
				parOracle[40].Value					= (object) YearlyTop;

				parOracle[41]						= new SqlParameter("@YearlyBottom", SqlDbType.Decimal,28);
				parOracle[41].Value					= (object) YearlyBottom;

				parOracle[42]						= new SqlParameter("@YearlyUnitsPerYDivision", SqlDbType.Decimal,28);
				parOracle[42].Value					= (object) YearlyUnitsPerYDivision;

				parOracle[43]						= new SqlParameter("@YearlyViable", SqlDbType.Decimal,28);
				parOracle[43].Value					= (object) YearlyViable;
				
				string[] tables = {TABLE_GRAPH_SCALE_SETTING};

				// The scalar result is ignored here too; only the output @StatisticID is read
				// afterwards.
				if (m_transaction == null)
					SqlHelper.ExecuteScalar(Connection, CommandType.StoredProcedure, "GraphScaleSettingSet", parOracle);
				else
					SqlHelper.ExecuteScalar(m_transaction, CommandType.StoredProcedure, "GraphScaleSettingSet", parOracle);

				// The cast needs an Int32 back in @StatisticID. DBNull there throws inside the try
				// and leaves as an ApplicationException.
				lReturn						= (int) parOracle[1].Value ;
				}
			catch(Exception e)
				{
				// The message names the StatisticID passed in, so the failing statistic can be
				// identified.
				throw new ApplicationException("SQLDataProvider.GraphScaleSettingSet (StatisticID = " + StatisticID.ToString() + ") " + e.Message); 
				}
			
			return lReturn;
			}
		#endregion GraphScaleSetting
		}
	}
