/*
 * Runs one recalculation worker loop for a Windows service. It signs in a system user against a
 * SQL data provider, then repeatedly checks that the database is usable, recalculates statistics
 * from the pending recalc queue and scans for values changed since the last check. When the queue
 * is empty and web access is enabled, it also syncs the account over a web connection. Timing
 * state lives in fields shared across loop passes: the check gap drops to half a second while work
 * remains and grows when idle or when the database is unreachable, and sync retries back off after
 * repeated errors. The last change-check and sync times are read from and written to an XML
 * settings file beside the executable, so they survive restarts.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Text;
using System.Net;
using System.Security.Principal;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.Platform.Security;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.WebConnect;
using System.IO;
using System.Xml;
using EventLog = System.Diagnostics.EventLog;

namespace Prisanor.RENNENEX.RecalcService
{
    public class Worker
    {
        /// <summary>
        /// Gap between checks when nothing is queued: 15000 ms is 15 seconds.
        /// </summary>
        private const int NORMALRECALCINTERVAL = 15000 ; 
        /// <summary>
        /// Gap of 500 ms, used both for checks and for syncs while queued work remains or a sync
        /// has just succeeded.
        /// </summary>
        private const int QUICKRECALCINTERVAL = 500 ;
        /// <summary>
        /// Gap of 300000 ms (5 minutes), used once the database check has failed more than ten
        /// times in a row.
        /// </summary>
        private const int NODATABASEINTERVAL = 300000;	

        private IDataProvider dataProvider;
        /// <summary>
        /// Signed-in system user that every data call is made as; it is replaced by a fresh sign-in
        /// when its session is found signed out inside the loop.
        /// </summary>
        private User requestingUser;

        private string m_connectionString;
        private string m_settingsFileName;
        private string m_serverName ; 
        private string m_databaseName ; 

        private bool	m_serviceStarted = false ; 
        /// <summary>
        /// Serves both as the minimum time between checks and as the sleep length after each pass;
        /// it starts at 0, so the first pass runs at once unless the setter gives it another value.
        /// </summary>
        private int		m_intervalMilliseconds = 0 ;		
        /// <summary>
        /// Fixed early default, so the first sync is due immediately; it is overwritten from the
        /// settings file when that file holds a parsable LastSyncTime.
        /// </summary>
        private DateTime m_timeLastSync = new DateTime(2013, 1, 1);
        /// <summary>
        /// Minimum time between syncs, 60 seconds to start; it is later taken from the server, from
        /// the quick interval or from the error backoff.
        /// </summary>
        private int	m_syncInterval = 60 * 1000 ; 
        /// <summary>
        /// Used only to tag event log entries for this worker.
        /// </summary>
        private int m_id = -1 ; 
        private EventLog m_serviceEventLog = null;
        private long m_numberOfQueueItemsCalculated = 0;
        private TimeSpan m_timeSpentCalculating = new TimeSpan() ; 
        /// <summary>
        /// Lower bound for the scan of changed values; an early default makes the first scan cover
        /// everything when no settings file was loaded.
        /// </summary>
        private DateTime m_lastCheckForChangedValuesTime = new DateTime(1970, 1, 1);
        /// <summary>
        /// Consecutive sync failures, counting only exceptions thrown after a successful Connect;
        /// this drives the retry backoff.
        /// </summary>
        private int     m_SyncConnectErrorCount = 0;
        /// <summary>
        /// Keeps the connection-lost event from being written more than once per run of failures.
        /// </summary>
        private bool    m_SyncConnectErrorRecorded = false;

        //------------------------------------------------------------------------
        public Worker(int ThreadNumber, EventLog ServiceEventLog)
        {
            // The thread number is kept only to identify this worker in log messages.
            m_id = ThreadNumber;
            m_serviceEventLog = ServiceEventLog;

        } // Worker()

        //------------------------------------------------------------------------
        public long NumberOfQueueItemsCalculated
        {
            get { return m_numberOfQueueItemsCalculated; }
        }

        //------------------------------------------------------------------------
        public TimeSpan TimeSpentCalculating
        {
            get { return m_timeSpentCalculating; }
        }

        //------------------------------------------------------------------------
        public string SettingsFileName
        {
            get{ return m_settingsFileName ; }
            set { m_settingsFileName = value ; } 
        }

        //------------------------------------------------------------------------
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }
        //------------------------------------------------------------------------
        public string ServerName
        {
            get { return m_serverName ; }  
            set { m_serverName= value ; } 
        }
        //------------------------------------------------------------------------
        public string DatabaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }
        //------------------------------------------------------------------------
        public int IntervalMilliseconds
        {
            // Can be changed by the caller at any time, but the loop overwrites it after each
            // database check or sync.
            set { 
                     m_intervalMilliseconds = value ; 
                }
        }
        //------------------------------------------------------------------------
        public bool ServiceStarted
        {
            // The loop runs only while this is true, so it must be set before ExecuteTask. If it
            // is false at the start, the method signs out at once. Setting it false later stops
            // the loop after the current pass and sleep.
            set { m_serviceStarted = value; }
        } 

        //------------------------------------------------------------------------
        public void ExecuteTask()
        {
            // Starts the clock at the time of entry, so the first pass still runs at once because
            // the interval starts at 0.
            DateTime timeLastCheckCompletion = System.DateTime.UtcNow;
            double timeSinceLastCheck = 0.0;
            // Counts database checks that failed in a row; it is reset only after a successful
            // check leads into recalculation.
            int checkDatabaseAttempts = 0;

            try
            {
                // A missing or bad settings file is not fatal: the time fields keep their early
                // defaults, so the first scan picks up every change.
                if(LoadSettingsFile() == false)
                {
                    m_serviceEventLog.WriteEntry("Loading settings file failed. " +
                                                 "First Recalculation will perform ALL calculations.",
                                                 EventLogEntryType.Information);
                }

                string MachineName = Dns.GetHostName();
                string UserName = WindowsIdentity.GetCurrent().Name;

                dataProvider = new SQLDataProvider();
                dataProvider.SetConnectionString(m_connectionString);

                try
                {
                    requestingUser = new User();
                    requestingUser.myDataProvider = dataProvider;
                    // Signs in with fixed system credentials, passing the Windows identity and
                    // host name; a throw here ends the method after logging.
                    requestingUser.SystemUserSignIn("System Account", "System", "SYSTEM_ACCOUNT_PASSWORD", "RecalcService", UserName, "", MachineName, "127.0.0.1");
                }
                catch (Exception ex)
                {
                    m_serviceEventLog.WriteEntry("Unable to start thread from RecalcService; id = " + m_id.ToString() +
                                                 " Server: " + m_serverName + " Database: " + m_databaseName +
                                                 " \r\nWas not able to sign in the System User\r\n" + ex.Message,
                                                 EventLogEntryType.Information);
                    return;
                }

                // A non-positive SiteLogID is taken to mean the sign-in produced no session, so
                // the worker gives up.
                if(requestingUser.SiteLogID <= 0)
                {
                    m_serviceEventLog.WriteEntry("Unable to start thread from RecalcService; id = " + m_id.ToString() +
                                                 " Server: " + m_serverName + " Database: " + m_databaseName +
                                                 " \r\nWas not able to sign in the System User" ,
                                                 EventLogEntryType.Information);
                    return;
                }

                Accounts accounts = new Accounts();
                accounts.myDataProvider = requestingUser.myDataProvider;
                accounts.GetAll(requestingUser);
                Account systemAccount = null;
                // Takes the first account for which IsSystemAccount() returns false; its
                // activation code and web settings drive options and syncing below.
                foreach(Account account in accounts)
                {
                    if(account.IsSystemAccount() == false)
                    {
                        systemAccount = account;
                        break;
                    }
                }
                // With no such account the method returns without logging anything.
                if (systemAccount == null) return;

                ProgramOptions options = new ProgramOptions(systemAccount.ActivationCode, 1);
                m_serviceEventLog.WriteEntry("Multithreaded Service starting; id = " + m_id.ToString() +
                                             " Server: " + m_serverName + " Database: " + m_databaseName,
                                             EventLogEntryType.Information);

                RecalcQueue queue = new RecalcQueue();
                queue.myDataProvider = requestingUser.myDataProvider;

                // Each pass checks the database first and recalculates only if that check passes.
                // It then syncs only if the queue is empty afterwards, and finally sleeps for the
                // current interval.
                while (m_serviceStarted)
                {
                    timeSinceLastCheck = System.DateTime.UtcNow.Subtract(timeLastCheckCompletion).TotalMilliseconds;
                    // Because the sleep below equals the interval, this test normally passes on
                    // every pass after the first.
                    if (timeSinceLastCheck >= m_intervalMilliseconds)
                    {
                        bool databaseIsOK = false;
                        try
                        {
                            // The database counts as usable only if it is in multi-user mode and
                            // also accessible; either test failing, or either one throwing, adds
                            // one failed attempt.
                            if (Users.DatabaseIsInMultiUserMode(requestingUser, m_databaseName))
                            {
                                databaseIsOK = Users.DatabaseIsAccessible(requestingUser, m_databaseName);
                            }
                            if (databaseIsOK == false) checkDatabaseAttempts++;
                        }
                        catch (Exception dbException)
                        {
                            checkDatabaseAttempts++;
                        }
                        finally
                        {
                            // On the 11th failed check in a row the gap becomes 5 minutes. It
                            // stays there until a successful check reaches the interval
                            // assignments below.
                            if (checkDatabaseAttempts > 10)
                            {
                                m_intervalMilliseconds = NODATABASEINTERVAL;
                            }
                        }

                        if (databaseIsOK)
                        {
                            RecalcQueueItem statisticsNotInQueue = new RecalcQueueItem();

                            try
                            {
                                #region "recalculate stats in queue"

                                //origin of the recalculation
                                systemAccount = null;
                                // Signs in again if the session has ended between passes; unlike
                                // the first sign-in, the SiteLogID is not checked here.
                                if (requestingUser.IsUserSignedIn() == false )
                                {
                                    requestingUser = new User();
                                    requestingUser.myDataProvider = dataProvider;
                                    requestingUser.SystemUserSignIn("System Account", "System", "SYSTEM_ACCOUNT_PASSWORD", "RecalcService", UserName, "", MachineName, "127.0.0.1");
                                }

                                checkDatabaseAttempts = 0;
                                // Loads the queue again on each pass, so items added by other
                                // writers are seen.
                                queue.GetPendingItems(requestingUser);
                                if (queue.Count > 0)
                                {
                                    DateTime startOfCalc = System.DateTime.UtcNow;
                                    foreach (RecalcQueueItem queueItem in queue)
                                    {
                                        try
                                        {
                                            // Loads the companies for the item's account, then
                                            // builds the item's statistic list from them. A
                                            // non-zero count of missing statistics is logged, but
                                            // the calculation still runs.
                                            requestingUser.Companies.LoadForSystemUser(requestingUser, queueItem.AccountID, queueItem.QueueID);
                                            int missingStatsCount = queueItem.BuildListOfStatisticsFromUserCompanies(requestingUser);
                                            if (missingStatsCount != 0)
                                            {
                                                m_serviceEventLog.WriteEntry(String.Format("The recalc service was unable to find all of the statistics needed " +
                                                                                            "for the calculation of queueID {0}", queueItem.QueueID),
                                                                                            EventLogEntryType.Error);
                                            }
                                        

                                            string calcStatus = queueItem.CalculateStatisticsInThisItem(requestingUser);
                                            // Adds the number of statistics in the item rather
                                            // than one per item, so the public counter counts
                                            // statistics.
                                            m_numberOfQueueItemsCalculated += queueItem.StatisticsToRecalculate.Count;
                                            // An empty status string means success; any other text
                                            // is logged as an error and the loop goes on to the
                                            // next item.
                                            if (calcStatus.Length > 0)
                                            {
                                                m_serviceEventLog.WriteEntry(String.Format("Error occurred during calculation of a statistic. {0}", calcStatus),
                                                                                             EventLogEntryType.Error);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A throw for one item is logged with its QueueID, and
                                            // the remaining items are still processed.
                                            m_serviceEventLog.WriteEntry(("Error when recalculating QueueID: " + queueItem.QueueID.ToString()) + "\r\n" +
                                                                          ex.Message, EventLogEntryType.Error);
                                        }
                                    }

                                    // We wouldn't get here unless there were queued recalcs to process, which means there are more
                                    // calcs in the pipeline, so we should keep calculating at a fast pace.
                                    m_syncInterval = QUICKRECALCINTERVAL;
                                    // Only time spent on passes that had queued items is added to
                                    // the running total.
                                    m_timeSpentCalculating += System.DateTime.UtcNow - startOfCalc;
                                }

                                // The account list is fetched again because systemAccount was
                                // cleared above; the same first non-system account rule applies.
                                accounts = new Accounts();
                                accounts.myDataProvider = requestingUser.myDataProvider;
                                accounts.GetAll(requestingUser);
                                foreach(Account account in accounts)
                                {
                                    if(account.IsSystemAccount()== false)
                                    {
                                        systemAccount = account;
                                        break;
                                    }
                                }
                                // Takes the timestamp before the scan, so values that change
                                // during the scan fall after the new bound and are picked up on
                                // the next pass.
                                DateTime recheckTimeStamp = System.DateTime.UtcNow;
                                statisticsNotInQueue = new RecalcQueueItem();
                                statisticsNotInQueue.myDataProvider = requestingUser.myDataProvider;
                                // Finds statistics whose values changed since the last check for
                                // the chosen account; judging by the second queue read just below,
                                // this is expected to add work to the queue.
                                statisticsNotInQueue.BuildListOfStatisticsNeedingRecalculation2(requestingUser, m_lastCheckForChangedValuesTime, systemAccount.AccountID);

                                // The new bound is saved at once; a failed save is only logged, so
                                // a restart could rescan from an older time.
                                m_lastCheckForChangedValuesTime = recheckTimeStamp;
                                if (SaveSettingsFile() == false)
                                    m_serviceEventLog.WriteEntry("Saving settings file failed",
                                                 EventLogEntryType.Error);
                                queue.GetPendingItems(requestingUser);

                                // A non-empty queue after the scan means more work, so the next
                                // check comes in 500 ms; otherwise the next check waits 15
                                // seconds.
                                if (queue.Count > 0)
                                {
                                    m_intervalMilliseconds = QUICKRECALCINTERVAL;
                                }
                                else
                                {
                                    m_intervalMilliseconds = NORMALRECALCINTERVAL;
                                }
                                #endregion "recalculate stats in queue"
                            }
                            catch (Exception ex)
                            {
                                // Any failure in recalculation or scanning is logged here. The
                                // sync step below still runs, using whatever the queue last held.
                                m_serviceEventLog.WriteEntry("Error while checking or recalculating statistic values" + "\r\n" +
                                                             ex.Message, EventLogEntryType.Error);
                            }

                            try
                            {
                                #region "Auto-sync the Account"
                                // If we don't have any stats to recalculate, then lets go do a sync.
                                if (queue.Count == 0)
                                {
                                    // Syncs only when the product options allow web use, the
                                    // account has web access enabled and the data provider reports
                                    // auto-sync enabled.
                                    if (options.WebEnabled && systemAccount.EnableWebAccess)
                                    {
                                        if (requestingUser.myDataProvider.AutoSyncIsEnabled())
                                        {
                                            TimeSpan timeSinceLastSync = System.DateTime.UtcNow - m_timeLastSync ;
                                            // Example: with a 60000 ms sync interval and the last
                                            // sync 45 seconds ago, no sync happens on this pass.
                                            if (timeSinceLastSync.TotalMilliseconds >= m_syncInterval)
                                            {

                                                // The connection is disposed in the finally below,
                                                // whatever the outcome.
                                                WebConnect.WebConnect connect = new Prisanor.RENNENEX.WebConnect.WebConnect(requestingUser, systemAccount);
                                                try
                                                {
                                                    // Sends a client name built from the running
                                                    // assembly's version. If Connect returns false,
                                                    // nothing is changed and the sync time is not
                                                    // updated, so it is tried again on the next due
                                                    // pass; an exception from Connect goes to the outer
                                                    // catch and does not count toward the backoff.
                                                    if (connect.Connect("Prisanor.MBSRecalcService version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()))
                                                    {
                                                        try
                                                        {
                                                            // Prevent Callback function from being called.
                                                            connect.callback = null;
                                                            TimeSpan timeDifferenceFromUTC = new TimeSpan();
                                                            // The clock offset from the server is passed to
                                                            // SyncAccount.
                                                            timeDifferenceFromUTC = connect.GetTimeDiff();
                                                            // On true, both intervals become 500 ms. If the
                                                            // previous sync happened before the last change
                                                            // check, the change-check bound is moved back to the
                                                            // previous sync time, so values brought in by this
                                                            // sync are included in the next scan. On false,
                                                            // checks return to 15 seconds and the next sync
                                                            // waits as long as the server says.
                                                            if (connect.SyncAccount(false, true, timeDifferenceFromUTC))
                                                            {
                                                                if (m_timeLastSync < m_lastCheckForChangedValuesTime) m_lastCheckForChangedValuesTime = m_timeLastSync;
                                                                m_intervalMilliseconds = QUICKRECALCINTERVAL;
                                                                m_syncInterval = QUICKRECALCINTERVAL;
                                                            }
                                                            else
                                                            {
                                                                m_intervalMilliseconds = NORMALRECALCINTERVAL;
                                                                m_syncInterval = connect.GetServerWaitTime();
                                                            }
                                                            // Any completed sync attempt, whichever way it went,
                                                            // clears the failure run.
                                                            m_SyncConnectErrorCount = 0;
                                                            m_SyncConnectErrorRecorded = false;
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            m_SyncConnectErrorCount++;
                                                            // The backoff starts at 3 minutes and grows with the
                                                            // count. Failures 1–4 wait 3 minutes and 5–9 wait 5
                                                            // minutes. The 10th writes the event once and keeps
                                                            // 3 minutes. Later ones up to the 14th wait 10
                                                            // minutes, and from the 15th on the wait is 30
                                                            // minutes.
                                                            m_syncInterval = 180 * 1000;

                                                            if (m_SyncConnectErrorCount >= 10 && !m_SyncConnectErrorRecorded)
                                                            {
                                                                m_serviceEventLog.WriteEntry("MBS Auto-sync unable to connect to uploadservice.example.\r\n" +
                                                                                            "Communications between this computer and uploadservice.example " +
                                                                                            "has been interrupted.\r\nThe server could be down for maintenance or work or " +
                                                                                            "your connection " +
                                                                                            "could be down.", 
                                                                                            EventLogEntryType.Error);
                                                                m_SyncConnectErrorRecorded = true;
                                                            }
                                                            else if (m_SyncConnectErrorCount >= 15) m_syncInterval = 30 * 60 * 1000;
                                                            else if (m_SyncConnectErrorCount >= 10) m_syncInterval = 10 * 60 * 1000;
                                                            else if (m_SyncConnectErrorCount >= 5) m_syncInterval = 5 * 60 * 1000;
                                                        }
                                                        finally
                                                        {
                                                            // The sync time is updated whether the sync
                                                            // succeeded or threw, so the backoff interval is
                                                            // measured from this attempt.
                                                            m_timeLastSync = System.DateTime.UtcNow;
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    if (connect != null) connect.Dispose();
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // Catches anything else in the sync step, including failures to
                                // connect or to build the connection, so the loop keeps running.
                                m_serviceEventLog.WriteEntry("MBS Auto-sync error:\r\n" + ex.Message, EventLogEntryType.Error);
                            }
                        }
                        // Recorded even when the database check failed, so the next check waits a
                        // full interval.
                        timeLastCheckCompletion = System.DateTime.UtcNow;
                    }

                    // Sleep to give other threads a chance to run

                    if (m_serviceStarted)
                    {
                        try
                        {
                            // Sleeps for the current interval; an exception during the sleep is
                            // swallowed so the loop can go on.
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 0, 0, m_intervalMilliseconds));
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                } // while

                // Reached only after ServiceStarted turns false; ends the system user's session
                // before logging the shutdown.
                requestingUser.SignoutSession(requestingUser.SiteLogID, "Service is stopping");
                m_serviceEventLog.WriteEntry("Multithreaded Service ending; id = " + m_id.ToString(), EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                // Any exception that escapes the loop or setup ends the worker after being logged
                // here.
                m_serviceEventLog.WriteEntry("Multithreaded Service starting; id = " + m_id.ToString() + 
                                             "\r\nException: " + ex.Message, 
                                             EventLogEntryType.Error);
            }
            finally
            {
            }

            System.Threading.Thread.CurrentThread.Abort() ;

        } // ExecuteTask()
        //----------------------
        private bool LoadSettingsFile()
        //----------------------
        {
            // Returns true only if the file was opened and read to the end without an error.
            bool returnVal = false;
            StreamReader reader = null;
            XmlTextReader xreader = null;

            try
            {
                Exception ex;
                try
                {
                    // The file is named after SettingsFileName with an .xml extension and sits in
                    // the application's startup folder, the same path SaveSettingsFile writes.
                    reader = new StreamReader(System.Windows.Forms.Application.StartupPath + "\\" + m_settingsFileName + ".xml",
                                              System.Text.Encoding.UTF8);
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    if (m_serviceEventLog != null) m_serviceEventLog.WriteEntry("Error attempting to open file '" + System.Windows.Forms.Application.StartupPath + "\\" + m_settingsFileName + ".xml'\r\n" + ExceptionToString(ex),
                                                                                EventLogEntryType.Error);
                    // An open failure is logged and reported as false without throwing.
                    return returnVal;
                }
                try
                {
                    xreader = new XmlTextReader(reader);
                    while (xreader.Read())
                    {
                        // Matches both the start and the end tag of a Settings element; only the
                        // start tag carries attributes, so end tags are passed over by the null
                        // checks.
                        if (xreader.Name == "Settings")
                        {
                            if (xreader.GetAttribute("LastCheckTimeForChangedValues") != null 
                                && xreader.GetAttribute("LastCheckTimeForChangedValues") != "")
                            {
                                string lastCheckTimeString = xreader.GetAttribute("LastCheckTimeForChangedValues");
                                // Parses with the current culture. This matches the plain
                                // ToString() used when saving only if the culture is the same, and
                                // on failure the field is put back to its default.
                                bool result = DateTime.TryParse(lastCheckTimeString, out m_lastCheckForChangedValuesTime);
                                if (result == false) m_lastCheckForChangedValuesTime = new System.DateTime(1970, 1, 1);
                            }
                            if (xreader.GetAttribute("LastSyncTime") != null
                                && xreader.GetAttribute("LastSyncTime") != "")
                            {
                                string lastCheckTimeString = xreader.GetAttribute("LastSyncTime");
                                bool result = DateTime.TryParse(lastCheckTimeString, out m_timeLastSync);
                                if (result == false) m_timeLastSync = new System.DateTime(2013, 1, 1);
                            }
                        }
                    }
                    returnVal = true;
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    // A parse error is rethrown with the file path. It is caught by the outer
                    // handler, logged, and the method returns false.
                    throw new ApplicationException("Parsing file '" + System.Windows.Forms.Application.StartupPath + "\\" + m_settingsFileName + ".xml.\r\n" + ExceptionToString(ex));
                }
                finally
                {
                    // Readers are closed in this order on every path after the file was opened.
                    if (xreader != null)
                    {
                        xreader.Close();
                        xreader = null;
                    }
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                        reader = null;
                    }
                }
            }
            catch (Exception ex)
            {
                if (m_serviceEventLog != null) m_serviceEventLog.WriteEntry(ExceptionToString(ex), EventLogEntryType.Error);
            }

            return (returnVal);
        }
        private bool SaveSettingsFile()
        {
            // Returns true once the whole document was written, whether or not the final flush
            // succeeds.
            bool returnVal = false;
            XmlTextWriter writer = null;

            try
            {
                try
                {
                    // Creates or overwrites the same file LoadSettingsFile reads, holding a single
                    // Settings element with both times as attributes.
                    writer = new XmlTextWriter(System.Windows.Forms.Application.StartupPath + "\\" + m_settingsFileName + ".xml", System.Text.Encoding.UTF8);
                    // Write XML header
                    writer.WriteStartDocument();

                    // Create Settings Element and corresponding Attributes               
                    writer.WriteStartElement("Settings");

                    // Written with the default ToString(), so reading them back depends on the
                    // same culture being in use.
                    writer.WriteAttributeString("LastCheckTimeForChangedValues", m_lastCheckForChangedValuesTime.ToString());
                    writer.WriteAttributeString("LastSyncTime", m_timeLastSync.ToString());
                    writer.WriteEndElement();

                    // Ends document
                    writer.WriteEndDocument();
                    returnVal = true;
                }
                catch (Exception ex)
                {
                    if (m_serviceEventLog != null) m_serviceEventLog.WriteEntry("SaveSettingsFile()\r\nError attempting to save file '" + System.Windows.Forms.Application.StartupPath + "\\" + m_settingsFileName + ".xml'\r\n" + ExceptionToString(ex),
                                                                                EventLogEntryType.Error);
                }
            }
            finally
            {
                // Flushes and closes the underlying stream even after a write error, so the file
                // handle is released.
                if (writer != null)
                {
                    writer.Flush();
                    if (writer.BaseStream != null)
                    {
                        writer.BaseStream.Close();
                        writer.BaseStream.Dispose();
                    }
                }
                writer = null;
            }

            return (returnVal);
        }

        /// <summary>
        /// Joins the message of the exception and each inner exception in turn, one per line; an
        /// outer message "A" with an inner "B" gives "A", a line break, then "B".
        /// </summary>
        public static string ExceptionToString(Exception ex)
        {
            string returnString = "";
            returnString = ex.Message;
            if (ex.InnerException != null)
            {
                returnString += "\r\n" + ExceptionToString(ex.InnerException);
            }
            return returnString;
        }

        //------------------------------------------------------------------------
    
    }   // Worker
}
