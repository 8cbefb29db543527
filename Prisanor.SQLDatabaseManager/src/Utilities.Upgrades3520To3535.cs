/*
 * Upgrades a SQL Server database through several versions, using one static SQL text field per
 * statement and one public method per version. Each method opens a connection to the named server,
 * runs that version's statements in a single transaction, appends the version number to
 * DatabaseVersion in the same transaction, and commits. On failure it rolls back and rethrows with
 * a localized message. Afterwards, on a fresh connection outside any transaction, each method
 * turns auto close off if it is on. The 3530 method also changes the recovery model on its own
 * connection before its transaction starts.
 */
using System;
using System.ServiceProcess;
using System.Management;
using System.Data.SqlClient;

namespace Prisanor.SQLDatabaseManager
{
	partial class Utilities
	{
		/// <summary>
		/// The connection string is this prefix with the server name appended, for example "data
		/// source=" + "SRV01" gives "data source=SRV01". No other connection keywords are set here.
		/// </summary>
		private static string sqlConnectMBSData = "data source=";

		/// <summary>
		/// The {0} placeholder is filled by string.Format with the version text, so "3520" gives
		/// "INSERT INTO DatabaseVersion (Version) VALUES (3520)". Each upgrade adds a new row
		/// instead of updating an existing one, and UpgradeDate is left NULL because the insert
		/// does not supply it.
		/// </summary>
		private static string sqlUpgradeDBVer = "IF OBJECT_ID('dbo.DatabaseVersion') IS NULL CREATE TABLE dbo.DatabaseVersion (" + //THIS MUST BE A CREATE TABLE JUST FOR COMPLETE DB UPGRADE (FRESH BACKUPS WITHOUT FULL VERSION UPGRADE OR RESTORE FROM 3.1.1.5 AND EARLIER) SO UPGRADES SHOW v.3.1.1.5.
																					"Version float NULL," +
																					"UpgradeDate smalldatetime NULL)" + Environment.NewLine +
																					"INSERT INTO DatabaseVersion (Version) VALUES ({0})";

		/// <summary>
		/// Runs only when the current database reports IsAutoClose = 1. It builds ALTER DATABASE
		/// statements around the bracketed current database name and executes them dynamically.
		/// AUTO_SHRINK is turned off inside the same branch, so it is changed only when auto close
		/// was on. ALTER DATABASE cannot run inside an explicit transaction, which is why every
		/// method runs this on a separate connection with no transaction.
		/// </summary>
		private static string sqlUpgradeDBTo3115_AutoCloseOFF = "IF (SELECT DATABASEPROPERTYEX(DB_NAME(), 'IsAutoClose')) = 1 " +
																	"BEGIN " +
																		"DECLARE @databaseName varchar(256), @sqlText varchar(256) " +
																		"SELECT @databaseName=db_name() " +
																		"SELECT @sqlText='ALTER database ['+@databaseName+'] SET AUTO_CLOSE OFF' " +
																		"EXECUTE (@sqlText) " +
																		"SELECT @sqlText='ALTER database ['+@databaseName+'] SET AUTO_SHRINK OFF' " +
																		"EXECUTE (@sqlText) " +
																	"END";

		/// <summary>
		/// ALTER PROCEDURE expects the procedure to exist already. The new body returns the
		/// UserEmployee rows whose employee belongs to the given company.
		/// </summary>
		private static string sqlUpgradeDBTo3520_UserEmployeeGetForCompany = "ALTER PROCEDURE [UserEmployee_GetForCompany] (@Company int) AS " +
																				"SELECT UserEmployee.* FROM UserEmployee INNER JOIN Employees ON UserEmployee.EmployeeID = Employees.ID WHERE Employees.Company = @Company " +
																				"; ";

		/// <summary>
		/// Reaches the company through two joins: a condition's target lead, then that lead's
		/// employee. A condition whose lead or employee row is missing is dropped by the inner
		/// joins.
		/// </summary>
		private static string sqlUpgradeDBTo3520_ConditionsLoadForSyncByCompany = "ALTER PROCEDURE [Conditions_LoadForSyncByCompany] (@Company int) AS " +
																					"SELECT Conditions.* FROM Conditions INNER JOIN TargetLeads ON TargetLeads.ID = Conditions.TargetLeadID INNER JOIN Employees ON TargetLeads.EmployeeID = Employees.ID WHERE Employees.Company = @Company " +
																					"; ";

		private static string sqlUpgradeDBTo3520_BattlePlansLoadForSyncByCompany = "ALTER PROCEDURE [BattlePlans_LoadForSyncByCompany] (@Company int) AS " +
																					"SELECT BattlePlans.* FROM BattlePlans INNER JOIN TargetLeads ON TargetLeads.ID = BattlePlans.TargetLeadID INNER JOIN Employees ON TargetLeads.EmployeeID = Employees.ID WHERE Employees.Company = @Company " +
																					"; ";

		private static string sqlUpgradeDBTo3520_AccountDeactivateForWeb = "CREATE PROCEDURE [Account_DeactivateForWeb] (@UserName varchar(255)) AS " +
																			"BEGIN " +
																			"DECLARE @EmployeeID int " +
																			"SELECT @EmployeeID = EmployeeID FROM UserEmployee WHERE UserName = @UserName " +
																			"UPDATE Account SET enabled = 0 WHERE Owner = @EmployeeID " +
																			"END";

		/// <summary>
		/// The grants run after the procedures are created or altered in the same transaction,
		/// because GRANT fails on a procedure that does not exist yet.
		/// </summary>
		public static string sqlUpgradeDBTo3520_Permissions = "GRANT EXEC ON [UserEmployee_GetForCompany] TO MyHomePage;" +
																"GRANT EXEC ON [Conditions_LoadForSyncByCompany] TO MyHomePage;" +
																"GRANT EXEC ON [BattlePlans_LoadForSyncByCompany] TO MyHomePage;" +
																"GRANT EXEC ON [Account_DeactivateForWeb] TO MyHomePage;";


		/// <summary>
		/// Empties five calculation tables before the schema change. Identity is bracketed because
		/// it is a reserved word in T-SQL. Inside the transaction, TRUNCATE is undone if a later
		/// step fails and rolls back.
		/// </summary>
		private static string sqlUpgradeDBto3526_TruncateCalc = "TRUNCATE TABLE CalcTasks;" +
																"TRUNCATE TABLE CalcStates;" +
																"TRUNCATE TABLE [Identity];" +
																"TRUNCATE TABLE CalcQueue;" +
																"TRUNCATE TABLE lngs;";
		
		/// <summary>
		/// Adding an IDENTITY column numbers any existing rows from 1 in steps of 1. This is what
		/// allows the column to be declared NOT NULL without a default.
		/// </summary>
		private static string sqlUpgradeDBTo3526_CalculationQueueStatisticSequenceField = "ALTER TABLE [CalculationQueueStatistic] ADD [sequence] [int] IDENTITY(1,1) NOT NULL;";
		/// <summary>
		/// DROP_EXISTING = ON requires an index with this name to exist already; it is rebuilt with
		/// the key (queue_id, sequence). This must run after the sequence column is added, or the
		/// column reference fails.
		/// </summary>
		private static string sqlUpgradeDBTo3526_AddFieldToCalculationQueueStatisticIndex = "CREATE INDEX [IX_CalculationQueueStatistic] ON [dbo].[CalculationQueueStatistic] ([queue_id], [sequence]) WITH ( FILLFACTOR = 90 ,PAD_INDEX = OFF ,SORT_IN_TEMPDB = OFF, DROP_EXISTING = ON, ONLINE = OFF)";

		/// <summary>
		/// sequence is not in the insert list, because the identity column assigns it on each
		/// insert.
		/// </summary>
		private static string sqlUpgradeDBTo3526_CalculationQueueStatisticSet = "ALTER PROCEDURE [CalculationQueueStatistic_Set](@queue_id int," +
																					"@targetLeadId int," +
																					"@profitabilityPlanId int," +
																					"@weekType smallint," +
																					"@zoneTypeId int," +
																					"@beforeTotalAmount money," +
																					"@afterTotalAmount money," +
																					"@plannedChange money," +
																					"@unplannedChange money," +
																					"@factoredInChange money) AS " +
																				"BEGIN INSERT [CalculationQueueStatistic] (" +
																				"[queue_id]," +
																				"[targetLeadId]," +
																				"[profitabilityPlanId]," +
																				"[weekType]," +
																				"[zoneTypeId]," +
																				"[beforeTotalAmount]," +
																				"[afterTotalAmount]," +
																				"[plannedChange]," +
																				"[unplannedChange]," +
																				"[factoredInChange]" +
																				")" +
																				"VALUES (" +
																				"@queue_id," +
																				"@targetLeadId," +
																				"@profitabilityPlanId," +
																				"@weekType," +
																				"@zoneTypeId," +
																				"@beforeTotalAmount," +
																				"@afterTotalAmount," +
																				"@plannedChange," +
																				"@unplannedChange," +
																				"@factoredInChange)" +
																				"END;";

		/// <summary>
		/// The select now returns the sequence column alongside the stored figures for one queue.
		/// </summary>
		private static string sqlUpgradeDBTo3526_CalculationQueueStatisticGetListByQueueID = "ALTER PROCEDURE [CalculationQueueStatistic_GetListByQueueID](@queueId int) AS " +
																								"BEGIN " +
																								"SELECT [queue_id]," +
																								"[targetLeadId]," +
																								"[profitabilityPlanId]," +
																								"[weekType]," +
																								"[zoneTypeId]," +
																								"[beforeTotalAmount]," +
																								"[afterTotalAmount]," +
																								"[plannedChange]," +
																								"[unplannedChange]," +
																								"[factoredInChange]," +
																								"[sequence] " +
																								"FROM [CalculationQueueStatistic] WHERE queue_id = @queueId " +
																								"END; ";

		public static string sqlUpgradeDBTo3526_Permissions = "GRANT EXEC ON [CalculationQueueStatistic_Set] TO MyHomePage;" +
																"GRANT EXEC ON [CalculationQueueStatistic_GetListByQueueID] TO MyHomePage;";



		private static string sqlUpgradeDBTo3530_NoteSet = "ALTER PROCEDURE [Note_Set](@ID int," +
														"@employeeId int," +
														"@targetId int," +
														"@text nvarchar(4000)," +
														"@date datetime," +
														"@attach smallint," +
														"@UID uniqueidentifier," +
														"@dateModified datetime," +
														"@companyID int," +
														"@version int," +
														"@dateProcessed datetime," +
														"@sourceID uniqueidentifier) AS " +
														"DECLARE @intErrorCode int " +
														"BEGIN INSERT Note ([EmployeeID]," +
														"[TargetID]," +
														"[Text]," +
														"[Date]," +
														"[Attach]," +
														"[UID]," +
														"[DateModified]," +
														"[Company]," +
														"[Version]," +
														"[DateProcessed]," +
														"[SourceUID] " +
														") VALUES (" +
														"@EmployeeId," +
														"@TargetId," +
														"@Text," +
														"@Date," +
														"@Attach," +
														"@UID," +
														"@DateModified," +
														"@CompanyID," +
														"@Version," +
														"@DateProcessed," +
														"@SourceID); " +
														"SELECT @intErrorCode = @@ERROR IF (@intErrorCode <> 0) GOTO PROBLEM; " +
														"IF @@TRANCOUNT > 0 COMMIT TRANSACTION RETURN; " +
														"PROBLEM: " +
														"IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION " +
														"END ";

		/// <summary>
		/// CURRENT targets the database the connection is using. Like the auto close change, this
		/// ALTER DATABASE runs outside a transaction.
		/// </summary>
		private static string sqlUpgradeDBTo3530_SetRecoverySimple = "ALTER DATABASE CURRENT SET RECOVERY SIMPLE;";

		public static string sqlUpgradeDBTo3530_Permissions = "GRANT EXEC ON [Note_Set] TO MyHomePage;";



		/// <summary>
		/// The existence check means a database that no longer has this procedure passes this step
		/// without an error.
		/// </summary>
		private static string sqlUpgradeDBTo3535_DeletedItemSetSynced = "IF EXISTS (SELECT name FROM sysobjects WHERE name = 'DeletedItem_SetSynced') DROP PROCEDURE [DeletedItem_SetSynced] ";
		private static string sqlUpgradeDBTo3535_DeletedItemGetItemsNotSynced = "IF EXISTS (SELECT name FROM sysobjects WHERE name = 'DeletedItem_GetItemsNotSynced') DROP PROCEDURE [DeletedItem_GetItemsNotSynced] ";
		public static string sqlUpgradeDBTo3535_Permissions = "";


		/// <summary>
		/// Applies the 3520 procedure changes and grants plus the version row as one unit. It then
		/// turns auto close off in a second, non-transactional pass.
		/// </summary>
		public static void UpgradeDatabaseTo3520(string ServerName)
		{
			string sqlUpgradeDBVersion = "";
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// All commands below share this transaction, so the procedure changes, grants and
				// version row commit together or not at all.
				using (SqlTransaction sqlTrans = sqlDataConnection.BeginTransaction())
				{
					try
					{
						SqlCommand objSQLCommand;
						// Each command must carry the transaction. SqlClient rejects a command on
						// a connection with a pending local transaction unless the command is
						// enlisted in it.
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3520_UserEmployeeGetForCompany, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3520_ConditionsLoadForSyncByCompany, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3520_BattlePlansLoadForSyncByCompany, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3520_AccountDeactivateForWeb, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3520_Permissions, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						//Update Database Version number
						sqlUpgradeDBVersion = string.Format(sqlUpgradeDBVer, "3520");
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBVersion, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						sqlTrans.Commit();
					}
					catch (Exception err)
					{
						// The original exception is kept as the inner exception. The localized
						// text receives "v3520" as its format argument.
						if (sqlTrans != null) sqlTrans.Rollback();
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3520"), err);
					}
				}
			}
			//Need to do second connection to Transact SQL for setting optimizations since these cannot be done within a transaction.
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// By the time this runs, the transaction has already committed. A failure here
				// raises an error even though the schema changes and version row are already in
				// place.
				using (SqlCommand objSQLCommand = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection))
				{
					try
					{
						objSQLCommand.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3520"), err);
					}
				}
			}
		}

		/// <summary>
		/// Applies the 3526 changes in one transaction: clearing the calculation tables, adding the
		/// sequence column, recreating its index with that column, and altering the statistic
		/// procedures. It then records the version and disables auto close on a separate connection.
		/// </summary>
		public static void UpgradeDatabaseTo3526(string ServerName)
		{
			// Same flow as the 3520 upgrade. The order inside the transaction matters: tables are
			// truncated, then the column is added, then the index is rebuilt on it, then the
			// procedures that use the column are altered.
			string sqlUpgradeDBVersion = "";
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				using (SqlTransaction sqlTrans = sqlDataConnection.BeginTransaction())
				{
					try
					{
						SqlCommand objSQLCommand;
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBto3526_TruncateCalc, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3526_CalculationQueueStatisticSequenceField, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						// The index rebuild depends on the sequence column added by the previous
						// command in the same transaction.
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3526_AddFieldToCalculationQueueStatisticIndex, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3526_CalculationQueueStatisticSet, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3526_CalculationQueueStatisticGetListByQueueID, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3526_Permissions, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						//Update Database Version number
						sqlUpgradeDBVersion = string.Format(sqlUpgradeDBVer, "3526");
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBVersion, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						sqlTrans.Commit();
					}
					catch (Exception err)
					{
						if (sqlTrans != null) sqlTrans.Rollback();
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3526"), err);
					}
				}
			}
			//Need to do second connection to Transact SQL for setting optimizations since these cannot be done within a transaction.
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// Runs after the 3526 transaction has committed, on its own connection, because
				// ALTER DATABASE cannot run inside a transaction.
				using (SqlCommand objSQLCommand = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection))
				{
					try
					{
						objSQLCommand.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3526"), err);
					}
				}
			}
		}

		/// <summary>
		/// Changes the recovery model first, on its own connection with no transaction. A failure
		/// there throws before any procedure or version change is made.
		/// </summary>
		public static void UpgradeDatabaseTo3530(string ServerName)
		{
			string sqlUpgradeDBVersion = "";
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				sqlDataConnection.Open();

				try
				{
					SqlCommand objSQLCommand;
					using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3530_SetRecoverySimple, sqlDataConnection))
						objSQLCommand.ExecuteScalar();
				}
				catch (Exception err)
				{
					throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3530"), err);
				}
			}

			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// The Note_Set alteration, its grant and the version row form one transaction.
				using (SqlTransaction sqlTrans = sqlDataConnection.BeginTransaction())
				{
					try
					{
						SqlCommand objSQLCommand;
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3530_NoteSet, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3530_Permissions, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						//Update Database Version number
						sqlUpgradeDBVersion = string.Format(sqlUpgradeDBVer, "3531");
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBVersion, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						sqlTrans.Commit();
					}
					catch (Exception err)
					{
						if (sqlTrans != null) sqlTrans.Rollback();
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3530"), err);
					}
				}
			}
			//Need to do second connection to Transact SQL for setting optimizations since these cannot be done within a transaction.
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// Third connection of this method: turns auto close off after the transaction has
				// committed.
				using (SqlCommand objSQLCommand = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection))
				{
					try
					{
						objSQLCommand.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3530"), err);
					}
				}
			}
		}


		/// <summary>
		/// Drops the two deleted-item procedures and records 3535 inside one transaction, then
		/// turns auto close off on a separate connection.
		/// </summary>
		public static void UpgradeDatabaseTo3535(string ServerName)
		{
			string sqlUpgradeDBVersion = "";

			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				sqlDataConnection.Open();
			}

			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				using (SqlTransaction sqlTrans = sqlDataConnection.BeginTransaction())
				{
					try
					{
						SqlCommand objSQLCommand;
						// Both drops sit in the transaction, so a failure in a later step restores
						// the dropped procedures on rollback.
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3535_DeletedItemSetSynced, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3535_DeletedItemGetItemsNotSynced, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						using (objSQLCommand = new SqlCommand(sqlUpgradeDBTo3535_Permissions, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						//Update Database Version number
						sqlUpgradeDBVersion = string.Format(sqlUpgradeDBVer, "3535");
						using (objSQLCommand = new SqlCommand(sqlUpgradeDBVersion, sqlDataConnection, sqlTrans))
							objSQLCommand.ExecuteNonQuery();

						sqlTrans.Commit();
					}
					catch (Exception err)
					{
						if (sqlTrans != null) sqlTrans.Rollback();
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3535"), err);
					}
				}
			}

			//Need to do second connection to Transact SQL for setting optimizations since these cannot be done within a transaction.
			using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
			{
				//Upgrades
				sqlDataConnection.Open();

				// As in the other upgrades, this runs only after the 3535 commit, so a failure
				// here leaves the 3535 version row committed.
				using (SqlCommand objSQLCommand = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection))
				{
					try
					{
						objSQLCommand.ExecuteNonQuery();
					}
					catch (Exception err)
					{
						throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3535"), err);
					}
				}
			}
		}
	}
}
