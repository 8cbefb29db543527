// SqlHelper: a small working replacement for Microsoft's Data Access Application Block
// (Microsoft.ApplicationBlocks.Data), which no package registry serves. It holds only the overloads
// the data provider (Prisanor.RENNENEX.DataAccess) calls, and runs each command on SQL Server
// through System.Data.SqlClient.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Microsoft.ApplicationBlocks.Data
{
	public sealed class SqlHelper
	{
		private SqlHelper() {}

		//---- ExecuteNonQuery: returns the number of rows affected ----
		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, commandParameters, null, cmd => cmd.ExecuteNonQuery());
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, commandParameters, null, cmd => cmd.ExecuteNonQuery());
		}

		//---- ExecuteScalar: returns the first column of the first row, or null without a row ----
		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(connection, null, commandType, commandText, commandParameters, null, cmd => cmd.ExecuteScalar());
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return Run(transaction.Connection, transaction, commandType, commandText, commandParameters, null, cmd => cmd.ExecuteScalar());
		}

		public static object ExecuteScalar(SqlConnection connection, string spName, params object[] parameterValues)
		{
			return Run(connection, null, CommandType.StoredProcedure, spName, null, parameterValues, cmd => cmd.ExecuteScalar());
		}

		public static object ExecuteScalar(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return Run(transaction.Connection, transaction, CommandType.StoredProcedure, spName, null, parameterValues, cmd => cmd.ExecuteScalar());
		}

		//---- FillDataset: result set i goes into the table tableNames[i] ----
		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			Run(connection, null, commandType, commandText, commandParameters, null, cmd => Fill(cmd, dataSet, tableNames));
		}

		public static void FillDataset(SqlTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			Run(transaction.Connection, transaction, commandType, commandText, commandParameters, null, cmd => Fill(cmd, dataSet, tableNames));
		}

		public static void FillDataset(SqlConnection connection, string spName, DataSet dataSet, string[] tableNames, params object[] parameterValues)
		{
			Run(connection, null, CommandType.StoredProcedure, spName, null, parameterValues, cmd => Fill(cmd, dataSet, tableNames));
		}

		public static void FillDataset(SqlTransaction transaction, string spName, DataSet dataSet, string[] tableNames, params object[] parameterValues)
		{
			Run(transaction.Connection, transaction, CommandType.StoredProcedure, spName, null, parameterValues, cmd => Fill(cmd, dataSet, tableNames));
		}

		//-----------------------------------------------------------------------------------------
		private static object Fill(SqlCommand command, DataSet dataSet, string[] tableNames)
		{
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				// The adapter names its result sets Table, Table1, Table2, ...
				if (tableNames != null)
					for (int i = 0; i < tableNames.Length; i++)
						adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				adapter.Fill(dataSet);
			}
			return null;
		}

		//-----------------------------------------------------------------------------------------
		/// <summary>
		/// Builds the command on the connection (and transaction) and runs it. A closed connection is
		/// opened for the command and closed again afterwards. The caller's parameters are attached
		/// by name, skipping empty slots, so their output values can be read afterwards. With
		/// parameterValues the procedure's own parameters are asked of the server and the values
		/// are given to them by position; a value that is a parameter gives its Value.
		/// </summary>
		private static T Run<T>(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText,
			SqlParameter[] commandParameters, object[] parameterValues, Func<SqlCommand, T> execute)
		{
			bool mustClose = connection.State != ConnectionState.Open;
			if (mustClose) connection.Open();
			try
			{
				using (SqlCommand command = new SqlCommand(commandText, connection, transaction))
				{
					command.CommandType = commandType;
					try
					{
						if (commandParameters != null)
							foreach (SqlParameter p in commandParameters)
								if (p != null) command.Parameters.Add(p);
						if (parameterValues != null && parameterValues.Length > 0)
							AssignValuesByPosition(command, parameterValues);
						return execute(command);
					}
					finally
					{
						// Frees the caller's parameters for its next command.
						command.Parameters.Clear();
					}
				}
			}
			finally
			{
				if (mustClose) connection.Close();
			}
		}

		//-----------------------------------------------------------------------------------------
		private static void AssignValuesByPosition(SqlCommand command, object[] parameterValues)
		{
			SqlCommandBuilder.DeriveParameters(command);
			if (command.Parameters.Count > 0 && command.Parameters[0].Direction == ParameterDirection.ReturnValue)
				command.Parameters.RemoveAt(0);
			if (command.Parameters.Count != parameterValues.Length)
				throw new ArgumentException("Procedure " + command.CommandText + " takes " + command.Parameters.Count
					+ " parameters, but " + parameterValues.Length + " values were given.");
			for (int i = 0; i < parameterValues.Length; i++)
			{
				object value = parameterValues[i];
				IDataParameter given = value as IDataParameter;
				if (given != null) value = given.Value;
				command.Parameters[i].Value = value ?? DBNull.Value;
			}
		}
	}
}
