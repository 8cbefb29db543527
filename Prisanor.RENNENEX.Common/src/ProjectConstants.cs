using System;
using System.Data.SqlTypes;

namespace Prisanor.RENNENEX.Common
{
    /// <summary>
    /// Constants and enums shared by the data provider, the business objects and the sync client.
    /// </summary>
    public class ProjectConstants
    {
        //---- Dates ----
        // The range of SQL Server's datetime type: 1 January 1753 to 31 December 9999 23:59:59.997.
        // The data provider sends a date at or outside these bounds as NULL.
        public static readonly DateTime SQL_SERVER_MINIMUM_DATE = SqlDateTime.MinValue.Value;
        public static readonly DateTime SQL_SERVER_MAXIMUM_DATE = SqlDateTime.MaxValue.Value;
        // The unset DateTime; StatisticSet sends only dates after it.
        public static readonly DateTime MINIMUM_DATE = DateTime.MinValue;
        // The time of day a period's values are stamped at: the last SQL Server datetime of the day.
        public static readonly TimeSpan ENDOFDAY_TIME = new TimeSpan(0, 23, 59, 59, 997);

        //---- Values ----
        // The largest magnitude a calculated value may have: the top of the graph scale's
        // NiceRoundNumbers table. A larger result is treated as no value.
        public const decimal SCALEMAX = 100000000000000000000M;

        //---- Roles ----
        // Sent to the database as the raw value. Account_Admin is 2, the AccountRoleID the
        // database manager looks for when it checks for an account administrator; the others
        // follow in order of rank.
        public enum Roles
        {
            No_Role = 0,
            Account_Admin = 2,
            Company_Admin,
            Dept_Admin,
            Web_User
        }

        //---- Filters for list methods ----
        // Each family is numbered 0, 1, 2 in the order its provider method lists it, the codes the
        // user and statistic lists send by hand. ShowAll is the same filter as All and SHOW_ALL.
        public enum ShowFilterType
        {
            SHOW_ACTIVE = 0,
            SHOW_INACTIVE = 1,
            SHOW_ALL = 2,
            IsActive = 0,
            InActive = 1,
            All = 2,
            ShowAll = 2,
            Disabled = 0,
            Enabled = 1,
            Super_Admin = 2,
            Hidden = 0,
            Unavailable = 1,
            Available = 2
        }

        //---- Objects a user holds rights on ----
        public enum ObjectTypes
        {
            Statistic
        }

        //---- Months, sent to @YearEndingMonth (TinyInt) as the month number ----
        public enum MonthOfYear
        {
            January = 1,
            February,
            March,
            April,
            May,
            June,
            July,
            August,
            September,
            October,
            November,
            December
        }
    }
}
