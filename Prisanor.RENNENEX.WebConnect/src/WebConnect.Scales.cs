/*
 * Exchanges graph quota and scale data with a web service for the local account, using a delimited
 * text protocol. Each outgoing command is a chain of key‡‡value pairs joined by §§, and ©©
 * separates the account block from the command parameters. Replies are split into records and then
 * into key/value pairs. RequestQuotasSince turns its reply into a Quotas collection.
 * RequestChangedScales merges newer remote scale settings into matching local statistics and saves
 * them. RemoveChangedScales sends the same cut-off under its own command, and UpdateGraphScale
 * uploads one statistic's settings and returns the number in the reply.
 */
using System;
using System.Text;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.WebConnect
{
    public partial class WebConnect : IDisposable
    {
        //Quota Methods
        public Quotas RequestQuotasSince(SyncCompany company, DateTime changedsince)
        {
            // Builds one Quota per well-formed record in the reply; records that fail the checks
            // further down are dropped silently rather than raising an error.
            Quotas RetVal = new Quotas();
            string RetCommand = "";
            string SCommand = "";

            try
            {
                // With no web account ID (zero or less) nothing is sent and the empty collection
                // is returned, so an unlinked account looks the same as "nothing changed".
                if (this.localaccount.WebAccountID > 0)
                {
                    SCommand = "";
                    string Command = "QuotasChangedSince";

                    // The password is sent as Base64 of its UTF-16 little-endian bytes
                    // (Encoding.Unicode), and a null WebUploadPassword makes GetBytes throw before
                    // anything is sent. The cut-off date uses the fixed "yyyy-MM-dd HH:mm:ss.fff"
                    // pattern with serverProvider, so the text does not depend on the local
                    // culture.
                    SCommand = "ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" + Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "©©CWID‡‡" + company.CompanyWebID.ToString() + "§§DS‡‡" + changedsince.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);



                    RetCommand = WebService.RequestCommand(SCommand);
                    // An "ERROR:" prefix is the failure signal, and the whole reply becomes the
                    // exception message. Any other reply is treated as data; an empty one simply
                    // yields no records.
                    if (RetCommand.StartsWith("ERROR:"))
                        throw new Exception(RetCommand);

                    // The outer split yields one string per quota record and the inner split
                    // yields that record's key/value pairs. RemoveEmptyEntries skips empty pieces,
                    // such as those left by a trailing separator.
                    string[] quotalist = RetCommand.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in quotalist)
                    {
                        Quota Quota = new Quota();
                        // These defaults apply when a key is absent: SID 0 rejects the record, PID
                        // 1 is kept, both dates stay DateTime.MinValue and QV stays 0.
                        long SID = 0;
                        int PID = 1;
                        DateTime ED = new DateTime();
                        Decimal QV = 0;
                        DateTime UD = new DateTime();
                        string[] variables = s.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string v in variables)
                        {
                            // StringSplitOptions.None keeps an empty value, so "QV" followed by
                            // the separator and nothing gives two parts with values[1] == "". A
                            // pair with no value separator at all gives one part and is ignored.
                            string[] values = v.Split(splitvalues, StringSplitOptions.None);
                            if (values.Length > 1)
                            {
                                switch (values[0])
                                {
                                    case "SWID":
                                        long.TryParse(values[1], out SID);
                                        break;
                                    case "P":
                                        // A present but non-numeric P makes TryParse write 0,
                                        // which the range check below rejects. A missing P keeps
                                        // the default of 1.
                                        int.TryParse(values[1], out PID);
                                        break;
                                    case "ED":
                                        // A failed parse sets ED to DateTime.MinValue.
                                        // NoCurrentDateDefault makes a time-only string land on 1
                                        // January of year 1 instead of today's date.
                                        DateTime.TryParse(values[1], serverProvider, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out ED);
                                        break;
                                    case "QV":
                                        // A blank QV becomes -9999999, which keeps it apart from a
                                        // missing key (0). An unparseable non-empty value also
                                        // ends as 0, because TryParse writes the default on
                                        // failure.
                                        if (values[1] == "")
                                            QV = -9999999;
                                        else
                                            Decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out QV);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(values[1], serverProvider, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out UD);
                                        break;
                                }
                            }
                        }
                        // A record is kept only with a positive statistic web ID and a period from
                        // 1 to 7. For example, SWID 15 with P 3 passes, while SWID 15 with P 0 or
                        // P 8 is dropped.
                        if (SID > 0 && PID > 0 && PID <= 7)
                        {
                            Quota.StatisticID = SID;
                            Quota.EndingDate = ED;
                            Quota.Period = (Statistic.StatPeriodType)PID;
                            Quota.Value = QV;
                            Quota.LastUpdateDate = UD;

                            // Every accepted record is added as its own Quota; duplicate records
                            // in the reply are not merged.
                            RetVal.Add(Quota);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return RetVal;

        }
        //Graph Scale/Status Changes
        private int RequestChangedScales(DateTime BeforeTime)
        {
            // RetVal only collects scale records that matched a local statistic. Its count is the
            // method's result, and it includes matches whose remote data was older and therefore
            // not applied.
            SyncScaleSettings RetVal = new SyncScaleSettings();
            string RetCommand = "";
            string SCommand = "";

            try
            {
                // Same account guard as the quota request: no request is made when WebAccountID is
                // zero or less, and the result is 0.
                if (this.localaccount.WebAccountID > 0)
                {
                    SCommand = "";
                    string Command = "GetChangedScales";

                    // Unlike the quota request, BeforeTime is formatted with serverProvider's
                    // default pattern rather than an explicit one. RemoveChangedScales builds its
                    // cut-off the same way, so both send the same text for a given time.
                    SCommand = "ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" + Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "©©BT‡‡" + BeforeTime.ToString(serverProvider);

                    // Any reply not starting with "ERROR:" is parsed as scale records, split the
                    // same way as quota records.
                    RetCommand = WebService.RequestCommand(SCommand);
                    if (RetCommand.StartsWith("ERROR:"))
                        throw new Exception(RetCommand);

                    string[] scalelist = RetCommand.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in scalelist)
                    {
                        Statistic.GraphScaleSetting RemoteScale = new Statistic.GraphScaleSetting();
                        // Each record starts from these defaults. A period whose keys are all
                        // missing ends up with zero top, bottom and unit, 10 divisions and
                        // auto-scale on.
                        long SCID = 0;
                        long SWID = 0;
                        decimal DTop = 0;
                        decimal DBottom = 0;
                        decimal DDivisionUnit = 0;
                        int DDivisions = 10;
                        bool DAutoScale = true;
                        decimal WTop = 0;
                        decimal WBottom = 0;
                        decimal WDivisionUnit = 0;
                        int WDivisions = 10;
                        bool WAutoScale = true;
                        decimal BTop = 0;
                        decimal BBottom = 0;
                        decimal BDivisionUnit = 0;
                        int BDivisions = 10;
                        bool BAutoScale = true;
                        decimal STop = 0;
                        decimal SBottom = 0;
                        decimal SDivisionUnit = 0;
                        int SDivisions = 10;
                        bool SAutoScale = true;
                        decimal MTop = 0;
                        decimal MBottom = 0;
                        decimal MDivisionUnit = 0;
                        int MDivisions = 10;
                        bool MAutoScale = true;
                        decimal QTop = 0;
                        decimal QBottom = 0;
                        decimal QDivisionUnit = 0;
                        int QDivisions = 10;
                        bool QAutoScale = true;
                        decimal YTop = 0;
                        decimal YBottom = 0;
                        decimal YDivisionUnit = 0;
                        int YDivisions = 10;
                        bool YAutoScale = true;
                        DateTime UD = new DateTime();
                        // Apart from SCID, SWID and UD, each key is a period letter (D, W, B, S,
                        // M, Q, Y) followed by T for top, B for bottom, U for units per division,
                        // V for divisions or A for auto-scale.
                        string[] variables = s.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string v in variables)
                        {
                            // Unlike the quota parser, this split drops empty entries. A key with
                            // a blank value therefore yields one part, fails the length check and
                            // keeps its default; for example, "DV" with an empty value leaves
                            // DDivisions at 10.
                            string[] values = v.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (values.Length > 1)
                            {
                                switch (values[0])
                                {
                                    case "SCID":
                                        long.TryParse(values[1], out SCID);
                                        break;
                                    case "SWID":
                                        long.TryParse(values[1], out SWID);
                                        break;
                                    case "DT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out DTop);
                                        break;
                                    case "DB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out DBottom);
                                        break;
                                    case "DU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out DDivisionUnit);
                                        break;
                                    case "DV":
                                        // Division counts are parsed with the current culture
                                        // rather than serverProvider. A non-numeric value sets the
                                        // count to 0.
                                        int.TryParse(values[1], out DDivisions);
                                        break;
                                    case "DA":
                                        // bool.TryParse accepts "True" or "False" in any letter
                                        // case, which matches what UpdateGraphScale sends via
                                        // bool.ToString. Any other text sets the flag to false.
                                        bool.TryParse(values[1], out DAutoScale);
                                        break;
                                    case "WT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out WTop);
                                        break;
                                    case "WB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out WBottom);
                                        break;
                                    case "WU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out WDivisionUnit);
                                        break;
                                    case "WV":
                                        int.TryParse(values[1], out WDivisions);
                                        break;
                                    case "WA":
                                        bool.TryParse(values[1], out WAutoScale);
                                        break;
                                    case "BT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out BTop);
                                        break;
                                    case "BB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out BBottom);
                                        break;
                                    case "BU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out BDivisionUnit);
                                        break;
                                    case "BV":
                                        int.TryParse(values[1], out BDivisions);
                                        break;
                                    case "BA":
                                        bool.TryParse(values[1], out BAutoScale);
                                        break;
                                    case "ST":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out STop);
                                        break;
                                    case "SB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out SBottom);
                                        break;
                                    case "SU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out SDivisionUnit);
                                        break;
                                    case "SV":
                                        int.TryParse(values[1], out SDivisions);
                                        break;
                                    case "SA":
                                        bool.TryParse(values[1], out SAutoScale);
                                        break;
                                    case "MT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out MTop);
                                        break;
                                    case "MB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out MBottom);
                                        break;
                                    case "MU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out MDivisionUnit);
                                        break;
                                    case "MV":
                                        int.TryParse(values[1], out MDivisions);
                                        break;
                                    case "MA":
                                        bool.TryParse(values[1], out MAutoScale);
                                        break;
                                    case "QT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out QTop);
                                        break;
                                    case "QB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out QBottom);
                                        break;
                                    case "QU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out QDivisionUnit);
                                        break;
                                    case "QV":
                                        int.TryParse(values[1], out QDivisions);
                                        break;
                                    case "QA":
                                        bool.TryParse(values[1], out QAutoScale);
                                        break;
                                    case "YT":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out YTop);
                                        break;
                                    case "YB":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out YBottom);
                                        break;
                                    case "YU":
                                        decimal.TryParse(values[1], System.Globalization.NumberStyles.Any, serverProvider, out YDivisionUnit);
                                        break;
                                    case "YV":
                                        int.TryParse(values[1], out YDivisions);
                                        break;
                                    case "YA":
                                        bool.TryParse(values[1], out YAutoScale);
                                        break;
                                    case "UD":
                                        // UD decides below whether the remote settings win. An
                                        // unparseable date leaves DateTime.MinValue, which is
                                        // never later than a local date, so such a record can't
                                        // overwrite local settings.
                                        DateTime.TryParse(values[1], serverProvider, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out UD);
                                        break;
                                }
                            }
                        }
                        // Records without a positive web ID are skipped. A match needs both parts:
                        // the local ID SCID finds the statistic and SWID confirms it, so a local
                        // ID pointing at a different web statistic is left untouched.
                        if (SWID > 0)
                        {
                            Statistic stat = localcompanies.FindStatByID(SCID);
                            // A null result, meaning no local statistic with that ID, also skips
                            // the record, so it is neither applied nor counted.
                            if (stat != null && stat.StatisticWebID == SWID)
                            {
                                // A statistic without settings gets an empty set first. One whose
                                // date is at or below the SQL Server minimum is filled through
                                // Load, so the comparison below uses stored values rather than a
                                // blank default.
                                if (stat.ScaleSetting == null)
                                    stat.ScaleSetting = new Statistic.GraphScaleSetting();
                                if (stat.ScaleSetting.LastUpdateDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
                                    stat.ScaleSetting.Load(this.RequestingUser, stat);

                                // The seven period blocks are filled from their parsed values;
                                // only the daily block also has its PeriodType assigned here.
                                RemoteScale.DailyScaleSetting.PeriodType = Statistic.StatPeriodType.Daily;
                                RemoteScale.DailyScaleSetting.Top = DTop;
                                RemoteScale.DailyScaleSetting.Bottom = DBottom;
                                RemoteScale.DailyScaleSetting.UnitsPerYDivision = DDivisionUnit;
                                RemoteScale.DailyScaleSetting.VerticalDivisions = (short)DDivisions;
                                RemoteScale.DailyScaleSetting.IsAutoScale = DAutoScale;

                                RemoteScale.WeeklyScaleSetting.Top = WTop;
                                RemoteScale.WeeklyScaleSetting.Bottom = WBottom;
                                RemoteScale.WeeklyScaleSetting.UnitsPerYDivision = WDivisionUnit;
                                RemoteScale.WeeklyScaleSetting.VerticalDivisions = (short)WDivisions;
                                RemoteScale.WeeklyScaleSetting.IsAutoScale = WAutoScale;

                                RemoteScale.BiWeeklyScaleSetting.Top = BTop;
                                RemoteScale.BiWeeklyScaleSetting.Bottom = BBottom;
                                RemoteScale.BiWeeklyScaleSetting.UnitsPerYDivision = BDivisionUnit;
                                RemoteScale.BiWeeklyScaleSetting.VerticalDivisions = (short)BDivisions;
                                RemoteScale.BiWeeklyScaleSetting.IsAutoScale = BAutoScale;

                                RemoteScale.SemiMonthlyScaleSetting.Top = STop;
                                RemoteScale.SemiMonthlyScaleSetting.Bottom = SBottom;
                                RemoteScale.SemiMonthlyScaleSetting.UnitsPerYDivision = SDivisionUnit;
                                RemoteScale.SemiMonthlyScaleSetting.VerticalDivisions = (short)SDivisions;
                                RemoteScale.SemiMonthlyScaleSetting.IsAutoScale = SAutoScale;

                                RemoteScale.MonthlyScaleSetting.Top = MTop;
                                RemoteScale.MonthlyScaleSetting.Bottom = MBottom;
                                RemoteScale.MonthlyScaleSetting.UnitsPerYDivision = MDivisionUnit;
                                RemoteScale.MonthlyScaleSetting.VerticalDivisions = (short)MDivisions;
                                RemoteScale.MonthlyScaleSetting.IsAutoScale = MAutoScale;

                                RemoteScale.QuarterlyScaleSetting.Top = QTop;
                                RemoteScale.QuarterlyScaleSetting.Bottom = QBottom;
                                RemoteScale.QuarterlyScaleSetting.UnitsPerYDivision = QDivisionUnit;
                                RemoteScale.QuarterlyScaleSetting.VerticalDivisions = (short)QDivisions;
                                RemoteScale.QuarterlyScaleSetting.IsAutoScale = QAutoScale;

                                RemoteScale.YearlyScaleSetting.Top = YTop;
                                RemoteScale.YearlyScaleSetting.Bottom = YBottom;
                                RemoteScale.YearlyScaleSetting.UnitsPerYDivision = YDivisionUnit;
                                RemoteScale.YearlyScaleSetting.VerticalDivisions = (short)YDivisions;
                                RemoteScale.YearlyScaleSetting.IsAutoScale = YAutoScale;

                                RemoteScale.LastUpdateDate = UD;
                                // StatisticID on the returned scale holds the web ID SWID, not the
                                // local SCID.
                                RemoteScale.StatisticID = SWID;

                                // The remote settings replace the local ones only when their
                                // update date is strictly later. For example, local 10:00 with
                                // remote 10:05 is applied, while equal dates keep the local copy.
                                if(stat.ScaleSetting.LastUpdateDate<RemoteScale.LastUpdateDate)
                                {
                                    stat.ScaleSetting.DailyScaleSetting = RemoteScale.DailyScaleSetting;
                                    stat.ScaleSetting.WeeklyScaleSetting = RemoteScale.WeeklyScaleSetting;
                                    stat.ScaleSetting.BiWeeklyScaleSetting = RemoteScale.BiWeeklyScaleSetting;
                                    stat.ScaleSetting.SemiMonthlyScaleSetting = RemoteScale.SemiMonthlyScaleSetting;
                                    stat.ScaleSetting.MonthlyScaleSetting = RemoteScale.MonthlyScaleSetting;
                                    stat.ScaleSetting.QuarterlyScaleSetting = RemoteScale.QuarterlyScaleSetting;
                                    stat.ScaleSetting.YearlyScaleSetting = RemoteScale.YearlyScaleSetting;
                                    stat.ScaleSetting.ParentStatistic = stat;
                                    stat.ScaleSetting.LastUpdateDate = RemoteScale.LastUpdateDate;

                                    // Saving happens after the remote date has been copied. A
                                    // repeat of the same reply then finds equal dates and leaves
                                    // the setting alone.
                                    stat.ScaleSetting.SaveScalesForSync(RequestingUser);
                                }
                                // The scale is added whether or not it was applied, so the count
                                // reflects matches rather than changes.
                                RetVal.Add(RemoteScale);
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Returns 0 when the account has no web ID, when the reply is empty, or when no record
            // matched a local statistic.
            return RetVal.Count;
        }

        /// <summary>
        /// Sends the RemoveChangedScales command with the same account block and BeforeTime
        /// formatting as RequestChangedScales. It only checks the reply for an "ERROR:" prefix and
        /// returns nothing; with no account web ID no request is made at all.
        /// </summary>
        private void RemoveChangedScales(DateTime BeforeTime)
        {
            string RetCommand = "";
            string SCommand = "";

            try
            {
                if (this.localaccount.WebAccountID > 0)
                {
                    SCommand = "";
                    string Command = "RemoveChangedScales";

                    SCommand = "ACT‡‡REQ§§CMD‡‡" + Command + "§§AU‡‡" + Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "©©BT‡‡" + BeforeTime.ToString(serverProvider);

                    RetCommand = WebService.RequestCommand(SCommand);
                    if (RetCommand.StartsWith("ERROR:"))
                        throw new Exception(RetCommand);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Uploads one statistic's seven period scale settings and their LastUpdateDate using the
        /// SUB action through SubmitCommand. It returns the number after "SUCCESS:" in the reply,
        /// or 0 when the reply has neither prefix or the number doesn't parse.
        /// </summary>
        public long UpdateGraphScale(Statistic stat)
        {
            long RetVal = 0;
            string RetCommand = "";
            string SCommand = "";

            try
            {
                string Command = "";

                Command = "UpdateGraphScale";

                // There is no WebAccountID check here, so the command is sent whatever the account
                // ID. stat, its ParentCompany, its ScaleSetting and all seven period settings must
                // be non-null, or building the string throws and the exception is rethrown. ®®
                // separates the identity block from the settings pairs. Keys match those
                // RequestChangedScales reads, and decimals and the date use serverProvider.
                SCommand = "ACT‡‡SUB§§CMD‡‡" + Command + "§§AU‡‡" + Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "©©CWID‡‡" + stat.ParentCompany.CompanyWebID.ToString() + "§§SWID‡‡" + stat.StatisticWebID.ToString() + "§§SCID‡‡" + stat.StatisticID.ToString() +
                "®®DA‡‡" + stat.ScaleSetting.DailyScaleSetting.IsAutoScale.ToString() + "§§DT‡‡" + stat.ScaleSetting.DailyScaleSetting.Top.ToString(serverProvider) + "§§DB‡‡" + stat.ScaleSetting.DailyScaleSetting.Bottom.ToString(serverProvider) + "§§DV‡‡" + stat.ScaleSetting.DailyScaleSetting.VerticalDivisions.ToString() + "§§DU‡‡" + stat.ScaleSetting.DailyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§WA‡‡" + stat.ScaleSetting.WeeklyScaleSetting.IsAutoScale.ToString() + "§§WT‡‡" + stat.ScaleSetting.WeeklyScaleSetting.Top.ToString(serverProvider) + "§§WB‡‡" + stat.ScaleSetting.WeeklyScaleSetting.Bottom.ToString(serverProvider) + "§§WV‡‡" + stat.ScaleSetting.WeeklyScaleSetting.VerticalDivisions.ToString() + "§§WU‡‡" + stat.ScaleSetting.WeeklyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§BA‡‡" + stat.ScaleSetting.BiWeeklyScaleSetting.IsAutoScale.ToString() + "§§BT‡‡" + stat.ScaleSetting.BiWeeklyScaleSetting.Top.ToString(serverProvider) + "§§BB‡‡" + stat.ScaleSetting.BiWeeklyScaleSetting.Bottom.ToString(serverProvider) + "§§BV‡‡" + stat.ScaleSetting.BiWeeklyScaleSetting.VerticalDivisions.ToString() + "§§BU‡‡" + stat.ScaleSetting.BiWeeklyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§SA‡‡" + stat.ScaleSetting.SemiMonthlyScaleSetting.IsAutoScale.ToString() + "§§ST‡‡" + stat.ScaleSetting.SemiMonthlyScaleSetting.Top.ToString(serverProvider) + "§§SB‡‡" + stat.ScaleSetting.SemiMonthlyScaleSetting.Bottom.ToString(serverProvider) + "§§SV‡‡" + stat.ScaleSetting.SemiMonthlyScaleSetting.VerticalDivisions.ToString() + "§§SU‡‡" + stat.ScaleSetting.SemiMonthlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§MA‡‡" + stat.ScaleSetting.MonthlyScaleSetting.IsAutoScale.ToString() + "§§MT‡‡" + stat.ScaleSetting.MonthlyScaleSetting.Top.ToString(serverProvider) + "§§MB‡‡" + stat.ScaleSetting.MonthlyScaleSetting.Bottom.ToString(serverProvider) + "§§MU‡‡" + stat.ScaleSetting.MonthlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) + "§§MV‡‡" + stat.ScaleSetting.MonthlyScaleSetting.VerticalDivisions.ToString(serverProvider) +
                "§§QA‡‡" + stat.ScaleSetting.QuarterlyScaleSetting.IsAutoScale.ToString() + "§§QT‡‡" + stat.ScaleSetting.QuarterlyScaleSetting.Top.ToString(serverProvider) + "§§QB‡‡" + stat.ScaleSetting.QuarterlyScaleSetting.Bottom.ToString(serverProvider) + "§§QV‡‡" + stat.ScaleSetting.QuarterlyScaleSetting.VerticalDivisions.ToString() + "§§QU‡‡" + stat.ScaleSetting.QuarterlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§YA‡‡" + stat.ScaleSetting.YearlyScaleSetting.IsAutoScale.ToString() + "§§YT‡‡" + stat.ScaleSetting.YearlyScaleSetting.Top.ToString(serverProvider) + "§§YB‡‡" + stat.ScaleSetting.YearlyScaleSetting.Bottom.ToString(serverProvider) + "§§YV‡‡" + stat.ScaleSetting.YearlyScaleSetting.VerticalDivisions.ToString() + "§§YU‡‡" + stat.ScaleSetting.YearlyScaleSetting.UnitsPerYDivision.ToString(serverProvider) +
                "§§SUD‡‡" + stat.ScaleSetting.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                RetCommand = WebService.SubmitCommand(SCommand);
                // An "ERROR:" reply raises an exception that carries the reply text.
                if (RetCommand.StartsWith("ERROR:"))
                    throw new Exception(RetCommand);
                else if (RetCommand.StartsWith("SUCCESS:"))
                {
                    // For a reply of "SUCCESS:42" the text after the prefix is "42" and RetVal
                    // becomes 42. "SUCCESS:abc" leaves RetVal at 0, because TryParse writes 0 on
                    // failure.
                    string result = RetCommand.Substring("SUCCESS:".Length);
                    long.TryParse(result, out RetVal);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // 0 is also the result for any reply that starts with neither "ERROR:" nor "SUCCESS:".
            return RetVal;

        }

    }
}
