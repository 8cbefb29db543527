/*
 * Exchanges condition writeups and company, user, employee, post, statistic, group and
 * post-assignment lists with a web service, using delimited text messages. Each outgoing message
 * is built by concatenation: a header with the action (SUB or REQ), the command name, the Base64
 * of the account's upload password and the web account id, then "©©" and a body of "key‡‡value"
 * pairs joined by "§§". Writes go through WebService.SubmitCommand and reads through
 * WebService.RequestCommand. A reply starting with "ERROR:" is turned into an exception. Most
 * methods also add to totalErrorCount and errorText before rethrowing. The condition pull saves
 * server records locally, reports newly assigned client ids back in a second message and then
 * applies server deletions, all sharing localaccount, localcompanies, RequestingUser and
 * serverProvider.
 */
namespace Prisanor.RENNENEX.WebConnect
{
    using System;
    using System.Text;
    using System.Globalization;
    using Prisanor.RENNENEX.Platform;
    using Prisanor.RENNENEX.DataAccess;

    public partial class WebConnect : IDisposable
    {

        /// <summary>
        /// Pushes one condition to the server and returns the web id from a "SUCCESS:" reply. It
        /// returns -1 when nothing was sent or the reply has neither prefix, and 0 when the text
        /// after "SUCCESS:" is not a number. Unlike most methods here, a failure is rethrown
        /// without touching totalErrorCount or errorText.
        /// </summary>
        public long UpdateCondition(ConditionWriteup cond) {
            long retId = -1;
            string SendResult = "";
            string text = "";
            try
            {
                // A LastUpdateDate later than the current UTC time is pulled back to one minute
                // before now and saved locally before sending, so the UD value sent is never in
                // the future. For example, a condition stamped tomorrow goes out stamped now minus
                // one minute.
                if (cond.LastUpdateDate > DateTime.UtcNow) {
                    cond.LastUpdateDate = DateTime.UtcNow.AddMinutes(-1);
                    cond.SaveForSync(RequestingUser);
                }
                string command = "";
                command = "UpdateCondition";
                // When a statistic is attached but its company-side web access is off, the whole
                // submit is skipped: no message is sent, the condition is not marked synced and -1
                // is returned. A null statistic does not block the send; it just sends SWID 0.
                bool okToSubmit = true;
                long statisticWebID = 0;
                // A statistic's web id is only used when it is positive, so a statistic not yet on
                // the server is sent as 0.
                if (cond.ParentStatistic != null) {
                    if (!cond.ParentStatistic.EnableWebAccess) {
                        okToSubmit = false;
                        statisticWebID = 0;
                    }
                    else
                        if (cond.ParentStatistic.StatisticWebID > 0)
                            statisticWebID = cond.ParentStatistic.StatisticWebID;
                }
                if (okToSubmit) {
                    // The employee and post parents are optional in the message; each is sent as 0
                    // when missing or not yet given a web id.
                    long employeeWebID = 0;
                    if (cond.ParentEmployee != null) {
                        if (cond.ParentEmployee.EmployeeWebID > 0)
                            employeeWebID = cond.ParentEmployee.EmployeeWebID;
                    }
                    long postWebID = 0;
                    if (cond.ParentPost != null) {
                        if (cond.ParentPost.PostWebID > 0)
                            postWebID = cond.ParentPost.PostWebID;
                    }

                    // The ©© separates the account header from the condition fields. Information
                    // and Steps are sent as Base64 of their UTF-16 bytes, which keeps their
                    // content free of the separators, while Name is sent as it stands. All three
                    // dates use the fixed "yyyy-MM-dd HH:mm:ss.fff" pattern with serverProvider so
                    // the server reads them with one format. CDCID carries the local id and CDWID
                    // the current web id, which is 0 for a condition the server has not seen.
                    text = "ACT‡‡SUB§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CDCID‡‡" + cond.ConditionWriteupID.ToString() +
                            "§§CDWID‡‡" + cond.ConditionWriteupWebID.ToString() +

                            "§§SWID‡‡" + statisticWebID.ToString() +
                            "§§EWID‡‡" + employeeWebID.ToString() +
                            "§§PWID‡‡" + postWebID.ToString() +

                            "§§CDNAME‡‡" + cond.Name +
                            "§§CDINFO‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(cond.Information)) +
                            "§§CDTYPE‡‡" + ((int)cond.ConditionType).ToString() +
                            "§§CDSD‡‡" + cond.StartDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                            "§§CDED‡‡" + cond.GraphEndingDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider) +
                            "§§STEPS‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(cond.Steps)) +

                            "§§UD‡‡" + cond.LastUpdateDate.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                    SendResult = WebService.SubmitCommand(text);
                    // An error reply becomes an exception whose message is the whole reply text,
                    // so callers see the server's wording.
                    if (SendResult.StartsWith("ERROR:")) throw new Exception(SendResult);
                    if (SendResult.StartsWith("SUCCESS:")) {
                        // The web id is the text after the prefix. For example, "SUCCESS:42" gives
                        // retId 42; an unparsable tail leaves retId 0 because TryParse writes 0 on
                        // failure.
                        string strId = SendResult.Substring("SUCCESS:".Length);
                        long.TryParse(strId, out retId);
                        // The local web id is rewritten only when it differs. A new condition sent
                        // with CDWID 0 and answered with "SUCCESS:42" is stored with web id 42, so
                        // later updates address the same server record.
                        if (cond.ConditionWriteupWebID != retId) cond.SetConditionWebID(this.RequestingUser, retId);
                        // Marked synced only after a success reply; an unrecognised reply leaves
                        // the flag as it was.
                        cond.SetIsSyncedFlag(this.RequestingUser, true);
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return retId;
        }

        /// <summary>
        /// Asks the server to delete the condition with the given web id. Returns 0 on a "SUCCESS:"
        /// reply and -1 for any other non-error reply. The local record is not changed here.
        /// </summary>
        public long RemoveCondition(long ConditionWebID) {
            long retId = -1;
            string SendResult = "";
            string text = "";
            try
            {
                string command = "";
                command = "RemoveCondition";

                // The body carries only the web id; no local id is needed to delete on the server.
                text = "ACT‡‡SUB§§CMD‡‡" + command +
                       "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                       "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                       "©©CDWID‡‡" + ConditionWebID.ToString();

                SendResult = WebService.SubmitCommand(text);
                if (SendResult.StartsWith("ERROR:")) throw new Exception(SendResult);
                if (SendResult.StartsWith("SUCCESS:")) retId = 0;
            }
            catch (Exception ex) {
                // Errors are counted and appended as one "RemoveCondition: message" line to
                // errorText, then rethrown to the caller.
                this.totalErrorCount++;
                this.errorText += "RemoveCondition: " + ex.Message + "\r\n";
                throw ex;
            }
            return retId;
        }

        /// <summary>
        /// Pulls conditions the server reports as changed relative to BeforeTime, saves them
        /// locally and applies the server's deletions. The return value counts every change record
        /// and every deletion record read, whether or not it was applied. It returns 0 without any
        /// call when the account has no web id.
        /// </summary>
        private int RequestChangedConditions(DateTime BeforeTime) {
            // Collects the conditions that arrived with client id 0. After saving they have local
            // ids that must be sent back to the server.
            ConditionWriteups Cwups = new ConditionWriteups();
            int ret = 0;
            string RequestResult = "";
            string text = "";
            string command = "GetChangedConditions";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    // BT is written with serverProvider's default DateTime format, not the fixed
                    // pattern UpdateCondition uses for dates.
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©BT‡‡" + BeforeTime.ToString(serverProvider);

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    // The reply is cut into sections with split3: the first section holds changed
                    // condition records and the optional second holds deletions.
                    string[] GrabWebSection = RequestResult.Split(split3, StringSplitOptions.None);

                    // Split always returns at least one element, so the first section is always
                    // read; an empty reply simply yields no records.
                    if (GrabWebSection.Length >= 1)
                    {
                        // Records are separated by split0. Each record holds pairs separated by
                        // split1, and each pair is a key and value separated by splitvalues.
                        string[] GrabWebCons = GrabWebSection[0].Split(split0, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string ConRecord in GrabWebCons)
                        {
                            string ConLine = ConRecord;
                            long remoteConId = 0;
                            long remoteConWebId = 0;
                            long remoteSWId = 0, remoteEWId = 0, remotePWId = 0;
                            string remoteName = "";
                            string remoteInfo = "";
                            // 99 marks "no type given"; a record keeps 99 and is skipped unless a
                            // CDTYPE value parses. A CDTYPE value that fails to parse sets the
                            // type to 0, which passes the later below-99 check.
                            Int16 remoteType = 99;
                            DateTime remoteStartDate = new DateTime();
                            DateTime remoteEndDate = new DateTime();
                            string remoteSteps = "";
                            DateTime remoteLUD = new DateTime();
                            string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string KeyValue in AllValues)
                            {
                                // Empty entries are removed, so a pair with an empty value has
                                // length 1 and is ignored, leaving that field at its default.
                                // Unknown keys fall to default and are ignored.
                                string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                                if (FKV.Length > 1)
                                {
                                    switch (FKV[0])
                                    {
                                        case "CDCID":
                                            long.TryParse(FKV[1], out remoteConId);
                                            break;
                                        case "CDWID":
                                            long.TryParse(FKV[1], out remoteConWebId);
                                            break;
                                        case "EWID":
                                            long.TryParse(FKV[1], out remoteEWId);
                                            break;
                                        case "PWID":
                                            long.TryParse(FKV[1], out remotePWId);
                                            break;
                                        case "SWID":
                                            long.TryParse(FKV[1], out remoteSWId);
                                            break;
                                        case "CDNAME":
                                            remoteName = FKV[1];
                                            break;
                                        case "CDINFO":
                                            // Information and Steps mirror UpdateCondition's
                                            // Base64 of UTF-16. A malformed Base64 value throws
                                            // FormatException, which ends the whole pull. Records
                                            // saved before it stay saved, and the client-id report
                                            // and deletions are not done.
                                            remoteInfo = Encoding.Unicode.GetString(Convert.FromBase64String(FKV[1]));
                                            break;
                                        case "CDTYPE":
                                            Int16.TryParse(FKV[1], out remoteType);
                                            break;
                                        case "CDSD":
                                            // A date that fails to parse leaves DateTime.MinValue,
                                            // since TryParse sets its result to that value on
                                            // failure.
                                            DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out remoteStartDate);
                                            break;
                                        case "CDED":
                                            DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out remoteEndDate);
                                            break;
                                        case "STEPS":
                                            remoteSteps = Encoding.Unicode.GetString(Convert.FromBase64String(FKV[1]));
                                            break;
                                        case "UD":
                                            DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out remoteLUD);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            // A record is used only with a client id of 0 or more (0 meaning the
                            // server has no local id yet), a positive web id, a positive post web
                            // id and a type below 99. For example, CDCID 0, CDWID 42, PWID 5,
                            // CDTYPE 2 is accepted, while the same record without PWID is skipped
                            // but still counted.
                            if (remoteConId >= 0 && remoteConWebId > 0 && remotePWId > 0 && remoteType < 99)
                            {
                                // The company is found by the post's web id first and by the
                                // statistic's web id as a fallback. Records for a missing company,
                                // or one with web access off, are skipped.
                                Company comp = localcompanies.FindByPostWebID(remotePWId);
                                if (comp == null) comp = localcompanies.FindByStatisticWebID(remoteSWId);
                                if (comp != null && comp.EnableWebAccess)
                                {
                                    // The statistic and employee start as empty objects and are
                                    // replaced by the lookup result only when the record carries a
                                    // positive web id for them.
                                    Statistic stat = new Statistic();
                                    if (remoteSWId > 0)
                                    {
                                        stat = comp.StatisticsAll.FindByWebID(remoteSWId);
                                    }
                                    Employee emp = new Employee();
                                    if (remoteEWId > 0)
                                    {
                                        emp = comp.EmployeesAll.FindByWeb(remoteEWId);
                                    }
                                    //Post is required
                                    Post pos = new Post();
                                    // The post lookup replaces the empty Post; the record is saved
                                    // only when the lookup returns an object.
                                    pos = comp.PostsAll.FindByWebID(remotePWId);
                                    if (pos != null)
                                    {
                                        // A fresh object is filled from the record instead of
                                        // loading the existing one, so every stored field comes
                                        // from the server's values, including LastUpdateDate.
                                        ConditionWriteup newCon = new ConditionWriteup();
                                        // The data provider must be set before SaveForSync so the
                                        // save goes to the requesting user's store.
                                        newCon.myDataProvider = this.RequestingUser.myDataProvider;
                                        newCon.ConditionWriteupID = remoteConId;
                                        newCon.ConditionWriteupWebID = remoteConWebId;
                                        newCon.Name = remoteName;
                                        newCon.Information = remoteInfo;
                                        newCon.ConditionType = (ConditionFormulas.Formulas)remoteType;
                                        newCon.ParentStatistic = stat;
                                        newCon.ParentEmployee = emp;
                                        newCon.ParentPost = pos;
                                        newCon.StartDate = remoteStartDate;
                                        newCon.GraphEndingDate = remoteEndDate;
                                        newCon.Steps = remoteSteps;
                                        newCon.LastUpdateDate = remoteLUD;
                                        newCon.SaveForSync(this.RequestingUser); //Will create new ID if needed, no web update though yet
                                        // Only conditions that came with client id 0 are queued.
                                        // Their ids are read after SaveForSync has run, which is
                                        // why the report is built after the loop.
                                        if (remoteConId == 0)
                                        {
                                            Cwups.Add(newCon);
                                        }
                                    }
                                }
                            }
                            // Counted here for every change record, including skipped ones.
                            ret++;
                        }

                        // One SubmitConditionClientIDs message reports all new local ids at once,
                        // as CID/WID pairs joined by "¶¶". For example, two new conditions saved
                        // as client ids 7 and 8 with web ids 42 and 43 give
                        // "CID‡‡7§§WID‡‡42¶¶CID‡‡8§§WID‡‡43".
                        if (Cwups.Count > 0)
                        {
                            // Submit new IDs if needed
                            command = "SubmitConditionClientIDs";
                            text = "ACT‡‡SUB§§CMD‡‡" + command +
                                    "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                                    "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                                    "©©";
                            string ConSection = "";
                            foreach (ConditionWriteup cond in Cwups)
                            {
                                if (ConSection != "") ConSection += "¶¶";
                                ConSection += "CID‡‡" + cond.ConditionWriteupID.ToString() +
                                             "§§WID‡‡" + cond.ConditionWriteupWebID.ToString();
                            }
                            text += ConSection;
                            RequestResult = WebService.SubmitCommand(text);
                            // Only an error reply is acted on. It throws after the local saves are
                            // already done, and the deletion section is then not processed.
                            if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);
                        }

                        if (GrabWebSection.Length >= 2)
                        {
                            //No ClientIDs needed for deleting
                            string[] GrabWebDels = GrabWebSection[1].Split(split0, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string DelRecord in GrabWebDels)
                            {
                                string ConLine = DelRecord;
                                // A deletion record is a web id followed by a date. It is split
                                // without removing empties so the two parts keep their positions.
                                // Each record is counted even if it is malformed.
                                string[] FKV = ConLine.Split(splitvalues, StringSplitOptions.None);
                                ret++;
                                if (FKV.Length > 1)
                                {
                                    long DelwebID = 0;
                                    // Both the web id and the date must parse; otherwise the
                                    // record is silently skipped.
                                    if (long.TryParse(FKV[0], out DelwebID))
                                    {
                                        DateTime DelUtcDate = new DateTime();
                                        if (DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out DelUtcDate))
                                        {
                                            // Deletion is handed to the data provider by user id,
                                            // web id and the server's deletion date.
                                            this.RequestingUser.myDataProvider.ConditionWriteupDeleteForSync(this.RequestingUser.UserID, DelwebID, DelUtcDate);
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
                // command has been reassigned at that point, so a failure while reporting client
                // ids is logged as "SubmitConditionClientIDs" and not as "GetChangedConditions".
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Sends RemoveChangedConditions with the same BT value format as the pull. Nothing from
        /// the reply is used except an "ERROR:" prefix, which throws after logging; nothing is sent
        /// when the account has no web id.
        /// </summary>
        private void RemoveSyncConditions(DateTime BeforeTime) {
            string RequestResult = "";
            string text = "";
            string command = "RemoveChangedConditions";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©BT‡‡" + BeforeTime.ToString(serverProvider);

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
        }

        /// <summary>
        /// Reads the server's company list into SyncCompany entries. It returns an empty collection
        /// when the account has no web id or the reply has no usable records.
        /// </summary>
        public SyncCompanies RequestCompanyList() {
            SyncCompanies ret = new SyncCompanies();
            string RequestResult = "";
            string text = "";
            string command = "CompanyList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©";

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    // Records are split by split0, pairs by split1 and key from value by
                    // splitvalues, the same layout as the condition pull.
                    string[] GrabWebStats = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string StatRecord in GrabWebStats)
                    {
                        string ConLine = StatRecord;
                        // A SyncCompany is made for every record but added only when it passes the
                        // id check below.
                        SyncCompany SCom = new SyncCompany();
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "CCID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "CWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        // A missing or unparsable UD leaves LDate at
                                        // DateTime.MinValue, and the company is still added with
                                        // that date.
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Both the client id (CCID) and the web id (CWID) must be positive. For
                        // example, a record with CCID 3 and CWID 0 is dropped.
                        if (remoteId > 0 && remoteWebId > 0)
                        {
                            SCom.CompanyID = remoteId;
                            SCom.CompanyWebID = remoteWebId;
                            SCom.LastUpdateDate = LDate;
                            ret.Add(SCom);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Fetches the server's user list for the account, keyed as UpdateUser sends them (UCID,
        /// UWID, UD), with the same record rules as the company list.
        /// </summary>
        public SyncUsers RequestUserList() {
            // The result is empty when the account has no web id; nothing is sent in that case.
            SyncUsers ret = new SyncUsers();
            string RequestResult = "";
            string text = "";
            string command = "UserList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©";

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    string[] GrabWebUsers = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string UserRecord in GrabWebUsers)
                    {
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = UserRecord.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                // There is no default branch; keys other than the three listed
                                // simply match no case and are ignored.
                                switch (FKV[0])
                                {
                                    case "UCID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "UWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                }
                            }
                        }
                        // Users with either id at 0 or unparsable are dropped; a missing UD is
                        // passed on as DateTime.MinValue.
                        if (remoteId > 0 && remoteWebId > 0)
                            ret.Add(new SyncUser(remoteId, remoteWebId, LDate));
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Reads one company's employees, addressed by the company's web id. The company argument
        /// is only dereferenced when the account has a web id. Unlike the sibling list methods, a
        /// failure is rethrown without updating totalErrorCount or errorText.
        /// </summary>
        public SyncEmployees RequestEmployeeList(SyncCompany company) {
            SyncEmployees ret = new SyncEmployees();
            string RequestResult = "";
            string text = "";
            string command = "EmployeeList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CWID‡‡" + company.CompanyWebID.ToString();

                    // The reply uses the same record, pair and key/value separators as the other
                    // lists, with ECID and EWID as the id keys.
                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    string[] GrabWebEmps = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string EmpRecord in GrabWebEmps)
                    {
                        string ConLine = EmpRecord;
                        SyncEmployee SEmp = new SyncEmployee();
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "ECID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "EWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Only employees with both ids positive are kept; their LastUpdateDate is
                        // DateTime.MinValue when UD is missing or unparsable.
                        if (remoteId > 0 && remoteWebId > 0)
                        {
                            SEmp.EmployeeID = remoteId;
                            SEmp.EmployeeWebID = remoteWebId;
                            SEmp.LastUpdateDate = LDate;
                            ret.Add(SEmp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }
        
        /// <summary>
        /// Reads one company's posts, addressed by CompanyWebID, into SyncPost entries using PCID
        /// and PWID as the client and web id keys.
        /// </summary>
        public SyncPosts RequestPostList(SyncCompany company) {
            SyncPosts ret = new SyncPosts();
            string RequestResult = "";
            string text = "";
            string command = "PostList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CWID‡‡" + company.CompanyWebID.ToString();

                    // An "ERROR:" reply throws and is logged under "PostList" in the catch below.
                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    string[] GrabWebPosts = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string PostRecord in GrabWebPosts)
                    {
                        string ConLine = PostRecord;
                        SyncPost SPost = new SyncPost();
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "PCID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "PWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Both ids must be positive; a post with PCID 4 and PWID 0 is skipped.
                        if (remoteId > 0 && remoteWebId > 0)
                        {
                            SPost.PostID = remoteId;
                            SPost.PostWebID = remoteWebId;
                            SPost.LastUpdateDate = LDate;
                            ret.Add(SPost);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Reads one company's statistics, addressed by CompanyWebID, into SyncStatistic entries
        /// using SCID and SWID as the client and web id keys.
        /// </summary>
        public SyncStatistics RequestStatisticList(SyncCompany company) {
            SyncStatistics ret = new SyncStatistics();
            string RequestResult = "";
            string text = "";
            string command = "StatisticList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CWID‡‡" + company.CompanyWebID.ToString();

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    // Same separator layout as the other lists; an empty reply yields an empty
                    // collection.
                    string[] GrabWebStats = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string StatRecord in GrabWebStats)
                    {
                        string ConLine = StatRecord;
                        SyncStatistic SStat = new SyncStatistic();
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "SCID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "SWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Only statistics with both ids positive are kept.
                        if (remoteId > 0 && remoteWebId > 0)
                        {
                            SStat.StatisticID = remoteId;
                            SStat.StatisticWebID = remoteWebId;
                            SStat.LastUpdateDate = LDate;
                            ret.Add(SStat);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Reads one company's groups, addressed by CompanyWebID, into SyncGroup entries using GCID
        /// and GWID as the client and web id keys.
        /// </summary>
        public SyncGroups RequestGroupList(SyncCompany company) {
            SyncGroups ret = new SyncGroups();
            string RequestResult = "";
            string text = "";
            string command = "GroupList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CWID‡‡" + company.CompanyWebID.ToString();

                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    // Same separator layout as the other lists; an empty reply yields an empty
                    // collection.
                    string[] GrabWebGroups = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string GroupRecord in GrabWebGroups)
                    {
                        string ConLine = GroupRecord;
                        SyncGroup SGroup = new SyncGroup();
                        long remoteId = 0;
                        long remoteWebId = 0;
                        DateTime LDate = new DateTime();
                        string[] AllValues = ConLine.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "GCID":
                                        long.TryParse(FKV[1], out remoteId);
                                        break;
                                    case "GWID":
                                        long.TryParse(FKV[1], out remoteWebId);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        // Only groups with both ids positive are kept, with DateTime.MinValue
                        // standing for a missing UD.
                        if (remoteId > 0 && remoteWebId > 0)
                        {
                            SGroup.GroupID = remoteId;
                            SGroup.GroupWebID = remoteWebId;
                            SGroup.LastUpdateDate = LDate;
                            ret.Add(SGroup);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Fetches who holds which post in one company, keyed as UpdatePost sends them (PCID, ECID,
        /// ASSIGN, REMOVE, UD). A record needs a post id and an employee id above 0; the employee is
        /// the local one with that id (an empty Employee when it is not loaded here).
        /// </summary>
        public Platform.PostedEmployees RequestPostedEmployeesList(SyncCompany company) {
            Platform.PostedEmployees ret = new Platform.PostedEmployees();
            string RequestResult = "";
            string text = "";
            string command = "PostedEmployeeList";
            try
            {
                if (localaccount.WebAccountID > 0)
                {
                    text = "ACT‡‡REQ§§CMD‡‡" + command +
                            "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) +
                            "§§AWID‡‡" + localaccount.WebAccountID.ToString() +
                            "©©CWID‡‡" + company.CompanyWebID.ToString();

                    // The request goes to the server by the company's web id, while the local
                    // company below is looked up by the company's client id.
                    RequestResult = WebService.RequestCommand(text);
                    if (RequestResult.StartsWith("ERROR:")) throw new Exception(RequestResult);

                    // The local company is looked up only after the reply passed the error check.
                    // A null result is allowed and leads to empty Employee objects.
                    Company localcomp = localcompanies.Find(company.CompanyID);
                    string[] GrabWebPEs = RequestResult.Split(split0, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string PERecord in GrabWebPEs)
                    {
                        PostedEmployee SPE = new PostedEmployee();
                        long remotePostId = 0;
                        long remoteEmpId = 0;
                        DateTime ADate = new DateTime();
                        DateTime RDate = new DateTime();
                        DateTime LDate = new DateTime();
                        string[] AllValues = PERecord.Split(split1, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string KeyValue in AllValues)
                        {
                            string[] FKV = KeyValue.Split(splitvalues, StringSplitOptions.RemoveEmptyEntries);
                            if (FKV.Length > 1)
                            {
                                switch (FKV[0])
                                {
                                    case "PCID":
                                        long.TryParse(FKV[1], out remotePostId);
                                        break;
                                    case "ECID":
                                        long.TryParse(FKV[1], out remoteEmpId);
                                        break;
                                    case "ASSIGN":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out ADate);
                                        break;
                                    // ASSIGN, REMOVE and UD each stay at DateTime.MinValue when
                                    // missing or unparsable. An assignment with no REMOVE value
                                    // therefore has DateRemoved at MinValue.
                                    case "REMOVE":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out RDate);
                                        break;
                                    case "UD":
                                        DateTime.TryParse(FKV[1], serverProvider, DateTimeStyles.NoCurrentDateDefault, out LDate);
                                        break;
                                }
                            }
                        }
                        if (remotePostId > 0 && remoteEmpId > 0)
                        {
                            // PostID keeps the post's client id as received; it is not resolved to
                            // a local Post object here.
                            SPE.PostID = remotePostId;
                            SPE.Employee = (localcomp == null) ? null : localcomp.EmployeesAll.Find(remoteEmpId);
                            if (SPE.Employee == null) SPE.Employee = new Employee();
                            SPE.DateAssigned = ADate;
                            SPE.DateRemoved = RDate;
                            SPE.LastUpdateDate = LDate;
                            ret.Add(SPE);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.totalErrorCount++;
                this.errorText += command + ": " + ex.Message + "\r\n";
                throw ex;
            }
            return ret;
        }

    }
}
