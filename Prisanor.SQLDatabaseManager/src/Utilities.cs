/*
 * Upgrades a SQL Server database to the numbered versions 3046, 3048, 3147 and 3153. Each method
 * opens its own connection to the named server, runs a fixed series of SQL batches held in fields
 * of this partial class, and then writes the new version number. Every batch runs through
 * ExecuteNonQuery on a fresh SqlCommand and the affected-row count is ignored, so only an
 * exception marks a failure. The version write always comes after a step's batches, so a step that
 * throws before it never records its new number. The 3046 and 3048 steps use no transaction and
 * keep any batch that finished before a failure, while 3147 and 3153 run their batches inside a
 * transaction that is rolled back on error. Failures are rethrown as a new Exception carrying
 * localized text for Program.LanguageID, with the original exception kept as the inner exception.
 */
using System;
using System.Data.SqlClient;

namespace Prisanor.SQLDatabaseManager
{
	partial class Utilities
	{
		/// <summary>
		/// Runs two batches and then the version update, each committing on its own because no
		/// transaction is opened. If the second batch throws, the first stays applied and the
		/// stored version keeps its earlier value, so running this step again executes the first
		/// batch a second time. Nothing here reads the current version before running.
		/// </summary>
		public static void UpgradeDatabaseTo3046(string ServerName)
		{
			// Declared outside the try block so the finally block can release whichever of them
			// was created before a failure; null means the object was never created.
			SqlConnection sqlConDB = null;
			SqlCommand sqlCom = null;
			// Filled in only just before the version update.
			string QueryString = "";

			try
			{
				// ServerName is appended directly to the end of sqlConnectMBSData with no
				// separator, so for a server named SRV1 the connection string is the prefix text
				// immediately followed by SRV1.
				sqlConDB = new SqlConnection(sqlConnectMBSData + ServerName);
				sqlConDB.Open();
				sqlCom = new SqlCommand(sqlUpgradeDBTo3046A, sqlConDB);
				// The affected-row count is discarded; only an exception stops the sequence and
				// sends control to the catch block.
				sqlCom.ExecuteNonQuery();
				// Each command is disposed before sqlCom is pointed at the next one, because the
				// finally block can only reach the command currently held in sqlCom.
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3046B, sqlConDB);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				// set the DB version number to 3046
				QueryString = string.Format(sqlUpgradeDBVer, "3046");
				// string.Format puts "3046" in place of any {0} placeholder in sqlUpgradeDBVer;
				// this update runs only after both batches have succeeded.
				sqlCom = new SqlCommand(QueryString, sqlConDB);
				// This last command is not disposed in the try block; the finally block releases
				// it.
				sqlCom.ExecuteNonQuery();				
			}
			catch(Exception ex)
			{
				// Any failure, including a failed Open, is replaced by a plain Exception whose
				// message is the localized "DatabaseUpgradeFailed" text for Program.LanguageID,
				// and the original exception is kept as InnerException.
				throw new Exception(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), ex );
			}
			finally
			{
				// Disposing a command already disposed in the try block has no further effect, so
				// this check matters mainly for the command that was live when the try block
				// ended.
				if ( sqlCom != null )
				{
					sqlCom.Dispose();
					sqlCom = null;
				}
				if ( sqlConDB != null )
				{
					// Close is called before Dispose, and the variable is then set to null so the
					// released connection cannot be reached again.
					sqlConDB.Close();
					sqlConDB.Dispose();
					sqlConDB = null;
				}
			}

		}
		/// <summary>
		/// Follows the UpgradeDatabaseTo3046 pattern with a single batch and no transaction. If the
		/// version update throws, the batch stays applied and the stored number keeps its earlier
		/// value.
		/// </summary>
		public static void UpgradeDatabaseTo3048(string ServerName)
		{
			SqlConnection sqlConDB = null;
			SqlCommand sqlCom = null;
			string QueryString = "";

			try
			{
				// Each step builds its own connection from the same prefix and ServerName; no
				// connection is shared between steps.
				sqlConDB = new SqlConnection(sqlConnectMBSData + ServerName);
				sqlConDB.Open();
				sqlCom = new SqlCommand(sqlUpgradeDBTo3048A, sqlConDB);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				// set the DB version number to 3048
				QueryString = string.Format(sqlUpgradeDBVer, "3048");
				sqlCom = new SqlCommand(QueryString, sqlConDB);
				sqlCom.ExecuteNonQuery();				
			}
			catch(Exception ex)
			{
				// This step looks up the localization key "DatabaseUpgradeFailed:3048" instead of
				// the "DatabaseUpgradeFailed" key used by the other steps, so the text shown comes
				// from that separate entry.
				throw new Exception(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed:3048"), ex );
			}
			finally
			{
				if ( sqlCom != null )
				{
					sqlCom.Dispose();
					sqlCom = null;
				}
				if ( sqlConDB != null )
				{
					sqlConDB.Close();
					sqlConDB.Dispose();
					sqlConDB = null;
				}
			}
		}

		/// <summary>
		/// Runs every batch listed below plus the version update inside one SqlTransaction, so the
		/// database either receives all of them together with the number 3147 or, after a rollback,
		/// none of them. The batches run strictly in the listed order on one connection, and each
		/// one sees the uncommitted changes made by the batches before it. A batch moved above one
		/// it relies on would fail and roll back the whole step.
		/// </summary>
		public static void UpgradeDatabaseTo3147(string ServerName)
		{
			SqlConnection sqlConDB = null;
			// Stays null until BeginTransaction succeeds; the catch block uses this to decide
			// whether there is anything to roll back.
			SqlTransaction sqlTran = null;
			SqlCommand sqlCom = null;
			string QueryString = "";

			try
			{
				// The connection must stay open for the whole step, because the transaction
				// belongs to it.
				sqlConDB = new SqlConnection(sqlConnectMBSData + ServerName);
				sqlConDB.Open();

				// Begin sql tran to allow for rollback
				sqlTran = sqlConDB.BeginTransaction(); 

				// Every command in this method passes sqlTran as its third argument. SqlClient
				// throws InvalidOperationException when a command runs on a connection with a
				// pending local transaction and lacks that transaction, so any newly added batch
				// must pass it too.
				sqlCom = new SqlCommand(sqlUpgradeDBTo3100A, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100B, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100C, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100D, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100E, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100G, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100I, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100K, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100L, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100N, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100NA, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100P, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3100Q, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3100R, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3100S, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3100U, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				// The batches from here on carry other release numbers in their names, but they
				// run in this position regardless of the number. The order in the code, not the
				// name, decides what runs first.
				sqlCom = new SqlCommand(sqlUpgradeDBTo3105_AddLastUploadTimeColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_AddDontSyncColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AddDontSyncReasonColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AddAutoSyncColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AddResetWebValuesColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AddResetWebQuotasColumn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120ASY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120CSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120ESY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120PSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120SSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120GSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120GSSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120VSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120QSY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120USY, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemTable, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemGetItemsNotSynced, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemGetItems, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemCleanUp, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemCleanUpValues, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemCleanUpNonWebEnabled, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_DeletedItemSetSynced, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_AccountSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_CompanySet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_CalendarSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_CompanyCalendarInsert, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_PostSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_EmployeePostHistorySet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_EmployeeSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_StatisticSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_GraphScaleSettingSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_GroupSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_EquationSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_NoteSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_ConditionWriteupSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_BattlePlanSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntrySet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntryReplace, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntryDelete, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_EntryDeleteForSync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_QuotaSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_QuotaDelete, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_QuotaDeleteForSync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_UserRightsForObjectBoolean, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3102_EquationElementGetListByEquationID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_UserSignIn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SystemUserSignIn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_UserGetListByAccountID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_CompanyGetListByAccountID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AccountGet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EmployeeGetListByCompanyID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EmployeeGetListByUserID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_CompanyGetListByUserID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_PostGetListByCompanyID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_GroupGetListAllByCompany, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_StatisticGetListByGroupID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_QuotaGetByStatistic, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_UserDelete, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_PostGetListByUserIDCompanyID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_PostGetAllJuniorsByUserIDCompanyID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_PostIDGetAllUserPostsByUserID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_PostIDGetAllJuniorPostsByUserID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetUserEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetUserWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_UserGetID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_UserGetListByAccountID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetCompanyEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetCompanyWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetStatisticEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetStatisticWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetEmployeeWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetPostWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetGroupEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetGroupWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_SetEmployeePostHistoryWebID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3106_CompanyCalendarInsert2, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3100_UserSet2, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3102_StatGetDependsOnThisStat, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3102_StatGetStatDependsOn, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntrySetForSync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_QuotaSetForSync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_GraphScaleForSyncSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_EntriesGetNotSynced, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_QuotaGetNotSynced, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_GraphScaleGetNotSynced, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_StatValueResetSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_StatValueResetGet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_StatQuotaResetSet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_StatQuotaResetGet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntryDeleteExceptForPeriod, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_PostActivate, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_PostInactivate, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SetUserEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SetCompanyEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SetStatisticEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SetGroupEnableWebAccess, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SetCompanyForWebDisabled, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_SyncNeededByAccount, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_QuotaReplaceDate, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetAccountIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetUserIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetCompanyIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetEmployeeIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetPostIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetStatIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetGroupIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetEntryIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();
				
				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetQuotaIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SetScaleIsSyncedFlag, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SyncEndEntrySync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3120_SyncEndQuotaSync, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_EntriesGetChangedForSyncing, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_StatisticGetListByCompanyIDForView, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_StatisticGetListByGroupID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_EmployeePostHistoryGetListByPostID, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_StatisticGetListByGroupIDForEntry, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_StatisticGet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				// This is the last batch before the version write. Any batch added to this step
				// belongs above the version update, so that a failure in the new batch still
				// prevents 3147 from being recorded.
				sqlCom = new SqlCommand(sqlUpgradeDBTo3140_Permissions, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();


				// set the DB version number to 3147
				QueryString = string.Format(sqlUpgradeDBVer, "3147");

				// The version update is enlisted in the same transaction, so the new number
				// becomes visible only when Commit succeeds.
				sqlCom = new SqlCommand(QueryString, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();				

				// Commit is the final statement of the try block; until it returns, the whole
				// step, version number included, can still be undone by the rollback in the catch
				// block.
				sqlTran.Commit();
			}
			catch(Exception ex)
			{
				// Rollback undoes every batch run so far in this method. When the failure came
				// from Open or BeginTransaction, sqlTran is still null and nothing is rolled back.
				if ( sqlTran != null ) sqlTran.Rollback();
				// The localized text is used as a format string with "v3140" as its {0} argument,
				// whereas the first two steps use the text as it stands.
				throw new Exception(string.Format( Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"),"v3140"), ex);
			}
			finally
			{
				// The transaction is disposed before the connection that owns it.
				if ( sqlTran != null )
				{
					sqlTran.Dispose();
					sqlTran = null;
				}
				if ( sqlCom != null )
				{
					sqlCom.Dispose();
					sqlCom = null;
				}
				if ( sqlConDB != null )
				{
					// Here Dispose alone closes the connection, without the separate Close call
					// used in the first two steps.
					sqlConDB.Dispose();
					sqlConDB = null;
				}
			}
		}


		/// <summary>
		/// Runs in two phases on two separate connections. The first phase is a transaction holding
		/// one batch and the version write for 3153; the second runs
		/// sqlUpgradeDBTo3115_AutoCloseOFF with no transaction. If the first phase throws, its
		/// catch block rethrows and the second phase never starts. If the second phase throws, 3153
		/// is already committed and stays recorded.
		/// </summary>
		public static void UpgradeDatabaseTo3153(string ServerName)
		{
			SqlConnection sqlConDB = null;
			SqlTransaction sqlTran = null;
			SqlCommand sqlCom = null;
			string QueryString = "";

			try
			{
				sqlConDB = new SqlConnection(sqlConnectMBSData + ServerName);
				sqlConDB.Open();

				// Begin sql tran to allow for rollback
				sqlTran = sqlConDB.BeginTransaction(); 
	
				// Like every command in the first phase, this one must carry sqlTran while the
				// transaction is pending.
				sqlCom = new SqlCommand(sqlUpgradeDBTo3153_PostGet, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();
				sqlCom.Dispose();

				// set the DB version number to 3153
				QueryString = string.Format(sqlUpgradeDBVer, "3153");
				sqlCom = new SqlCommand(QueryString, sqlConDB, sqlTran);
				sqlCom.ExecuteNonQuery();				

				// This commit makes 3153 permanent before the second phase opens its connection.
				sqlTran.Commit();
			}
			catch(Exception ex)
			{
				// Only the first phase's batch and version write are undone; the second phase has
				// not run at this point.
				if ( sqlTran != null ) sqlTran.Rollback();
				// Reports the tag "v3153" through the localized format string, which separates a
				// failure here from one in the second phase.
				throw new Exception(string.Format( Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"),"v3153"), ex);
			}
			finally
			{
				if ( sqlTran != null )
				{
					sqlTran.Dispose();
					sqlTran = null;
				}
				if ( sqlCom != null )
				{
					sqlCom.Dispose();
					sqlCom = null;
				}
				if ( sqlConDB != null )
				{
					sqlConDB.Dispose();
					// Setting both variables to null matters here because the second phase reuses
					// them, and its finally block relies on null to mean the object was not
					// created.
					sqlConDB = null;
				}
			}


			try
			{
				// turn off auto close
				sqlConDB = new SqlConnection(sqlConnectMBSData + ServerName);
				// A new connection is opened because the first phase's connection was disposed in
				// its finally block.
				sqlConDB.Open();
		
				// No transaction is passed because none is open on this connection, so the batch
				// commits on its own as soon as it runs.
				sqlCom = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlConDB);
				sqlCom.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				// The tag "v3153A" separates a failure in this phase from one in the transactional
				// phase.
				throw new Exception(string.Format( Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"),"v3153A"), ex);
			}
			finally
			{
				if ( sqlCom != null )
				{
					sqlCom.Dispose();
					sqlCom = null;
				}
				if ( sqlConDB != null )
				{
					// Released in the same way as in the first phase, with Dispose closing the
					// connection.
					sqlConDB.Dispose();
					sqlConDB = null;
				}
			}
		}
	}
}
