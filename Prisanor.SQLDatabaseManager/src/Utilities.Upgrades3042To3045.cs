/*
 * Adds to the Utilities class the database upgrade steps for versions 3042 to 3045 and the script
 * strings kept for versions 3046 to 3511. Each of the four step methods takes a server name,
 * ignores it and throws at once, so calling any of them contacts no server and changes no data.
 * The message each one throws is the localized DatabaseUpgradeFailed text for Program.LanguageID,
 * filled in with that step's own version label. The script fields are private static strings, all
 * set to the empty string when the type is initialized, and nothing in this file reads or changes
 * them.
 */
using System;

namespace Prisanor.SQLDatabaseManager
{
	partial class Utilities
	{
		//------------------------------------------------------------------------------------------
		// Steps before 3046. Their scripts are not part of this program, so a database older than
		// 3042..3045 can't be brought up to date here: the step stops the upgrade with the
		// program's DatabaseUpgradeFailed error for its version.
		//------------------------------------------------------------------------------------------
		public static void UpgradeDatabaseTo3042(string ServerName)
		{
			// string.Format puts "v3042" where the localized text has {0}. A text with no
			// placeholder drops the label, and a malformed brace sequence makes string.Format
			// throw FormatException in place of this exception. The thrown type is plain
			// System.Exception, so a caller can tell this failure from others only by its message.
			throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3042"));
		}
		/// <summary>
		/// Same shape as the 3042 step, differing only in the version label it passes. All four
		/// steps fail the same way, so the first one called stops the calling code unless that code
		/// catches the exception.
		/// </summary>
		public static void UpgradeDatabaseTo3043(string ServerName)
		{
			// The label is a literal and nothing checks that it matches the method name, so keep
			// the two in step when a method is copied.
			throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3043"));
		}
		/// <summary>
		/// ServerName is never read here, so a null or empty value gives the same exception as any
		/// other.
		/// </summary>
		public static void UpgradeDatabaseTo3044(string ServerName)
		{
			// GetLocalizedText is called on every throw, so the message follows the language
			// Program.LanguageID holds at that moment, not when the class was loaded.
			throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3044"));
		}
		/// <summary>
		/// The last of the steps that throw; the scripts for 3046 and later are held below as
		/// fields, not as methods.
		/// </summary>
		public static void UpgradeDatabaseTo3045(string ServerName)
		{
			// The exception carries only its message, with no inner exception or extra data.
			throw new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DatabaseUpgradeFailed"), "v3045"));
		}

		//------------------------------------------------------------------------------------------
		// The upgrade scripts the steps from 3046 to 3511 run. Their text is not part of this
		// program, so each is empty: SqlClient refuses an empty command, and a step that reaches
		// one stops with DatabaseUpgradeFailed before it changes anything. A database older than
		// 3520 is therefore not upgraded; one this program creates starts at the newest version.
		//------------------------------------------------------------------------------------------
		private static string sqlUpgradeDBTo3046A = "";
		/// <summary>
		/// Static but not readonly: the initializer is the only assignment in this file, so the
		/// value stays empty unless other Utilities code sets it. To supply script text, replace
		/// the empty literal here.
		/// </summary>
		private static string sqlUpgradeDBTo3046B = "";
		private static string sqlUpgradeDBTo3048A = "";
		/// <summary>
		/// The 3100 block mixes single-letter suffixes, one two-letter suffix (NA) and
		/// underscore-named scripts. The suffixes are names only; a field name sets no run order.
		/// </summary>
		private static string sqlUpgradeDBTo3100A = "";
		private static string sqlUpgradeDBTo3100B = "";
		private static string sqlUpgradeDBTo3100C = "";
		private static string sqlUpgradeDBTo3100D = "";
		private static string sqlUpgradeDBTo3100E = "";
		private static string sqlUpgradeDBTo3100G = "";
		private static string sqlUpgradeDBTo3100I = "";
		private static string sqlUpgradeDBTo3100K = "";
		private static string sqlUpgradeDBTo3100L = "";
		private static string sqlUpgradeDBTo3100N = "";
		private static string sqlUpgradeDBTo3100NA = "";
		private static string sqlUpgradeDBTo3100P = "";
		private static string sqlUpgradeDBTo3100Q = "";
		private static string sqlUpgradeDBTo3100R = "";
		private static string sqlUpgradeDBTo3100S = "";
		private static string sqlUpgradeDBTo3100U = "";
		/// <summary>
		/// Underscore names start here. Each field is independent, so two fields in different
		/// versions that share the text after the underscore are still separate strings.
		/// </summary>
		private static string sqlUpgradeDBTo3100_AccountSet = "";
		private static string sqlUpgradeDBTo3100_SetCompanyEnableWebAccess = "";
		private static string sqlUpgradeDBTo3100_SetCompanyWebID = "";
		private static string sqlUpgradeDBTo3100_SetEmployeePostHistoryWebID = "";
		private static string sqlUpgradeDBTo3100_SetEmployeeWebID = "";
		private static string sqlUpgradeDBTo3100_SetGroupEnableWebAccess = "";
		private static string sqlUpgradeDBTo3100_SetGroupWebID = "";
		private static string sqlUpgradeDBTo3100_SetPostWebID = "";
		private static string sqlUpgradeDBTo3100_SetStatisticEnableWebAccess = "";
		private static string sqlUpgradeDBTo3100_SetStatisticWebID = "";
		private static string sqlUpgradeDBTo3100_SetUserEnableWebAccess = "";
		private static string sqlUpgradeDBTo3100_SetUserWebID = "";
		private static string sqlUpgradeDBTo3100_UserGetID = "";
		private static string sqlUpgradeDBTo3100_UserGetListByAccountID = "";
		private static string sqlUpgradeDBTo3100_UserSet2 = "";
		private static string sqlUpgradeDBTo3102_EquationElementGetListByEquationID = "";
		private static string sqlUpgradeDBTo3102_StatGetDependsOnThisStat = "";
		private static string sqlUpgradeDBTo3102_StatGetStatDependsOn = "";
		/// <summary>
		/// 3105 has one script, and 3106 starts on the next line. Versions with no field here, such
		/// as 3101 or 3103, have no script of their own in this block.
		/// </summary>
		private static string sqlUpgradeDBTo3105_AddLastUploadTimeColumn = "";
		private static string sqlUpgradeDBTo3106_AddDontSyncColumn = "";
		private static string sqlUpgradeDBTo3106_BattlePlanSet = "";
		private static string sqlUpgradeDBTo3106_CalendarSet = "";
		private static string sqlUpgradeDBTo3106_CompanyCalendarInsert = "";
		private static string sqlUpgradeDBTo3106_CompanyCalendarInsert2 = "";
		private static string sqlUpgradeDBTo3106_CompanySet = "";
		private static string sqlUpgradeDBTo3106_ConditionWriteupSet = "";
		private static string sqlUpgradeDBTo3106_EmployeePostHistorySet = "";
		private static string sqlUpgradeDBTo3106_EmployeeSet = "";
		private static string sqlUpgradeDBTo3106_EquationSet = "";
		private static string sqlUpgradeDBTo3106_GraphScaleSettingSet = "";
		private static string sqlUpgradeDBTo3106_GroupSet = "";
		private static string sqlUpgradeDBTo3106_NoteSet = "";
		private static string sqlUpgradeDBTo3106_PostSet = "";
		private static string sqlUpgradeDBTo3106_QuotaSet = "";
		private static string sqlUpgradeDBTo3106_StatisticSet = "";
		private static string sqlUpgradeDBTo3115_AccountGet = "";
		private static string sqlUpgradeDBTo3115_AddAutoSyncColumn = "";
		private static string sqlUpgradeDBTo3115_AddDontSyncReasonColumn = "";
		private static string sqlUpgradeDBTo3115_AddResetWebQuotasColumn = "";
		private static string sqlUpgradeDBTo3115_AddResetWebValuesColumn = "";
		private static string sqlUpgradeDBTo3115_CompanyGetListByAccountID = "";
		private static string sqlUpgradeDBTo3115_CompanyGetListByUserID = "";
		private static string sqlUpgradeDBTo3115_EmployeeGetListByCompanyID = "";
		private static string sqlUpgradeDBTo3115_EmployeeGetListByUserID = "";
		private static string sqlUpgradeDBTo3115_EntriesGetChangedForSyncing = "";
		private static string sqlUpgradeDBTo3115_EntryDelete = "";
		private static string sqlUpgradeDBTo3115_EntryDeleteExceptForPeriod = "";
		private static string sqlUpgradeDBTo3115_EntryReplace = "";
		private static string sqlUpgradeDBTo3115_EntrySet = "";
		private static string sqlUpgradeDBTo3115_EntrySetForSync = "";
		private static string sqlUpgradeDBTo3115_GraphScaleForSyncSet = "";
		private static string sqlUpgradeDBTo3115_GroupGetListAllByCompany = "";
		private static string sqlUpgradeDBTo3115_PostActivate = "";
		private static string sqlUpgradeDBTo3115_PostGetAllJuniorsByUserIDCompanyID = "";
		private static string sqlUpgradeDBTo3115_PostGetListByCompanyID = "";
		private static string sqlUpgradeDBTo3115_PostGetListByUserIDCompanyID = "";
		private static string sqlUpgradeDBTo3115_PostInactivate = "";
		private static string sqlUpgradeDBTo3115_QuotaDelete = "";
		private static string sqlUpgradeDBTo3115_QuotaDeleteForSync = "";
		private static string sqlUpgradeDBTo3115_QuotaGetByStatistic = "";
		private static string sqlUpgradeDBTo3115_QuotaReplaceDate = "";
		private static string sqlUpgradeDBTo3115_QuotaSetForSync = "";
		private static string sqlUpgradeDBTo3115_SetCompanyEnableWebAccess = "";
		private static string sqlUpgradeDBTo3115_SetCompanyForWebDisabled = "";
		private static string sqlUpgradeDBTo3115_SetGroupEnableWebAccess = "";
		private static string sqlUpgradeDBTo3115_SetStatisticEnableWebAccess = "";
		private static string sqlUpgradeDBTo3115_SetUserEnableWebAccess = "";
		private static string sqlUpgradeDBTo3115_StatQuotaResetGet = "";
		private static string sqlUpgradeDBTo3115_StatQuotaResetSet = "";
		private static string sqlUpgradeDBTo3115_StatValueResetGet = "";
		private static string sqlUpgradeDBTo3115_StatValueResetSet = "";
		private static string sqlUpgradeDBTo3115_StatisticGetListByGroupID = "";
		/// <summary>
		/// The SyncNeededByAccount name recurs under 3205, 3501 and 3510; filling this one leaves
		/// those empty.
		/// </summary>
		private static string sqlUpgradeDBTo3115_SyncNeededByAccount = "";
		private static string sqlUpgradeDBTo3115_SystemUserSignIn = "";
		private static string sqlUpgradeDBTo3115_UserDelete = "";
		private static string sqlUpgradeDBTo3115_UserGetListByAccountID = "";
		private static string sqlUpgradeDBTo3115_UserRightsForObjectBoolean = "";
		private static string sqlUpgradeDBTo3115_UserSignIn = "";
		/// <summary>
		/// The names from 3120ASY to 3120VSY are kept as they stand.
		/// </summary>
		private static string sqlUpgradeDBTo3120ASY = "";
		private static string sqlUpgradeDBTo3120CSY = "";
		private static string sqlUpgradeDBTo3120ESY = "";
		private static string sqlUpgradeDBTo3120GSSY = "";
		private static string sqlUpgradeDBTo3120GSY = "";
		private static string sqlUpgradeDBTo3120PSY = "";
		private static string sqlUpgradeDBTo3120QSY = "";
		private static string sqlUpgradeDBTo3120SSY = "";
		private static string sqlUpgradeDBTo3120USY = "";
		private static string sqlUpgradeDBTo3120VSY = "";
		private static string sqlUpgradeDBTo3120_DeletedItemCleanUp = "";
		private static string sqlUpgradeDBTo3120_DeletedItemCleanUpNonWebEnabled = "";
		private static string sqlUpgradeDBTo3120_DeletedItemCleanUpValues = "";
		private static string sqlUpgradeDBTo3120_DeletedItemGetItems = "";
		private static string sqlUpgradeDBTo3120_DeletedItemGetItemsNotSynced = "";
		private static string sqlUpgradeDBTo3120_DeletedItemSetSynced = "";
		private static string sqlUpgradeDBTo3120_DeletedItemTable = "";
		private static string sqlUpgradeDBTo3120_EntriesGetNotSynced = "";
		private static string sqlUpgradeDBTo3120_EntryDeleteForSync = "";
		private static string sqlUpgradeDBTo3120_GraphScaleGetNotSynced = "";
		private static string sqlUpgradeDBTo3120_PostIDGetAllJuniorPostsByUserID = "";
		private static string sqlUpgradeDBTo3120_PostIDGetAllUserPostsByUserID = "";
		private static string sqlUpgradeDBTo3120_QuotaGetNotSynced = "";
		private static string sqlUpgradeDBTo3120_SetAccountIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetCompanyIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetEmployeeIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetEntryIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetGroupIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetPostIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetQuotaIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetScaleIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetStatIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SetUserIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3120_SyncEndEntrySync = "";
		private static string sqlUpgradeDBTo3120_SyncEndQuotaSync = "";
		private static string sqlUpgradeDBTo3140_EmployeePostHistoryGetListByPostID = "";
		/// <summary>
		/// Permissions scripts also exist for 3160, 3205, 3501, 3510 and 3511, each a separate
		/// empty field.
		/// </summary>
		private static string sqlUpgradeDBTo3140_Permissions = "";
		private static string sqlUpgradeDBTo3140_StatisticGet = "";
		private static string sqlUpgradeDBTo3140_StatisticGetListByCompanyIDForView = "";
		private static string sqlUpgradeDBTo3140_StatisticGetListByGroupID = "";
		private static string sqlUpgradeDBTo3140_StatisticGetListByGroupIDForEntry = "";
		private static string sqlUpgradeDBTo3153_PostGet = "";
		private static string sqlUpgradeDBTo3160_CompanyGetListByUserIDOwnAccount = "";
		private static string sqlUpgradeDBTo3160_EntriesGetByCompanyPeriodDateForEntry = "";
		private static string sqlUpgradeDBTo3160_EntryGetListByStatisticIDDateRange = "";
		private static string sqlUpgradeDBTo3160_GraphScalePeriodSet = "";
		private static string sqlUpgradeDBTo3160_Permissions = "";
		private static string sqlUpgradeDBTo3160_StatisticGetListByEmployeeID = "";
		private static string sqlUpgradeDBTo3205_AccountDeactivateForWeb = "";
		private static string sqlUpgradeDBTo3205_CompanyCopy = "";
		private static string sqlUpgradeDBTo3205_EmployeePostHistoryCopy = "";
		private static string sqlUpgradeDBTo3205_EmployeesCopy = "";
		private static string sqlUpgradeDBTo3205_EntriesGetChangedForSyncing = "";
		private static string sqlUpgradeDBTo3205_EntriesGetNotSynced = "";
		private static string sqlUpgradeDBTo3205_EntryDeleteForSync = "";
		private static string sqlUpgradeDBTo3205_EntrySetForSync = "";
		private static string sqlUpgradeDBTo3205_GraphScaleForSyncSet = "";
		private static string sqlUpgradeDBTo3205_GraphScaleGetNotSynced = "";
		private static string sqlUpgradeDBTo3205_GroupsCopy = "";
		private static string sqlUpgradeDBTo3205_IsCompanyNameUsed = "";
		private static string sqlUpgradeDBTo3205_IsPostTitleUsed = "";
		private static string sqlUpgradeDBTo3205_IsStatNameUsed = "";
		private static string sqlUpgradeDBTo3205_Permissions = "";
		private static string sqlUpgradeDBTo3205_PostCopyWithinCompany = "";
		private static string sqlUpgradeDBTo3205_PostGetListByUserID = "";
		private static string sqlUpgradeDBTo3205_PostInactivate = "";
		private static string sqlUpgradeDBTo3205_PostsCopy = "";
		private static string sqlUpgradeDBTo3205_QuotaGetNotSynced = "";
		private static string sqlUpgradeDBTo3205_QuotaSetForSync = "";
		private static string sqlUpgradeDBTo3205_QuotasCopy = "";
		private static string sqlUpgradeDBTo3205_StatisticCopyWithinCompany = "";
		private static string sqlUpgradeDBTo3205_StatisticsCopy = "";
		private static string sqlUpgradeDBTo3205_SyncNeededByAccount = "";
		private static string sqlUpgradeDBTo3205_ValuesCopy = "";
		/// <summary>
		/// The numbers in the dta_index names are kept exactly as written; nothing in this file
		/// parses them.
		/// </summary>
		private static string sqlUpgradeDBTo3205_dta_index_CompanyUserRole_7_981578535__K2_K3 = "";
		private static string sqlUpgradeDBTo3205_dta_index_Company_7_1029578706__K2_K1 = "";
		private static string sqlUpgradeDBTo3205_dta_index_SiteLog_7_2085582468__K6_K2_K1 = "";
		private static string sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K2_K33_1 = "";
		private static string sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K2_K33_K32_1 = "";
		private static string sqlUpgradeDBTo3205_dta_index_Statistic_7_1477580302__K5_K2_K33_1_32 = "";
		/// <summary>
		/// The 3501 block's index scripts are not here but at the end of the field list, under the
		/// sqlUpdateDBTo3501 prefix.
		/// </summary>
		private static string sqlUpgradeDBTo3501_BattlePlanDelete = "";
		private static string sqlUpgradeDBTo3501_BattlePlanDeleteForSync = "";
		private static string sqlUpgradeDBTo3501_BattlePlanGetListByPostID = "";
		private static string sqlUpgradeDBTo3501_BattlePlanGetListByPostIDDateRange = "";
		private static string sqlUpgradeDBTo3501_BattlePlanIsSyncedCol = "";
		private static string sqlUpgradeDBTo3501_BattlePlanSet = "";
		private static string sqlUpgradeDBTo3501_BattlePlanSetForSync = "";
		private static string sqlUpgradeDBTo3501_BattlePlanWebIDCol = "";
		private static string sqlUpgradeDBTo3501_BattlePlansLoadForSyncByCompany = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupDelete = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupDeleteForSync = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByEmployeeID = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByEmployeeIDRange = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByPostID = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByPostIDRange = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByStatisticID = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupGetListByStatisticIDRange = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupIsSyncedCol = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupSet = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupSetForSync = "";
		private static string sqlUpgradeDBTo3501_ConditionWriteupWebIDCol = "";
		private static string sqlUpgradeDBTo3501_ConditionsLoadForSyncByCompany = "";
		private static string sqlUpgradeDBTo3501_DeletedItemGetItems = "";
		private static string sqlUpgradeDBTo3501_DeletedItemGetItemsNotSynced = "";
		private static string sqlUpgradeDBTo3501_Permissions = "";
		private static string sqlUpgradeDBTo3501_RemoveOrphanEquationRows = "";
		private static string sqlUpgradeDBTo3501_SetBattlePlanIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3501_SetBattlePlanWebID = "";
		private static string sqlUpgradeDBTo3501_SetConditionWriteupIsSyncedFlag = "";
		private static string sqlUpgradeDBTo3501_SetConditionWriteupWebID = "";
		private static string sqlUpgradeDBTo3501_StatisticsCopy = "";
		private static string sqlUpgradeDBTo3501_SyncNeededByAccount = "";
		private static string sqlUpgradeDBTo3510_DeletedItemCleanUpValues = "";
		private static string sqlUpgradeDBTo3510_DeletedItemSetSynced = "";
		private static string sqlUpgradeDBTo3510_Permissions = "";
		private static string sqlUpgradeDBTo3510_SyncEndEntrySync = "";
		private static string sqlUpgradeDBTo3510_SyncEndQuotaSync = "";
		private static string sqlUpgradeDBTo3510_SyncNeededByAccount = "";
		/// <summary>
		/// 3511 is the highest version with a script field in this file.
		/// </summary>
		private static string sqlUpgradeDBTo3511_Permissions = "";
		private static string sqlUpgradeDBTo3511_UserEmployeeGetForCompany = "";
		/// <summary>
		/// These six use the prefix sqlUpdateDBTo rather than sqlUpgradeDBTo, so a search for
		/// sqlUpgradeDBTo3501 misses them. They are still empty strings like the rest.
		/// </summary>
		private static string sqlUpdateDBTo3501_ConditionNameIndex = "";
		private static string sqlUpdateDBTo3501_ConditionEmployeeIndex = "";
		private static string sqlUpdateDBTo3501_ConditionStatisticIndex = "";
		private static string sqlUpdateDBTo3501_ConditionPostIndex = "";
		private static string sqlUpdateDBTo3501_BPEmployeeIndex = "";
		/// <summary>
		/// Last field: this part of the class holds only string fields after the four step methods
		/// and adds nothing after them.
		/// </summary>
		private static string sqlUpdateDBTo3501_BPPostIndex = "";
	}
}
