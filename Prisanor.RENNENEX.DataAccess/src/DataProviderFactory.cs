/*
 * Picks the data provider for data access by matching a database server name, fixed here to SQL
 * Server, to a SQL Server or OleDb implementation.
 */
using System;

using Prisanor.RENNENEX.Common;


namespace Prisanor.RENNENEX.DataAccess
{
	public class DataProviderFactory
	{
		public DataProviderFactory()
		{
		}

		public IDataProvider GetDataProvider()
		{
			IDataProvider iDataProvider = null;
			try
			{
				string databaseServer = "SQL Server";

				// A name matching neither case leaves the result null.
				switch (databaseServer)
				{
					case "SQL Server":
						iDataProvider = new SQLDataProvider();
						break;
					case "Access":
						iDataProvider = new OleDbDataProvider();
						break;
				}

			}
			catch(Exception ex)
			{
                // Logs the failure with its source method before rethrowing.
                Logger.Log("DataProviderFactory.GetDataProvider() " + ex.Message, 5);
                throw ex;
			}
			
			return iDataProvider;
		}
	
	}
}
