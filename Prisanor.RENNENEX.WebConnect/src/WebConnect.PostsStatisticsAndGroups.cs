/*
 * Sends posts, statistics, groups and statistic values to the remote web service so that the
 * server copy follows the local data. Every method builds one text command from key‡‡value pairs
 * joined by §§, with ©©, ®® and ¶¶ opening further sections. The command starts with a header
 * holding the command name, the Base64 of the account's upload password and the account web ID,
 * and goes to WebService.SubmitCommand. A reply starting with "ERROR:" becomes an exception. For
 * the update methods, the number after "SUCCESS:" is the server-side web ID, which is written back
 * to the local object together with its synced flag. The methods share the partial class's
 * localaccount, serverProvider, RequestingUser and statsOnServer, and UpdateValuesAll also adds to
 * its error counters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.WebConnect
{
    public partial class WebConnect : IDisposable
    {
        #region POST FUNCTIONS
        /// <summary>
        /// Asks the server to delete one post of a company, both given by web ID. Returns 0 on a
        /// SUCCESS reply and -1 when the reply starts with neither prefix. An ERROR reply or a
        /// failed call throws. When CompanyWebID is zero or negative, it returns 0 at once and
        /// sends no request. PostWebID is sent as given, with no range check.
        /// </summary>
        public long RemovePost(long CompanyWebID, long PostWebID)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            // Only the company ID is guarded here, so a post web ID of 0 is still sent as long as
            // the company ID is positive.
            if (CompanyWebID > 0)
            {
                try
                {
                    string cmd = "";

                    cmd = "RemovePost";
                    // The header holds CMD, AU (the password's UTF-16 bytes in Base64) and AWID.
                    // After it, ©© opens the company part with CWID and the target PWID; for
                    // example, company 12 and post 7 end the command in ©©CWID‡‡12§§PWID‡‡7.
                    postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                     cmd +
                                     "§§AU‡‡" +
                                     Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                     "§§AWID‡‡" +
                                     localaccount.WebAccountID.ToString() +
                                     "©©CWID‡‡" +
                                     CompanyWebID.ToString() +
                                     "§§PWID‡‡" +
                                     PostWebID.ToString();

                    returnstring = WebService.SubmitCommand(postdatatopass);

                    // Only the start of the reply is checked. "ERROR:..." is thrown with the
                    // server text as the message, "SUCCESS:..." gives 0, and any other reply falls
                    // through with -1.
                    if (returnstring.StartsWith("ERROR:"))
                    {
                        throw new Exception(returnstring);
                    }
                    else if (returnstring.StartsWith("SUCCESS:"))
                    {
                        returnresult = 0;
                    }

                }
                catch (Exception ex)
                {
                    // Every exception, including the one raised for an ERROR reply, goes on to the
                    // caller; nothing is counted or logged here.
                    throw ex;
                }
            }
            else
            {
                returnresult = 0;
            }

            return returnresult;
        }//RemovePost
        #endregion

        #region POST SUPPORT FUNCTIONS
        /// <summary>
        /// Sends the RebuildPostJuniorPostTable command for one company, carrying only the header
        /// and CWID. Unlike RemovePost there is no guard on CompanyWebID, so a zero or negative ID
        /// still reaches the server. Returns 0 on SUCCESS, -1 on an unrecognised reply, and throws
        /// on ERROR.
        /// </summary>
        public long RebuildPostJuniorPostTable(long CompanyWebID)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            try
            {
                string cmd = "";

                cmd = "RebuildPostJuniorPostTable";
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 CompanyWebID.ToString();

                returnstring = WebService.SubmitCommand(postdatatopass);

                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    returnresult = 0;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//RebuildPostJuniorPostTable
        #endregion

        #region STAT FUNCTIONS
        /// <summary>
        /// Uploads every setting of one statistic, including the scale settings for each graph
        /// period, and returns the web ID that the server reports back. servercomp supplies the
        /// local-to-web mapping of posts, so the assigned post can be sent by its web ID. On
        /// success the statistic takes the returned web ID when it differs and is marked synced. On
        /// an ERROR reply it throws before anything local changes.
        /// </summary>
        public long UpdateStatistic(Statistic statistic, SyncCompany servercomp)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            try
            {
                string cmd = "";

                cmd = "UpdateStatistic";

                // Both IDs stay 0 when no post is assigned. postwebid also stays 0 when the post
                // has no entry in servercomp.syncPosts, so the server then receives a real local
                // PCID with a PWID of 0.
                long postid = 0;
                long postwebid = 0;
                if (statistic.AssignedPost != null)
                {
                    postid = statistic.AssignedPost.PostID;
                    SyncPost dbpost = servercomp.syncPosts.Find(postid);
                    if (dbpost != null)
                        postwebid = dbpost.PostWebID;
                }

                // Order after ©©: company web ID, statistic web and local IDs, text fields, post
                // IDs, enums as their integer values, flags and LastUpdateDate; then ®® opens the
                // scale part, with five keys (auto, top, bottom, divisions, units) for each of
                // daily, weekly, bi-weekly, semi-monthly, monthly, quarterly and yearly. Dates use
                // the fixed pattern yyyy-MM-dd HH:mm:ss.fff, and numbers and dates use
                // serverProvider, so a time 3 ms after 5 p.m. is always written 17:00:00.003
                // whatever the local culture.
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(
                                     System.Text.Encoding.Unicode.GetBytes(
                                         localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 statistic.ParentCompany.CompanyWebID.ToString() +
                                 "§§SWID‡‡" +
                                 statistic.StatisticWebID.ToString() +
                                 "§§SCID‡‡" +
                                 statistic.StatisticID.ToString() +
                                 "§§SNAME‡‡" +
                                 statistic.Name +
                                 "§§SABBR‡‡" +
                                 statistic.Abbreviation +
                                 "§§PCID‡‡" +
                                 postid.ToString() +
                                 "§§PWID‡‡" +
                                 postwebid.ToString() +
                                 "§§CAT‡‡" +
                                 statistic.Category +
                                 "§§DESC‡‡" +
                                 statistic.Description +
                                 "§§GTYPE‡‡" +
                                 ((int)statistic.GraphType).ToString() +
                                 "§§PD‡‡" +
                                 ((int)statistic.Period).ToString() +
                                 "§§ADDVALS‡‡" +
                                 statistic.AddsValues.ToString() +
                                 "§§OIC‡‡" +
                                 statistic.InformationCenter.ToString() +
                                 "§§UPDOWN‡‡" +
                                 statistic.UpsideDown.ToString() +
                                 "§§UTYPE‡‡" +
                                 ((int)statistic.UnitType).ToString() +
                                 "§§DPLACES‡‡" +
                                 statistic.NumDecPlaces.ToString() +
                                 "§§PRE‡‡" +
                                 statistic.NumberPrefix +
                                 "§§SUMBYCAT‡‡" +
                                 statistic.SumByCategory +
                                 "§§MSMT‡‡" +
                                 statistic.Measurement +
                                 "§§ISACT‡‡" +
                                 statistic.IsActive.ToString() +
                                 "§§ISPRIV‡‡" +
                                 statistic.IsPrivate.ToString() +
                                 "§§EW‡‡" +
                                 statistic.EnableWebAccess.ToString() +
                                 "§§UD‡‡" +
                                 statistic.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                                 "®®DA‡‡" +
                                 statistic.ScaleSetting.DailyScaleSetting.IsAutoScale.ToString() +
                                 "§§DT‡‡" +
                                 statistic.ScaleSetting.DailyScaleSetting.Top.ToString(serverProvider) +
                                 "§§DB‡‡" +
                                 statistic.ScaleSetting.DailyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§DV‡‡" +
                                 statistic.ScaleSetting.DailyScaleSetting.VerticalDivisions.ToString() +
                                 "§§DU‡‡" +
                                 statistic.ScaleSetting.DailyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§WA‡‡" +
                                 statistic.ScaleSetting.WeeklyScaleSetting.IsAutoScale.ToString() +
                                 "§§WT‡‡" +
                                 statistic.ScaleSetting.WeeklyScaleSetting.Top.ToString(serverProvider) +
                                 "§§WB‡‡" +
                                 statistic.ScaleSetting.WeeklyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§WV‡‡" +
                                 statistic.ScaleSetting.WeeklyScaleSetting.VerticalDivisions.ToString() +
                                 "§§WU‡‡" +
                                 statistic.ScaleSetting.WeeklyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§BA‡‡" +
                                 statistic.ScaleSetting.BiWeeklyScaleSetting.IsAutoScale.ToString() +
                                 "§§BT‡‡" +
                                 statistic.ScaleSetting.BiWeeklyScaleSetting.Top.ToString(serverProvider) +
                                 "§§BB‡‡" +
                                 statistic.ScaleSetting.BiWeeklyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§BV‡‡" +
                                 statistic.ScaleSetting.BiWeeklyScaleSetting.VerticalDivisions.ToString() +
                                 "§§BU‡‡" +
                                 statistic.ScaleSetting.BiWeeklyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§SA‡‡" +
                                 statistic.ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale.ToString() +
                                 "§§ST‡‡" +
                                 statistic.ScaleSetting.SemiMonthlyScaleSetting.Top.ToString(serverProvider) +
                                 "§§SB‡‡" +
                                 statistic.ScaleSetting.SemiMonthlyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§SV‡‡" +
                                 statistic.ScaleSetting.SemiMonthlyScaleSetting.VerticalDivisions.ToString() +
                                 "§§SU‡‡" +
                                 statistic.ScaleSetting.SemiMonthlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§MA‡‡" +
                                 statistic.ScaleSetting.MonthlyScaleSetting.IsAutoScale.ToString() +
                                 "§§MT‡‡" +
                                 statistic.ScaleSetting.MonthlyScaleSetting.Top.ToString(serverProvider) +
                                 "§§MB‡‡" +
                                 statistic.ScaleSetting.MonthlyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§MV‡‡" +
                                 statistic.ScaleSetting.MonthlyScaleSetting.VerticalDivisions.ToString() +
                                 "§§MU‡‡" +
                                 statistic.ScaleSetting.MonthlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§QA‡‡" +
                                 statistic.ScaleSetting.QuarterlyScaleSetting.IsAutoScale.ToString() +
                                 "§§QT‡‡" +
                                 statistic.ScaleSetting.QuarterlyScaleSetting.Top.ToString(serverProvider) +
                                 "§§QB‡‡" +
                                 statistic.ScaleSetting.QuarterlyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§QV‡‡" +
                                 statistic.ScaleSetting.QuarterlyScaleSetting.VerticalDivisions.ToString() +
                                 "§§QU‡‡" +
                                 statistic.ScaleSetting.QuarterlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§YA‡‡" +
                                 statistic.ScaleSetting.YearlyScaleSetting.IsAutoScale.ToString() +
                                 "§§YT‡‡" +
                                 statistic.ScaleSetting.YearlyScaleSetting.Top.ToString(serverProvider) +
                                 "§§YB‡‡" +
                                 statistic.ScaleSetting.YearlyScaleSetting.Bottom.ToString(serverProvider) +
                                 "§§YV‡‡" +
                                 statistic.ScaleSetting.YearlyScaleSetting.VerticalDivisions.ToString() +
                                 "§§YU‡‡" +
                                 statistic.ScaleSetting.YearlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                                 "§§SUD‡‡" +
                                 statistic.ScaleSetting.LastUpdateDate.ToString(
                                     "yyyy-MM-dd HH:mm:ss.fff",
                                     serverProvider);

                returnstring = WebService.SubmitCommand(postdatatopass);

                // Same reply check as the remove methods, except that on success the number after
                // the prefix becomes the result.
                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    // Substring cuts off the eight-character prefix, so a reply of "SUCCESS:4711"
                    // leaves "4711" and gives 4711. If the rest is not a number, TryParse sets
                    // returnresult to 0, and that 0 is what the next lines compare and store.
                    string tmpStatString = returnstring.Substring("SUCCESS:".Length);
                    long.TryParse(tmpStatString, out returnresult);
                    // SetStatisticWebID is called only when the ID changes, so a repeat upload
                    // that returns the same ID writes back nothing but the synced flag.
                    if (statistic.StatisticWebID != returnresult)
                        statistic.SetStatisticWebID(RequestingUser, returnresult);
                    statistic.SetIsSyncedFlag(RequestingUser, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//UpdateStatistic

        /// <summary>
        /// Sends the member list of a combination graph: the MatchScales setting, plus the company
        /// web ID, statistic web ID and ShiftLeftDays for each of four member slots. A statistic
        /// whose GraphType is not Combination returns -1 at once, with no request. Members are
        /// looked up in statsOnServer by local StatisticID, so their web IDs come from that copy
        /// and not from the member objects held in the settings. The reply is handled as in
        /// UpdateStatistic: the returned number becomes stat's web ID and stat is marked synced.
        /// </summary>
        public long UpdateStatisticCombo(Statistic stat, SyncCompany servercomp)
        {
            long returnresult = -1;

            string returnstring = "";
            string tmpWarn = "";
            string postdatatopass = "";

            if (stat.GraphType != Statistic.StatGraphType.Combination) return returnresult;

            try
            {
                string cmd = "";

                cmd = "UpdateComboSubStats";

                // A slot's two IDs stay 0 when it is empty, when its statistic has no local ID,
                // when the statsOnServer copy lacks a web ID for the statistic or its company, or
                // when the company or the statistic has web access turned off.
                long CWEBID1 = 0;
                long CWEBID2 = 0;
                long CWEBID3 = 0;
                long CWEBID4 = 0;

                long SWEBID1 = 0;
                long SWEBID2 = 0;
                long SWEBID3 = 0;
                long SWEBID4 = 0;

                // Slot 1; slots 2 to 4 repeat the same steps. For example, a member found with
                // StatisticWebID 55 in company 9, with both web-enabled, gives CWEB1ID 9 and SW1ID
                // 55. The same member with EnableWebAccess false sends 0 and 0 but still sends its
                // day shift.
                if (stat.CombinationGraphSettings.CombinationGraphMember1.Statistic != null &&
                    stat.CombinationGraphSettings.CombinationGraphMember1.Statistic.StatisticID > 0)
                {
                    Statistic compStat1 = statsOnServer.FindByID(stat.CombinationGraphSettings.CombinationGraphMember1.Statistic.StatisticID);
                    if (compStat1 == null
                        || compStat1.StatisticWebID <= 0
                        || compStat1.ParentCompany.CompanyWebID <= 0)
                    {
                        // Adds a line of the form company name, colon, statistic name to tmpWarn.
                        // The names come from the member's own objects because compStat1 may be
                        // null on this branch.
                        tmpWarn =
                        tmpWarn + 
                        stat.CombinationGraphSettings.CombinationGraphMember1.Statistic.ParentCompany.Name + ": " +
                        stat.CombinationGraphSettings.CombinationGraphMember1.Statistic.Name + "\r\n";
                    }
                    else
                    {
                        // A synced member with web access off at either level is not added to
                        // tmpWarn; its slot just keeps its zeros.
                        if (compStat1.ParentCompany.EnableWebAccess && compStat1.EnableWebAccess)
                        {
                            CWEBID1 = compStat1.ParentCompany.CompanyWebID;
                            SWEBID1 = compStat1.StatisticWebID;
                        }
                    }
                }
 
                // Slot 2, resolved exactly like slot 1.
                if (stat.CombinationGraphSettings.CombinationGraphMember2.Statistic != null &&
                    stat.CombinationGraphSettings.CombinationGraphMember2.Statistic.StatisticID > 0)
                {
                    Statistic compStat2 = statsOnServer.FindByID(stat.CombinationGraphSettings.CombinationGraphMember2.Statistic.StatisticID);
                        
                    if (compStat2 == null
                        || compStat2.StatisticWebID <= 0
                        || compStat2.ParentCompany.CompanyWebID <= 0)
                    {
                        tmpWarn =
                        tmpWarn + 
                        stat.CombinationGraphSettings.CombinationGraphMember2.Statistic.ParentCompany.Name + ": " +
                        stat.CombinationGraphSettings.CombinationGraphMember2.Statistic.Name + "\r\n";
                    }
                    else
                    {
                        if (compStat2.ParentCompany.EnableWebAccess && compStat2.EnableWebAccess)
                        {
                            CWEBID2 = compStat2.ParentCompany.CompanyWebID;
                            SWEBID2 = compStat2.StatisticWebID;
                        }
                    }
                }

                // Slot 3, resolved exactly like slot 1.
                if (stat.CombinationGraphSettings.CombinationGraphMember3.Statistic != null &&
                    stat.CombinationGraphSettings.CombinationGraphMember3.Statistic.StatisticID > 0)
                {
                    Statistic compStat3 = statsOnServer.FindByID(stat.CombinationGraphSettings.CombinationGraphMember3.Statistic.StatisticID);

                    if (compStat3 == null
                        || compStat3.StatisticWebID <= 0
                        || compStat3.ParentCompany.CompanyWebID <= 0)
                    {
                        tmpWarn =
                        tmpWarn + 
                        stat.CombinationGraphSettings.CombinationGraphMember3.Statistic.ParentCompany.Name + ": " +
                        stat.CombinationGraphSettings.CombinationGraphMember3.Statistic.Name + "\r\n";
                    }
                    else
                    {
                        if (compStat3.ParentCompany.EnableWebAccess && compStat3.EnableWebAccess)
                        {
                            CWEBID3 = compStat3.ParentCompany.CompanyWebID;
                            SWEBID3 = compStat3.StatisticWebID;
                        }
                    }
                }
                
                // Slot 4, resolved exactly like slot 1.
                if (stat.CombinationGraphSettings.CombinationGraphMember4.Statistic != null &&
                    stat.CombinationGraphSettings.CombinationGraphMember4.Statistic.StatisticID > 0)
                {
                    Statistic compStat4 = statsOnServer.FindByID(stat.CombinationGraphSettings.CombinationGraphMember4.Statistic.StatisticID);

                    if (compStat4 == null
                        || compStat4.StatisticWebID <= 0
                        || compStat4.ParentCompany.CompanyWebID <= 0)
                    {
                        tmpWarn =
                        tmpWarn + 
                        stat.CombinationGraphSettings.CombinationGraphMember4.Statistic.ParentCompany.Name + ": " +
                        stat.CombinationGraphSettings.CombinationGraphMember4.Statistic.Name + "\r\n";
                    }
                    else
                    {
                        if (compStat4.ParentCompany.EnableWebAccess && compStat4.EnableWebAccess)
                        {
                            CWEBID4 = compStat4.ParentCompany.CompanyWebID;
                            SWEBID4 = compStat4.StatisticWebID;
                        }
                    }
                }

                // ShiftLeftDays is sent for every slot, even one whose IDs stayed 0. stat's own
                // StatisticWebID is sent as it stands now, so it is 0 when this statistic has no
                // web ID yet.
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 stat.ParentCompany.CompanyWebID.ToString() +
                                 "§§SWID‡‡" +
                                 stat.StatisticWebID.ToString() +
                                 "§§SCID‡‡" +
                                 stat.StatisticID.ToString() +
                                 "§§MSCALES‡‡" +
                                 stat.CombinationGraphSettings.MatchScales.ToString() +
                                 "§§CWEB1ID‡‡" +
                                 CWEBID1.ToString() +
                                 "§§SW1ID‡‡" +
                                 SWEBID1.ToString() +
                                 "§§DAYSP1‡‡" +
                                 stat.CombinationGraphSettings.CombinationGraphMember1.ShiftLeftDays.ToString() +
                                 "§§CWEB2ID‡‡" +
                                 CWEBID2.ToString() +
                                 "§§SW2ID‡‡" +
                                 SWEBID2.ToString() +
                                 "§§DAYSP2‡‡" +
                                 stat.CombinationGraphSettings.CombinationGraphMember2.ShiftLeftDays.ToString() +
                                 "§§CWEB3ID‡‡" +
                                 CWEBID3.ToString() +
                                 "§§SW3ID‡‡" +
                                 SWEBID3.ToString() +
                                 "§§DAYSP3‡‡" +
                                 stat.CombinationGraphSettings.CombinationGraphMember3.ShiftLeftDays.ToString() +
                                 "§§CWEB4ID‡‡" +
                                 CWEBID4.ToString() +
                                 "§§SW4ID‡‡" +
                                 SWEBID4.ToString() +
                                 "§§DAYSP4‡‡" +
                                 stat.CombinationGraphSettings.CombinationGraphMember4.ShiftLeftDays.ToString();

                returnstring = WebService.SubmitCommand(postdatatopass);

                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    // Parsed as in UpdateStatistic: the number after SUCCESS: replaces stat's web
                    // ID only if it differs, and an unparsable rest gives 0.
                    string tmpStatString = returnstring.Substring("SUCCESS:".Length);
                    long.TryParse(tmpStatString, out returnresult);
                    if (stat.StatisticWebID != returnresult)
                        stat.SetStatisticWebID(RequestingUser, returnresult);
                    stat.SetIsSyncedFlag(RequestingUser, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//UpdateStatisticCombo

        /// <summary>
        /// Deletes a statistic on the server by company web ID and statistic web ID, with neither
        /// ID checked before sending. Returns 0 on SUCCESS, -1 on a reply with neither prefix, and
        /// throws on ERROR.
        /// </summary>
        public long RemoveStatistic(long CompanyWebID, long StatisticWebID)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            try
            {
                string cmd = "";

                cmd = "RemoveStatistic";
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 CompanyWebID.ToString() +
                                 "§§SWID‡‡" +
                                 StatisticWebID.ToString();

                returnstring = WebService.SubmitCommand(postdatatopass);

                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    returnresult = 0;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//RemoveStatistic
        #endregion
 
        #region GROUP FUNCTIONS
        /// <summary>
        /// Uploads a group's own fields and its member statistics, and returns the group web ID
        /// from the server, writing it back and marking the group synced. webenabledstats maps
        /// local statistic IDs to uploaded web IDs. Only members found there with both IDs positive
        /// are listed, so a statistic without a web ID is left out of what the server receives.
        /// owninguser counts only for user-customized groups.
        /// </summary>
        public long UpdateGroup(Group group, SyncStatistics webenabledstats, User owninguser)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            try
            {
                string cmd = "UpdateGroup";

                // UWID carries the owner's web ID only when all three conditions hold: an owner is
                // given, the owner has a web ID, and the group is user-customized. For example, a
                // group that is not customized sends UWID 0 even when its owner has web ID 31.
                long userwebid = 0;
                if (owninguser != null
                    && owninguser.UserWebID > 0
                    && group.IsUserCustomized)
                    userwebid = owninguser.UserWebID;

                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 group.ParentCompany.CompanyWebID.ToString() +
                                 "§§GWID‡‡" +
                                 group.GroupWebID.ToString() +
                                 "§§GCID‡‡" +
                                 group.GroupID.ToString() +
                                 "§§GNAME‡‡" +
                                 group.GroupName +
                                 "§§DESC‡‡" +
                                 group.Description +
                                 "§§UWID‡‡" +
                                 userwebid.ToString() +
                                 "§§EW‡‡" +
                                 group.EnableWebAccess.ToString() +
                                 "§§UD‡‡" +
                                 group.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                // Each accepted member adds its own ®®SWID/SCID section after the group fields. A
                // group of three statistics, one of them not in webenabledstats, yields two
                // sections; an empty group sends only the header and group fields.
                foreach (Statistic stat in group.Statistics)
                {
                    SyncStatistic dbStat = webenabledstats.Find(stat.StatisticID);
                    if (dbStat != null
                        && dbStat.StatisticID > 0
                        && dbStat.StatisticWebID > 0)
                    {
                        postdatatopass = postdatatopass +
                                         "®®SWID‡‡" +
                                         dbStat.StatisticWebID.ToString() +
                                         "§§SCID‡‡" +
                                         dbStat.StatisticID.ToString();
                    }
                }

                returnstring = WebService.SubmitCommand(postdatatopass);

                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    // The number after SUCCESS: is the group web ID. SetGroupWebID runs only when
                    // that ID changes, while the synced flag is set on every success.
                    string tmpStatString = returnstring.Substring("SUCCESS:".Length);
                    long.TryParse(tmpStatString, out returnresult);
                    if (group.GroupWebID != returnresult)
                        group.SetGroupWebID(RequestingUser, returnresult);
                    group.SetIsSyncedFlag(RequestingUser, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//UpdateGroup

        /// <summary>
        /// Deletes one group on the server by company web ID and group web ID, with the same reply
        /// handling as RemoveStatistic: 0 on SUCCESS, -1 on an unrecognised reply, an exception on
        /// ERROR.
        /// </summary>
        public long RemoveGroup(long CompanyWebID, long GroupWebID)
        {
            long returnresult = -1;

            string returnstring = "";
            string postdatatopass = "";

            try
            {
                string cmd = "";

                cmd = "RemoveGroup";
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 CompanyWebID.ToString() +
                                 "§§GWID‡‡" +
                                 GroupWebID.ToString();

                returnstring = WebService.SubmitCommand(postdatatopass);

                if (returnstring.StartsWith("ERROR:"))
                {
                    throw new Exception(returnstring);
                }
                else if (returnstring.StartsWith("SUCCESS:"))
                {
                    returnresult = 0;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnresult;
        }//RemoveGroup
        #endregion

        #region VALUE FUNCTIONS
        /// <summary>
        /// Replaces the stored values of one statistic on the server. It loads every entry between
        /// the SQL Server minimum and maximum dates and encodes each as a ¶¶ segment. It cuts the
        /// segments into chunks once the buffer passes uploadsizelimit and sends each chunk behind
        /// the same header. Only the first request carries CLRVALS‡‡1 and the rest carry 0. After
        /// the last chunk every loaded entry is flagged synced; on any failure the error counters
        /// are raised and the exception is rethrown without setting those flags.
        /// </summary>
        public long UpdateValuesAll(Statistic stat)
        {
            // returnresult ends as the number parsed from the SUCCESS reply to the last chunk
            // sent, or 0 on the early return.
            long returnresult = -1;
            long tmpresult = -1;

            string returnstring = "";
            System.Text.StringBuilder postdatasegments = new System.Text.StringBuilder(60000);
            // Chunks are keyed 0, 1, 2 and so on in the order they fill up, which is also the
            // order the send loop reads them.
            Dictionary<int, string> tmpValSegmentcol = new Dictionary<int, string>();
            string postdatatopass = "";
            string cmd = "UpdateValuesAll";

            try
            {
                // <<<CLEARVALUESFLAG>>> is a placeholder that the send loop replaces for each
                // request. It must stay in this header, because the CLRVALS pair appears only
                // where Replace finds it.
                postdatatopass = "ACT‡‡SUB§§CMD‡‡" +
                                 cmd +
                                 "§§AU‡‡" +
                                 Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                 "§§AWID‡‡" +
                                 localaccount.WebAccountID.ToString() +
                                 "©©CWID‡‡" +
                                 stat.ParentCompany.CompanyWebID.ToString() +
                                 "§§SWID‡‡" +
                                 stat.StatisticWebID.ToString() +
                                 "§§SCID‡‡" +
                                 stat.StatisticID.ToString() +
                                 "<<<CLEARVALUESFLAG>>>";
                // ®® closes the header; each value segment then opens with its own ¶¶ marker.
                postdatatopass = postdatatopass + "®®";

                // The full date range means every stored entry is loaded and sent on each call,
                // not only the changed ones.
                stat.Entries.LoadEntries(RequestingUser, ProjectConstants.SQL_SERVER_MINIMUM_DATE, ProjectConstants.SQL_SERVER_MAXIMUM_DATE, false);

                // An inactive statistic, or one with no entries, returns 0 without sending a
                // request. The server values are then neither cleared nor replaced, and no entry
                // is marked synced.
                if (stat.Entries.Count == 0 || !stat.IsActive)
                {
                    returnresult = 0;
                    return returnresult;
                }

                // Passes the statistic name to showmessage once before encoding; the send loop
                // adds a dot after each chunk.
                showmessage("{0}", stat.Name, "");

                // Entries of another statistic, or with a null StatisticValue, add no segment, but
                // they still get the size check below and the synced flag at the end.
                foreach (object tE in stat.Entries)
                {
                    Entry entry = (Entry)tE;

                    if (entry != null &&
                        entry.StatisticID == stat.StatisticID &&
                        entry.StatisticValue != null)
                    {
                        string tmpVal = "";
                        if (entry.StatisticValue != null)
                            tmpVal = entry.Value.ToString(serverProvider);
                        // When the value text is empty, the segment leaves out CD, UD and N, and
                        // the entry date is not moved to end of day.
                        if (tmpVal == "")
                        {
                            postdatasegments.Append(
                                "¶¶SID‡‡" +
                                stat.StatisticWebID.ToString() +
                                "§§SCID‡‡" +
                                stat.StatisticID.ToString() +
                                "§§VD‡‡" +
                                entry.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                                "§§P‡‡" +
                                ((int)entry.Period).ToString() +
                                "§§V‡‡" +
                                tmpVal);
                        }
                        else
                        {
                            // For periodic statistics, every value must sit at the end-of-day time
                            // of its date. An entry stamped earlier in the day is deleted, moved
                            // to its date plus ENDOFDAY_TIME and saved again before being sent.
                            // The stored record and the uploaded one therefore carry the same
                            // date. Real-time statistics keep their exact timestamp.
                            if (stat.Period != Statistic.StatPeriodType.RealTime)
                            {
                                // Only the hour and minute are tested, so 23:59:30 is left as it
                                // is while 23:30 or 08:59 is moved; seconds never cause a move on
                                // their own.
                                if (entry.EntryDate.Hour < 23 || entry.EntryDate.Minute < 59)
                                {
                                    // Delete runs before EntryDate changes and SaveForSync runs
                                    // after it, so the stored entry is removed under its old date
                                    // and written again under the new one.
                                    entry.Delete(RequestingUser, stat);
                                    entry.EntryDate = entry.EntryDate.Date + ProjectConstants.ENDOFDAY_TIME;
                                    entry.SaveForSync(RequestingUser, stat);
                                }
                            }
                            // A full segment carries the value date, create date, last update
                            // date, the period as an integer, the value formatted with
                            // serverProvider, and the note.
                            postdatasegments.Append(
                                "¶¶SID‡‡" +
                                stat.StatisticWebID.ToString() +
                                "§§SCID‡‡" +
                                stat.StatisticID.ToString() +
                                "§§VD‡‡" +
                                entry.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                                "§§CD‡‡" +
                                entry.CreateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                                "§§UD‡‡" +
                                entry.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                                "§§P‡‡" +
                                ((int)entry.Period).ToString() +
                                "§§V‡‡" +
                                tmpVal +
                                "§§N‡‡" +
                                entry.Note);
                        }
                    }

                    // The check runs after the append, so a chunk also holds the segment that
                    // pushed it past the limit. With a limit of 50,000 and 300-character segments,
                    // the first chunk closes after 167 segments at 50,100 characters.
                    if (postdatasegments.Length > uploadsizelimit)
                    {
                        tmpValSegmentcol.Add(tmpValSegmentcol.Count, postdatasegments.ToString());
                        postdatasegments = new System.Text.StringBuilder(60000);
                    }
                }

                // Any text left under the limit becomes the last chunk. When no segment was
                // appended there is no chunk, the loop below sends nothing, returnresult stays -1,
                // and the entries are still flagged synced.
                if (postdatasegments.Length > 0)
                    tmpValSegmentcol.Add(tmpValSegmentcol.Count, postdatasegments.ToString());

                // With three chunks, requests 0, 1 and 2 carry CLRVALS 1, 0 and 0, so the clear
                // flag goes out only with the first batch. An ERROR reply throws out of the loop,
                // so later chunks are sent only after the earlier ones succeed.
                for (int i = 0; i < tmpValSegmentcol.Count; i++)
                {
                    string tmppostdatatopass = "";
                    if (i == 0)
                        tmppostdatatopass = postdatatopass.Replace("<<<CLEARVALUESFLAG>>>", "§§CLRVALS‡‡1") +
                                            tmpValSegmentcol[i];
                    else
                        tmppostdatatopass = postdatatopass.Replace("<<<CLEARVALUESFLAG>>>", "§§CLRVALS‡‡0") +
                                            tmpValSegmentcol[i];
                    returnstring = WebService.SubmitCommand(tmppostdatatopass);

                    if (returnstring.StartsWith("ERROR:"))
                    {
                        throw new Exception(returnstring);
                    }
                    else if (returnstring.StartsWith("SUCCESS:"))
                    {
                        string tmpStatString = returnstring.Substring("SUCCESS:".Length);
                        // Each chunk's parsed number overwrites returnresult, so only the last
                        // reply decides the return value.
                        long.TryParse(tmpStatString, out returnresult);
                        tmpresult = tmpresult + returnresult;
                    }

                    // Reports one dot per chunk after its reply has been checked.
                    showmessage(".", "", "");
                }

                // Reached only after every chunk was accepted. It flags each loaded entry,
                // including those the filter above skipped.
                foreach (object tE in stat.Entries)
                {
                    Entry entry = (Entry)tE;
                    entry.SetIsSyncedFlag(RequestingUser, true);
                }
            }
            catch (Exception ex)
            {
                // Counts the failure and adds "UpdateValuesAll: message" as a new line to
                // errorText before rethrowing. The other methods here only rethrow.
                totalErrorCount = totalErrorCount + 1;
                errorText = errorText + cmd + ": " + ex.Message + "\r\n";
                throw ex;
            }

            return returnresult;
        }//UpdateValuesAll
        #endregion
    }//Class: WebConnect
}//Namespace
