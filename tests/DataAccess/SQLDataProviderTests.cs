using System;
using System.Data.SqlClient;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;
using Xunit;

namespace Prisanor.Tests.DataAccess
{
	//-----------------------------------------------------------------------------------------
	// SQLDataProvider given a connection string. No SQL Server listens on port 1 of this machine,
	// so every command the provider sends ends in SqlClient's connection error.
	//-----------------------------------------------------------------------------------------
	public class SQLDataProviderTests
	{
		const string Unreachable = "Data Source=127.0.0.1,1;Initial Catalog=MBSData;User ID=mbs;Password=mbs;Connect Timeout=1;Pooling=false";

		[Fact]
		public void ProviderCallsRunThroughSqlClient()
		{
			IDataProvider provider = new DataProviderFactory().GetDataProvider();
			Assert.IsType<SQLDataProvider>(provider);

			// The string is kept even though the connection cannot be opened.
			Assert.Throws<SqlException>(() => provider.SetConnectionString(Unreachable));
			Assert.Throws<SqlException>(() => provider.CalculationQueueCount());
			Assert.Throws<SqlException>(() => provider.BeginTransaction());
			Assert.False(provider.IsTransactionActive());
			// With no transaction open, a delete still goes to the server.
			Assert.Throws<ApplicationException>(() => provider.EntriesDeleteByPeriod(1, 2, DateTime.Today, 1));
			// A failure the provider logs still reaches the caller, named.
			ApplicationException e = Assert.Throws<ApplicationException>(() => provider.CompanyUserRoleSet(1, 5, 7, ProjectConstants.Roles.Web_User, false));
			Assert.StartsWith("SQLDataProvider.CompanyUserRoleSet (UserID = 5, CompanyID = 7) ", e.Message);
			// GetDBVersion swallows the failure and reports no version.
			Assert.Equal(0, provider.GetDBVersion());
		}

		[Fact]
		public void EntrySet_RejectsNonNumericValueBeforeTheServer()
		{
			SQLDataProvider provider = new SQLDataProvider();
			Assert.Throws<SqlException>(() => provider.SetConnectionString(Unreachable));
			DateTime day = new DateTime(2020, 1, 6);

			ApplicationException e = Assert.Throws<ApplicationException>(() => provider.EntrySet(1, 2, day, day, 1, "12a", ""));
			Assert.Equal("DataAccess:SQLDataProvider.EntrySet - EntrySet: EntryValue was neither null, nor numeric.", e.Message);
			// A number's text and null pass the check and fail only at the connection.
			foreach (object value in new object[] { (12.5m).ToString(), null })
			{
				e = Assert.Throws<ApplicationException>(() => provider.EntrySet(1, 2, day, day, 1, value, ""));
				Assert.DoesNotContain("numeric", e.Message);
			}
		}

		// FillDataset puts each result set into the table the provider names; a name the typed
		// DataSet lacks would leave its typed table empty.
		[Fact]
		public void FilledTableNamesAreTheTypedTables()
		{
			Assert.IsType<dsStatList2.dsStatisticsDependenciesDataTable>(new dsStatList2().Tables[SQLDataProvider.TABLE_STATISTICSDEPENDENCIES]);
			Assert.IsType<dsDocument.DocDataTable>(new dsDocument().Tables[SQLDataProvider.TABLE_DOCUMENT]);
			Assert.IsType<dsUser.UserViewSettingsDataTable>(new dsUser().Tables["UserViewSettings"]);
			Assert.IsType<dsUser.CompanyUserRoleDataTable>(new dsUser().Tables[SQLDataProvider.TABLE_COMPANY_USER_ROLE]);
			Assert.IsType<dsEmployee.EmployeePostHistoryDataTable>(new dsEmployee().Tables[SQLDataProvider.TABLE_EMPLOYEE_POST_HISTORY]);
			Assert.IsType<dsStatistic.GraphScaleSettingDataTable>(new dsStatistic().Tables[SQLDataProvider.TABLE_GRAPH_SCALE_SETTING]);
			Assert.IsType<dsCalculationQueue.CalculationQueueStatisticDataTable>(new dsCalculationQueue().Tables[SQLDataProvider.TABLE_CALCULATION_QUEUE_STATISTIC]);
			Assert.IsType<DsCalendar.CalendarDataTable>(new DsCalendar().Tables[SQLDataProvider.TABLE_CALENDAR]);
		}
	}
}
