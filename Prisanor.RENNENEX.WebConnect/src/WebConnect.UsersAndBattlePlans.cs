/*
 * Exchanges users, battle plans and graph scale settings between local records and a remote web
 * service, as part of the WebConnect class. Every method builds one command string from a header
 * and a body. The header holds the action (REQ to ask for data, SUB to submit changes), the
 * command name, the account's upload password as Base64 of its UTF-16 bytes, and the account's web
 * ID. After ©© comes a body of name‡‡value pairs joined by §§. The string is sent through
 * WebService.RequestCommand or SubmitCommand, and any reply starting with "ERROR:" is thrown as an
 * exception carrying the reply text. Downloaded rows are cut apart with the shared split0, split1,
 * splitvalues and split3 separators, and numbers and dates are parsed with serverProvider.
 * Successful submissions write the returned web IDs and sync flags back through RequestingUser.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Globalization;
using System.Web.Services;
using Microsoft.Win32;
using Prisanor.RENNENEX.Platform;
using static Prisanor.RENNENEX.Platform.Statistic;

namespace Prisanor.RENNENEX.WebConnect
{
    public partial class WebConnect : IDisposable
    {
        /// <summary>
        /// Downloads the graph scale settings of one company that changed since the given time and
        /// returns one GraphScaleSetting per valid row. If the local account has no web ID
        /// (WebAccountID is 0 or less), nothing is sent and an empty collection is returned.
        /// </summary>
        public SyncScaleSettings RequestScalesSince(SyncCompany company, DateTime changedsince)
        {
            SyncScaleSettings resultscales = new SyncScaleSettings();
            string Result = "";
            string MultiString = "";

            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    string Command = "ScalesChangedSince";
                    // The body carries the company's web ID and the cutoff in 24-hour form with
                    // milliseconds. For example, half past two in the afternoon plus 7 ms gives
                    // "14:30:00.007" as the time part, so the service can compare at millisecond
                    // precision.
                    MultiString = @"ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" +
                        Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                        localaccount.WebAccountID.ToString()
                        + "©©CWID‡‡" + company.CompanyWebID.ToString() + "§§DS‡‡" + changedsince.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                    Result = WebService.RequestCommand(MultiString);
                    // A service-side failure stops parsing entirely: the whole reply text becomes
                    // the exception message, and the caller gets no partial collection.
                    if (Result.StartsWith("ERROR:")) throw new Exception(Result);

                    // Each non-empty row describes the scale settings of one statistic; empty rows
                    // produced by the split are dropped.
                    string[] sarows = Result.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strow in sarows)
                    {
                        GraphScaleSetting dailyscale = new GraphScaleSetting();
                        long wk = 0;
                        // These are the per-row defaults for the seven periods: zero top, bottom
                        // and units, 10 vertical divisions and auto-scale on. A field missing from
                        // the row keeps its default. A field that is present but can't be parsed
                        // becomes 0 or false, because TryParse assigns its out value even when it
                        // fails.
                        decimal dt = 0; decimal db = 0; decimal du = 0; int dv = 10; bool da = true;
                        decimal wt = 0; decimal wb = 0; decimal wu = 0; int wv = 10; bool wa = true;
                        decimal bt = 0; decimal bb = 0; decimal bu = 0; int bv = 10; bool ba = true;
                        decimal st = 0; decimal sb = 0; decimal su = 0; int sv = 10; bool sa = true;
                        decimal mt = 0; decimal mb = 0; decimal mu = 0; int mv = 10; bool ma = true;
                        decimal qt = 0; decimal qb = 0; decimal qu = 0; int qv = 10; bool qa = true;
                        decimal yt = 0; decimal yb = 0; decimal yu = 0; int yv = 10; bool ya = true;
                        DateTime UD = new DateTime();
                        // A row splits into pairs, and a pair whose value part is empty gives
                        // fewer than two parts and is skipped, so that field keeps its default.
                        string[] sarowvalues = strow.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in sarowvalues)
                        {
                            string[] nameval = str.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (nameval.Length > 1)
                            {
                                // Field names join a period letter (D, W, B, S, M, Q, Y) to a
                                // property letter (T top, B bottom, U units per Y division, V
                                // vertical divisions, A auto-scale), as the assignments below
                                // show. "SID" carries the statistic ID, "UD" the last update time,
                                // and any unknown name is ignored.
                                switch (nameval[0])
                                {
                                    case "SID":
                                        // Only this value decides whether the row is kept; see the
                                        // check after the loop.
                                        long.TryParse(nameval[1], out wk);
                                        break;

                                    case "DT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out dt);
                                        break;
                                    case "DB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out db);
                                        break;
                                    case "DU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out du);
                                        break;
                                    case "DV":
                                        int.TryParse(nameval[1], out dv);
                                        break;
                                    case "DA":
                                        bool.TryParse(nameval[1], out da);
                                        break;

                                    case "WT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out wt);
                                        break;
                                    case "WB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out wb);
                                        break;
                                    case "WU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out wu);
                                        break;
                                    case "WV":
                                        int.TryParse(nameval[1], out wv);
                                        break;
                                    case "WA":
                                        bool.TryParse(nameval[1], out wa);
                                        break;

                                    case "BT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out bt);
                                        break;
                                    case "BB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out bb);
                                        break;
                                    case "BU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out bu);
                                        break;
                                    case "BV":
                                        int.TryParse(nameval[1], out bv);
                                        break;
                                    case "BA":
                                        bool.TryParse(nameval[1], out ba);
                                        break;

                                    case "ST":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out st);
                                        break;
                                    case "SB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out sb);
                                        break;
                                    case "SU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out su);
                                        break;
                                    case "SV":
                                        int.TryParse(nameval[1], out sv);
                                        break;
                                    case "SA":
                                        bool.TryParse(nameval[1], out sa);
                                        break;

                                    case "MT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out mt);
                                        break;
                                    case "MB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out mb);
                                        break;
                                    case "MU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out mu);
                                        break;
                                    case "MV":
                                        int.TryParse(nameval[1], out mv);
                                        break;
                                    case "MA":
                                        bool.TryParse(nameval[1], out ma);
                                        break;

                                    case "QT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out qt);
                                        break;
                                    case "QB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out qb);
                                        break;
                                    case "QU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out qu);
                                        break;
                                    case "QV":
                                        int.TryParse(nameval[1], out qv);
                                        break;
                                    case "QA":
                                        bool.TryParse(nameval[1], out qa);
                                        break;

                                    case "YT":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out yt);
                                        break;
                                    case "YB":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out yb);
                                        break;
                                    case "YU":
                                        decimal.TryParse(nameval[1], NumberStyles.Any, serverProvider, out yu);
                                        break;
                                    case "YV":
                                        int.TryParse(nameval[1], out yv);
                                        break;
                                    case "YA":
                                        bool.TryParse(nameval[1], out ya);
                                        break;

                                    case "UD":
                                        // NoCurrentDateDefault means a time-only value takes the
                                        // minimum date instead of today's; an unparseable value
                                        // leaves UD at DateTime's default.
                                        DateTime.TryParse(nameval[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out UD);
                                        break;
                                }
                            }
                        }
                        // A row without a positive statistic ID, whether the SID is missing, zero
                        // or unparseable, is dropped even if every other field parsed.
                        if (wk > 0)
                        {
                            // Only the daily setting gets a PeriodType assigned in this method;
                            // the other six periods get values only.
                            dailyscale.DailyScaleSetting.PeriodType = StatPeriodType.Daily;
                            dailyscale.DailyScaleSetting.Top = dt;
                            dailyscale.DailyScaleSetting.Bottom = db;
                            dailyscale.DailyScaleSetting.UnitsPerYDivision = du;
                            // Vertical divisions are narrowed from int to short; in the default
                            // unchecked context a value outside short's range wraps, so 70000
                            // would become 4464.
                            dailyscale.DailyScaleSetting.VerticalDivisions = (short)dv;
                            dailyscale.DailyScaleSetting.IsAutoScale = da;
                            dailyscale.WeeklyScaleSetting.Top = wt;
                            dailyscale.WeeklyScaleSetting.Bottom = wb;
                            dailyscale.WeeklyScaleSetting.UnitsPerYDivision = wu;
                            dailyscale.WeeklyScaleSetting.VerticalDivisions = (short)wv;
                            dailyscale.WeeklyScaleSetting.IsAutoScale = wa;
                            dailyscale.BiWeeklyScaleSetting.Top = bt;
                            dailyscale.BiWeeklyScaleSetting.Bottom = bb;
                            dailyscale.BiWeeklyScaleSetting.UnitsPerYDivision = bu;
                            dailyscale.BiWeeklyScaleSetting.VerticalDivisions = (short)bv;
                            dailyscale.BiWeeklyScaleSetting.IsAutoScale = ba;
                            dailyscale.SemiMonthlyScaleSetting.Top = st;
                            dailyscale.SemiMonthlyScaleSetting.Bottom = sb;
                            dailyscale.SemiMonthlyScaleSetting.UnitsPerYDivision = su;
                            dailyscale.SemiMonthlyScaleSetting.VerticalDivisions = (short)sv;
                            dailyscale.SemiMonthlyScaleSetting.IsAutoScale = sa;
                            dailyscale.MonthlyScaleSetting.Top = mt;
                            dailyscale.MonthlyScaleSetting.Bottom = mb;
                            dailyscale.MonthlyScaleSetting.UnitsPerYDivision = mu;
                            dailyscale.MonthlyScaleSetting.VerticalDivisions = (short)mv;
                            dailyscale.MonthlyScaleSetting.IsAutoScale = ma;
                            dailyscale.QuarterlyScaleSetting.Top = qt;
                            dailyscale.QuarterlyScaleSetting.Bottom = qb;
                            dailyscale.QuarterlyScaleSetting.UnitsPerYDivision = qu;
                            dailyscale.QuarterlyScaleSetting.VerticalDivisions = (short)qv;
                            dailyscale.QuarterlyScaleSetting.IsAutoScale = qa;
                            dailyscale.YearlyScaleSetting.Top = yt;
                            dailyscale.YearlyScaleSetting.Bottom = yb;
                            dailyscale.YearlyScaleSetting.UnitsPerYDivision = yu;
                            dailyscale.YearlyScaleSetting.VerticalDivisions = (short)yv;
                            dailyscale.YearlyScaleSetting.IsAutoScale = ya;
                            dailyscale.LastUpdateDate = UD;
                            dailyscale.StatisticID = wk;
                            // Rows are added in reply order, and two rows with the same statistic
                            // ID are both added.
                            resultscales.Add(dailyscale);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return resultscales;
        }

    
        /// <summary>
        /// Submits one user with all of their web-enabled company roles and returns the web ID the
        /// service reports. The result is -1 if the reply starts with neither "SUCCESS:", "DUP:"
        /// nor "ERROR:"; an "ERROR:" reply throws instead. Unlike the request methods, it sends
        /// even when the account has no web ID.
        /// </summary>
        public long UpdateUser(User user, Companies companies)
        {
            long WebID = -1;
            string Result = "";
            string MultiString = "";

            try
            {
                // Make sure that the data is valid. This is important. Email addresses can either (1) be blank or (2) be full an accurate email address
    
                if (user.EnableWebAccess)
                {
                    // The address only needs to contain both '@' and '.' somewhere, so "a.b@c"
                    // passes and "user@host" fails. A failing user has web access turned off in
                    // memory and through SetUserEnableWebAccess before anything is sent.
                    if (!((user.Email.Contains("@")) && (user.Email.Contains("."))))
                    {
                        user.EnableWebAccess = false;
                        user.SetUserEnableWebAccess(RequestingUser, false);
                    }
                }

                string Command = "";

                Command = "UpdateUser";
                // Booleans are written with bool.ToString ("True"/"False") and the account role as
                // its integer value. The user's password is sent as Base64 of UTF-16, like the
                // upload password in the header.
                MultiString = @"ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" +
                    Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                    localaccount.WebAccountID.ToString()
                    + "©©ACID‡‡" + localaccount.AccountID.ToString() + "§§UWID‡‡" + user.UserWebID.ToString() + "§§UCID‡‡" + user.UserID.ToString()
                    + "§§UN‡‡" + user.UserName + "§§PSWD‡‡" + Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(user.Password)) + "§§VIEWPRIV‡‡" +
                    user.ViewsPrivateStats.ToString() + "§§ACTROLE‡‡" + ((int)user.AccountRole).ToString() +
                    "§§EW‡‡" + user.EnableWebAccess.ToString() + "§§EMAIL‡‡" + user.Email + "§§LANGID‡‡" + user.Language.ToString() +
                    "§§ISACT‡‡" + user.IsActive.ToString() + "§§UD‡‡" + user.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                // The user's employee records are loaded first so that FindByCompanyID below can
                // find the user's employee in each company.
                user.Employees.LoadByUser(RequestingUser, user);
                // Each qualifying role appends one ®®-prefixed block. Roles whose company is not
                // found, has no positive web ID or has web access off are left out of the
                // submission entirely.
                foreach (CompanyRole cr in user.CompanyRoles)
                {
                    Company c = companies.Find(cr.CompanyID);
                    if ((c != null) && (c.CompanyWebID > 0) && (c.EnableWebAccess))
                    {
                        Employee emp = user.Employees.FindByCompanyID(c.CompanyID);
                        Employee webemp = null;
                        // The employee is found again in the company's full list to get its web
                        // ID. If either lookup fails, ECID and EWID are both sent as 0.
                        if (emp != null) webemp = c.EmployeesAll.Find(emp.EmployeeID);
                        long webempwebid = 0;
                        long webempcomid = 0;
                        if (webemp != null)
                        {
                            webempcomid = webemp.EmployeeID;
                            webempwebid = webemp.EmployeeWebID;
                        }

                        MultiString += "®®CWID‡‡" + c.CompanyWebID.ToString()
                            + "§§CCID‡‡" + cr.CompanyID.ToString()
                            + "§§ROLE‡‡" + ((int)cr.RoleID).ToString()
                            + "§§VIEWPRIV‡‡" + cr.ViewsPrivateStats.ToString()
                            + "§§ECID‡‡" + webempcomid.ToString()
                            + "§§EWID‡‡" + webempwebid.ToString();
                    }
                }

                Result = WebService.SubmitCommand(MultiString);
                // On success the text after the prefix is the user's web ID; a remainder that
                // doesn't parse gives 0, since TryParse writes 0 on failure.
                if (Result.StartsWith("SUCCESS:"))
                {
                    string webidstring = Result.Substring("SUCCESS:".Length);
                    long.TryParse(webidstring, out WebID);

                    // The web ID and web-access flag are rewritten only when the ID changed.
                    // Access stays on only if the new ID is positive and access was already
                    // enabled, so a returned 0 turns it off. The synced flag is set on every
                    // success.
                    if (user.UserWebID != WebID)
                    {
                        user.SetUserWebID(RequestingUser, WebID);
                        user.SetUserEnableWebAccess(RequestingUser, (WebID > 0) && (user.EnableWebAccess));
                    }
                    user.SetIsSyncedFlag(RequestingUser, true);
                }
                else
                {
                    if (Result.StartsWith("ERROR:")) throw new Exception(Result);
                    else if (Result.StartsWith("DUP:"))
                    {
                        // A "DUP:" reply carries the web ID of an existing account. That ID is
                        // stored, the address blanked and web access turned off, then saved with
                        // Save before the flag setters run.
                        string webidstring = Result.Substring("DUP:".Length);
                        long.TryParse(webidstring, out WebID);
                        user.UserWebID = WebID;
                        user.Email = "";  // blank out the email address since the user already has an account.
                        user.EnableWebAccess = false;
                        user.Save(RequestingUser);
                        user.SetUserEnableWebAccess(RequestingUser, false);
                        user.SetIsSyncedFlag(RequestingUser, true);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return WebID;
        }

        /// <summary>
        /// Asks the service to delete the user with this web ID and returns 0 on "SUCCESS:" or -1
        /// for any other non-error reply. No local record is changed here.
        /// </summary>
        public long RemoveUser(long UserWebID)
        {
            long result = -1;
            string Result = "";
            string MultiString = "";

            try
            {
                string Command = "";

                Command = "RemoveUser";
                MultiString = @"ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" +
                    Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                    localaccount.WebAccountID.ToString() + "©©UWID‡‡" + UserWebID.ToString();

                Result = WebService.SubmitCommand(MultiString);
                if (Result.StartsWith("ERROR:")) throw new Exception(Result);
                else if (Result.StartsWith("SUCCESS:")) result = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Submits one battle plan and returns its web ID, or -1 if the reply is neither "SUCCESS:"
        /// nor "ERROR:". Before sending, two fields are corrected and stored with SaveForSync.
        /// </summary>
        public long UpdateBattlePlan(BattlePlan bp)
        {
            long WebID = -1;
            string Result = "";
            string MultiString = "";

            try
            {
                // A name that is empty or only whitespace is replaced with "Battle plan", so the
                // service never receives a blank name.
                if (bp.Name.Trim() == "")
                {
                    bp.Name = "Battle plan";
                    bp.SaveForSync(RequestingUser);
                }

                // The update time is compared with UTC now, so it is treated as UTC. If it lies in
                // the future it is pulled back one minute: at 12:00 UTC a stored 12:05 becomes
                // 11:59.
                if (bp.LastUpdateDate > DateTime.UtcNow)
                {
                    bp.LastUpdateDate = DateTime.UtcNow.AddMinutes(-1);
                    bp.SaveForSync(RequestingUser);
                }

                string Command = "";

                Command = "UpdateBattlePlan";

                // The parent employee and post web IDs are sent as 0 when the parent is absent or
                // has no positive web ID yet.
                long parentemployeewebid = 0;
                if ((bp.ParentEmployee != null) && (bp.ParentEmployee.EmployeeWebID > 0)) 
                    parentemployeewebid = bp.ParentEmployee.EmployeeWebID;

                long parentpostwebid = 0;
                if ((bp.ParentPost != null))
                    if ((bp.ParentPost.PostWebID > 0)) parentpostwebid = bp.ParentPost.PostWebID;

                // Targets travel as Base64 of UTF-16, whose alphabet holds none of the separator
                // characters, so their text can't break the pair format; the name is sent as it
                // is. The period is sent as its integer value, and the three dates use the
                // millisecond pattern.
                MultiString = @"ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" +
                    Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                    localaccount.WebAccountID.ToString()
                    + "©©BPCID‡‡" + bp.BattlePlanID.ToString() + "§§BPWID‡‡" + bp.BattlePlanWebID.ToString()
                    + "§§EWID‡‡" + parentemployeewebid.ToString()
                    + "§§PWID‡‡" + parentpostwebid.ToString()
                    + "§§BPNAME‡‡" + bp.Name
                    + "§§BPED‡‡" + bp.EndingDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
                    + "§§BPWD‡‡" + bp.WrittenDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider)
                    + "§§P‡‡" + ((int)(bp.Period)).ToString()
                    + "§§TAR‡‡" + Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(bp.Targets))
                    + "§§UD‡‡" + bp.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);
                Result = WebService.SubmitCommand(MultiString);
                if (Result.StartsWith("ERROR:")) throw new Exception(Result);

                // On success the returned web ID is stored only if it differs, and the plan is
                // marked synced. A reply with any other prefix leaves the sync flag untouched.
                if (Result.StartsWith("SUCCESS:"))
                {
                    string webidstring = Result.Substring("SUCCESS:".Length);
                    long.TryParse(webidstring, out WebID);

                    if (bp.BattlePlanWebID != WebID)
                    {
                        bp.SetBattlePlanWebID(RequestingUser, WebID);
                    }
                    bp.SetIsSyncedFlag(RequestingUser, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return WebID;
        }

        /// <summary>
        /// Asks the service to delete the battle plan with this web ID and returns 0 on "SUCCESS:"
        /// or -1 for any other non-error reply. Local data is not touched.
        /// </summary>
        public long RemoveBattlePlan(long BPWebID)
        {
            long result = -1;
            string Result = "";
            string MultiString = "";

            try
            {
                string Command = "";

                Command = "RemoveBattlePlan";
                MultiString = @"ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" +
                    Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                    localaccount.WebAccountID.ToString() + "©©BPWID‡‡" + BPWebID.ToString();

                Result = WebService.SubmitCommand(MultiString);
                if (Result.StartsWith("ERROR:")) throw new Exception(Result);
                else if (Result.StartsWith("SUCCESS:")) result = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        /// <summary>
        /// Pulls battle plans changed on the web before BeforeTime, saves them locally, reports
        /// back the client IDs of plans that arrived with ID 0, then applies the web-side
        /// deletions. Returns the number of rows read in both sections, counting rows that were
        /// skipped. Returns 0 without contacting the service when the account has no web ID.
        /// </summary>
        private int RequestChangedBattlePlans(DateTime BeforeTime)
        {
            BattlePlans receivedBPs = new BattlePlans();
            int resultscount = 0;
            string Result = "";
            string MultiString = "";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    string Command = "GetChangedBattlePlans";
                    // BeforeTime is written with serverProvider's general date/time format, not
                    // the fixed millisecond pattern used by the other commands.
                    MultiString = @"ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" +
                        Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword))
                        + "§§AWID‡‡" + localaccount.WebAccountID.ToString()
                        + "©©BT‡‡" + BeforeTime.ToString(serverProvider);
                    Result = WebService.RequestCommand(MultiString);
                    if (Result.StartsWith("ERROR:")) throw new Exception(Result);

                    // The reply is cut by split3 into sections: changed plans first, deletions
                    // second. StringSplitOptions.None keeps empty sections so their positions
                    // hold. A split returns at least one element, so the first section is always
                    // processed.
                    string[] multistrings = Result.Split(split3, StringSplitOptions.None);

                    if (!(multistrings.Length < 1))
                    {
                        string[] sarows1 = multistrings[0].Split(split0, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string strow in sarows1)
                        {
                            string row = strow;
                            long BPCID = 0; long BPWID = 0; long EWID = 0; long PWID = 0;
                            string BPNAME = "";
                            DateTime BPWD = new DateTime();
                            DateTime BPED = new DateTime();
                            // Period P defaults to 1, one of the two accepted values, when the row
                            // does not carry it.
                            int P = 1;
                            string TAR = "";
                            DateTime UD = new DateTime();
                            string[] sarowvalues = row.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string str2 in sarowvalues)
                            {
                                string[] nameval = str2.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                                if (nameval.Length > 1)
                                {
                                    switch (nameval[0])
                                    {
                                        case "BPCID":
                                            long.TryParse(nameval[1], out BPCID);
                                            break;
                                        case "BPWID":
                                            long.TryParse(nameval[1], out BPWID);
                                            break;
                                        case "EWID":
                                            long.TryParse(nameval[1], out EWID);
                                            break;
                                        case "PWID":
                                            long.TryParse(nameval[1], out PWID);
                                            break;
                                        case "BPNAME":
                                            BPNAME = nameval[1].ToString();
                                            break;
                                        case "BPED":
                                            DateTime.TryParse(nameval[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out BPED);
                                            break;
                                        case "BPWD":
                                            DateTime.TryParse(nameval[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out BPWD);
                                            break;
                                        case "P":
                                            int.TryParse(nameval[1], out P);
                                            break;
                                        case "TAR":
                                            // Targets are decoded from Base64 UTF-16, mirroring
                                            // UpdateBattlePlan. A malformed value makes
                                            // FromBase64String throw a FormatException, which
                                            // leaves the method and stops the remaining rows.
                                            TAR = ASCIIEncoding.Unicode.GetString(Convert.FromBase64String(nameval[1]));
                                            break;
                                        case "UD":
                                            DateTime.TryParse(nameval[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out UD);
                                            break;
                                    }
                                }
                            }

                            // A row is saved only if all of these hold: a client ID of 0 or more
                            // (0 marks a plan new to this client), a positive web ID, a positive
                            // post web ID, a period of 1 or 2, a company found by that post web ID
                            // with web access on, and the post found in that company. Failing rows
                            // are still counted.
                            if (BPCID >= 0)
                            {
                                if (BPWID > 0)
                                {
                                    if (PWID > 0)
                                    {
                                        if ((P == 1) || (P == 2))
                                        {
                                            Company c = localcompanies.FindByPostWebID(PWID);
                                            if ((c != null) && (c.EnableWebAccess))
                                            {
                                                Employee e = new Employee();
                                                if (EWID > 0)
                                                {
                                                    // When EWID is 0 or less, the parent employee stays
                                                    // a new, empty Employee object rather than null.
                                                    e = c.EmployeesAll.FindByWeb(EWID);
                                                }

                                                Post p = new Post();
                                                p = c.PostsAll.FindByWebID(PWID);
                                                
                                                if (p != null)
                                                {
                                                    BattlePlan bp = new BattlePlan();
                                                    // The plan uses the requesting user's data provider,
                                                    // so SaveForSync writes through the same store as
                                                    // the rest of the sync.
                                                    bp.myDataProvider = RequestingUser.myDataProvider;
                                                    bp.BattlePlanID = BPCID;
                                                    bp.BattlePlanWebID = BPWID;
                                                    bp.Name = BPNAME;
                                                    bp.ParentEmployee = e;
                                                    bp.ParentPost = p;
                                                    bp.EndingDate = BPED;
                                                    bp.WrittenDate = BPWD;
                                                    bp.Targets = TAR;
                                                    bp.LastUpdateDate = UD;

                                                    bp.SaveForSync(RequestingUser);

                                                    // Plans that arrived with client ID 0 are collected
                                                    // after SaveForSync. Their BattlePlanID, as it
                                                    // stands after saving, is then reported back with
                                                    // their web ID.
                                                    if (BPCID == 0)
                                                    {
                                                        receivedBPs.Add(bp);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Every row of the first section is counted, whether it was saved or
                            // skipped.
                            resultscount++;
                        }

                        if (receivedBPs.Count > 0)
                        {
                            // This second submission is sent only when new plans arrived. Its
                            // pairs are joined by ¶¶, so two plans give
                            // "CID‡‡5§§WID‡‡17¶¶CID‡‡6§§WID‡‡18" after the header.
                            Command = "SubmitBPClientIDs";
                            MultiString = @"ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" +
                                Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" +
                                localaccount.WebAccountID.ToString() + "©©";
                            string MString2 = "";
                            foreach (BattlePlan bp in receivedBPs)
                            {
                                if (MString2 != "") MString2 += "¶¶";
                                MString2 += "CID‡‡" + bp.BattlePlanID.ToString()
                                    + "§§WID‡‡" + bp.BattlePlanWebID.ToString();
                            }
                            MultiString += MString2;

                            Result = WebService.SubmitCommand(MultiString);
                            if (Result.StartsWith("ERROR:")) throw new Exception(Result);
                        }

                        // Each deletion row holds a web ID and a time, split by splitvalues
                        // without dropping empties. Rows with fewer than two parts, an unparseable
                        // ID or an unparseable time are counted but ignored.
                        if (!(multistrings.Length < 2))
                        {
                            string[] sarows2 = multistrings[1].Split(split0, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string str in sarows2)
                            {
                                string row = str;
                                string[] sarowvalues = row.Split(splitvalues, StringSplitOptions.None);

                                resultscount++;
                                if (sarowvalues.Length > 1)
                                {
                                    long BPWID = 0;
                                    if (long.TryParse(sarowvalues[0], out BPWID))
                                    {
                                        DateTime UD = new DateTime();
                                        if (DateTime.TryParse(sarowvalues[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out UD))
                                        {
                                            // The deletion goes straight to the data provider with
                                            // the requesting user's ID, the plan's web ID and the
                                            // web-side time.
                                            RequestingUser.myDataProvider.BattlePlanDeleteForSync(RequestingUser.UserID, BPWID, UD);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return resultscount;
        }

        /// <summary>
        /// Sends a request carrying the same BT encoding as RequestChangedBattlePlans, so the same
        /// BeforeTime produces identical cutoff text. The reply matters only for an "ERROR:"
        /// prefix, which throws; nothing is sent when the account has no web ID.
        /// </summary>
        private void RemoveSyncBattlePlans(DateTime BeforeTime)
        {
            string result = "";
            string MultiString = "";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    string Command = "RemoveChangedBattlePlans";
                    MultiString = @"ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" +
                        Convert.ToBase64String(ASCIIEncoding.Unicode.GetBytes(localaccount.WebUploadPassword))
                        + "§§AWID‡‡" + localaccount.WebAccountID.ToString()
                        + "©©BT‡‡" + BeforeTime.ToString(serverProvider);

                    result = WebService.RequestCommand(MultiString);
                    if (result.StartsWith("ERROR:")) throw new Exception(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
