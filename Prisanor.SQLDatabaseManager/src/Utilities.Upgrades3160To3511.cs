/*
 * Applies successive schema upgrades to the database reached through sqlConnectMBSData on a given
 * server, with one method per target version from 3160 to 3511. Each method opens a connection and
 * begins one transaction. It runs a fixed list of SQL script constants through ExecuteNonQuery in
 * order, writes the new version by formatting sqlUpgradeDBVer, and then commits. A failure rolls
 * the transaction back and is rethrown as a new Exception whose message is the localized
 * DatabaseUpgradeFailed text filled with a version tag, with the original kept as InnerException.
 * No method reads the current version, so the caller decides which upgrades run and in what order;
 * the 3160 and 3205 methods also run one extra script afterwards, outside any transaction.
 */
namespace Prisanor.SQLDatabaseManager
{
  using System;
  using System.Data.SqlClient;
  using System.Windows.Forms;
  using Janus.Windows.GridEX;
  using Prisanor.RENNENEX.Localization;
  using Prisanor.SQLDatabaseManager.Properties;

  internal partial class Utilities
  {
    /// <summary>
    /// Upgrades to 3160 using connection, transaction and command objects held in locals. The
    /// finally block can then release whichever of them were actually created before a failure.
    /// </summary>
    public static void UpgradeDatabaseTo3160(string ServerName)
    {
      // These stay null until created; the catch and both finally blocks test them for null to
      // learn how far setup got.
      SqlConnection sqlDataConnection = null;
      SqlTransaction sqlTransactionToUpgradeDatabseTo3160 = null;
      SqlCommand sqlCMDToUpgradeDatabseTo3160 = null;
      string sVersion = "";
      try
      {
        // ServerName is appended verbatim to the end of sqlConnectMBSData to form the connection
        // string. Because Open is inside the try, a connection failure is also wrapped with the
        // v3160 message.
        sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName);
        sqlDataConnection.Open();
        // Every command below is bound to this transaction. SqlClient refuses to run a command on
        // a connection that has a pending local transaction unless the command carries that
        // transaction.
        sqlTransactionToUpgradeDatabseTo3160 = sqlDataConnection.BeginTransaction();
        // The scripts run one at a time in this fixed order, and each one sees the uncommitted
        // effects of those before it. The rows-affected results are ignored, so a script that
        // changes nothing is not treated as an error.
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_EntriesGetByCompanyPeriodDateForEntry, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        // Each command is disposed before the variable is reassigned, so at most one command is
        // alive at a time and the finally block only has to deal with the last one assigned.
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_CompanyGetListByUserIDOwnAccount, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_StatisticGetListByEmployeeID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_GraphScalePeriodSet, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_EntryGetListByStatisticIDDateRange, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3160_Permissions, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        sqlCMDToUpgradeDatabseTo3160.Dispose();
        // sqlUpgradeDBVer is a format string whose {0} receives the version digits, here 3160. It
        // runs last inside the same transaction, so the stored version changes only if every
        // script before it succeeded.
        sVersion = string.Format(sqlUpgradeDBVer, "3160");
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sVersion, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3160);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
        // Nothing is persisted until this commit. The version command created just above is not
        // disposed in the try; the finally block disposes it because the variable is still
        // assigned.
        sqlTransactionToUpgradeDatabseTo3160.Commit();
      }
      catch (Exception ex)
      {
        // The transaction is still null when the failure came from building or opening the
        // connection or from BeginTransaction, and in that case there is nothing to roll back.
        if (sqlTransactionToUpgradeDatabseTo3160 != null)
          sqlTransactionToUpgradeDatabseTo3160.Rollback();
        // The localized DatabaseUpgradeFailed text is used as a format string, with v3160 placed
        // in its first placeholder. Throwing here also leaves the method, so the second phase
        // below never runs after a failed upgrade.
        throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3160"), ex);
      }
      finally
      {
        // Runs on both success and failure. Objects are disposed in reverse order of creation and
        // reset to null, so the second phase can reuse the variables and its own finally sees only
        // what it created.
        if (sqlTransactionToUpgradeDatabseTo3160 != null)
        {
          sqlTransactionToUpgradeDatabseTo3160.Dispose();
          sqlTransactionToUpgradeDatabseTo3160 = null;
        }
        if (sqlCMDToUpgradeDatabseTo3160 != null)
        {
          sqlCMDToUpgradeDatabseTo3160.Dispose();
          sqlCMDToUpgradeDatabseTo3160 = null;
        }
        if (sqlDataConnection != null)
        {
          sqlDataConnection.Dispose();
          sqlDataConnection = null;
        }
      }
      // The second phase is reached only after the commit above. It opens a fresh connection and
      // runs one script without a transaction, so if it fails the committed 3160 version stays in
      // place.
      try
      {
        sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName);
        sqlDataConnection.Open();
        // The script constant named for 3115 is reused here and is executed with no transaction
        // argument.
        sqlCMDToUpgradeDatabseTo3160 = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection);
        sqlCMDToUpgradeDatabseTo3160.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        // The tag v3160A tells this failure apart from the transactional phase. There is no
        // rollback because no transaction exists in this block.
        throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3160A"), ex);
      }
      finally
      {
        if (sqlCMDToUpgradeDatabseTo3160 != null)
        {
          sqlCMDToUpgradeDatabseTo3160.Dispose();
          sqlCMDToUpgradeDatabseTo3160 = null;
        }
        if (sqlDataConnection != null)
        {
          sqlDataConnection.Dispose();
          sqlDataConnection = null;
        }
      }
    }

    /// <summary>
    /// Upgrades to 3205 using nested using blocks instead of explicit finally cleanup. The
    /// connection, the transaction and one short-lived command per script are each disposed when
    /// their block ends.
    /// </summary>
    public static void UpgradeDatabaseTo3205(string ServerName)
    {
      string sVersion = "";
      using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
      {
        // Open and BeginTransaction sit outside the try. Failures there propagate unwrapped,
        // without the localized v3205 message and without a rollback attempt.
        sqlDataConnection.Open();
        using (SqlTransaction sqlTransactionToUpgradeDatabseTo3205 = sqlDataConnection.BeginTransaction())
        {
          // If anything throws before Commit, the catch rolls back explicitly. Leaving the using
          // block then disposes the transaction, and disposing an uncommitted SqlTransaction would
          // also roll it back.
          try
          {
                // Every script runs in this listed order on the one transaction, so a later script
                // can rely on changes made earlier in the same call. Moving lines changes what
                // each script sees.
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_IsCompanyNameUsed, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_IsPostTitleUsed, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_IsStatNameUsed, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_PostGetListByUserID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_CompanyCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EmployeesCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_PostsCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EmployeePostHistoryCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_StatisticsCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_ValuesCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_QuotasCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_GroupsCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_StatisticCopyWithinCompany, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_PostCopyWithinCompany, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_AccountDeactivateForWeb, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EntrySetForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EntriesGetNotSynced, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EntryDeleteForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_EntriesGetChangedForSyncing, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_QuotaSetForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_QuotaGetNotSynced, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_GraphScaleForSyncSet, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_GraphScaleGetNotSynced, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_PostInactivate, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_SyncNeededByAccount, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                // The five dta_index scripts run after the routine scripts and inside the same
                // transaction. An error in any one of them also undoes every earlier script of
                // this method.
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_Company_7_1029578706__K2_K1, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_CompanyUserRole_7_981578535__K2_K3, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_SiteLog_7_2085582468__K6_K2_K1, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K2_K33_1, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K2_K33_K32_1, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K5_K2_K33_1_32, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                // Permissions runs after all other scripts of this version and just before the
                // version stamp, the same place it takes in every upgrade method here.
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3205_Permissions, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                // Formats the version statement for 3205. It is written last so that the stored
                // version moves only together with the commit.
                sVersion = string.Format(sqlUpgradeDBVer, "3205");
                using (SqlCommand sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sVersion, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3205))
                    sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
                sqlTransactionToUpgradeDatabseTo3205.Commit();
          }
          catch (Exception ex)
          {
            // Inside the using block the transaction variable is never null here, so Rollback is
            // always attempted. The rethrow then leaves the method before the non-transactional
            // step below can run.
            if (sqlTransactionToUpgradeDatabseTo3205 != null)
              sqlTransactionToUpgradeDatabseTo3205.Rollback();
            throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3205"), ex);
          }
        }
      }
      // A second connection, opened only after the first using block has committed and closed its
      // connection. Work done from here on is not covered by the rollback above.
      using (var sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
      {
        sqlDataConnection.Open();
        using (var sqlCMDToUpgradeDatabseTo3205 = new SqlCommand(sqlUpgradeDBTo3115_AutoCloseOFF, sqlDataConnection))
        {
          // Only ExecuteNonQuery is guarded, so an Open failure on the line above escapes without
          // the localized wrapper. The message tag is v3160A, the same tag the 3160 method uses
          // for this step.
          try
          {
            sqlCMDToUpgradeDatabseTo3205.ExecuteNonQuery();
          }
          catch (Exception ex)
          {
            throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3160A"), ex);
          }
        }
      }
    }

    /// <summary>
    /// Runs the 3501 scripts in one transaction, but the version it stamps and the tag in its error
    /// message are both 3504.
    /// </summary>
    public static void UpgradeDatabaseTo3501(string ServerName)
    {
      string sVersion = "";
      // Same structure as the 3205 method: Open and BeginTransaction are outside the try, so their
      // failures propagate without the localized message.
      using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
      {
        sqlDataConnection.Open();
        using (SqlTransaction sqlTransactionToUpgradeDatabseTo3501 = sqlDataConnection.BeginTransaction())
        {
          try
          {
            // The first four scripts run before everything else on the same transaction, so every
            // later script in this method sees whatever they change even before the commit.
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanIsSyncedCol, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanWebIDCol, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupIsSyncedCol, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupWebIDCol, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlansLoadForSyncByCompany, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanSetForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanDeleteForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_SetBattlePlanWebID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_SetBattlePlanIsSyncedFlag, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionsLoadForSyncByCompany, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupSetForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupDeleteForSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_SetConditionWriteupWebID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_SetConditionWriteupIsSyncedFlag, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_SyncNeededByAccount, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanSet, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanDelete, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanGetListByPostIDDateRange, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_BattlePlanGetListByPostID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupSet, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupDelete, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByEmployeeID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByEmployeeIDRange, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByPostID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByPostIDRange, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByStatisticID, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_ConditionWriteupGetListByStatisticIDRange, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_DeletedItemGetItemsNotSynced, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_DeletedItemGetItems, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_StatisticsCopy, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_RemoveOrphanEquationRows, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            // Six index scripts follow. As with all the others, a failure in any of them rolls
            // back every preceding script of this method, including the first column scripts and
            // the copy and cleanup scripts.
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_ConditionNameIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_ConditionEmployeeIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_ConditionStatisticIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_ConditionPostIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_BPEmployeeIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            using (SqlCommand cmd = new SqlCommand(sqlUpdateDBTo3501_BPPostIndex, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            // Permissions again comes last before the version stamp.
            using (SqlCommand cmd = new SqlCommand(sqlUpgradeDBTo3501_Permissions, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            // The stamped version is 3504, so after this method succeeds the database reports 3504
            // rather than 3501 to anything that reads the version.
            sVersion = string.Format(sqlUpgradeDBVer, "3504");
            using (SqlCommand cmd = new SqlCommand(sVersion, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3501))
              cmd.ExecuteNonQuery();
            sqlTransactionToUpgradeDatabseTo3501.Commit();
          }
          catch (Exception ex)
          {
            // Rollback undoes every script above. The v3504 tag in the message matches the stamped
            // version, not the number in the method name.
            if (sqlTransactionToUpgradeDatabseTo3501 != null)
              sqlTransactionToUpgradeDatabseTo3501.Rollback();
            throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3504"), ex);
          }
        }
      }
    }
    /// <summary>
    /// Upgrades to 3510 with the same pattern: one connection, one transaction, six scripts in
    /// fixed order, the version stamp, then the commit. Unlike 3160 and 3205, it has no
    /// non-transactional second step.
    /// </summary>
    public static void UpgradeDatabaseTo3510(string ServerName)
    {
      string sVersion = "";
      using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
      {
        sqlDataConnection.Open();
        using (SqlTransaction sqlTransactionToUpgradeDatabseTo3510 = sqlDataConnection.BeginTransaction())
        {
          try
          {
            // The scripts run in this order on the shared transaction, with Permissions as the
            // last script before the stamp, as in the other methods.
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_DeletedItemSetSynced, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_DeletedItemCleanUpValues, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_SyncNeededByAccount, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_SyncEndEntrySync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_SyncEndQuotaSync, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sqlUpgradeDBTo3510_Permissions, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            // The version stamp for 3510 runs inside the transaction, so it is committed or
            // discarded together with the six scripts before it.
            sVersion = string.Format(sqlUpgradeDBVer, "3510");
            using (SqlCommand sqlCMDToUpgradeDatabseTo3510 = new SqlCommand(sVersion, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3510.ExecuteNonQuery();
            // Only after this commit are the scripts and the stamp permanent. If an exception
            // occurs before this line, the stored version stays at whatever it was before the
            // call.
            sqlTransactionToUpgradeDatabseTo3510.Commit();
          }
          catch (Exception ex)
          {
            // A failure in any script or in the stamp rolls everything back and surfaces with tag
            // v3510. As in the other using-based methods, failures in Open and BeginTransaction
            // are not wrapped.
            if (sqlTransactionToUpgradeDatabseTo3510 != null)
              sqlTransactionToUpgradeDatabseTo3510.Rollback();
            throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3510"), ex);
          }
        }
      }
    }
    /// <summary>
    /// The smallest step: two scripts and the 3511 stamp in one transaction, following the same
    /// using-based pattern and error handling as the 3510 method.
    /// </summary>
    public static void UpgradeDatabaseTo3511(string ServerName)
    {
      string sVersion = "";
      using (SqlConnection sqlDataConnection = new SqlConnection(sqlConnectMBSData + ServerName))
      {
        sqlDataConnection.Open();
        using (SqlTransaction sqlTransactionToUpgradeDatabseTo3510 = sqlDataConnection.BeginTransaction())
        {
          try
          {
            // Runs before the Permissions script, matching the order used by every method here.
            using (SqlCommand sqlCMDToUpgradeDatabseTo3511 = new SqlCommand(sqlUpgradeDBTo3511_UserEmployeeGetForCompany, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3511.ExecuteNonQuery();
            using (SqlCommand sqlCMDToUpgradeDatabseTo3511 = new SqlCommand(sqlUpgradeDBTo3511_Permissions, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3511.ExecuteNonQuery();
            // Formats the statement that records 3511, run on the same transaction as the two
            // scripts above.
            sVersion = string.Format(sqlUpgradeDBVer, "3511");
            using (SqlCommand sqlCMDToUpgradeDatabseTo3511 = new SqlCommand(sVersion, sqlDataConnection, sqlTransactionToUpgradeDatabseTo3510))
              sqlCMDToUpgradeDatabseTo3511.ExecuteNonQuery();
            // Commits both scripts and the 3511 stamp together, so a caller never sees the stamp
            // without the scripts it records.
            sqlTransactionToUpgradeDatabseTo3510.Commit();
          }
          catch (Exception ex)
          {
            // Rolls back both scripts and the stamp, then rethrows with tag v3511 and the original
            // exception as InnerException.
            if (sqlTransactionToUpgradeDatabseTo3510 != null)
              sqlTransactionToUpgradeDatabseTo3510.Rollback();
            throw new Exception(string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3511"), ex);
          }
        }
      }
    }
  }
}
