/*
 * Synchronizes one local account's companies, employees, posts, statistics, values, quotas,
 * scales, users, groups, conditions and battle plans with a remote upload web service. A caller
 * builds the object with a user and an account, calls Connect to create the UploadService proxy,
 * then calls SyncAccount. SyncAccount checks whether a sync is needed, announces it with
 * InitTransfer, downloads the server's ID lists, compares them with freshly loaded local
 * collections, pushes and pulls changes in a fixed order, and closes with EndTransfer and a new
 * last-upload time. Requests are plain strings of key/value pairs, replies starting with "ERROR:"
 * become exceptions, and progress goes out through the callback as message keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.WebConnect.PrisanorAppsServer;


namespace Prisanor.RENNENEX.WebConnect
{
    public partial class WebConnect : IDisposable
    {
        /// <summary>
        /// The account being synchronized; set by the constructor and read by every request for
        /// WebUploadPassword and WebAccountID, and by SyncAccount for AccountID and
        /// EnableWebAccess.
        /// </summary>
        private Account                     localaccount=null;
        /// <summary>
        /// Local users of the account; LoadLocalData replaces this with a freshly loaded collection
        /// at each sync, so the empty starting instance only matters before the first load.
        /// </summary>
        private Users                       localusers = new Users();
        /// <summary>
        /// Local companies of the account; LoadLocalData replaces this at each sync, and every
        /// per-company step in SyncAccount loops over it.
        /// </summary>
        private Companies                   localcompanies = new Companies();
        /// <summary>
        /// Server-side company list with per-company ID lists, filled by DownloadServerSideDataIDs;
        /// SyncCompanies adds and removes entries in place so the later per-company steps see this
        /// run's changes.
        /// </summary>
        private SyncCompanies               serverCompanies = new SyncCompanies();
        /// <summary>
        /// Server-side user list, filled by DownloadServerSideDataIDs alongside serverCompanies.
        /// </summary>
        private SyncUsers                   serverUsers = new SyncUsers();

        private Statistics newlyEnabledStats = new Statistics();
        /// <summary>
        /// Rebuilt by SyncAccount after SyncStatistics from the web-enabled statistics of
        /// web-enabled companies, just before the combination statistics are synchronized.
        /// </summary>
        private Statistics statsOnServer = new Statistics();


        /// <summary>
        /// Set to true once InitTransfer reports that no other user holds the transfer.
        /// </summary>
        private bool bInitialized = false;
        /// <summary>
        /// Set to true when RequestChangedValues reports changed values. It gates the recalculation
        /// wait and is SyncAccount's return value.
        /// </summary>
        private bool bDownloadedValues = false;
        /// <summary>
        /// Source of myDataProvider for every local read and write, of the user name sent with Init
        /// and End requests, and the user recorded with logged errors.
        /// </summary>
        private User RequestingUser = null;
        

        /// <summary>
        /// Read from the data provider when a sync starts; it is the "since" time for both the
        /// local and the server checks of whether a sync is needed.
        /// </summary>
        private DateTime lastuploadtime;

        /// <summary>
        /// Set on entry to SyncAccount and again just before UpdateAccount; at the end it is passed
        /// to DeletedItem.SetSynced.
        /// </summary>
        private DateTime syncStartTime;

        private const int uploadsizelimit = 30000;

        /// <summary>
        /// Static so the static TestConnection can use it too; the value is in milliseconds, the
        /// unit of the proxy's Timeout property.
        /// </summary>
        private static int ServiceTimeout = 100000;

        /// <summary>
        /// Maximum number of companies on the server. SyncAccount replaces the default with
        /// RequestCompanyLimit's result before SyncCompanies runs. For example, with a limit of 3
        /// and 3 companies already on the server, a newly enabled local company is not uploaded but
        /// is switched off for web access.
        /// </summary>
        private int companyLimitCount = 10;


        /// <summary>
        /// Captured just after the server IDs are downloaded and before any uploads, then saved as
        /// the last upload time. Local edits made while the sync runs are therefore newer than it
        /// and get picked up next time.
        /// </summary>
        private DateTime timetorecordasuploadtime = DateTime.UtcNow;

        /// <summary>
        /// Created by Connect and set back to null by Disconnect and Dispose. The request methods
        /// dereference it directly, so Connect must have succeeded before any of them is called.
        /// </summary>
        public UploadService                WebService = null;

        /// <summary>
        /// Delimiters of the service's string format. "^" separates the fields of the InitTransfer
        /// reply, "‡‡" joins a key to its value, "§§" separates pairs, and "©©" closes a block of
        /// pairs.
        /// </summary>
        private static string[] split0 = { "^" };
        private static string[] split1 = { "©©" };
        private static string[] split2 = { "§§" };
        private static string[] split3 = { "‡‡" };
        private static string[] splitvalues = { "," };

        /// <summary>
        /// Invariant culture keeps timestamps and numbers exchanged with the server independent of
        /// the machine's locale. For example, a reply of "1.5" seconds parses as 1.5 even where the
        /// comma is the decimal separator.
        /// </summary>
        private static System.Globalization.CultureInfo serverCulture = System.Globalization.CultureInfo.InvariantCulture;
        private static IFormatProvider serverProvider = serverCulture.NumberFormat;

        /// <summary>
        /// Receives the progress of a sync: a message key (see showmessage) and up to two
        /// arguments.
        /// </summary>
        public delegate void CallbackDelegate(string message, string arg1, string arg2);

        /// <summary>
        /// Optional progress listener; showmessage checks it for null, so a sync runs the same
        /// without one.
        /// </summary>
        public WebConnect.CallbackDelegate callback = null;

        /// <summary>
        /// Becomes true only after Discover succeeds in Connect; Disconnect clears it.
        /// </summary>
        private bool mConnected = false;
        public bool Connected
        {
            get { return mConnected; }
        }

        /// <summary>
        /// Count of per-item failures in the synchronization steps. InitTransfer resets it to zero,
        /// so it covers one sync run.
        /// </summary>
        private int totalErrorCount = 0;
        public  int TotalErrorCount
        {
            get { return totalErrorCount; }
        }

        private string errorText = "";
        public  string ErrorText
        {
            get
            {
                return errorText;
            }
        }

        /// <summary>
        /// Forwards a progress key and its arguments to the callback, if one is set. The keys are
        /// the literal strings passed throughout this class, such as "SyncingPosts" or "ERROR".
        /// </summary>
        private void showmessage(string message, string arg1, string arg2)
        {
            if(callback != null) callback(message, arg1, arg2);
        }

        /// <summary>
        /// Only stores the user and the account. No connection is made here, so Connect must be
        /// called before any server request.
        /// </summary>
        public WebConnect(Platform.User requestingUser, Account account)
        {
            localaccount     = account;
            RequestingUser   = requestingUser;
        }

        /// <summary>
        /// Reuses the existing proxy while it is connected. Otherwise it builds a new UploadService
        /// without default credentials, using the system default proxy, the caller's user agent and
        /// ServiceTimeout, then calls Discover. Any failure propagates to the caller.
        /// </summary>
        public bool Connect(string UserAgent)
        {
            try
            {
                if (!mConnected || WebService==null) // If not connected, or the service has gone away then connect
                {
                    // Cleared before reconnecting, so a failed Discover leaves the object
                    // reporting not connected even though WebService already holds the new proxy.
                    mConnected = false;
                    WebService = new UploadService();
                    WebService.UseDefaultCredentials = false;
                    WebService.Proxy = System.Net.WebRequest.DefaultWebProxy;

                    WebService.UserAgent = UserAgent;
                    // ServiceTimeout is 100 seconds, the proxy's own default.
                    WebService.Timeout = ServiceTimeout;

                    // Discover contacts the service; only if it returns without throwing is the
                    // connection flagged.
                    WebService.Discover();
                    mConnected = true;
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
            // The return is true on every normal exit, since failures leave by exception.
            return mConnected;
        }

        /// <summary>
        /// Disposes and drops the proxy and clears the flag, so the next Connect builds a fresh
        /// proxy.
        /// </summary>
        public void Disconnect()
        {
            if (WebService != null)
            {
                WebService.Dispose();
                WebService = null;
            }
            mConnected = false;
        }

        /// <summary>
        /// Releases the proxy like Disconnect but leaves mConnected as it was. Connect still
        /// rebuilds afterwards, because it also reconnects when WebService is null.
        /// </summary>
        public void Dispose()
        {
            if (WebService != null)
            {
                WebService.Dispose();
                WebService = null;
            }
        }

        /// <summary>
        /// Sends the exception message to the callback under the "ERROR" key, then writes the
        /// exception to the event log under "Synchronization" with the function name. It does not
        /// throw, so each caller decides whether to continue.
        /// </summary>
        private void ReportError(Exception ex, string function)
        {
            showmessage("ERROR", ex.Message, "");
            Platform.EventLog.SaveExceptionEntry(ex, "Synchronization", function, RequestingUser);
        }

        /// <summary>
        /// Static check that needs no account or instance state. It builds a throwaway proxy,
        /// disposed by the using block, and reports failure through errormsg and a false return
        /// instead of throwing.
        /// </summary>
        public static bool TestConnection(out string errormsg)
        {
            bool rv = false;
            errormsg = "";
            try 
            {
                using (UploadService WebService = new UploadService())
                {
                    WebService.Timeout = ServiceTimeout;

                    WebService.UseDefaultCredentials = false;
                    WebService.Proxy = System.Net.WebRequest.DefaultWebProxy;

                    WebService.UserAgent = "Connection test";
                    WebService.Timeout = ServiceTimeout;
                    WebService.Discover();

                    rv = true;
                }
            }
            catch(Exception ex) 
            {
                errormsg = Common.Utilities.ExceptionToString(ex);
            }
            return rv;
        }

        /// <summary>
        /// Asks the server whether it holds changes since SinceDate. A reply of exactly "SUCCESS:1"
        /// yields true, and any other non-error reply, such as "SUCCESS:0", yields false.
        /// </summary>
        public bool DoesServerNeedSync(DateTime SinceDate)
        {
            bool bRetVal = false;
            string rtn = "";
            string data = "";

            try
            {
                // The password is sent as Base64 of its UTF-16 (Encoding.Unicode) bytes. For
                // example, "ab" becomes bytes 61 00 62 00, giving "YQBiAA==".
                data = "Sync" + "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "§§DT‡‡" + SinceDate.ToString("yyyy-MM-dd HH:mm:ss");

                rtn = WebService.IsSyncNeeded(data);
                
                // Error replies are raised as exceptions whose message is the server's full reply
                // text.
                if (rtn.StartsWith("ERROR:")) throw new Exception(rtn);

                if (rtn == "SUCCESS:1") bRetVal = true;
                else
                    bRetVal = false;
            }
            catch(Exception e)
            {
                throw e; }

            return bRetVal;
        }

        /// <summary>
        /// Asks the server about the e-mail addresses of the given users and returns the raw reply
        /// without parsing it. It returns an empty string, without contacting the server, when no
        /// user qualifies.
        /// </summary>
        public string CheckUserAvailability(Users users)
        {
            string rtn = "";
            string data = "";
            try
            {
                // Header block closed by "©©"; the e-mail pairs follow it. With two eligible users
                // the request reads "EmailCheck§§AWID‡‡7©©EM‡‡<first>§§EM‡‡<second>".
                data = "EmailCheck" + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "©©";

                String temp = "";

                foreach (User user in users)
                {
                    // Only users with web access and a non-blank address are sent. Email is
                    // trimmed here, so it must not be null.
                    if (user.EnableWebAccess && user.Email.Trim() != "")
                    {
                        // The separator goes only between entries, so the list has no leading or
                        // trailing "§§".
                        if (temp != "")
                            temp += "§§";
                        temp += "EM" + "‡‡" + user.Email;

                    }
                }

                if (temp != "")
                {
                    data += temp;

                    rtn = WebService.CheckUserAvailability(data);
                }
            }
            catch (Exception e) { throw e; }

            return rtn;
        }

        /// <summary>
        /// Sends the client's current UTC time with milliseconds. The server replies with the
        /// difference in seconds as a decimal number, which is returned as a TimeSpan.
        /// </summary>
        public TimeSpan GetTimeDiff()
        {
            string rtn = "";
            string data = "";
            TimeSpan diff = new TimeSpan();

            try
            {
                data = "T" + "‡‡" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);

                rtn = WebService.GetTimeDiff(data);

                if(rtn.StartsWith("ERROR:")) throw new Exception(rtn);
        
                double d = 0;
                // A non-numeric reply raises an exception that carries the reply text.
                if(!double.TryParse(rtn, NumberStyles.Any, serverProvider, out d)) throw new Exception("Cannot parse the # of seconds returned: " + rtn);
                // Seconds are scaled to whole milliseconds, and the cast drops any fraction. For
                // example, "2.5" gives 2500 ms, "-0.75" gives -750 ms and "0.0019" gives 1 ms.
                int milliseconds = (int)(d * 1000);
                diff = new TimeSpan(0, 0, 0, 0, milliseconds);
            }
            catch(Exception ex) { throw ex; }

            return diff;
        }

        /// <summary>
        /// Asks the server how many companies the account may have. It returns 0 when the reply is
        /// neither an error nor a "SUCCESS:" reply, or when the number cannot be parsed.
        /// </summary>
        public int RequestCompanyLimit()
        {
            int limit = 0;
            string rtn = "";
            string data = "";

            try
            {
                string cmd = "CompanyLimit";

                // With a positive web account ID the request carries the encoded password and that
                // ID. Otherwise it sends an empty "AU" value and an "AWID" of "0".
                if (localaccount.WebAccountID > 0)
                {
                    data = "ACT" + "‡‡" + "REQ" + "§§" + "CMD" + "‡‡" + cmd + "§§" + "AU" + "‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§" + "AWID" + "‡‡" + localaccount.WebAccountID.ToString() + "©©";
                }
                else
                {
                    data = "ACT" + "‡‡" + "REQ" + "§§" + "CMD" + "‡‡" + cmd + "§§" + "AU" + "‡‡" + "§§" + "AWID" + "‡‡" + "0" + "©©";
                }
                    
                rtn = WebService.RequestCommand(data);
                
                if (rtn.StartsWith("ERROR:")) throw new Exception(rtn);

                if (rtn.StartsWith("SUCCESS:"))
                {
                    // The prefix is removed and the remainder trimmed, so "SUCCESS: 25" yields 25.
                    string result = rtn.Replace("SUCCESS:", "").Trim();
                    // A failed parse leaves limit at 0. SyncCompanies would then add no new
                    // company, because no server count is below 0.
                    int.TryParse(result, out limit);
                }
            }
            catch (Exception ex) { throw ex; }

            return limit;
        }

        /// <summary>
        /// Reads the wait time from the first "|"-separated field of the server's reply. For
        /// example, "45000|x" yields 45000.
        /// </summary>
        public int GetServerWaitTime()
        {
            int rv = 59000;

            string rtn = "";
            string data = "";
            try
            {
                data = "";
                rtn = WebService.GetServerWaitTime(data);

                if (rtn.StartsWith("ERROR:")) throw new Exception(rtn);

                // Split always returns at least one element, so the first field is always parsed.
                // A non-numeric first field raises an exception rather than falling back to the
                // initial value.
                string[] pieces = rtn.Split(new string[] { "|" }, StringSplitOptions.None);
                if (pieces.Length >= 1)
                {
                    if (!int.TryParse(pieces[0], out rv)) { throw new Exception("Cannot parse wait time received from the server."); }
                }
            }
            catch (Exception ex) { throw ex; }

            return rv;
        }

        /// <summary>
        /// Announces the start of a transfer with the user name and the client's UTC time, and
        /// returns the raw reply, which SyncAccount splits on "^".
        /// </summary>
        public String InitTransfer()
        {
            String rtn = "";
            String data = "";
            try
            {
                data = "Init" + "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "§§UN‡‡" + RequestingUser.UserName + "§§T‡‡" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", serverProvider);
                rtn = WebService.InitTransfer(data);
                if (rtn.StartsWith("ERROR:"))
                {
                    // An authentication failure turns automatic syncing off in the data provider
                    // and returns the error reply instead of throwing. Any other error reply
                    // throws.
                    if (rtn.Contains("Authentication failed") || rtn.Contains("Authenication failed"))
                    {
                        RequestingUser.myDataProvider.AutoSyncSet(false);
                    }
                    else
                        throw new Exception(rtn);
                }
                // The per-run error count starts at zero on every path that does not throw.
                totalErrorCount = 0;
            }
            catch (Exception ex) { throw ex; }
            return rtn;
        }

        /// <summary>
        /// Signals the end of the transfer through EndTransfer2 with the same credentials and user
        /// name as InitTransfer. An error reply throws, and SyncAccount's inner catch then reports
        /// it.
        /// </summary>
        public string EndTransfer()
        {
            string rtn = "";
            string data = "";
            try
            {
                data = "End" + "§§AU‡‡" + Convert.ToBase64String(Encoding.Unicode.GetBytes(localaccount.WebUploadPassword)) + "§§AWID‡‡" + localaccount.WebAccountID.ToString() + "§§UN‡‡" + RequestingUser.UserName;
                rtn = WebService.EndTransfer2(data);
                if (rtn.StartsWith("ERROR:")) throw new Exception(rtn);
            }
            catch (Exception ex) { throw ex; }

            return rtn;
        }

        /// <summary>
        /// Runs a complete synchronization and returns bDownloadedValues. When syncing is disabled,
        /// or the account has no web access, it only reports or does nothing. When AutoSyncing, it
        /// proceeds only if the local data or the server has changes. Every failure reaches the
        /// caller wrapped as "Error in Synchronizing Account." with the inner message appended.
        /// </summary>
        public bool SyncAccount(bool WaitForRecalc, bool AutoSyncing, TimeSpan timeDiff)
        {
            syncStartTime = DateTime.UtcNow;
            try
            {
                bool needsSync = false;
                bool serverNeedsSync = false;

                int queueCountStart;

                // The provider's don't-sync flag stops the whole run; only the "SyncDisabled"
                // message is sent.
                if (RequestingUser.myDataProvider.GetDontSyncFlag())
                {
                    showmessage("SyncDisabled", "", "");
                }
                else
                {
                    if (localaccount.EnableWebAccess)
                    {
                        lastuploadtime = RequestingUser.myDataProvider.GetLastUploadTime();

                        if (AutoSyncing)
                        {
                            // The server is asked only when the local check finds nothing to sync,
                            // which saves a round trip when local changes are already pending.
                            needsSync = RequestingUser.myDataProvider.SyncNeededByAccount(localaccount.AccountID, lastuploadtime);
                            if (!needsSync)
                                serverNeedsSync = DoesServerNeedSync(lastuploadtime);
                        }

                        // A manual sync (AutoSyncing false) always proceeds, whatever the two
                        // checks would report.
                        if (needsSync || serverNeedsSync || !AutoSyncing)
                        {
                            syncStartTime = DateTime.UtcNow;
                            // UpdateAccount returns the account's web ID. A value of 0 or less
                            // means the server does not know the account, and the else branch
                            // throws its explanatory message.
                            long accountWebID = UpdateAccount();


                            if (accountWebID > 0)
                            {
                                try
                                {
                                    String rtn;

                                    queueCountStart = RequestingUser.myDataProvider.CalculationQueueCount();

                                    // Must run before the sync steps, since all of them iterate
                                    // the collections it loads.
                                    LoadLocalData();

                                    TimeSpan clientServerDiff = new TimeSpan();


                                    String who = "";

                                    rtn = InitTransfer();
                                    // The reply has the form "who^seconds". For example, "^1.25"
                                    // leaves who empty and sets a 1250 ms client/server offset,
                                    // while a non-empty who makes the whole sync body below be
                                    // skipped. A reply without "^" leaves who empty and the offset
                                    // zero.
                                    string[] data = rtn.Split(new string[] { "^" }, StringSplitOptions.None);
                                    if (data.Length > 1)
                                    {
                                        if (data[0] != "")
                                        {
                                            who = data[0];
                                            // The complete reply string is passed to the listener,
                                            // not just the other user's field.
                                            showmessage("AnotherUser", rtn, "");

                                        }

                                        double dt = 0;

                                        int ms = 0;

                                        if (data[1] != "")
                                        {
                                            // This parse uses the invariant format, like
                                            // GetTimeDiff; a failed parse leaves the offset at zero.
                                            double.TryParse(data[1], NumberStyles.Any, serverProvider, out dt);
                                            ms = (int)(dt * 1000);
                                        }
                                        clientServerDiff = new TimeSpan(0, 0, 0, 0, ms);
                                        rtn = "";
                                    }
                                    else
                                    {
                                        rtn = "";
                                    }

                                    if (who == "")
                                    {

                                        bInitialized = true;

                                        try
                                        {

                                            // The server ID lists must be downloaded before any
                                            // comparison step, since every Sync* method matches
                                            // local items against them.
                                            DownloadServerSideDataIDs();

                                            timetorecordasuploadtime = DateTime.UtcNow;

                                            // Fetched immediately before SyncCompanies, which uses
                                            // it to cap additions.
                                            companyLimitCount = RequestCompanyLimit();


                                            // Companies come first, because the employee, post and
                                            // statistic steps skip any company without a positive
                                            // CompanyWebID and look each company up in
                                            // serverCompanies.
                                            SyncCompanies();


                                            showmessage("SyncingEmployees", "", "");
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                SyncEmployees(localcomp);
                                            }

                                            showmessage("SyncingPosts", "", "");
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                SyncPosts(localcomp);
                                            }



                                            showmessage("SyncingStatistics", "", "");
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                SyncStatistics(localcomp);
                                            }

                                            // Cleared and refilled on every run, so it reflects
                                            // only the current web-enabled companies and
                                            // statistics.
                                            statsOnServer.Clear();
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                if (localcomp.EnableWebAccess)
                                                {
                                                    foreach (Platform.Statistic localstat in localcomp.StatisticsAll)
                                                    {
                                                        if (localstat.EnableWebAccess)
                                                        {
                                                            statsOnServer.Add(localstat);
                                                        }
                                                    }
                                                }
                                            }

                                            showmessage("SyncingComboStatistics", "", "");
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                SyncCombinationStatistics(localcomp);
                                            }

                                            // Changes are requested up to the client's current
                                            // time, pulled back by the server offset. For example,
                                            // with an offset of 90 seconds the cut-off is now
                                            // minus 90 s, while a zero or negative offset leaves
                                            // it at now.
                                            DateTime earliestTime = DateTime.UtcNow;
                                            // TotalSeconds is the whole offset, so any positive
                                            // offset, including whole minutes, shifts the cut-off.
                                            if (clientServerDiff.TotalSeconds > 0)
                                                earliestTime = DateTime.UtcNow - clientServerDiff;

                                            showmessage("SavingValues", "", "");
                                            // Request all edits to values since last uploadtime
                                            int numValues = RequestChangedValues(earliestTime);
                                            // Local sync values are removed only when the server
                                            // actually returned changed values.
                                            if (numValues > 0)
                                            {
                                                bDownloadedValues = true;
                                                RemoveSyncValues(earliestTime);
                                            }

                                            // Setup a time to stop waiting for the
                                            // server-side recalculations
                                            DateTime stopWaitTime = DateTime.UtcNow.AddSeconds(18);

                                            // stopWaitTime was fixed before this point, so the 18
                                            // seconds also include the quota, scale, user, group,
                                            // condition and battle plan steps. If these take
                                            // longer, the recalculation loop below runs no
                                            // iterations.
                                            DateTime qUplTime = DateTime.UtcNow;
                                            if (clientServerDiff.TotalSeconds > 0)
                                                qUplTime = DateTime.UtcNow - clientServerDiff;

                                            showmessage("SavingQuotas","","");
                                            // Request all edits to Quotas since last uploadtime
                                            int numQuotas = RequestChangedQuotas(qUplTime);
                                            if (numQuotas > 0)
                                            {
                                                RemoveSyncQuotas(qUplTime);
                                            }
                                            // Server quota edits are pulled first, then local
                                            // quotas are pushed. Scales, conditions and battle
                                            // plans follow the same order below.
                                            SyncQuotasToServer();

                                            DateTime scaleUplTime = DateTime.UtcNow;
                                            if (clientServerDiff.TotalSeconds > 0)
                                                scaleUplTime = DateTime.UtcNow - clientServerDiff;

                                            showmessage("SavingScales", "", "");

                                            // Request all edits to scales since last uploadtime
                                            int numScales = RequestChangedScales(scaleUplTime);
                                            if (numScales > 0)
                                            {
                                                RemoveChangedScales(qUplTime);
                                            }
                                            SyncScalesToServer();

                                            // Users are synchronized after companies, values,
                                            // quotas and scales.
                                            SyncUsers();

                                            showmessage("SyncingGroups", "", "");
                                            foreach (Company localcomp in localcompanies)
                                            {
                                                SyncGroups(localcomp);
                                            }

                                            // Conditions and battle plans are synchronized only
                                            // when the local database version is at least 3500.
                                            int dbver = RequestingUser.myDataProvider.GetDBVersion();

                                            if (dbver >= 3500)
                                            {
                                                DateTime conUplTime = DateTime.UtcNow;
                                                if (clientServerDiff.TotalSeconds > 0)
                                                    conUplTime = DateTime.UtcNow - clientServerDiff;
                                                showmessage("SavingConditions", "", "");

                                                // Request all edits to Conditions since last uploadtime
                                                int numCons = RequestChangedConditions(conUplTime);
                                                if (numCons > 0)
                                                {
                                                    RemoveSyncConditions(conUplTime);
                                                }
                                                SyncConditionsToServer();

                                                DateTime bpUplTime = DateTime.UtcNow;
                                                if (clientServerDiff.TotalSeconds > 0)
                                                    bpUplTime = DateTime.UtcNow - clientServerDiff;
                                                showmessage("SavingBattlePlans", "", "");

                                                // Request all edits to BattlePlans since last uploadtime
                                                int numPlans = RequestChangedBattlePlans(bpUplTime);
                                                if (numPlans > 0)
                                                {
                                                    RemoveSyncBattlePlans(bpUplTime);
                                                }
                                                SyncBattlePlansToServer();
                                            }

                                            // Wait for server-side recalculations to complete, if necessary
                                            if (WaitForRecalc)
                                            {
                                                // The queue is read again here, since the earlier
                                                // reading came before all the downloads. haveBlock
                                                // records whether a non-empty queue has been seen at
                                                // any point.
                                                queueCountStart = RequestingUser.myDataProvider.CalculationQueueCount();
                                                bool haveBlock = false;
                                                if (queueCountStart > 0)
                                                    haveBlock = true;

                                                // The wait happens only when values were downloaded
                                                // in this object's lifetime and the caller asked for
                                                // it.
                                                if (bDownloadedValues)
                                                {
                                                    showmessage("WaitingForRecalc", "", "");
                                                    // Polls every 2 seconds until stopWaitTime. It
                                                    // breaks once the queue has been seen non-empty and
                                                    // then reads zero. For example, readings 0, 4, 0 end
                                                    // the loop after about 4 seconds, while a queue that
                                                    // is never non-empty keeps polling until the
                                                    // deadline.
                                                    while (DateTime.UtcNow < stopWaitTime)
                                                    {
                                                        showmessage(".", "", "");

                                                        // This loop spins on the calling thread for 2
                                                        // seconds without sleeping; the listener gets a "."
                                                        // on each pass.
                                                        DateTime doNothing = DateTime.UtcNow.AddSeconds(2);
                                                        do
                                                        {
                                                        } while (DateTime.UtcNow < doNothing);

                                                        queueCountStart = RequestingUser.myDataProvider.CalculationQueueCount();
                                                        if (queueCountStart > 0)
                                                            haveBlock = true;

                                                        if (haveBlock && queueCountStart == 0)
                                                        {
                                                            break; // the queue is now empty!
                                                        }
                                                    }

                                                    // The extra 3-second spin happens only if a
                                                    // non-empty queue was ever seen.
                                                    if (haveBlock)
                                                    {
                                                        DateTime doNothing = DateTime.UtcNow.AddSeconds(3); // let's wait 3 more seconds in case more calculations are needed
                                                        do
                                                        {
                                                        } while (DateTime.UtcNow < doNothing);
                                                    }
                                                }
                                            }


                                            // Values are pushed after the wait, so the upload runs
                                            // once the queue has drained or the wait has expired.
                                            SyncValuesToServer();

                                            // Deleted items are marked synced relative to the sync
                                            // start time, then cleaned up.
                                            DeletedItem.SetSynced(RequestingUser, syncStartTime);
                                            DeletedItem.DeletedItemCleanUp(RequestingUser);

                                            // Show that the transfer has completed
                                            EndTransfer();

                                            // Record the uploadtime as the beginning
                                            // so we don't skip any changes in
                                            // the next upload
                                            RequestingUser.myDataProvider.SetLastUploadTime(timetorecordasuploadtime);

                                            showmessage("SyncCompleted", "", "");

                                        }
                                        catch (Exception e)
                                        {
                                            // Errors inside the sync body are logged here with the
                                            // function name and rethrown. The outer catch wraps
                                            // them again, so the caller sees two prefixes before
                                            // the original message.
                                            Exception ex = new Exception("Synchronization error in function SyncAccount().\r\n" + e.Message, e);
                                            ReportError(ex, "SyncAccount()");
                                            throw ex;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }
                            else
                            {
                                // This exception is also wrapped by the outer catch, so its text
                                // reaches the caller after "Error in Synchronizing Account.".
                                throw new Exception("The account was not found on the server. This can occur if the server has been restored from a backup that didn't have the account or if the account was deleted at the server.\r\n\r\nDeactivate the account in the Cloud Access Manager, then Activate it.");
                            }
                        }
                            
                    }
                }
            }
            catch (Exception e)
            {
                // The original exception is kept as InnerException, while its message is also
                // appended to the new text.
                throw new Exception("Error in Synchronizing Account.\r\n" + e.Message, e);
            }

            return bDownloadedValues;
        }

        /// <summary>
        /// Reloads all companies of the account, inactive and disabled ones included (ShowAll), so
        /// SyncCompanies can detect the ones to remove. Full details and groups are loaded only for
        /// web-enabled companies. Then the account's users are loaded with their roles and
        /// employees.
        /// </summary>
        private void LoadLocalData()
        {
            showmessage("LoadingCompanies", "", "");
            localcompanies = new Companies();
            localcompanies.myDataProvider = RequestingUser.myDataProvider;
            localcompanies.Load(RequestingUser, localaccount.AccountID, ProjectConstants.ShowFilterType.ShowAll);
            foreach (Company localcomp in localcompanies)
            {
                if (localcomp.EnableWebAccess) // In case user is re-enabling a previously unenabled company, as well as disabling a company.
                {
                    localcomp.LoadAll(RequestingUser, ProjectConstants.ShowFilterType.ShowAll); // so that when the companies load, the employees will load immediately
                    localcomp.Groups.LoadAllGroups(RequestingUser, localcomp);
                }
            }

            showmessage("LoadingUsers", "", "");
            localusers = new Users();
            localusers.myDataProvider = RequestingUser.myDataProvider;
            localusers.GetByAccountID(RequestingUser, localaccount.AccountID, ProjectConstants.ShowFilterType.ShowAll);

            showmessage("LoadingUserPermissions", "", "");
            foreach (User localuser in localusers)
            {
                // Roles are resolved against the companies loaded above, so companies must be
                // loaded before users.
                localuser.CompanyRoles.GetAllRoles(RequestingUser, localuser, localcompanies);
                localuser.Employees.LoadByUser(RequestingUser, localuser);
            }
        }

        /// <summary>
        /// Replaces the server lists with fresh copies. It makes two list requests for the account,
        /// then five per server company, so 3 companies mean 17 Request* calls.
        /// </summary>
        private void DownloadServerSideDataIDs()
        {
            showmessage("Downloading", "", "");

            serverCompanies = RequestCompanyList();
            serverUsers = RequestUserList();

            for (int i = 0; i < serverCompanies.Count; i++)
            {
                serverCompanies[i].syncEmployees = RequestEmployeeList(serverCompanies[i]);
                serverCompanies[i].syncPosts = RequestPostList(serverCompanies[i]);
                serverCompanies[i].syncStatistics = RequestStatisticList(serverCompanies[i]);
                serverCompanies[i].syncGroups = RequestGroupList(serverCompanies[i]);
                serverCompanies[i].syncPostedEmployees = RequestPostedEmployeesList(serverCompanies[i]);
            }
        }

        // Step 1: Ensure that both parties have the same
        // companies (removing companies that don't exist any longer, and adding
        // or updating the enabled companies on the server)
        private void SyncCompanies()
        {
            showmessage("SyncingCompanies", "", "");

            // Holds only the most recent failure; each report wraps it as the inner exception.
            System.Exception errex = null;
            // Create a set of companies that need to be removed from the server (as
            // they no longer exist locally).
            SyncCompanies removeCompanies = new SyncCompanies();
            // Removal pass: a server company with no local counterpart is removed by its web ID,
            // and a local company that is disabled or inactive is removed through its local
            // object. Each successful removal is collected.
            foreach (SyncCompany serverComp in serverCompanies)
            {
                Company localcomp = localcompanies.Find(serverComp.CompanyID);
                if (localcomp == null)
                {
                    try
                    {
                        RemoveCompany(serverComp.CompanyWebID);
                        removeCompanies.Add(serverComp);
                    }
                    catch (Exception ex)
                    {
                        errex = ex;
                        ++totalErrorCount;
                        // A failed removal is reported and counted, but the company stays in
                        // serverCompanies and the loop continues.
                        ReportError(new Exception(string.Format(" Company could not be removed from the web server. CompanyWebID={0}. TotalSyncErrorCount={1}",serverComp.CompanyWebID,totalErrorCount++),errex), "SyncCompanies");
                    }
                }
                else
                {
                    if (!localcomp.EnableWebAccess || !localcomp.IsActive)
                    {
                            try
                            {
                                RemoveCompany(localcomp);
                                removeCompanies.Add(serverComp);
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                ReportError(new Exception(string.Format(" The company {0} (ID={1}) could not be removed from the web server. TotalSyncErrorCount={2}", localcomp.Name,localcomp.CompanyID,totalErrorCount++), errex), "SyncCompanies");
                            }
                    }
                }
            }
            // Removals are applied after the loop, so serverCompanies is not changed while the
            // loop above enumerates it.
            foreach (SyncCompany removeCompany in removeCompanies)
                serverCompanies.Remove(removeCompany);

            // Create a set of companies that need added to the server (as
            // they don't exist on the server, or don't have the same CompanyWebID and
            // they are active and have EnableWebAccess)
            foreach (Company localcomp in localcompanies)
            {
                // Add/update pass: only enabled, active local companies are pushed. The others
                // fall to the else branch, which clears their local web IDs.
                if (localcomp.EnableWebAccess && localcomp.IsActive)
                {
                    SyncCompany serverComp = serverCompanies.Find(localcomp.CompanyID);
                    if (serverComp == null)
                    {
                        // Counts servers companies after the removals above, so freed slots can be
                        // reused in the same run.
                        if (serverCompanies.Count < companyLimitCount)
                        {
                            try
                            {
                                UpdateCompany(localcomp);
                                // The new entry lets SyncEmployees, SyncPosts and the later steps
                                // find the company in this run.
                                serverCompanies.Add(new SyncCompany(localcomp.CompanyID,localcomp.CompanyWebID,localcomp.LastUpdateDate));
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                // A company that fails to upload loses web access and its web ID,
                                // so later runs do not try it again until it is re-enabled.
                                localcomp.SetCompanyEnableWebAccess(RequestingUser, false);
                                localcomp.SetCompanyWebID(RequestingUser, 0);
                                ReportError(new Exception(string.Format("Company '{0}' NOT added to web server and has been disabled for web access. TotalSyncErrorCount={1}", localcomp.Name,(totalErrorCount++).ToString()),errex), "SyncCompanies()");
                            }
                        }
                        else
                        {
                            // Over the limit, the company is switched off and marked synced
                            // without an error report or a count increase.
                            localcomp.SetCompanyEnableWebAccess(RequestingUser, false);
                            localcomp.SetCompanyWebID(RequestingUser, 0);
                            localcomp.SetIsSyncedFlag(RequestingUser, true);
                        }
                    }
                    else
                    {
                        // A web ID mismatch is counted and reported, and the server's ID then
                        // replaces the local one.
                        if (localcomp.CompanyWebID != serverComp.CompanyWebID)
                        {
                            ++totalErrorCount;
                            ReportError(new Exception(string.Format("Company '{0}' has a CompanyWebID of {1} while the server shows {2}. Attempting to fix and synchronize. TotalSyncErrorCount={3}", new object[] { localcomp.Name, localcomp.CompanyWebID, serverComp.CompanyWebID, totalErrorCount++ })), "SyncCompanies()");
                            localcomp.SetCompanyWebID(RequestingUser, serverComp.CompanyWebID);
                        }
                        // if the company has been updated since its last modification, then
                        // update it on the server
                        if (localcomp.LastUpdateDate > serverComp.LastUpdateDate || !localcomp.IsSynced)
                        {
                            // Runs when the local company is newer than the server copy or is not
                            // marked synced. On failure it is marked synced anyway, so only a
                            // newer LastUpdateDate triggers another attempt.
                            try
                            {
                                UpdateCompany(localcomp);
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                localcomp.SetIsSyncedFlag(RequestingUser, true);
                                ReportError(new Exception(string.Format("Company '{0}' not synchronized properly. TotalSyncErrorCount={1}",localcomp.Name,totalErrorCount++),errex), "SyncCompanies()");
                            }
                        }
                    }
                }
                else
                {
                    // The company is already off the server after the removal pass; only its local
                    // web ID is cleared and it is marked synced.
                    if (localcomp.CompanyWebID > 0 && (!localcomp.IsActive || !localcomp.EnableWebAccess))
                    {
                        localcomp.SetCompanyWebID(RequestingUser, 0);
                        localcomp.SetIsSyncedFlag(RequestingUser, true);
                    }
                }
            }
        }

        /// <summary>
        /// Brings the server's employee list for one company in line with its local employees: it
        /// removes server employees missing locally, adds missing ones, corrects web IDs, and
        /// updates changed ones. It does nothing unless the company is enabled, active, has a
        /// positive web ID, and is present in serverCompanies.
        /// </summary>
        private void SyncEmployees(Company localcomp)
        {
            System.Exception errex = null;
            if (localcomp.EnableWebAccess && localcomp.IsActive && localcomp.CompanyWebID > 0)
            {
                SyncCompany serverComp = serverCompanies.Find(localcomp.CompanyID);
                if (serverComp != null)
                {
                    SyncEmployees removeEmployees = new SyncEmployees();
                    foreach (SyncEmployee serverEmployee in serverComp.syncEmployees)
                    {
                        // Matching is by the local EmployeeID, which the server list stores for
                        // each employee; EmployeesAll is used so every local employee counts.
                        Employee localEmployee = localcomp.EmployeesAll.Find(serverEmployee.EmployeeID);
                        if (localEmployee == null)
                        {
                            try
                            {
                                RemoveEmployee(localcomp.CompanyWebID, serverEmployee.EmployeeWebID);
                                removeEmployees.Add(serverEmployee);
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                ReportError(new Exception(string.Format("Unable to remove employee from web server which no longer exists in local data. EmployeeWebID = '{0}'. TotalSyncErrorCount={1}", serverEmployee.EmployeeWebID,totalErrorCount++),errex), "SyncEmployees(company)");
                            }
                        }
                    }
                    // Applied after the loop, so the list is not changed while it is enumerated.
                    foreach (SyncEmployee removeEmployee in removeEmployees)
                        serverComp.syncEmployees.Remove(removeEmployee);

                    foreach (Employee localEmployee in localcomp.EmployeesAll)
                    {
                        SyncEmployee serverEmployee = serverComp.syncEmployees.Find(localEmployee.EmployeeID);
                        if (serverEmployee == null)
                        {
                            try
                            {
                                UpdateEmployee(localEmployee);
                                // Adding the entry keeps serverComp.syncEmployees consistent with
                                // what was just uploaded.
                                serverComp.syncEmployees.Add(new SyncEmployee(localEmployee.EmployeeID, localEmployee.EmployeeWebID, localEmployee.LastUpdateDate));
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                // A failed employee is marked synced, so it is retried only when
                                // its LastUpdateDate passes the server's value.
                                localEmployee.SetIsSyncedFlag(RequestingUser, true);
                                
                                ReportError(new Exception(string.Format("Employee '{0}' did not synchronize properly and was not added to web server. TotalSyncErrorCount={1}", localEmployee.EmployeeName,totalErrorCount++),errex), "SyncEmployees(company)");
                            }
                        }
                        else
                        {
                            if (localEmployee.EmployeeWebID != serverEmployee.EmployeeWebID)
                            {
                                ++totalErrorCount;
                                // The server's web ID is adopted, and the change is counted and
                                // reported.
                                localEmployee.SetEmployeeWebID(RequestingUser, serverEmployee.EmployeeWebID);
                                ReportError(new Exception(string.Format("Employee '{0}' has an incorrect EmployeeWebID {1} while the server shows {2}. Attempting to fix. TotalSyncErrorCount={3}", new object[] { localEmployee.EmployeeName, localEmployee.EmployeeWebID, serverEmployee.EmployeeWebID, totalErrorCount++ })), "SyncEmployees(company)");
                            }
                            if (localEmployee.LastUpdateDate > serverEmployee.LastUpdateDate || !localEmployee.IsSynced)
                            {
                                try
                                {
                                    // Runs when the employee is newer than the server copy or not
                                    // marked synced; a failure is handled like a failed addition.
                                    UpdateEmployee(localEmployee);
                                }
                                catch (Exception ex)
                                {
                                    errex = ex;
                                    ++totalErrorCount;
                                    localEmployee.SetIsSyncedFlag(RequestingUser, true);
                                    
                                    ReportError(new Exception(string.Format("Employee '{0}' (id={1}) did not synchronize properly and was not added to web server. TotalSyncErrorCount={2}", localEmployee.EmployeeName, localEmployee.EmployeeID,totalErrorCount++), errex), "SyncEmployees(company)");
                                }
                            }
                        }
                    }
                }
            }
        }

        // Purpose: Perform synchronization on each local company, both adding, editing, and removing posts from the local
        // company as needed.  It does not perform synchronization on the Employees in the posts.

        private void SyncPosts(Company localcomp)
        {
            System.Exception errex = null;
            // Set when any post is removed or UpdatePostsRecursive reports a change; it decides
            // whether the company's post-junior table is rebuilt at the end.
            bool posttorebuild = false;
            // Only sync changes if the company is WebEnabled
            if (localcomp.EnableWebAccess && localcomp.IsActive && localcomp.CompanyWebID > 0)
            {
                SyncCompany serverComp = serverCompanies.Find(localcomp.CompanyID);
                // if the company was found on the server yet...
                if (serverComp != null)
                {
                    SyncPosts removePosts = new SyncPosts();
                    // Create a set of posts that need to be removed from the server (as
                    // they no longer exist locally).
                    foreach (SyncPost serverPost in serverComp.syncPosts)
                    {
                        Post localPost = localcomp.PostsAll.Find(serverPost.PostID);
                        if (localPost == null)
                        {
                            try
                            {
                                // Removal uses the company's and the post's web IDs; a failure is
                                // counted and reported, and the post stays in the server list.
                                RemovePost(localcomp.CompanyWebID, serverPost.PostWebID);
                                removePosts.Add(serverPost);
                                posttorebuild = true;
                            }
                            catch (Exception ex)
                            {
                                errex = ex;
                                ++totalErrorCount;
                                ReportError(new Exception(string.Format("Unable to remove a post from web server which no longer does exists in local data. PostWebID = '{0}'. TotalSyncErrorCount={1}", serverPost.PostWebID,totalErrorCount++),errex), "SyncPosts(company)");
                            }
                        }
                    }
                    // Removals are applied after enumeration, as in SyncCompanies.
                    foreach (SyncPost removePost in removePosts)
                        serverComp.syncPosts.Remove(removePost);

                    // Fills PostsHierarchical with all posts of the company; UpdatePostsRecursive
                    // then compares it with the server post list, which the removals above have
                    // already trimmed.
                    localcomp.PostsHierarchical.GetByHierarchy(RequestingUser, localcomp, ProjectConstants.ShowFilterType.ShowAll);

                    bool result = UpdatePostsRecursive(localcomp, localcomp.PostsHierarchical, serverComp.syncPosts);
			
                    // The company's posts are reloaded after the recursive update.
                    localcomp.LoadPosts(RequestingUser);

                    if (result) posttorebuild = true;
                    // The rebuild runs at most once per company, after all removals and updates,
                    // rather than once per changed post.
                    if (posttorebuild) RebuildPostJuniorPostTable(localcomp.CompanyWebID); //rebuild all the postjunior
                
                }
            }
        }
    }
}
