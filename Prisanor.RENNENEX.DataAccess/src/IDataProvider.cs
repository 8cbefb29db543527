/*
 * Declares the contract for a SQL Server data layer that reads and writes accounts, companies,
 * organisation charts, employees, statistics with their entries and quotas, notes, documents,
 * users, sessions, logs and sync bookkeeping. Reads return the ds-prefixed result types, and
 * writes take every stored field as a separate positional parameter. Most members take a
 * RequestingUserID first, so the caller's identity travels with each call. The transaction members
 * take no transaction argument, so any open transaction is state held inside the implementing
 * instance. Callers pair each ForSync write with a WebID setter and IsSynced flag setter.
 */
using System;
using System.Data.SqlClient;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.DataAccess
{
	/// <summary>
	/// No member returns a Task or takes a callback, so each call finishes its work before control
	/// returns to the caller.
	/// </summary>
	public interface IDataProvider
	{

		/// <summary>
		/// Dispose is declared here rather than inherited from IDisposable, so a variable typed as
		/// IDataProvider cannot appear in a using statement. Callers holding only this type must
		/// call Dispose themselves, for example in a finally block.
		/// </summary>
		void Dispose();

		//======================
		// Transaction Methods
		//======================
		void BeginTransaction();
		/// <summary>
		/// Begin, commit and rollback pass no transaction object in or out, so the implementing
		/// instance must track the open transaction itself. Work meant to share one transaction has
		/// to go through that same instance between the begin and the commit or rollback.
		/// </summary>
		void CommitTransaction();
		/// <summary>
		/// Returns void like CommitTransaction, so failure can only surface as an exception, not as
		/// a return value.
		/// </summary>
		void RollbackTransaction();
		/// <summary>
		/// The only transaction member that reports state. Callers can test it before committing or
		/// rolling back, since the other three return nothing.
		/// </summary>
		bool IsTransactionActive();

		//======================
		// Account Methods
		//======================
		int GetDBVersion();
		/// <summary>
		/// All 17 parameters are positional and ten adjacent ones are business strings, so swapping
		/// two of them still compiles; named arguments guard against that. AccountRoleID is a plain
		/// int, so a ProjectConstants.Roles value must be cast. No RequestingUserID is taken,
		/// unlike AccountSet.
		/// </summary>
		long CreateAccountAndAdminUser(string AccountName, string BusinessName, string BusinessContact, string BusinessAddress1, string BusinessAddress2, string BusinessCity, string BusinessState, string BusinessPostalCode, string BusinessCountry, string BusinessPhone, long WebAccountID, string ActivationCode, int UserLimit, string AdminUserUserName, string AdminUserPassword, long AdminUserLanguageID, int AccountRoleID);

		/// <summary>
		/// Takes both the caller and the target account, whereas AccountGetList below takes only
		/// the caller.
		/// </summary>
		dsAccount AccountGet(long RequestingUserID, long AccountID);

		/// <summary>
		/// The only input is the requesting user, so any narrowing of the list can only come from
		/// that user's identity.
		/// </summary>
		dsAccount AccountGetList(long RequestingUserID);

		/// <summary>
		/// Takes the role as the ProjectConstants.Roles enum and has no separate RequestingUserID;
		/// the UserID given is the one the lookup is about.
		/// </summary>
		dsAccount AccountGetListByUserIDRoleID(long UserID, ProjectConstants.Roles RoleID);

		/// <summary>
		/// Unlike CreateAccountAndAdminUser, this splits the contact into first, middle and last
		/// names and adds email, business type, source, web access and upload password.
		/// NumEmployees is a string here, not a number.
		/// </summary>
		long AccountSet(long RequestingUserID, long AccountID, string AccountName, string BusinessName, string FirstName, string MiddleName, string LastName, string Address1, string Address2, string Address3, string City, string State, string PostalCode, string Country, string Phone, string Email, string TypeOfBusiness, string PurchasedFrom, bool IsActive, long WebAccountID, string ActivationCode, int UserLimit, string NumEmployees, bool EnableWebAccess, string WebUploadPassword);

        /// <summary>
        /// Takes only the account, with no requesting user, so the signature carries no caller to
        /// check rights against.
        /// </summary>
        void AccountDeactivateForWeb(long AccountID);

		/// <summary>
		/// The signature has no account or user key, so the upload time it stores is one value for
		/// the whole provider's data, paired with GetLastUploadTime.
		/// </summary>
		void SetLastUploadTime(DateTime time);
		
		/// <summary>
		/// Returns a non-nullable DateTime, so "never uploaded" has to be some DateTime value
		/// chosen by the implementation rather than null.
		/// </summary>
		DateTime GetLastUploadTime();

		/// <summary>
		/// Like the upload time, this flag has no account or user key and is read back by
		/// GetDontSyncFlag.
		/// </summary>
		void SetDontSyncFlag(bool bflag);
		
		/// <summary>
		/// Returns the flag last written by SetDontSyncFlag.
		/// </summary>
		bool GetDontSyncFlag();

	    // Determine if database is accessible
        SqlConnection SetConnectionString(string connectionString);
        /// <summary>
        /// Takes the database name as its own argument instead of reading it from the string passed
        /// to SetConnectionString, which returns a SqlConnection and so ties this contract to
        /// System.Data.SqlClient.
        /// </summary>
        bool DatabaseIsAccessible(string dbName);
        /// <summary>
        /// Same dbName argument as DatabaseIsAccessible.
        /// </summary>
        bool IsDatabaseInMultiUserMode(string dbName);

		//==============
		// Sync Methods
		//==============
		
		bool SyncNeededByAccount(long AccountID, DateTime SinceDate);

		/// <summary>
		/// Together with AutoSyncSet, a single switch with no account or user key.
		/// </summary>
		bool AutoSyncIsEnabled();
	    /// <summary>
	    /// Write side of AutoSyncIsEnabled.
	    /// </summary>
	    void AutoSyncSet(bool enable);

	    /// <summary>
	    /// Each Set...IsSyncedFlag member below takes the requesting user, the key of one row and
	    /// the new flag value, so one call changes one row's flag.
	    /// </summary>
	    void SetAccountIsSyncedFlag(long RequestingUserID, long AccountID, bool IsSynced);

		/// <summary>
		/// TargetUserID names the user whose flag changes, distinct from the user making the
		/// request.
		/// </summary>
		void SetUserIsSyncedFlag(long RequestingUserID, long TargetUserID, bool IsSynced);

        /// <summary>
        /// Keyed by CompanyID alone.
        /// </summary>
        void SetCompanyIsSyncedFlag(long RequestingUserID, long CompanyID, bool IsSynced);

        /// <summary>
        /// Keyed by PostID alone.
        /// </summary>
        void SetPostIsSyncedFlag(long RequestingUserID, long PostID, bool IsSynced);

		/// <summary>
		/// Keyed by EmployeeID alone.
		/// </summary>
		void SetEmployeeIsSyncedFlag(long RequestingUserID, long EmployeeID, bool IsSynced);

		/// <summary>
		/// Keyed by StatisticID alone.
		/// </summary>
		void SetStatIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced);

		/// <summary>
		/// Keyed by GroupID alone.
		/// </summary>
		void SetGroupIsSyncedFlag(long RequestingUserID, long GroupID, bool IsSynced);

		/// <summary>
		/// Entries have no single ID, so the flag is addressed by StatisticID, EntryDate and Period
		/// together, the same triple EntryDeleteForSync uses.
		/// </summary>
		void SetEntryIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced);

		/// <summary>
		/// Quotas are addressed by statistic, date and period like entries, so all three must match
		/// the stored quota.
		/// </summary>
		void SetQuotaIsSyncedFlag(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period, bool IsSynced);

		/// <summary>
		/// Keyed only by StatisticID, matching GraphScaleSettingGet and GraphScaleSettingDelete,
		/// which also address scale settings by statistic alone.
		/// </summary>
		void SetScaleIsSyncedFlag(long RequestingUserID, long StatisticID, bool IsSynced);

		/// <summary>
		/// The sync time is passed in by the caller rather than taken from a clock in this
		/// contract, so the caller decides which moment marks the end of the entry sync for the
		/// account.
		/// </summary>
		void SyncEndEntrySync(long RequestingUserID, long AccountID, DateTime SyncTime);

		/// <summary>
		/// Quota counterpart of SyncEndEntrySync, with the same caller-supplied time.
		/// </summary>
		void SyncEndQuotaSync(long RequestingUserID, long AccountID, DateTime SyncTime);


		//==============
		// BattlePlan
		//==============

	    DateTime BattleplanLastDateForPost(long RequestingUserID, long PostID);

		/// <summary>
		/// Deletes by local ID; the ForSync variant below addresses the plan by its web ID instead.
		/// </summary>
		void BattlePlanDelete(long RequestingUserID, long BattlePlanID);

		/// <summary>
		/// Takes the web-side ID and the deletion time from the sync source, not a local
		/// BattlePlanID.
		/// </summary>
		void BattlePlanDeleteForSync(long RequestingUserID, long BattlePlanWebID, DateTime DeletedDate);

		/// <summary>
		/// GetOnlyOpen narrows the list for the post; false leaves the open state unfiltered by
		/// this argument.
		/// </summary>
		dsBattlePlan BattlePlanGetListByPostID(long RequestingUserID, long PostID, bool GetOnlyOpen);

		/// <summary>
		/// The date range is given as two DateTime values and the interface does not say whether
		/// the ends are inclusive.
		/// </summary>
		dsBattlePlan BattlePlanGetListByPostIDDateRange(long RequestingUserID, long PostID, DateTime BeginDate, DateTime EndDate);

		/// <summary>
		/// Looks a plan up by post, name and written date together, the fields a sync can match on
		/// when no local ID is known.
		/// </summary>
		dsBattlePlan BattlePlanGetListByPostIDNameDate(long RequestingUserID, long PostID, string Name, DateTime WrittenDate);

		/// <summary>
		/// Takes only the post, with no date, so "most recent" is decided by the implementation.
		/// </summary>
		dsBattlePlan BattlePlanGetListMostRecentJunior(long RequestingUserID, long PostID);
		
		/// <summary>
		/// Period is a short here, while entry and quota members take int, so an int period must be
		/// cast. CloseDate is a non-nullable DateTime, so an open plan still needs some date value.
		/// </summary>
		long BattlePlanSet(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, DateTime WrittenDate, DateTime EndingDate, short Period, string Targets, bool IsOpen, DateTime CloseDate);

		/// <summary>
		/// Compared with BattlePlanSet, this drops IsOpen and CloseDate and adds the source's
		/// LastUpdateDate and the web ID.
		/// </summary>
		long BattlePlanSetForSync(long RequestingUserID, long BattlePlanID, long EmployeeID, long PostID, string Name, DateTime WrittenDate, DateTime EndingDate, short Period, string Targets, DateTime LastUpdateDate, long BattlePlanWebID);

		/// <summary>
		/// Returns int while BattlePlanSet returns long; the two results are different kinds of
		/// value.
		/// </summary>
		int SetBattlePlanWebID(long RequestingUserID, long BattlePlanID, long BattlePlanWebID);

		/// <summary>
		/// Plan counterpart of the IsSynced setters above.
		/// </summary>
		void SetBattlePlanIsSyncedFlag(long RequestingUserID, long BattlePlanID, bool IsSynced);

		/// <summary>
		/// Scopes the sync load by company, not by account like EntriesGetNotSynced.
		/// </summary>
		dsBattlePlan BattlePlansLoadForSyncByCompany(long RequestingUserID, long CompanyID);

		//==============
		// Calc Queue
		//==============

		int CalculationQueueDelete(long RequestingUserID, long QueueID);

		/// <summary>
		/// Full list, against the pending list below; both take only the requesting user.
		/// </summary>
		dsCalculationQueue CalculationQueueGetList(long RequestingUserID);

		/// <summary>
		/// Same shape as CalculationQueueGetList; which items count as pending is not visible in
		/// the signature.
		/// </summary>
		dsCalculationQueue CalculationQueueGetPendingList(long RequestingUserID);

		/// <summary>
		/// Takes no user at all, so it can be called without a signed-in identity.
		/// </summary>
		int CalculationQueueCount();

		/// <summary>
		/// RecalcAll and RecalcFromDate are both passed; a DateTime cannot be null, so a from-date
		/// is needed even when RecalcAll is true.
		/// </summary>
		long CalculationQueueSet(long RequestingUserID, long QueueID, bool RecalcAll, long CompanyID, DateTime RecalcFromDate);

		/// <summary>
		/// The start time is caller-supplied, so the queue records whatever clock the caller uses.
		/// </summary>
		long CalculationQueueItemSetStartTime(long RequestingUserID, long QueueID, DateTime StartTime);

		/// <summary>
		/// Pairs with CalculationQueueItemSetStartTime; both stamp the same QueueID.
		/// </summary>
		long CalculationQueueItemSetCompletionTime(long RequestingUserID, long QueueID, DateTime CompletionTime);

		/// <summary>
		/// Takes only QueueID and no requesting user.
		/// </summary>
		bool IsRecalcDone(long QueueID);

		/// <summary>
		/// Returns the per-statistic rows of one queue item, written by
		/// CalculationQueueStatisticSet.
		/// </summary>
		dsCalculationQueue CalculationQueueStatisticGetListByQueueID(long RequestingUserID, long QueueID);

		/// <summary>
		/// QueueID and StatisticID are int here, while every other member uses long IDs, so callers
		/// must cast explicitly. Values above int.MaxValue do not fit. Sequence orders the
		/// statistics within one queue item.
		/// </summary>
		int CalculationQueueStatisticSet(long RequestingUserID, int QueueID, int Sequence, int StatisticID, DateTime RecalcFromDate);

		//================
		// Calendar
		//================

		int CalendarDelete(long RequestingUserID, long CalendarID);

		/// <summary>
		/// One company can have several calendars, since the result is a list type keyed by
		/// CompanyID.
		/// </summary>
		DsCalendar CalendarGetListByCompanyID(long RequestingUserID, long CompanyID);

        /// <summary>
        /// After the company, the ending-day settings use DayOfWeek and
        /// ProjectConstants.MonthOfYear enums and plain ints for day numbers. Six period kinds
        /// follow (week, bi-week, semi-month, month, quarter, year), each as first start, first end
        /// and last end. All are non-nullable DateTime values.
        /// </summary>
        long CalendarSet(long RequestingUserID, long CalendarID, long CompanyID, DateTime CalendarStart, DateTime CalendarEnd, int DaysOpen, DayOfWeek WeekEndingDay, DateTime BiWeeklyFirstEndingDate, int SemiMonthlyDay1, int SemiMonthlyDay2, int MonthEndingDay, int YearEndingDay, ProjectConstants.MonthOfYear YearEndingMonth, DateTime FirstWeekStart, DateTime FirstWeekEnd, DateTime LastWeekEnd, DateTime FirstBiWeekStart, DateTime FirstBiWeekEnd, DateTime LastBiWeekEnd, DateTime FirstSemiMonthStart, DateTime FirstSemiMonthEnd, DateTime LastSemiMonthEnd, DateTime FirstMonthStart, DateTime FirstMonthEnd, DateTime LastMonthEnd, DateTime FirstQuarterStart, DateTime FirstQuarterEnd, DateTime LastQuarterEnd, DateTime FirstYearStart, DateTime FirstYearEnd, DateTime LastYearEnd);

		/// <summary>
		/// Takes the same company fields in the same order as CompanySet, minus CompanyID and with
		/// UserID in place of LastUpdateUserID. It then takes the same calendar fields in the same
		/// order as CalendarSet, so both are written from one call. There is no RequestingUserID.
		/// </summary>
		long CompanyCalendarInsert(long AccountID, string CompanyName, string Address1, string Address2, string Address3, string City, string StateProvince, string Country, string PostalCode, string Phone, string Phone2, string Fax, string Email, string Contact, long UserID, bool IsActive, DateTime CalendarStart, DateTime CalendarEnd, int DaysOpen, DayOfWeek WeekEndingDay, DateTime BiWeeklyFirstEndingDate, int SemiMonthlyDay1, int SemiMonthlyDay2, int MonthEndingDay, int YearEndingDay, ProjectConstants.MonthOfYear YearEndingMonth, DateTime FirstWeekStart, DateTime FirstWeekEnd, DateTime LastWeekEnd, DateTime FirstBiWeekStart, DateTime FirstBiWeekEnd, DateTime LastBiWeekEnd, DateTime FirstSemiMonthStart, DateTime FirstSemiMonthEnd, DateTime LastSemiMonthEnd, DateTime FirstMonthStart, DateTime FirstMonthEnd, DateTime LastMonthEnd, DateTime FirstQuarterStart, DateTime FirstQuarterEnd, DateTime LastQuarterEnd, DateTime FirstYearStart, DateTime FirstYearEnd, DateTime LastYearEnd);

		//==============
		// Company
		//==============

	    int CompanyDelete(long UserID, long CompanyID);

	    /// <summary>
	    /// A boolean check callers can make before CompanyDelete; the delete's int result is
	    /// separate.
	    /// </summary>
	    bool CompanyHasRelationships(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Single company by ID, checked against the requesting user.
		/// </summary>
		dsCompany CompanyGet(long RequestingUserID, long CompanyID);

		/// <summary>
		/// ShowFilter is the ProjectConstants.ShowFilterType enum, shared with the employee, post,
		/// statistic and user list members.
		/// </summary>
		dsCompany CompanyGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// Takes a calculation QueueID as well as the account, linking the company list to a queue
		/// item.
		/// </summary>
		dsCompany CompanyGetListForSystemUser(long RequestingUserID, long AccountID, long QueueID);

		/// <summary>
		/// The requesting user and the user whose companies are listed are separate arguments.
		/// </summary>
		dsCompany CompanyGetListByUserID(long RequestingUserID, long UserID);

		/// <summary>
		/// Takes no RequestingUserID; the role filter uses the ProjectConstants.Roles enum.
		/// </summary>
		dsCompany CompanyGetListByUserIDRoleIDAccountID(long UserID, ProjectConstants.Roles RoleID, long AccountID);

		/// <summary>
		/// Takes a single UserID and no requesting user.
		/// </summary>
		dsCompany CompanyGetListForUserPosts(long UserID);

		/// <summary>
		/// Same parameter shape as StatisticGetListWithAdminRightsForEQ.
		/// </summary>
		dsCompany CompanyGetListWithAdminRightsForEQ(long UserID, long CompanyID);

                /// <summary>
                /// Takes LastUpdateUserID instead of a RequestingUserID, and CompanyID and
                /// AccountID are adjacent longs, so swapping them still compiles.
                /// </summary>
                long CompanySet(long CompanyID, long AccountID, string CompanyName, string Address1, string Address2, string Address3, string City, string StateProvince, string Country, string PostalCode, string Phone, string Phone2, string Fax, string Email, string Contact, long LastUpdateUserID, bool IsActive);

		/// <summary>
		/// Per-company web switch, with matching setters for statistics, groups and users.
		/// </summary>
		int SetCompanyEnableWebAccess(long RequestingUserID, long CompanyID, bool EnableWebAccess);

		/// <summary>
		/// Stores the web-side ID against the local company; the other Set...WebID members follow
		/// the same shape.
		/// </summary>
		int SetCompanyWebID(long RequestingUserID, long CompanyID, long CompanyWebID);

		/// <summary>
		/// Takes no flag value, unlike SetCompanyEnableWebAccess.
		/// </summary>
		int SetCompanyForWebDisabled(long RequestingUserID, long CompanyID);

		//==============
		// Company User Role
		//==============

		int CompanyUserRoleDelete(long UserID);

		/// <summary>
		/// Overload of the one-argument CompanyUserRoleDelete. A call with a single long binds to
		/// the UserID-only version, and with two longs the first is CompanyID.
		/// </summary>
		int CompanyUserRoleDelete(long CompanyID, long UserID);

		/// <summary>
		/// Role rows come back as dsUser, not as a company type.
		/// </summary>
		dsUser CompanyUserRoleGetListByCompanyID(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Takes no requesting user.
		/// </summary>
		dsUser CompanyUserRoleGetListByUserID(long UserID);

		/// <summary>
		/// Role uses the ProjectConstants.Roles enum, and ViewsPrivateStats is stored alongside it
		/// per company and user.
		/// </summary>
		void CompanyUserRoleSet(long RequestingUserID, long UserID, long CompanyID, ProjectConstants.Roles RoleID, bool ViewsPrivateStats);

		//==============
		// Condition
		//==============

		DateTime ConditionLastDateForStatistic(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Deletes by local ID; the ForSync variant uses the web ID and the source's deletion time.
		/// </summary>
		void ConditionWriteupDelete(long RequestingUserID, long ConditionWriteupID);

		/// <summary>
		/// Condition counterpart of BattlePlanDeleteForSync.
		/// </summary>
		void ConditionWriteupDeleteForSync(long RequestingUserID, long ConditionWriteupWebID, DateTime DeletedDate);

		/// <summary>
		/// Single write-up by local ID.
		/// </summary>
		dsCondition ConditionWriteupGet(long RequestingUserID, long ConditionWriteupID);

		/// <summary>
		/// Write-ups can be listed by employee, post or statistic, each in three forms: open
		/// filter, name with start date, and date range.
		/// </summary>
		dsCondition ConditionWriteupGetListByEmployeeID(long RequestingUserID, long EmployeeID, bool GetOnlyOpen);

		/// <summary>
		/// Name plus StartDate identifies a write-up when no local ID is known.
		/// </summary>
		dsCondition ConditionWriteupGetListByEmployeeIDNameDate(long RequestingUserID, long EmployeeID, string Name, DateTime StartDate);

		/// <summary>
		/// Range bounds are two DateTime values; inclusivity is not stated.
		/// </summary>
		dsCondition ConditionWriteupGetListByEmployeeIDDateRange(long RequestingUserID, long EmployeeID, DateTime BeginDate, DateTime EndDate);

		/// <summary>
		/// Post form of the open-filter lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByPostID(long RequestingUserID, long PostID, bool GetOnlyOpen);

		/// <summary>
		/// Post form of the name-and-date lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByPostIDNameDate(long RequestingUserID, long PostID, string Name, DateTime StartDate);

		/// <summary>
		/// Post form of the date-range lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByPostIDDateRange(long RequestingUserID, long PostID, DateTime BeginDate, DateTime EndDate);

		/// <summary>
		/// Statistic form of the open-filter lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByStatisticID(long RequestingUserID, long StatisticID, bool GetOnlyOpen);

		/// <summary>
		/// Statistic form of the name-and-date lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByStatisticIDNameDate(long RequestingUserID, long StatisticID, string Name, DateTime StartDate);

		/// <summary>
		/// Statistic form of the date-range lookup.
		/// </summary>
		dsCondition ConditionWriteupGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime BeginDate, DateTime EndDate);

		/// <summary>
		/// Status is int, ConditionType is Int16 and GraphPeriod is byte, so callers must fit those
		/// to their ranges (byte holds 0 to 255). EmployeeID, PostID and StatisticID are all taken,
		/// so one write-up carries all three.
		/// </summary>
		long ConditionWriteupSet(long RequestingUserID, long ConditionWriteupID, long EmployeeID, long PostID, long StatisticID, int Status, Int16 ConditionType, DateTime StartDate, DateTime GraphEndingDate, byte GraphPeriod, string Information, string Name, string Steps, DateTime CloseDate);

		/// <summary>
		/// Compared with ConditionWriteupSet, this drops CloseDate and adds the source's
		/// LastUpdateDate and web ID.
		/// </summary>
		long ConditionWriteupSetForSync(long RequestingUserID, long ConditionWriteupID, long EmployeeID, long PostID, long StatisticID, int Status, Int16 ConditionType, DateTime StartDate, DateTime GraphEndingDate, byte GraphPeriod, string Information, string Name, string Steps, DateTime LastUpdateDate, long ConditionWriteupWebID);

		/// <summary>
		/// The casing WriteUp differs from ConditionWriteup elsewhere, which matters only for
		/// reflection or string-based lookups.
		/// </summary>
		int SetConditionWriteUpWebID(long RequestingUserID, long ConditionWriteUpID, long ConditionWriteUpWebID);

		/// <summary>
		/// Condition counterpart of the IsSynced setters.
		/// </summary>
		void SetConditionIsSyncedFlag(long RequestingUserID, long ConditionWriteUpID, bool IsSynced);

		/// <summary>
		/// Company-scoped like BattlePlansLoadForSyncByCompany.
		/// </summary>
		dsCondition ConditionsLoadForSyncByCompany(long RequestingUserID, long CompanyID);


		//===============
		//  Deleted Item
		//===============

        dsDeletedItem DeletedItemGetItemsNotSynced(long RequestingUserID, int ItemType, DateTime SinceDate);

        /// <summary>
        /// Same parameters as DeletedItemGetItemsNotSynced; ItemType is a plain int, not an enum.
        /// </summary>
        dsDeletedItem DeletedItemGetItems(long RequestingUserID, int ItemType, DateTime SinceDate);

		/// <summary>
		/// Takes no cutoff, unlike DeletedItemCleanUpValues below.
		/// </summary>
		void DeletedItemCleanUp(long RequestingUserID);

        /// <summary>
        /// The OlderThanDate cutoff is supplied by the caller.
        /// </summary>
        void DeletedItemCleanUpValues(long RequestingUserID, DateTime OlderThanDate);

		/// <summary>
		/// Scoped to one account.
		/// </summary>
		void DeletedItemCleanUpNonWebEnabled(long RequestingUserID, long AccountID);

		/// <summary>
		/// Marks by a cutoff time instead of by item, so one call covers every item before
		/// BeforeTime.
		/// </summary>
		void DeletedItemSetSynced(long RequestingUserID, DateTime BeforeTime);


		//===============
		// Department
		//===============
		void DepartmentDelete(long DepartmentID);

		/// <summary>
		/// Department and division reads return dsPost, and none of these members take a
		/// RequestingUserID.
		/// </summary>
		dsPost DepartmentGet(long DepartmentID);

		/// <summary>
		/// Lists departments under one division.
		/// </summary>
		dsPost DepartmentGetListByDivisionID(long DivisionID);

		/// <summary>
		/// The parameter is spelled DeparatmentNumber, and a named argument must use that exact
		/// spelling or the call will not compile.
		/// </summary>
		long DepartmentSet(long DepartmentID, long DivisionID, string DeparatmentNumber, string DepartmentName, string Product, int Sequence, long DepartmentHeadID);

		/// <summary>
		/// The new order travels as one string of IDs; its format is defined by the implementation.
		/// </summary>
		void DepartmentSetOrder(long DivisionID, string DepartmentIDs);


		//===============
		// Division
		//===============
		void DivisionDelete(long DivisionID);

		/// <summary>
		/// Like DepartmentGet, returns dsPost.
		/// </summary>
		dsPost DivisionGet(long DivisionID);

		/// <summary>
		/// Lists divisions under one company.
		/// </summary>
		dsPost DivisionGetListByCompanyID(long CompanyID);

		/// <summary>
		/// Takes two separate person references, DivisionHeadID and SeniorExecutiveID, plus an
		/// IsRaised flag.
		/// </summary>
		long DivisionSet(long DivisionID, long CompanyID, string DivisionNumber, string DivisionName, string Product, int Sequence, long DivisionHeadID, long SeniorExecutiveID, bool IsRaised);

		/// <summary>
		/// Division counterpart of DepartmentSetOrder, with the same one-string ID list.
		/// </summary>
		void DivisionSetOrder(long CompanyID, string DivisionIDs);


		//===============
		// Employee
		//===============
		int EmployeeDelete(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// Single employee by ID, checked against the requesting user.
		/// </summary>
		dsEmployee EmployeeGet(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// Looks up by name within a company, so two employees with the same name in one company
		/// cannot be told apart by this call.
		/// </summary>
		dsEmployee EmployeeGetByEmployeeNameCompanyID(long UserID, string EmployeeName, long CompanyID);

        /// <summary>
        /// UserID here is the caller, with no separate requesting user.
        /// </summary>
        dsEmployee EmployeeGetByUserIDCompanyID(long UserID, long CompanyID);

		/// <summary>
		/// The requesting user and the user whose employees are listed are separate arguments.
		/// </summary>
		dsEmployee EmployeeGetListByUserID(long RequestingUserID, long UserID);

		/// <summary>
		/// Account-wide, with no ShowFilter, unlike the company form below.
		/// </summary>
		dsEmployee EmployeesGetByAccountID(long UserID, long AccountID);

		/// <summary>
		/// ShowFilter uses ProjectConstants.ShowFilterType.
		/// </summary>
		dsEmployee EmployeesGetByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter);

        /// <summary>
        /// Same parameters as EmployeesGetByCompanyID.
        /// </summary>
        dsEmployee EmployeesGetByCompanyIDJuniorToUser(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// HireDate and TerminationDate are non-nullable, so an employee still employed needs some
		/// termination date value.
		/// </summary>
		long EmployeeSet(long RequestingUserID, long EmployeeID, long CompanyID, string EmployeeName, DateTime HireDate, DateTime TerminationDate, bool IsActive);

		/// <summary>
		/// Employee counterpart of the Set...WebID members.
		/// </summary>
		int SetEmployeeWebID(long RequestingUserID, long EmployeeID, long EmployeeWebID);

		//==========================
		// Employee Post History
		//==========================
		int EmployeePostHistoryDelete(long RequestingUserID, long EmployeePostHistoryID);

		/// <summary>
		/// Removes history by employee, where EmployeePostHistoryDelete removes one row by its ID.
		/// </summary>
		void EmployeePostHistoryDeleteByEmployeeID(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// The post-scoped counterpart.
		/// </summary>
		void EmployeePostHistoryDeleteByPostID(long RequestingUserID, long PostID);

		/// <summary>
		/// History rows come back as dsEmployee.
		/// </summary>
		dsEmployee EmployeePostHistoryGetListByCompanyID(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Employee-scoped history.
		/// </summary>
		dsEmployee EmployeePostHistoryGetListByEmployeeID(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// Post-scoped history.
		/// </summary>
		dsEmployee EmployeePostHistoryGetListByPostID(long RequestingUserID, long PostID);

		/// <summary>
		/// Returns int, unlike most Set members, which return long. DateRemoved is non-nullable, so
		/// a current assignment still needs a date value.
		/// </summary>
		int EmployeePostHistorySet(long RequestingUserID, long EmployeePostHistoryID, long EmployeeID, long PostID, DateTime DateAssigned, DateTime DateRemoved);

		/// <summary>
		/// Takes the parameter as WebID rather than a type-specific name.
		/// </summary>
		int SetEmployeePostHistoryWebID(long RequestingUserID, long EmployeePostHistoryID, long WebID);



		//===============
		// Entry
		//===============
		void EntriesDelete(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Deletes after a date for one period only.
		/// </summary>
		void EntriesDeleteByPeriod(long RequestingUserID, long StatisticID, DateTime AfterDate, int Period);

		/// <summary>
		/// Scoped by account and a change time.
		/// </summary>
		dsEntry EntriesGetChangedSinceTime(long RequestingUserID, DateTime ChangedSinceTime, long AccountID);

		/// <summary>
		/// Takes company, period and ending date, with no statistic.
		/// </summary>
		dsEntry EntriesGetByCompanyPeriodDateForEntry(long RequestingUserID, long CompanyID, int Period, DateTime EndingDate);

		/// <summary>
		/// Account-scoped like QuotaGetNotSynced.
		/// </summary>
		dsEntry EntriesGetNotSynced(long RequestingUserID, long AccountID);

		/// <summary>
		/// Takes a file path, not data, so the file must be readable from wherever the
		/// implementation runs.
		/// </summary>
		void EntryBulkInsert(string FullFilePath);

		/// <summary>
		/// The key includes CreateDate as well as EntryDate, so several entries can share a
		/// statistic and date and differ by creation time.
		/// </summary>
		void EntryDelete(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate);

		/// <summary>
		/// Addressed by Period instead of CreateDate, matching SetEntryIsSyncedFlag.
		/// </summary>
		void EntryDeleteForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, int Period);

        /// <summary>
        /// Keeps the given period and removes the statistic's others.
        /// </summary>
        void EntryDeleteExceptForPeriod(long RequestingUserID, long StatisticID, int Period);

	    /// <summary>
	    /// Sits among the entry members but checks an employee, like CompanyHasRelationships does
	    /// for a company.
	    /// </summary>
	    bool EmployeeHasRelationships(long RequestingUserID, long EmployeeID);

	    /// <summary>
	    /// No requesting user, and the non-nullable DateTime result means a statistic with no
	    /// entries still yields some date value.
	    /// </summary>
	    DateTime EntryGetFirstEntryDateByStatisticID(long StatisticID);

		/// <summary>
		/// Same shape as EntryGetFirstEntryDateByStatisticID.
		/// </summary>
		DateTime EntryGetLastEntryDateByStatisticID(long StatisticID);

		/// <summary>
		/// Without CreateDate, unlike EntryGetWithCreateDate, so it cannot single out one of
		/// several entries sharing a date.
		/// </summary>
		dsEntry EntryGet(long RequestingUserID, long StatisticID, DateTime EntryDate);

		/// <summary>
		/// Adds CreateDate to the key.
		/// </summary>
		dsEntry EntryGetWithCreateDate(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate);

		/// <summary>
		/// Range lookup without a period filter.
		/// </summary>
		dsEntry EntryGetListByStatisticIDDateRange(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate);

		/// <summary>
		/// Same range lookup, with a period filter added.
		/// </summary>
		dsEntry EntryGetListByStatisticIDDateRangeByPeriod(long RequestingUserID, long StatisticID, DateTime StartDate, DateTime EndDate, int Period);

		/// <summary>
		/// EntryValue is object, so any value, including null, compiles and the implementation
		/// decides how it is stored. Quota writes by contrast take decimal.
		/// </summary>
		void EntrySet(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note);

		/// <summary>
		/// OriginalDate locates the existing entry and EntryDate is the value written, so a replace
		/// can move an entry to a new date.
		/// </summary>
		void EntryReplace(long RequestingUserID, long StatisticID, DateTime OriginalDate, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note);

		/// <summary>
		/// EntrySet plus the source's LastUpdateDate.
		/// </summary>
		void EntrySetForSync(long RequestingUserID, long StatisticID, DateTime EntryDate, DateTime CreateDate, int Period, object EntryValue, string Note, DateTime LastUpdateDate);

		/// <summary>
		/// Takes UserID and CompanyID but no CreateDate, unlike EntrySet.
		/// </summary>
		void EntryStagingSet(long UserID, long CompanyID, long StatisticID, DateTime EntryDate, int Period, object EntryValue, string Note);

		/// <summary>
		/// Shares the UserID and CompanyID parameters with EntryStagingSet.
		/// </summary>
		void EntryStagingMove(long UserID, long CompanyID);

		//===============
		// Equation
		//===============
        int EquationDelete(long RequestingUserID, long EquationID);

		/// <summary>
		/// Equations come back as dsStatistic.
		/// </summary>
		dsStatistic EquationGetListByStatisticID(long RequestingUserID, long StatisticID);

		/// <summary>
		/// An equation is tied to a statistic and a StartDate, so a statistic can list several
		/// equations by date.
		/// </summary>
		long EquationSet(long RequestingUserID, long EquationID, long StatisticID, DateTime StartDate);

		/// <summary>
		/// Single equation by ID.
		/// </summary>
		dsStatistic EquationGet(long RequestingUserID, long EquationID);

		/// <summary>
		/// Lists the elements of one equation.
		/// </summary>
		dsStatistic EquationElementGetListByEquationID(long RequestingUserID, long EquationID);

		/// <summary>
		/// Sequence orders elements, PeriodsPrior is an int offset, and Operator is a free string,
		/// so its allowed values are not enforced by the type.
		/// </summary>
		int EquationElementSet(long RequestingUserID, long EquationID, int Sequence, long StatisticID, int PeriodsPrior, string Operator);

        /// <summary>
        /// Clears all elements of one equation, where EquationElementSet writes one at a time.
        /// </summary>
        int EquationElementClear(long RequestingUserID, long EquationID);


		//===========================
		// Graph Scale Settings
		//===========================

		void GraphScaleSettingDelete(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Keyed by statistic alone.
		/// </summary>
		dsStatistic GraphScaleSettingGet(long RequestingUserID, long StatisticID);

		/// <summary>
		/// After the statistic come seven period blocks in the order Daily, Weekly, BiWeekly,
		/// SemiMonthly, Monthly, Quarterly, Yearly. Each block is IsAutoScale, VerticalDivisions
		/// (Int16), Top, Bottom, UnitsPerYDivision and Viable, so there are 44 positional
		/// parameters in all.
		/// </summary>
		long GraphScaleSettingSet(long RequestingUserID, long StatisticID, bool DailyIsAutoScale, Int16 DailyVerticalDivisions, decimal DailyTop, decimal DailyBottom, decimal DailyUnitsPerYDivision, decimal DailyViable, bool WeeklyIsAutoScale, Int16 WeeklyVerticalDivisions, decimal WeeklyTop, decimal WeeklyBottom, decimal WeeklyUnitsPerYDivision, decimal WeeklyViable, bool BiWeeklyIsAutoScale, Int16 BiWeeklyVerticalDivisions, decimal BiWeeklyTop, decimal BiWeeklyBottom, decimal BiWeeklyUnitsPerYDivision, decimal BiWeeklyViable, bool SemiMonthlyIsAutoScale, Int16 SemiMonthlyVerticalDivisions, decimal SemiMonthlyTop, decimal SemiMonthlyBottom, decimal SemiMonthlyUnitsPerYDivision, decimal SemiMonthlyViable, bool MonthlyIsAutoScale, Int16 MonthlyVerticalDivisions, decimal MonthlyTop, decimal MonthlyBottom, decimal MonthlyUnitsPerYDivision, decimal MonthlyViable, bool QuarterlyIsAutoScale, Int16 QuarterlyVerticalDivisions, decimal QuarterlyTop, decimal QuarterlyBottom, decimal QuarterlyUnitsPerYDivision, decimal QuarterlyViable, bool YearlyIsAutoScale, Int16 YearlyVerticalDivisions, decimal YearlyTop, decimal YearlyBottom, decimal YearlyUnitsPerYDivision, decimal YearlyViable);

		/// <summary>
		/// The same 44 parameters in the same order, plus a trailing LastUpdateDate.
		/// </summary>
		long GraphScaleSettingForSyncSet(long RequestingUserID, long StatisticID, bool DailyIsAutoScale, Int16 DailyVerticalDivisions, decimal DailyTop, decimal DailyBottom, decimal DailyUnitsPerYDivision, decimal DailyViable, bool WeeklyIsAutoScale, Int16 WeeklyVerticalDivisions, decimal WeeklyTop, decimal WeeklyBottom, decimal WeeklyUnitsPerYDivision, decimal WeeklyViable, bool BiWeeklyIsAutoScale, Int16 BiWeeklyVerticalDivisions, decimal BiWeeklyTop, decimal BiWeeklyBottom, decimal BiWeeklyUnitsPerYDivision, decimal BiWeeklyViable, bool SemiMonthlyIsAutoScale, Int16 SemiMonthlyVerticalDivisions, decimal SemiMonthlyTop, decimal SemiMonthlyBottom, decimal SemiMonthlyUnitsPerYDivision, decimal SemiMonthlyViable, bool MonthlyIsAutoScale, Int16 MonthlyVerticalDivisions, decimal MonthlyTop, decimal MonthlyBottom, decimal MonthlyUnitsPerYDivision, decimal MonthlyViable, bool QuarterlyIsAutoScale, Int16 QuarterlyVerticalDivisions, decimal QuarterlyTop, decimal QuarterlyBottom, decimal QuarterlyUnitsPerYDivision, decimal QuarterlyViable, bool YearlyIsAutoScale, Int16 YearlyVerticalDivisions, decimal YearlyTop, decimal YearlyBottom, decimal YearlyUnitsPerYDivision, decimal YearlyViable, DateTime LastUpdateDate);


		//===============
		// Quota
		//===============
		void QuotaDelete(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate);

		/// <summary>
		/// Same key as QuotaDelete: statistic, period and ending date.
		/// </summary>
		void QuotaDeleteForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate);

	    /// <summary>
	    /// All quotas for a statistic.
	    /// </summary>
	    dsQuota QuotaGetByStatistic(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Narrowed by period.
		/// </summary>
		dsQuota QuotaGetByStatisticByPeriod(long RequestingUserID, long StatisticID, int Period);

		/// <summary>
		/// Narrowed by period and ending date.
		/// </summary>
		dsQuota QuotaGetByStatisticByPeriodByDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate);

		/// <summary>
		/// Narrowed by period and a date range.
		/// </summary>
		dsQuota QuotaGetByStatisticByPeriodDateRange(long RequestingUserID, long StatisticID, int Period, DateTime StartDate, DateTime EndDate);

		/// <summary>
		/// Account-scoped like EntriesGetNotSynced.
		/// </summary>
		dsQuota QuotaGetNotSynced(long RequestingUserID, long AccountID);

		/// <summary>
		/// Returns object, so callers must test or cast the result rather than assume a decimal.
		/// </summary>
		object QuotaGetValue(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate);

		/// <summary>
		/// Takes decimal, so a null quota cannot be written through this member; QuotaSetForSync
		/// takes object instead.
		/// </summary>
		long QuotaSet(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, decimal Quota);

		/// <summary>
		/// QuotaValue is object, unlike QuotaSet's decimal.
		/// </summary>
		long QuotaSetForSync(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, object QuotaValue, DateTime LastUpdateDate);

        /// <summary>
        /// EndingDate locates the quota and NewDate replaces it.
        /// </summary>
        long QuotaReplaceDate(long RequestingUserID, long StatisticID, int Period, DateTime EndingDate, DateTime NewDate);

		//===============
		// Language
		//===============

		int LanguageActivate(string LanguageCode);

		/// <summary>
		/// None of the language members take a requesting user.
		/// </summary>
		void LanguageDelete(long LanguageID);

		/// <summary>
		/// Single language by ID.
		/// </summary>
		dsLanguageString LanguageGet(long LanguageID);

		/// <summary>
		/// No arguments at all.
		/// </summary>
		dsLanguageString LanguageGetList();

		/// <summary>
		/// Lookup by code instead of ID.
		/// </summary>
		dsLanguageString LanguageGetByCode(string LanguageCode);

		/// <summary>
		/// LanguageCode and LanguageName are adjacent strings, so swapping them still compiles.
		/// </summary>
		long LanguageSet(long LanguageID, string LanguageCode, string LanguageName, bool IsActive);


		//===============
		// Note
		//===============
		int NoteDelete(long RequestingUserID, long noteID);

		/// <summary>
		/// ForAllObjects and IncludeAllJuniors are adjacent booleans, so they are easy to swap;
		/// named arguments help. The same shape repeats for posts and statistics below.
		/// </summary>
		dsNote NoteGetListByEmployeeIDDate(long RequestingUserID, long CompanyID, long EmployeeID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors);

		/// <summary>
		/// Post form of the note list.
		/// </summary>
		dsNote NoteGetListByPostIDDate(long RequestingUserID, long CompanyID, long PostID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors);

		/// <summary>
		/// Statistic form of the note list.
		/// </summary>
		dsNote NoteGetListByStatisticIDDate(long RequestingUserID, long CompanyID, long StatisticID, DateTime FromDate, DateTime ToDate, string SearchString, bool ForAllObjects, bool IncludeAllJuniors);

		/// <summary>
		/// Takes no company or search filters.
		/// </summary>
		dsNote NoteGetListForGraph(long RequestingUserID, long StatisticID, DateTime FromDate, DateTime ToDate);

		/// <summary>
		/// Takes company, post, employee and statistic IDs together.
		/// </summary>
		long NoteSet(long RequestingUserID, long NoteID, long CompanyID, long PostID, long EmployeeID, long StatisticID, string NoteText, DateTime NoteDate);

		/// <summary>
		/// Each delete-by-note removes a note's links of one kind, and each insert adds a single
		/// link, so rewriting links is a delete followed by inserts.
		/// </summary>
		void NoteEmployeeDeleteByNoteID(long NoteID);

		/// <summary>
		/// Adds one employee link.
		/// </summary>
		void NoteEmployeeInsert(long NoteID, long EmployeeID);

		/// <summary>
		/// Post counterpart of NoteEmployeeDeleteByNoteID.
		/// </summary>
		void NotePostDeleteByNoteID(long NoteID);

		/// <summary>
		/// Adds one post link.
		/// </summary>
		void NotePostInsert(long NoteID, long PostID);

		/// <summary>
		/// Statistic counterpart.
		/// </summary>
		void NoteStatisticDeleteByNoteID(long NoteID);

		/// <summary>
		/// Adds one statistic link.
		/// </summary>
		void NoteStatisticInsert(long NoteID, long StatisticID);

		
		//===============
		// Post
		//===============
		void PostDelete(long RequestingUserID, long PostID);

		/// <summary>
		/// Relationship check callable before PostDelete.
		/// </summary>
		bool PostHasRelationships(long RequestingUserID, long PostID);

		/// <summary>
		/// Overloaded with a title-and-company lookup below; which one binds depends on whether the
		/// second argument is a long or a string.
		/// </summary>
		dsEmployee PostGet(long RequestingUserID, long PostID);

		/// <summary>
		/// Title is unique only if the stored data makes it so.
		/// </summary>
		dsEmployee PostGet(long RequestingUserID, string PostTitle, long CompanyID);

		/// <summary>
		/// Narrowed by company and employee.
		/// </summary>
		dsEmployee PostGetListByCompanyIDEmployeeID(long RequestingUserID, long CompanyID, long EmployeeID);

		/// <summary>
		/// Company-wide, with ShowFilter.
		/// </summary>
		dsEmployee PostGetListByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// Department-scoped.
		/// </summary>
		dsEmployee PostGetListByDepartmentID(long RequestingUserID, long DepartmentID);

		/// <summary>
		/// Division-scoped.
		/// </summary>
		dsEmployee PostGetListByDivisionID(long RequestingUserID, long DivisionID);

		/// <summary>
		/// Posts held by one employee.
		/// </summary>
		dsEmployee PostGetListByEmployeeID(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// Posts tied to one user.
		/// </summary>
		dsEmployee PostGetListByUserID(long RequestingUserID, long UserID);

		/// <summary>
		/// Narrowed by user and company.
		/// </summary>
		dsEmployee PostGetListByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID);

		/// <summary>
		/// Lists posts under one senior post.
		/// </summary>
		dsEmployee PostGetListBySeniorPostID(long RequestingUserID, long SeniorPostID);

		/// <summary>
		/// Takes separate requesting and target users.
		/// </summary>
		dsEmployee PostGetAllJuniorsByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID);

		/// <summary>
		/// No flag argument; PostInactivate is the opposite call.
		/// </summary>
		void PostActivate(long RequestingUserID, long PostID);

		/// <summary>
		/// The opposite of PostActivate.
		/// </summary>
		void PostInactivate(long RequestingUserID, long PostID);

		/// <summary>
		/// XPosition and YPosition are long while IndentLevel, Style and JuniorSequence are int.
		/// Takes both DivisionID and DepartmentID.
		/// </summary>
		long PostSet(long RequestingUserID, long PostID, long CompanyID, string Title, long SeniorPostID, bool IsActive, string Products, bool IsSeniorExecutive, int IndentLevel, int Style, long XPosition, long YPosition, int JuniorSequence, long DivisionID, long DepartmentID);

		/// <summary>
		/// Post counterpart of the Set...WebID members.
		/// </summary>
		int SetPostWebID(long RequestingUserID, long PostID, long PostWebID);


		//==============
		// JuniorPostBuildTable
		//==============
		void PostJuniorPostBuildTable(long CompanyID);

        /// <summary>
        /// Takes no requesting user.
        /// </summary>
        dsEmployee PostGetListByNoteID(long NoteID);
        /// <summary>
        /// The two post IDs are same-typed and order matters, so swapping them asks the reverse
        /// question.
        /// </summary>
        bool IsPost1SeniorToPost2(long RequestingUserID, long PostID1, long PostID2);

                
		//==============
		// EventLog
		//==============
		int EventLogDelete(long RequestingUserID);

		/// <summary>
		/// A date-bounded form of EventLogDelete.
		/// </summary>
		int EventLogDeleteBeforeDate(long RequestingUserID, DateTime BeforeDate);

		/// <summary>
		/// Lists events from a date.
		/// </summary>
		dsEventLog EventLogGetList(long RequestingUserID, DateTime FromDate);

		/// <summary>
		/// EventType is a plain int.
		/// </summary>
		dsEventLog EventLogGetListByType(long RequestingUserID, DateTime FromDate, int EventType);

		/// <summary>
		/// Takes no RequestingUserID, only name strings, so it can be called without a user ID.
		/// TimeOfOccurence is spelled as shown for named arguments.
		/// </summary>
		long EventLogSet(long EventLogID, DateTime TimeOfOccurence, int EventType, string MessageText, string ModuleName, string FunctionName, string MBSUserName, string WindowsUser, string Computer, string IPAddress, string ProgramData);

		//===============
		// SiteLog
		//===============
		int SiteLogDelete(long RequestingUserID);

		/// <summary>
		/// A date-bounded form of SiteLogDelete.
		/// </summary>
		int SiteLogDeleteBeforeDate(long RequestingUserID, DateTime CutOffDate);

		/// <summary>
		/// Single session row by log ID.
		/// </summary>
		dsSessionLog SiteLogGet(long LogID);

		/// <summary>
		/// SignedInOnly narrows to open sessions.
		/// </summary>
		dsSessionLog SiteLogGetByUserID(long RequestingUserID, long UserID, DateTime FromDate, bool SignedInOnly);

		/// <summary>
		/// Not scoped to a user.
		/// </summary>
		dsSessionLog SiteLogGetList(long RequestingUserID, DateTime FromDate, bool SignedInOnly);


		//==============
		// Statistic
		//==============
		int StatisticDelete(long RequestingUserID, long StatisticID);

		//Get a list of all stats that the specified stat depends on
		dsStatList2 StatGetStatDependsOn(long RequestingUserID, long StatisticID);

		//Get a list of all stats that are dependant on the specified stat
		dsStatList2 StatGetDependsOnThisStat(long RequestingUserID, long StatisticID);
         
		/// <summary>
		/// Relationship check before StatisticDelete.
		/// </summary>
		bool StatisticHasRelationships(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Paired with StatValueResetGet.
		/// </summary>
		void StatValueResetSet(long RequestingUserID, long StatisticID, bool value);
		/// <summary>
		/// Reads the flag written by StatValueResetSet.
		/// </summary>
		bool StatValueResetGet(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Paired with StatQuotaResetGet.
		/// </summary>
		void StatQuotaResetSet(long RequestingUserID, long StatisticID, bool value);
		/// <summary>
		/// Reads the flag written by StatQuotaResetSet.
		/// </summary>
		bool StatQuotaResetGet(long RequestingUserID, long StatisticID);

        /// <summary>
        /// The bool form; the next member returns a name instead.
        /// </summary>
        bool IsStatisticUsedInAnEquationAnywhere(long RequestingUserID, long StatisticID);
		/// <summary>
		/// String form of the check above.
		/// </summary>
		string IsStatisticUsedInAnEquationAnywhereReturnName(long RequestingUserID, long StatisticID);

        /// <summary>
        /// Takes both name and abbreviation.
        /// </summary>
        bool DoesStatisticExistInCompany(long RequestingUserID, string StatisticName, string StatisticAbbreviation, long CompanyID);

		/// <summary>
		/// Adds a SinceDate that the sum-by-category form lacks.
		/// </summary>
		dsStatistic StatisticGetDependentEquationStatistics(long RequestingUserID, long StatisticID, DateTime SinceDate);

		/// <summary>
		/// No date argument.
		/// </summary>
		dsStatistic StatisticGetDependentSumByCategoryStatistics(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Company list for viewing.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDForView(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Category is a string filter.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDCategory(long RequestingUserID, long CompanyID, string Category);

		/// <summary>
		/// Includes juniors; the OwnOnly form below does not.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDUserIDWithJuniors(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Own statistics only.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDUserIDOwnOnly(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Takes ShowFilter.
		/// </summary>
		dsStatistic StatisticGetListForUserEditByCompanyID(long RequestingUserID, long CompanyID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// No requesting user; GraphType is int.
		/// </summary>
		dsStatistic StatisticGetListByAccountIDGraphType(long AccountID, int GraphType);

		/// <summary>
		/// GraphType and PeriodType are adjacent ints, so a swap compiles.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDGraphTypePeriodType(long RequestingUserID, long CompanyID, int GraphType, int PeriodType);

		/// <summary>
		/// No requesting user.
		/// </summary>
		dsStatistic StatisticGetListByCompanyIDPeriodType(long CompanyID, int PeriodType);
		
		/// <summary>
		/// Takes both post and company.
		/// </summary>
		dsStatistic StatisticGetListByPostID(long RequestingUserID, long PostID, long CompanyID);

		/// <summary>
		/// The order matches StatisticSet's EntryOrder field.
		/// </summary>
		dsStatistic StatisticGetListByPostIDByEntryOrder(long UserID, long PostID);

		/// <summary>
		/// The order matches DisplayOrder.
		/// </summary>
		dsStatistic StatisticGetListByPostIDByDisplayOrder(long UserID, long PostID);

		/// <summary>
		/// No user at all.
		/// </summary>
		dsStatistic StatisticGetListByPostIDGraphTypePeriodType( long PostID,int GraphType, int PeriodType);
		
		/// <summary>
		/// Same parameter shape as CompanyGetListWithAdminRightsForEQ.
		/// </summary>
		dsStatistic StatisticGetListWithAdminRightsForEQ(long UserID, long CompanyID);

		/// <summary>
		/// Single statistic by ID.
		/// </summary>
		dsStatistic StatisticGet(long RequestingUserID, long StatisticID);

		/// <summary>
		/// Group-scoped, with company.
		/// </summary>
		dsStatistic StatisticGetListByGroupID(long RequestingUserID, long GroupID, long CompanyID);

		/// <summary>
		/// Entry form of the group list.
		/// </summary>
		dsStatistic StatisticGetListByGroupIDForEntry(long RequestingUserID, long GroupID, long CompanyID);

		/// <summary>
		/// Report-scoped.
		/// </summary>
		dsStatistic StatisticGetListByReportID(long RequestingUserID, long ReportID, long CompanyID);

		/// <summary>
		/// Takes no separate target user; the requesting user is the one listed for.
		/// </summary>
		dsStatistic StatisticGetListByUserID(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Only the requesting user, with no company.
		/// </summary>
		dsStatistic StatisticGetListByUserIDOwnOnly(long RequestingUserID);

		/// <summary>
		/// GraphType, then CompanyID.
		/// </summary>
		dsStatistic StatisticGetListByUserIDGraphType(long RequestingUserID, int GraphType, long CompanyID);

		/// <summary>
		/// Plain UserID, with no requesting user.
		/// </summary>
		dsStatistic StatisticGetListByUserIDGraphTypePeriodType(long UserID, int GraphType, int PeriodType);

		/// <summary>
		/// Same with company added.
		/// </summary>
		dsStatistic StatisticGetListByUserIDGraphTypePeriodTypeCompanyID(long RequestingUserID, int GraphType, int PeriodType, long CompanyID);

		/// <summary>
		/// RoleID is a plain int, so a ProjectConstants.Roles value must be cast.
		/// </summary>
		dsStatistic StatisticGetListForUserUpdate(long UserID, int GraphType, int PeriodType, int RoleID, long CompanyID);

		/// <summary>
		/// Account-agnostic form.
		/// </summary>
		dsStatistic StatisticGetListForUserQuotaUpdate(long UserID);

		/// <summary>
		/// Company-scoped form.
		/// </summary>
		dsStatistic StatisticGetListForUserQuotaUpdateByCompanyID(long UserID, long CompanyID);

		/// <summary>
		/// Account-agnostic value form.
		/// </summary>
		dsStatistic StatisticGetListForUserValueUpdate(long UserID);

		/// <summary>
		/// Company-scoped value form.
		/// </summary>
		dsStatistic StatisticGetListForUserValueUpdateByCompanyID(long UserID, long CompanyID);

		/// <summary>
		/// Group form of entry rights.
		/// </summary>
		dsStatistic StatListUserCanEnterValuesForByGroup(long UserID, long GroupID);

		/// <summary>
		/// Post form.
		/// </summary>
		dsStatistic StatListUserCanEnterValuesForByPost(long UserID, long PostID);

		/// <summary>
		/// Report form.
		/// </summary>
		dsStatistic StatListUserCanEnterValuesForByReport(long UserID, long ReportID);

		/// <summary>
		/// GraphType is long here, while every list member takes int, so a value read for a list
		/// needs widening only. Up to four combination statistics follow, each with a ShiftLeftDays
		/// int.
		/// </summary>
		long StatisticSet(long RequestingUserID, long StatisticID, long CompanyID, string Abbreviation, string Name, long PostID, long GraphType, int UnitType, int NumDecPlaces, string NumberPrefix, string Measurement, int Period, string SumByCategory, string Category, string Description, bool InformationCenter, bool UpsideDown, bool AddsValues, bool RandomPeriod, int EntryOrder, int DisplayOrder, DateTime EntryClosedDate, bool CombinationMatchScales, int CombinationGraphType, long CombinationStat1ID, int CombinationStat1ShiftLeftDays, long CombinationStat2ID, int CombinationStat2ShiftLeftDays, long CombinationStat3ID, int CombinationStat3ShiftLeftDays, long CombinationStat4ID, int CombinationStat4ShiftLeftDays, bool IsPrivate, bool IsActive);

		/// <summary>
		/// The recalculation time is caller-supplied.
		/// </summary>
		long StatisticSetLastRecalcTime(long RequestingUserID, long StatisticID, DateTime LastRecalcTime);

		/// <summary>
		/// Statistic counterpart of SetCompanyEnableWebAccess.
		/// </summary>
		int SetStatisticEnableWebAccess(long RequestingUserID, long StatisticID, bool EnableWebAccess);

		/// <summary>
		/// Statistic counterpart of the Set...WebID members.
		/// </summary>
		int SetStatisticWebID(long RequestingUserID, long StatisticID, long StatisticWebID);


		//===============
		// StatGroup
		//===============
		void GroupDelete(long RequestingUserID, long GroupID);

		/// <summary>
		/// Removes a group's statistic links by group.
		/// </summary>
		void GroupStatisticRelationshipDelete(long RequestingUserID, long GroupID);

		/// <summary>
		/// Single group by ID.
		/// </summary>
		dsGroup GroupGet(long RequestingUserID, long GroupID);

		/// <summary>
		/// Company-scoped group list.
		/// </summary>
		dsGroup GroupGetList(long RequestingUserID, long CompanyID);

		/// <summary>
		/// All groups for a company.
		/// </summary>
		dsGroup GroupGetListAllByCompany(long RequestingUserID, long CompanyID);

		/// <summary>
		/// IncludePublicGroups widens the custom list.
		/// </summary>
		dsGroup GroupGetUserCustomizedList(long RequestingUserID, long CompanyID, bool IncludePublicGroups);

		/// <summary>
		/// OwningUserID is separate from RequestingUserID.
		/// </summary>
		long GroupSet(long RequestingUserID, long GroupID, long CompanyID, string GroupName, string GroupDescription, bool IsUserCustomGroup, long OwningUserID);

		/// <summary>
		/// Group counterpart of SetCompanyEnableWebAccess.
		/// </summary>
		int SetGroupEnableWebAccess(long RequestingUserID, long GroupID, bool EnableWebAccess);

		/// <summary>
		/// Group counterpart of the Set...WebID members.
		/// </summary>
		int SetGroupWebID(long RequestingUserID, long GroupID, long GroupWebID);


		//================
		// StatisticGroup
		//================
		void StatisticGroupDelete(long GroupID, long StatisticID);

		/// <summary>
		/// The argument is named ParentGroupID, and named arguments must use it.
		/// </summary>
		void StatisticGroupDeleteByGroupID(long ParentGroupID);

		/// <summary>
		/// SortOrder orders statistics within the group.
		/// </summary>
		void StatisticGroupSet(long RequestingUserID, long GroupID, long StatisticID, int SortOrder);


        //================
        // Document
        //================
        dsDocument DocGet(long RequestingUserID, long DocID);
        /// <summary>
        /// Returns int, unlike the void deletes elsewhere.
        /// </summary>
        int DocDelete(long RequestingUserID, long DocID);
        /// <summary>
        /// Returns the whole document as one string.
        /// </summary>
        string DocDataGet(long RequestingUserID, long DocID);
        /// <summary>
        /// StartOffset and BlockSize are long, so reading a large document can be split into
        /// blocks.
        /// </summary>
        string DocDataGetByBlock(long RequestingUserID, long DocID, long StartOffset, long BlockSize);
        /// <summary>
        /// Returns int while block offsets are long, so sizes above int.MaxValue cannot be
        /// reported.
        /// </summary>
        int DocGetSize(long RequestingUserID, long DocID);
        /// <summary>
        /// Checked within a company and post.
        /// </summary>
        bool DocNameUsed(long RequestingUserID, long CompanyID, long PostID, string DocName);
        /// <summary>
        /// DocType is int and the date range is two DateTime values.
        /// </summary>
        dsDocument DocGetListByCompanyPost(long RequestingUserID, long CompanyID, long PostID, int DocType, DateTime FromDate, DateTime ToDate);
        /// <summary>
        /// Writes properties without FileData; DocSet below carries the content.
        /// </summary>
        long DocPropertiesSet(long RequestingUserID, long DocID, long PostID, string DocName, int DocType, Int32 ViewRights, Int32 EditRights);
        /// <summary>
        /// FileData is a string, the same type DocDataGet returns.
        /// </summary>
        long DocSet(long RequestingUserID, long DocID, long CompanyID, long PostID, string DocName, int DocType, Int32 ViewRights, Int32 EditRights, string FileData);
        /// <summary>
        /// Paired with DocReleaseLock; both return int.
        /// </summary>
        int DocLock(long RequestingUserID, long DocID);
        /// <summary>
        /// Releases a lock taken by DocLock.
        /// </summary>
        int DocReleaseLock(long RequestingUserID, long DocID);


		//===============
		// User
		//===============
		// Utility
		//Unemcumbered By Rights check Functions
		bool IsValidUser(string AccountName, string UserName, string HashedPassphrase);

		/// <summary>
		/// Checks a session by its SiteLogID.
		/// </summary>
		bool IsUserSignedIn(long RequestingUserID, long SiteLogID);

		/// <summary>
		/// Deletes one user.
		/// </summary>
		int UserDelete(long RequestingUserID, long UserID);

		// Utility
		bool UserHasRelationships(long RequestingUserID, long TargetUserID);

		/// <summary>
		/// Takes separate requesting and target users.
		/// </summary>
		bool UserIsOnPost(long RequestingUserID, long UserID, long PostID);

		/// <summary>
		/// Company form of the admin check.
		/// </summary>
		bool UserIsAccountAdminForCompany(long RequestingUserID, long UserID, long CompanyID);

		/// <summary>
		/// Account form of the admin check.
		/// </summary>
		bool UserIsAccountAdminForAccount(long RequestingUserID, long UserID, long AccountID);

		/// <summary>
		/// Single user by ID.
		/// </summary>
		dsUser UserGet(long RequestingUserID, long UserID);

		/// <summary>
		/// No requesting user.
		/// </summary>
		dsUser UserGetByLogID(long LogID);

		/// <summary>
		/// Counts active posts.
		/// </summary>
		int UserGetActivePostCount(long RequestingUserID, long UserID);

		/// <summary>
		/// Account name and user name are needed together.
		/// </summary>
		dsUser UserGetByName(long RequestingUserID, string AccountName, string UserName);

		/// <summary>
		/// Only the requesting user.
		/// </summary>
		dsUser UserGetList(long RequestingUserID);

		/// <summary>
		/// Users with a role in one company.
		/// </summary>
		dsUser UserGetListHasRoleInCompany(long RequestingUserID, long CompanyID);

		/// <summary>
		/// Takes ShowFilter.
		/// </summary>
		dsUser UserGetListByAccountID(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// Same arguments as UserGetListByAccountID.
		/// </summary>
		dsUser UserGetListByAccountIDNamesOnly(long RequestingUserID, long AccountID, ProjectConstants.ShowFilterType ShowFilter);

		/// <summary>
		/// Account-scoped external list.
		/// </summary>
		dsUser UserGetExternalList(long RequestingUserID, long AccountID);

		/// <summary>
		/// Returns long while the other counts return int.
		/// </summary>
		long UserGetActiveCountByAccountID(long RequestingUserID, long AccountID);

		// Used if wanting to enter a list of users that have a certain role in an Account - i,e External List
		dsUser UserGetListByAccountIDRoleID(long RequestingUserID, long AccountID, long RoleID);

		/// <summary>
		/// Counts posts in one company.
		/// </summary>
		int UserGetPostsInCompanyCount(long RequestingUserID, long UserID, long CompanyID);

		/// <summary>
		/// Lookup by employee.
		/// </summary>
		dsUser UserGetByEmployee(long RequestingUserID, long EmployeeID);

		/// <summary>
		/// Returns int.
		/// </summary>
		int UserInactivate(long RequestingUserID, long UserID);

		// Utility
		void UserResetPassword(long RequestingUserID, long UserID, string Pwd);

		// Utility
		string UserRightsForObject(long RequestingUserID, long ObjectID, ProjectConstants.ObjectTypes ObjectType);

		//Sets the user
		long UserSet(long RequestingUserID, long UserID, long AccountID, string UserName, long LanguageID, ProjectConstants.Roles AccountRole, bool ViewsPrivateStats, bool IsActive, string Email);

		/// <summary>
		/// User counterpart of SetCompanyEnableWebAccess.
		/// </summary>
		int SetUserEnableWebAccess(long RequestingUserID, long UserID, bool EnableWebAccess);

		//Utility - get the UserID for a UserName
		long GetUserID(string UserName);

		//Needed for web apis - to distinguish between multiple users
		//            that have the same user name but are not all in the same account.
		int SetUserWebID(long RequestingUserID, long UserID, long UserWebID);

		//				UserSignIn
		long SystemUserSignIn(string AccountName, string UserName, string Passphrase, string Software, string WindowsUser, string WebSessionID, string Computer, string IPAddress);

		
		//				UserSignOut
		void SystemUserSignOut(long LogID, string Reason);

		/// <summary>
		/// Same parameters as SystemUserSignIn plus a trailing AutoSignOut flag.
		/// </summary>
		long UserSignIn(string AccountName, string UserName, string Passphrase, string Software, string WindowsUser, string WebSessionID, string Computer, string IPAddress, bool AutoSignOut);

		//				UserSignOut
		void UserSignOut(long LogID, string Reason);

		/// <summary>
		/// Signs out by user and Software rather than by log ID.
		/// </summary>
		void UserSignOutByUserID(long UserID, string Software, string Reason);
		
		/// <summary>
		/// By account and user name, the same pair UserGetByName takes.
		/// </summary>
		void UserSignOutByAccountUserName(string AccountName, string UserName, string Software, string Reason);

		// UserEmployee
		int UserEmployeeDeleteByUserID(long RequestingUserID, long UserID);

		/// <summary>
		/// Company-scoped form of UserEmployeeDeleteByUserID.
		/// </summary>
		int UserEmployeeDeleteByUserIDCompanyID(long RequestingUserID, long UserID, long CompanyID);

		/// <summary>
		/// Links a user to one employee in a company.
		/// </summary>
		long UserEmployeeSet(long RequestingUserID, long UserID, long CompanyID, long EmployeeID);

		/// <summary>
		/// Company-scoped list of user-employee links.
		/// </summary>
		dsUser UserEmployeeGetForCompany(long RequestingUserID, long CompanyID);

		//==================
		// UserViewPreference
		//==================
		dsUser UserGetViewSettings(long UserID);

		/// <summary>
		/// View, setting name and value are all strings, so each is a free key.
		/// </summary>
		long UserSetViewSettings(long UserID, string ViewName, string SettingName, string Setting);

		/// <summary>
		/// Deletes all of a user's view settings.
		/// </summary>
		int UserDeleteViewSettings(long UserID);

        /// <summary>
        /// Takes only a UserID and returns an int code.
        /// </summary>
        int GetServerStatus(long UserID);
        

	}
}
