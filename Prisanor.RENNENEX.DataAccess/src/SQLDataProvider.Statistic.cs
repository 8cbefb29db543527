/*
 * Wraps the statistic-related stored procedures of the SQL data provider, each method building a
 * parameter array and running one procedure. Four methods ask a single question with
 * SqlHelper.ExecuteScalar and convert the first column of the first row to a bool or a string;
 * every other method fills a new dsStatistic through SqlHelper.FillDataset, loading the result
 * into its TABLE_STATISTIC table. All of them share the provider's m_transaction and m_connection:
 * when a transaction object is present the call runs inside it, otherwise on the plain connection,
 * so reads here see whatever that transaction has already written. Some methods wrap failures in
 * ApplicationException while others let the original exception through, and only three turn off
 * dataset constraint checking.
 */
using System;
using System.Data ;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using Prisanor.RENNENEX.Common;


namespace Prisanor.RENNENEX.DataAccess
{
	public partial class SQLDataProvider
	{
		//*********************************************************************
		//
		//  StatQuotaResetGet Procedure
		//
		/// <summary>
		/// Return if a Quota Reset should occurr for current month for a Post and Metric.
		/// <returns>bool</returns>
		//
		//********************************************************************* 
        public bool StatQuotaResetGet(long RequestingUserID, long StatisticID)
        {

            // Starts as true, but each successful run overwrites it with the converted scalar, and
            // every failure leaves by exception, so this starting value is never what the caller
            // gets back.
            bool boolStatQuotaReset = true;
            try
            {

                //Parameters 
                SqlParameter[] arParms = new SqlParameter[2] ;
                // The IDs arrive as long but are declared as SQL Int, so a value outside the
                // 32-bit signed range cannot be converted when the command runs and the call
                // fails; this holds for every Int parameter in this file.
                arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
                arParms[0].Value = RequestingUserID ;

                arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int ) ;
                arParms[1].Value = StatisticID ;

                //Exucute stored Procedure
                object resultStatQuotaReset ;

                // A non-null m_transaction takes precedence over m_connection. The casts require
                // the stored objects to be SqlClient types, or they throw InvalidCastException.
                if (m_transaction != null)
                {
                    // This ExecuteScalar overload attaches the SqlParameter objects by their
                    // names, so in the scalar methods the order of the array does not matter,
                    // unlike the positional FillDataset calls further down.
                    resultStatQuotaReset = SqlHelper.ExecuteScalar((SqlTransaction)m_transaction, CommandType.StoredProcedure, "StatQuotaResetGet", (SqlParameter[])arParms);
                }
                else
                {
                    resultStatQuotaReset = SqlHelper.ExecuteScalar((SqlConnection)m_connection, CommandType.StoredProcedure, "StatQuotaResetGet", (SqlParameter[])arParms);
                }

                // ExecuteScalar yields the first column of the first row. With no rows it returns
                // null, which Convert.ToBoolean turns into false; a database NULL arrives as
                // DBNull, which throws InvalidCastException. A bit value maps directly, and a
                // numeric value is true when nonzero, e.g. 1 gives true and 0 gives false.
                boolStatQuotaReset = Convert.ToBoolean(resultStatQuotaReset) ;
            }
            catch (Exception ex)
            {
                // Any failure in building, running or converting goes back to the caller with the
                // same exception type; nothing is logged or wrapped here.
                throw ex;
            } //End Try

            // Reached only after a successful conversion, so the value always comes from the
            // procedure's result.
            return boolStatQuotaReset;

        }

		//*********************************************************************
		//
		//  Determine if Statistic Exists In Company Procedure
		//
		/// <summary>
		/// Return if the statistic already exists in Company to test for dupes
		/// <returns>bool</returns>
		//
		//********************************************************************* 
        public bool DoesStatisticExistInCompany(long RequestingUserID, string StatisticName, string StatisticAbbreviation, long CompanyID)
        {

            // There is no try/catch in this method, so SqlException or a conversion error reaches
            // the caller as raised. A missing row also reads as "does not exist", because a null
            // scalar converts to false.
            bool boolDoesStatisticExistInCompany = false;

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[4];
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParms[0].Value = RequestingUserID;

            // Name and abbreviation are sent as NVarChar with a size of 50. A longer string is cut
            // to its first 50 characters when it is sent, so the procedure only ever compares that
            // prefix.
            arParms[1] = new SqlParameter("@StatisticName", SqlDbType.NVarChar, 50);
            arParms[1].Value = StatisticName ;

            arParms[2] = new SqlParameter("@StatisticAbbreviation", SqlDbType.NVarChar, 50);
            arParms[2].Value = StatisticAbbreviation ;

            arParms[3] = new SqlParameter("@CompanyID", SqlDbType.Int);
            arParms[3].Value = CompanyID ;

            //Exucute stored Procedure
            object resultResourceReceiver;

            // The same transaction-or-connection choice as above; the conversion is repeated
            // inside each branch, with identical results in both.
            if (m_transaction != null)
            {
                resultResourceReceiver = SqlHelper.ExecuteScalar((SqlTransaction)m_transaction, CommandType.StoredProcedure, "DoesStatisticExistInCompany", (SqlParameter[])arParms);
            
                // Null (no row) becomes false and DBNull throws, as in StatQuotaResetGet.
                boolDoesStatisticExistInCompany = Convert.ToBoolean(resultResourceReceiver);
            }
            else
            {
                resultResourceReceiver = SqlHelper.ExecuteScalar((SqlConnection)m_connection, CommandType.StoredProcedure, "DoesStatisticExistInCompany", (SqlParameter[])arParms);
            
                boolDoesStatisticExistInCompany = Convert.ToBoolean(resultResourceReceiver);
            }

            return boolDoesStatisticExistInCompany;

        }

		//*********************************************************************
		//
		//  IsStatisticUsedInAnEquationAnywhere Procedure
		//
		/// <summary>
		/// Return if the statistic is used in an equation
		/// <returns>bool</returns>
		//
		//********************************************************************* 
        public bool IsStatisticUsedInAnEquationAnywhere(long RequestingUserID, long StatisticID)
        {

            // Stays false unless the procedure returns a true or nonzero first value.
            bool boolStatisticUsedInAnEquationAnywhere = false;

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2];
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParms[0].Value = RequestingUserID;

            arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
            arParms[1].Value = StatisticID;

            //Exucute stored Procedure
            object resultStatisticUsedInAnEquationAnywhere;

            // The same named-parameter scalar call as DoesStatisticExistInCompany. This method
            // answers only yes or no; the ReturnName variant below runs a different procedure with
            // the same two inputs to get text.
            if (m_transaction != null)
            {
                resultStatisticUsedInAnEquationAnywhere = SqlHelper.ExecuteScalar((SqlTransaction)m_transaction, CommandType.StoredProcedure, "IsStatisticUsedInAnEquationAnywhere", (SqlParameter[])arParms);
            
                boolStatisticUsedInAnEquationAnywhere = Convert.ToBoolean(resultStatisticUsedInAnEquationAnywhere);
            }
            else
            {
                resultStatisticUsedInAnEquationAnywhere = SqlHelper.ExecuteScalar((SqlConnection)m_connection, CommandType.StoredProcedure, "IsStatisticUsedInAnEquationAnywhere", (SqlParameter[])arParms);
            
                boolStatisticUsedInAnEquationAnywhere = Convert.ToBoolean(resultStatisticUsedInAnEquationAnywhere);
            }

            return boolStatisticUsedInAnEquationAnywhere;

        }

		//*********************************************************************
		//
		//  IsStatisticUsedInAnEquationAnywhereReturnName Procedure
		//
		/// <summary>
		/// Return names of the statistics used in equations
		/// <returns>string</returns>
		//
		//********************************************************************* 
        public string IsStatisticUsedInAnEquationAnywhereReturnName(long RequestingUserID, long StatisticID)
        {

            // The result is text rather than a flag, so callers get whatever string the procedure
            // puts in the first column of its first row.
            string strStatisticUsedInAnEquationAnywhereReturnName = "";

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2];
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int);
            arParms[0].Value = RequestingUserID;

            arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int);
            arParms[1].Value = StatisticID;

            //Exucute stored Procedure
            object resultStatisticUsedInAnEquationAnywhereReturnName;

            if (m_transaction != null)
            {
                resultStatisticUsedInAnEquationAnywhereReturnName = SqlHelper.ExecuteScalar((SqlTransaction)m_transaction, CommandType.StoredProcedure, "IsStatisticUsedInAnEquationAnywhereReturnName", (SqlParameter[])arParms);
            
                // Convert.ToString turns both a null result (no row) and a DBNull into an empty
                // string, so this value alone does not separate "no row" from "no names".
                strStatisticUsedInAnEquationAnywhereReturnName = Convert.ToString(resultStatisticUsedInAnEquationAnywhereReturnName);
            }
            else
            {
                resultStatisticUsedInAnEquationAnywhereReturnName = SqlHelper.ExecuteScalar((SqlConnection)m_connection, CommandType.StoredProcedure, "IsStatisticUsedInAnEquationAnywhereReturnName", (SqlParameter[])arParms);
            
                strStatisticUsedInAnEquationAnywhereReturnName = Convert.ToString(resultStatisticUsedInAnEquationAnywhereReturnName);
            }

            // No exception handling in this method; database errors reach the caller unwrapped.
            return strStatisticUsedInAnEquationAnywhereReturnName;

        }

		//*********************************************************************
		//
		//  StatisticGetDependentEquationStatistics Procedure
		//
		/// <summary>
		/// Gets all the statistics that are used in equations that use this statistic
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetDependentEquationStatistics(long RequestingUserID, long StatisticID, DateTime SinceDate)
        {
            // Each call builds a new dsStatistic, and the caller owns it. In this method
            // constraint checking stays on, so incoming rows that break the typed dataset's keys
            // or non-null rules raise an exception from the fill.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[3] ;
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
            arParms[0].Value = RequestingUserID ;

            arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int ) ;
            arParms[1].Value = StatisticID ;

            arParms[2] = new SqlParameter("@SinceDate", SqlDbType.DateTime) ;
            arParms[2].Value = SinceDate ;

            //Get the Results   
            String[] arTables = {TABLE_STATISTIC} ;
            
            // arTables maps the first result set onto the TABLE_STATISTIC table by position, so
            // rows land in dsStatistic's own table rather than a default-named one.
            if (m_transaction != null)
            {
                // Casting the SqlParameter array to object[] selects the FillDataset overload that
                // discovers the procedure's parameters from the database (cached after the first
                // use) and assigns values by position, taking each SqlParameter's Value. The names
                // and types set above are not used for matching, so the array order and count must
                // match the procedure's own parameter list; this applies to every FillDataset call
                // in this file.
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetDependentEquationStatistics", dsStatisticReturn, arTables, (object[])arParms); 
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetDependentEquationStatistics", dsStatisticReturn, arTables, (object[])arParms); 
            }

            // Returned even when the procedure produced no rows; an empty result shows up as an
            // empty TABLE_STATISTIC table, not as null.
            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetDependentSumByCategoryStatistics Procedure
		//
		/// <summary>
		/// Gets all the statistics that are used in sumbycategory that use this statistic
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetDependentSumByCategoryStatistics(long RequestingUserID, long StatisticID)
        {
            // Takes the same inputs as StatisticGetDependentEquationStatistics except the date,
            // and it adds error wrapping and relaxed constraints.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms;

            // Everything from building the parameters to filling the dataset sits in the try, so
            // any failure, including parameter discovery, is wrapped by the catch below.
            try 
            {

                arParms = new SqlParameter[2] ;
                arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
                arParms[0].Value = RequestingUserID ;			
                arParms[0].Direction = ParameterDirection.Input ;			

                arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int ) ;
                arParms[1].Value = StatisticID ;			

                //Get the Results   					
                String[] arTables = {TABLE_STATISTIC} ;

                // With constraint checking off, the fill accepts rows that break the typed
                // dataset's keys or non-null rules without raising an exception. Nothing turns it
                // back on, so the returned dataset keeps it off, and later edits by the caller are
                // not checked either.
                dsStatisticReturn.EnforceConstraints = false;

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetDependentSumByCategoryStatistics", dsStatisticReturn, arTables, (object[])arParms) ;
                }
                else
                {
                    SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetDependentSumByCategoryStatistics", dsStatisticReturn, arTables, (object[])arParms) ;
                }
            
            }
            catch (Exception ex)
            {
                // The original exception is replaced by an ApplicationException whose message is
                // this method-qualified prefix plus the original text. Callers that catch
                // SqlException will therefore not see it and must catch ApplicationException
                // instead.
                string strErr = "DataAccess:SQLDataProvider.StatisticGetDependentSumByCategoryStatistics - " + ex.Message;
                throw new ApplicationException(strErr);
            }
            // Reached only when the fill succeeded, since every failure leaves through the catch.
            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDForView Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based on CompanyID for view only
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByCompanyIDForView(long RequestingUserID, long CompanyID)
		{
			// No try/catch and no constraint change here: failures reach the caller as their
			// original type, and rows that break dsStatistic's constraints raise an exception
			// during the fill.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[2] ;
			arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
			arParms[0].Value = RequestingUserID ;

			arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[1].Value = CompanyID ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			// A positional fill, as in StatisticGetDependentEquationStatistics; RequestingUserID
			// must stay first and CompanyID second.
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDForView", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDForView", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDCategory Procedure
		//
		/// <summary>
		/// Get the list of available Statistics based on the log on profile of the post.
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByCompanyIDCategory(long RequestingUserID, long CompanyID, String Category)
        {
              
            // Same result shape as the other list methods, filtered by the extra Category text.
            dsStatistic dsStatisticReturn = new dsStatistic() ;
            
            //Parameters 
            SqlParameter[] arParms = new SqlParameter[3] ;
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
            arParms[0].Value = RequestingUserID ;

            arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
            arParms[1].Value = CompanyID ;

            // The NVarChar size of 30 set here has no effect on what is sent, because the
            // positional fill copies only Value; the length that applies is the one the procedure
            // declares.
            arParms[2] = new SqlParameter("@Category", SqlDbType.NVarChar, 30) ;
            arParms[2].Value = Category ;

            //Get the Results   
            String[] arTables = {TABLE_STATISTIC} ;
			
            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDCategory", dsStatisticReturn, arTables, (object[])arParms) ;
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDCategory", dsStatisticReturn, arTables, (object[])arParms) ;
            }

            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDUserIDWithJuniors Procedure
		//
		/// <summary>
		/// Returns all the statistics for one post and it juniors in one company 
		/// </summary>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByCompanyIDUserIDWithJuniors(long RequestingUserID, long CompanyID)
        {
            // Takes exactly the same two values as StatisticGetListByCompanyIDUserIDOwnOnly. The
            // only difference between the two methods is the procedure name, so any difference in
            // the rows comes from the server.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2] ;
            arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
            arParms[0].Value = RequestingUserID ;

            arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
            arParms[1].Value = CompanyID ;

            //Get the Results   
            String[] arTables = {TABLE_STATISTIC} ;
			
            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDUserIDWithJuniors", dsStatisticReturn, arTables, (object[])arParms) ;
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDUserIDWithJuniors", dsStatisticReturn, arTables, (object[])arParms) ;
            }

            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDUserIDOwnOnly Procedure
		//
		/// <summary>
		/// Returns all the statistics for one post
		/// </summary>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByCompanyIDUserIDOwnOnly(long RequestingUserID, long CompanyID)
		{
			// A twin of the WithJuniors method above: same parameters, same target table,
			// different procedure.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[2] ;
			arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
			arParms[0].Value = RequestingUserID ;

			arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[1].Value = CompanyID ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDUserIDOwnOnly", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDUserIDOwnOnly", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListForUserEditByCompanyID Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based on CompanyID - for the user dropdown
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListForUserEditByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter)
		{
			// The third value is derived from an enum rather than passed straight through, which
			// is the only translation step among the list methods.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[3] ;
			arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
			arParms[0].Value = RequestingUserID ;

			arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[1].Value = CompanyID ;

			arParms[2] = new SqlParameter("@ShowFilter", SqlDbType.Int ) ;
			// Maps the filter to the integer the procedure receives: Hidden gives 0, Unavailable
			// gives 1 and Available gives 2, e.g. ShowFilterType.Available sends 2. Any other
			// ShowFilterType value matches no case and leaves Value unset.
			switch(ShowFilter) 
			{
				case ProjectConstants.ShowFilterType.Hidden:
					arParms[2].Value = 0 ;
					break;
				case ProjectConstants.ShowFilterType.Unavailable:
					arParms[2].Value = 1 ;
					break;
				case ProjectConstants.ShowFilterType.Available:
					arParms[2].Value = 2 ;
					break;
			}
			// Input is already the default direction, so this line does not change what is sent.
			arParms[2].Direction = ParameterDirection.Input ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListForUserEditByCompanyID", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListForUserEditByCompanyID", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDGraphTypePeriodType Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based on CompanyID, GraphType, PeriodType,
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByCompanyIDGraphTypePeriodType(long RequestingUserID, long CompanyID, int GraphType, int PeriodType)
		{
			// GraphType and PeriodType are plain ints passed through unchanged, with no range
			// check here.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[4] ;
			arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
			arParms[0].Value = RequestingUserID ;

			arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[1].Value = CompanyID ;

			arParms[2] = new SqlParameter("@GraphType", SqlDbType.Int ) ;
			// Argument order must stay RequestingUserID, CompanyID, GraphType, PeriodType to match
			// the positional fill.
			arParms[2].Value = GraphType ;

			arParms[3] = new SqlParameter("@PeriodType", SqlDbType.Int ) ;
			arParms[3].Value = PeriodType ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDGraphTypePeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDGraphTypePeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListByCompanyIDPeriodType Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based on CompanyID, PeriodType,
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByCompanyIDPeriodType(long CompanyID, int PeriodType)
		{
			// This query takes no requesting user, so nothing identifying the caller reaches the
			// procedure. The same is true of StatisticGetListByPostIDGraphTypePeriodType and
			// StatisticGetListByAccountIDGraphType.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[2] ;
			arParms[0] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[0].Value = CompanyID ;

			arParms[1] = new SqlParameter("@PeriodType", SqlDbType.Int ) ;
			arParms[1].Value = PeriodType ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			// Two positional values only: CompanyID, then PeriodType.
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByCompanyIDPeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByCompanyIDPeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListByPostID Procedure
		//
		/// <summary>
		/// Get the list of available Statistics based on the log on profile of the post.
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByPostID(long RequestingUserID, long PostID, long CompanyID)
		{
			// Three values, with PostID placed between the requesting user and the company;
			// swapping PostID and CompanyID here would send each ID into the other's procedure
			// parameter, because matching is by position.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[3] ;
			arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
			arParms[0].Value = RequestingUserID ;

			arParms[1] = new SqlParameter("@PostID", SqlDbType.Int ) ;
			arParms[1].Value = PostID ;

			arParms[2] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
			arParms[2].Value = CompanyID ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByPostID", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByPostID", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListByPostIDByEntryOrder Procedure
		//
		/// <summary>
		/// Get the list of available Statistics based on the log on profile of the post.
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByPostIDByEntryOrder(long UserID, long PostID)
        {
              
            // Named @UserID rather than @RequestingUserID; with the positional fill only its place
            // in the array counts, not the name.
            dsStatistic dsStatisticReturn = new dsStatistic() ;
            
            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2] ;
            // UserID occupies the first slot and PostID the second in both order-variant methods.
            arParms[0] = new SqlParameter("@UserID", SqlDbType.Int ) ;
            arParms[0].Value = UserID ;

            arParms[1] = new SqlParameter("@PostID", SqlDbType.Int ) ;
            arParms[1].Value = PostID ;

            //Get the Results   
            String[] arTables = {TABLE_STATISTIC} ;
			
            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByPostIDByEntryOrder", dsStatisticReturn, arTables, (object[])arParms) ;
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByPostIDByEntryOrder", dsStatisticReturn, arTables, (object[])arParms) ;
            }

            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByPostIDByDisplayOrder Procedure
		//
		/// <summary>
		/// Get the list of available Statistics based on the log on profile of the post.
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByPostIDByDisplayOrder(long UserID, long PostID)
        {
              
            // Identical inputs to StatisticGetListByPostIDByEntryOrder; only the procedure
            // differs, so row order or selection comes from the server.
            dsStatistic dsStatisticReturn = new dsStatistic() ;
            
            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2] ;
            arParms[0] = new SqlParameter("@UserID", SqlDbType.Int ) ;
            arParms[0].Value = UserID ;

            arParms[1] = new SqlParameter("@PostID", SqlDbType.Int ) ;
            arParms[1].Value = PostID ;

            //Get the Results   
            String[] arTables = {TABLE_STATISTIC} ;
			
            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByPostIDByDisplayOrder", dsStatisticReturn, arTables, (object[])arParms) ;
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByPostIDByDisplayOrder", dsStatisticReturn, arTables, (object[])arParms) ;
            }

            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByPostIDGraphTypePeriodType Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based on PostID, GraphType, PeriodType
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
		public dsStatistic StatisticGetListByPostIDGraphTypePeriodType(long PostID, int GraphType, int PeriodType)
		{
			// No user parameter: the lookup is keyed by PostID, GraphType and PeriodType alone, in
			// that order.
			dsStatistic dsStatisticReturn = new dsStatistic() ;

			//Parameters 
			SqlParameter[] arParms = new SqlParameter[3] ;
			arParms[0] = new SqlParameter("@PostID", SqlDbType.Int ) ;
			arParms[0].Value = PostID ;

			arParms[1] = new SqlParameter("@GraphType", SqlDbType.Int ) ;
			arParms[1].Value = GraphType ;

			arParms[2] = new SqlParameter("@PeriodType", SqlDbType.Int ) ;
			arParms[2].Value = PeriodType ;

			//Get the Results   
			String[] arTables = {TABLE_STATISTIC} ;
			
			if (m_transaction != null)
			{
				SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByPostIDGraphTypePeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}
			else
			{
				SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByPostIDGraphTypePeriodType", dsStatisticReturn, arTables, (object[])arParms) ;
			}

			return dsStatisticReturn;
            
		}

		//*********************************************************************
		//
		//  StatisticGetListWithAdminRightsForEQ Procedure
		//
		/// <summary>
		/// Gets the list of Statistics based with admin rights also in EQcompany
		/// <returns>dsStatistic</returns>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListWithAdminRightsForEQ(long UserID, long CompanyID)
        {
            // No try/catch and constraint checking stays on, so both SQL errors and constraint
            // violations in the returned rows reach the caller unwrapped.
            dsStatistic dsStatisticReturn = new dsStatistic();

            //Parameters 
            SqlParameter[] arParms = new SqlParameter[2] ;
            arParms[0] = new SqlParameter("@UserID", SqlDbType.Int ) ;
            arParms[0].Value = UserID ;			
            arParms[0].Direction = ParameterDirection.Input ;		
	
            arParms[1] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
            arParms[1].Value = CompanyID ;
            arParms[1].Direction = ParameterDirection.Input ;		

            //Get the Results   					
            String[] arTables = {TABLE_STATISTIC} ;

            // A positional fill again; the explicit Input directions set above are not used,
            // because the discovered procedure parameters define direction.
            if (m_transaction != null)
            {
                SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListWithAdminRightsForEQ", dsStatisticReturn, arTables, (object[])arParms) ;
            }
            else
            {
                SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListWithAdminRightsForEQ", dsStatisticReturn, arTables, (object[])arParms) ;
            }

            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGet Procedure
		//
		/// <summary>
        /// Return the values for one Statistic
		/// </summary>
		//
		//********************************************************************* 
        public dsStatistic StatisticGet(long RequestingUserID, long StatisticID)
        {
            // Returns a whole dataset even though one statistic is requested. No row count check
            // is made here, so a StatisticID that matches nothing leaves TABLE_STATISTIC empty
            // instead of failing.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms;
            try 
            {

                arParms = new SqlParameter[2] ;
                arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
                arParms[0].Value = RequestingUserID ;			
                arParms[0].Direction = ParameterDirection.Input ;			

                arParms[1] = new SqlParameter("@StatisticID", SqlDbType.Int ) ;
                arParms[1].Value = StatisticID ;			

                //Get the Results   					
                String[] arTables = {TABLE_STATISTIC} ;

                // Relaxed constraints, as in StatisticGetDependentSumByCategoryStatistics, so a
                // partial or null-bearing row from the procedure still loads.
                dsStatisticReturn.EnforceConstraints = false;

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGet", dsStatisticReturn, arTables, (object[])arParms) ;
                }
                else
                {
                    SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGet", dsStatisticReturn, arTables, (object[])arParms) ;
                }
            }
            catch (Exception ex)
            {
                string strErr = "DataAccess:SQLDataProvider.StatisticGet - " + ex.Message;
                throw new ApplicationException(strErr);
            }
            // Reached only after a successful fill; errors were turned into ApplicationException
            // above.
            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByAccountIDGraphType Procedure
		//
		/// <summary>
        /// Return the statistics by account and graph type
		/// </summary>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByAccountIDGraphType(long AccountID, int GraphType)
        {
            // Keyed by account and graph type with no requesting user. Unlike StatisticGet,
            // constraint checking is left on here.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms;
            try 
            {

                arParms = new SqlParameter[2] ;
                arParms[0] = new SqlParameter("@AccountID", SqlDbType.Int ) ;
                arParms[0].Value = AccountID ;			

                arParms[1] = new SqlParameter("@GraphType", SqlDbType.Int ) ;
                arParms[1].Value = GraphType ;			

                //Get the Results   					
                String[] arTables = {TABLE_STATISTIC} ;
			
                if (m_transaction != null)
                {
                    SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByAccountIDGraphType", dsStatisticReturn, arTables, (object[])arParms) ;
                }
                else
                {
                    SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByAccountIDGraphType", dsStatisticReturn, arTables, (object[])arParms) ;
                }
            }
            catch (Exception ex)
            {
                string strErr = "DataAccess:SQLDataProvider.StatisticGetListByAccountIDGraphType - " + ex.Message;
                // Logs the same message text before wrapping; of the try-wrapped methods in this
                // file, only this one logs.
                Logger.Log(strErr, 4);
                throw new ApplicationException(strErr);
            }
            return dsStatisticReturn;
            
        }

		//*********************************************************************
		//
		//  StatisticGetListByGroupID Procedure
		//
		/// <summary>
        /// Return the statistics by group
		/// </summary>
		//
		//********************************************************************* 
        public dsStatistic StatisticGetListByGroupID(long RequestingUserID, long GroupID, long CompanyID)
        {
            // Three positional values: requesting user, group and company, in that order.
            dsStatistic dsStatisticReturn = new dsStatistic() ;

            //Parameters 
            SqlParameter[] arParms;
            try 
            {

                arParms = new SqlParameter[3] ;
                arParms[0] = new SqlParameter("@RequestingUserID", SqlDbType.Int ) ;
                arParms[0].Direction = ParameterDirection.Input ;
                arParms[0].Value = RequestingUserID ;			

                arParms[1] = new SqlParameter("@GroupID", SqlDbType.Int ) ;
                arParms[1].Value = GroupID ;			

                arParms[2] = new SqlParameter("@CompanyID", SqlDbType.Int ) ;
                arParms[2].Value = CompanyID ;			

                //Get the Results   					
                String[] arTables = {TABLE_STATISTIC} ;

                // Constraint checking is turned off before the fill, as in StatisticGet, and stays
                // off on the returned dataset.
                dsStatisticReturn.EnforceConstraints = false;

                if (m_transaction != null)
                {
                    SqlHelper.FillDataset((SqlTransaction)m_transaction, "StatisticGetListByGroupID", dsStatisticReturn, arTables, (object[])arParms) ;
                }
                else
                {
                    SqlHelper.FillDataset((SqlConnection)m_connection, "StatisticGetListByGroupID", dsStatisticReturn, arTables, (object[])arParms) ;
                }
            }
            catch (Exception ex)
            {
                // The message is built like the other wrapped methods: method-qualified prefix
                // plus the original message, rethrown as ApplicationException without logging.
                string strErr = "DataAccess:SQLDataProvider.StatisticGetListByGroupID - " + ex.Message;
                throw new ApplicationException(strErr);
            }
            // Returned only when the fill succeeded; an empty result is an empty TABLE_STATISTIC
            // table.
            return dsStatisticReturn;
            
        }

	} //End of Class
} //End of Namespace
