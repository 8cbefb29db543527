/*
 * Runs as a Windows service that periodically finds MBSData databases on the local SQL Server
 * instances and keeps one background Worker thread for each database that qualifies. OnStart only
 * arms a timer. Each timer callback lists instances through the SMO WMI provider and checks that
 * each instance's Windows service is running. It then queries the instance for the database and
 * its version and gathers the matches into four parallel lists. The callback reconciles those
 * lists with the previous run's workers by connection string, then re-arms the timer, and OnStop
 * signals and interrupts the current worker threads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.Wmi;
using System.Data.SqlClient;

namespace Prisanor.RENNENEX.RecalcService
{
    /// <summary>
    /// Service host whose shared state is the pair of index-aligned arrays arrWorkers and
    /// workerThreads, which are replaced together at the end of each discovery run.
    /// </summary>
    public class MBSRecalcService : System.ServiceProcess.ServiceBase
    {
        private const int DBCHECKTIMERINTERVAL_SUCCESS = 5;
        private const int DBCHECKTIMERINTERVAL_ERROR = 30;
        
        /// <summary>
        /// Holds the thread for the worker at the same index in arrWorkers; it stays null until the
        /// first discovery run completes.
        /// </summary>
        private System.Threading.Thread[] workerThreads;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Starts empty, so the first discovery finds nothing to reuse and creates a worker for
        /// every match.
        /// </summary>
        private Worker[] arrWorkers = new Worker[0];
        private int numberOfThreads = 0;
        /// <summary>
        /// Each callback disposes this timer on entry and creates a new one when it finishes, so
        /// only one discovery is scheduled at a time.
        /// </summary>
        private System.Threading.Timer timerStartup = null;

        /// <summary>
        /// Count of databases that qualified in the latest discovery run; it is zero before the
        /// first run, so OnStop then loops over nothing.
        /// </summary>
        public int NumberOfThreads
        {
            get
            {
                return this.numberOfThreads;
            }
        }

        /// <summary>
        /// Private log named RecalcService, used for discovery errors; the workers are instead
        /// given the ServiceBase EventLog.
        /// </summary>
        private System.Diagnostics.EventLog m_serviceEventLog = null;
        /// <summary>
        /// Set during discovery when the environment points to 64-bit Windows, which adds a second
        /// enumeration pass with the 64-bit WMI provider.
        /// </summary>
        private bool Is64BitWindows = false;

        public MBSRecalcService()
        {
            InitializeComponent();

            // Opens the RecalcService log and writes entries under a source of the same name.
            this.m_serviceEventLog = new EventLog("RecalcService");
            this.m_serviceEventLog.Source = "RecalcService";
        }

        /// <summary>
        /// Process entry point; ServiceBase.Run hands control to the Service Control Manager, which
        /// then calls OnStart and OnStop.
        /// </summary>
        private static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new MBSRecalcService() };
            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }

        private void InitializeComponent()
        {
            this.ServiceName = "Prisanor MBS RecalcService";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed members are released only on an explicit dispose, not from the finalizer
            // path.
            if( disposing )
            {
                if ( m_serviceEventLog != null )
                {
                    m_serviceEventLog.Close();
                    m_serviceEventLog.Dispose();
                    m_serviceEventLog = null;
                }

                if ( components != null )
                {
                    components.Dispose();
                }
            }
            
            base.Dispose( disposing );
        }

        /// <summary>
        /// Returns at once; the first discovery runs on a thread-pool thread 120000 ms (two
        /// minutes) after start.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            //Perform check every 5 minutes. If the check results in a failure, the check
            //will happen every 30 minutes.
            this.timerStartup = new System.Threading.Timer(new TimerCallback(this.timerStartupEvent), (object)"Recalc", 120000, 300000);  //5 mins
        }

        protected override void OnStop()
        {
            int hours = 0;
            int mins = 0;
            int sec = 0;
            // TimeSpan's five-argument constructor takes days, hours, minutes, seconds,
            // milliseconds, so these values give a wait of 5 seconds per thread; with three
            // workers a stop can take up to 15 seconds.
            int mseTimeout = 5;
            int ms = 0;

            for (int i = 0; i < this.numberOfThreads; i++)
            {
                // The flag is cleared before the interrupt so it is already false when the thread
                // is woken.
                if (this.arrWorkers[i] != null)
                    this.arrWorkers[i].ServiceStarted = false;

                if (this.workerThreads[i] != null)
                {
                    this.workerThreads[i].Interrupt();
                    this.workerThreads[i].Join(new TimeSpan(hours, mins, sec, mseTimeout, ms));
                }
            }
        }

        /// <summary>
        /// Discovery and reconciliation pass, run on a thread-pool thread; bErr records any
        /// instance-level failure and only controls how long until the next pass.
        /// </summary>
        private void timerStartupEvent(Object state)
        {
            // Disposing first keeps the old timer's period from starting a second, overlapping
            // pass while this one is still working; the finally block arms the replacement.
            if (this.timerStartup != null)
            {
                timerStartup.Dispose();
                timerStartup = null;
            }

            ArrayList serverNameColl = new ArrayList();
            ArrayList databaseNameColl = new ArrayList();
            ArrayList connectionStringColl = new ArrayList();
            ArrayList settingsFileNameColl = new ArrayList();
            bool bErr = false;

            // ProgramFiles(x86) is defined only on 64-bit Windows; the x86 test on either variable
            // covers 32-bit processes, whose ProgramFiles points at the x86 folder.
            if (Environment.GetEnvironmentVariable("ProgramFiles(x86)") != null)
            {
                if (Environment.GetEnvironmentVariable("ProgramFiles(x86)").Contains("x86") || Environment.GetEnvironmentVariable("ProgramFiles").Contains("x86"))
                {
                    this.Is64BitWindows = true;
                }
            }
            ManagedComputer mngComputer = null;
            try
            {
                bool wowFlag = true;
                // First pass uses the 32-bit provider; on 64-bit Windows the loop runs a second
                // pass with the 64-bit provider, then stops.
                while (true)
                {
                    if (wowFlag)
                    {
                        mngComputer = new ManagedComputer();
                        mngComputer.ConnectionSettings.ProviderArchitecture = ProviderArchitecture.Use32bit;
                        mngComputer.Initialize();
                    } 
                    else if (this.Is64BitWindows)
                    {
                        mngComputer = new ManagedComputer();
                        mngComputer.ConnectionSettings.ProviderArchitecture = ProviderArchitecture.Use64bit;
                        mngComputer.Initialize();     
                    }

                    ServerInstanceCollection servInstanceColl = mngComputer.ServerInstances;

                    foreach (ServerInstance servInstance in servInstanceColl)
                    {
                        string machineName = "";
                        string instanceName = "";
                        string serviceName = "";
                        // Named instance SQLEXPRESS on machine HOST gives data source
                        // HOST\SQLEXPRESS, settings prefix "SQLEXPRESS " and service "SQL Server
                        // (SQLEXPRESS)"; the default instance gives data source HOST and prefix
                        // "MSSQLSERVER ".
                        if (servInstance.Name != "" && servInstance.Name.ToUpper() != "MSSQLSERVER")
                        {
                            machineName = System.Environment.MachineName + "\\" + servInstance.Name;
                            instanceName = servInstance.Name + " ";
                            serviceName = "SQL Server (" + servInstance.Name + ")";
                        }
                        else
                        {
                            machineName = System.Environment.MachineName;
                            instanceName = "MSSQLSERVER ";
                            if (servInstance.Name != "")
                                serviceName = "SQL Server (" + servInstance.Name + ")";
                            else
                                serviceName = "SQL Server";
                        }

                        ServiceController svcController = null;
                        try
                        {
                            // An unknown service name throws when Status is read, and the catch
                            // below marks the run as failed.
                            svcController = new System.ServiceProcess.ServiceController(serviceName);

                            if (svcController.Status == ServiceControllerStatus.Running)
                            {
                                // Integrated Security connects as the service account;
                                // Pooling=False makes each probe open and close its own
                                // connection.
                                string ConString = "Data Source=" + machineName + ";Integrated Security=True;Pooling=False;MultipleActiveResultSets=True;Connect Timeout=30";

                                // Returns at most the MBSData row, and only when the service
                                // account can access it.
                                SqlDataAdapter sqlAdap = new SqlDataAdapter("SELECT name FROM master.dbo.sysdatabases WHERE HAS_DBACCESS(name) = 1 AND name = N'MBSData'", ConString);
                                DataTable dtDatabases = new DataTable();
                                try
                                {
                                    sqlAdap.Fill(dtDatabases);

                                    foreach (DataRow r in dtDatabases.Rows)
                                    {
                                        SqlDataAdapter sqlAdap1 = null;
                                        DataTable dtDBVersion = null;

                                        // Errors here are swallowed per database, so a missing or
                                        // unreadable version table just skips that database
                                        // without setting bErr.
                                        try
                                        {
                                            string connString = "Data Source=" + machineName + ";Initial Catalog=" + (string)r[0] + ";Integrated Security=True;Pooling=False;MultipleActiveResultSets=True;Connect Timeout=30";
                                            // After sorting by Version descending, the first
                                            // column of the top row must parse as an integer above
                                            // 3010: 3011 qualifies, while 3010 or a non-numeric
                                            // value is skipped.
                                            sqlAdap1 = new SqlDataAdapter("SELECT * FROM MBSDBVersion ORDER BY [Version] DESC", connString);
                                            dtDBVersion = new DataTable();
                                            sqlAdap1.Fill(dtDBVersion);
                                            if (dtDBVersion.Rows.Count > 0)
                                            {
                                                Object[] objRow = dtDBVersion.Rows[0].ItemArray;
                                                if (objRow.Length > 0)
                                                {
                                                    int version = 0;
                                                    if (int.TryParse(objRow[0].ToString(), out version))
                                                    {
                                                        if (version > 3010)
                                                        {
                                                            // The four lists are filled together so index i
                                                            // describes one database in all of them; the
                                                            // settings name is prefix plus database, e.g.
                                                            // "MSSQLSERVER MBSData".
                                                            serverNameColl.Add(machineName);
                                                            databaseNameColl.Add((string)r[0]);
                                                            connectionStringColl.Add(connString);
                                                            settingsFileNameColl.Add(instanceName + (string)r[0]);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        finally
                                        {
                                            if (sqlAdap1 != null)
                                                sqlAdap1.Dispose();
                                            if (dtDatabases != null)
                                                dtDatabases.Dispose();
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failed query of the instance marks the run as failed, so
                                    // the next discovery waits 30 minutes instead of 5.
                                    bErr = true;
                                }
                                finally
                                {
                                    if (sqlAdap != null)
                                        sqlAdap.Dispose();
                                    if (dtDatabases != null)
                                        dtDatabases.Dispose();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            bErr = true;
                        }
                    }

                    // On 64-bit Windows the first pass clears wowFlag and loops once more, and the
                    // second pass breaks; on 32-bit Windows one pass ends the loop.
                    if (Is64BitWindows)
                    {
                        if (!wowFlag)
                            break;
                        wowFlag = false;
                    }
                    else
                        break;
                }                
            }
            catch (Exception e)
            {
                // Failures while setting up WMI enumeration are logged and end discovery, but the
                // workers found so far are still reconciled below.
                m_serviceEventLog.WriteEntry("RecalcService startup: Attempting to obtain a collection of SQL Servers installed.\r\n" + e.Message, EventLogEntryType.Error);
                bErr = true;
            }

            try
            {
                // The new arrays are sized for exactly the databases found; zero matches yields
                // empty arrays, so every existing worker is stopped below.
                this.numberOfThreads = connectionStringColl.Count;
                Worker[] workersNew = new Worker[numberOfThreads];
                Thread[] workerThreadsNew = new System.Threading.Thread[numberOfThreads];

                //Create new Worker objects for calculations.
                try
                {
                    for (int i = 0; i < connectionStringColl.Count; i++)
                    {
                        bool bFound = false;
                        int j;
                        // Match against the previous run's workers by connection string, which
                        // encodes both server and database.
                        for (j = 0; j < this.arrWorkers.Length; j++)
                        {
                            if (this.arrWorkers[j].ConnectionString == connectionStringColl[i].ToString())
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            // Worker ids are 1-based positions in this run, and the ServiceBase
                            // EventLog is passed rather than m_serviceEventLog.
                            workersNew[i] = new Worker(i + 1, EventLog);
                            workersNew[i].ConnectionString = connectionStringColl[i].ToString();
                            workersNew[i].ServerName = serverNameColl[i].ToString();
                            workersNew[i].DatabaseName = databaseNameColl[i].ToString();
                            workersNew[i].SettingsFileName = settingsFileNameColl[i].ToString();
                            workersNew[i].ServiceStarted = true;
                            // The worker receives an interval of 20000 ms, that is 20 seconds.
                            workersNew[i].IntervalMilliseconds = 20000;

                            ThreadStart readerThreadFunctionCall = new ThreadStart(workersNew[i].ExecuteTask);

                            workerThreadsNew[i] = new Thread(readerThreadFunctionCall);
                            workerThreadsNew[i].Start();
                            // Poll in 1 ms steps until the thread has left the Unstarted state, so
                            // it is running before the next worker is created.
                            while ((workerThreadsNew[i].ThreadState & System.Threading.ThreadState.Unstarted) != 0)
                                Thread.Sleep(1);
                        }
                        else
                        {
                            // Reuse leaves the running thread untouched; old index j may differ
                            // from new index i.
                            workersNew[i] = this.arrWorkers[j];
                            workerThreadsNew[i] = this.workerThreads[j];
                        }
                    }
                }
                catch (Exception e)
                {
                    m_serviceEventLog.WriteEntry("RecalcService startup: Attempting to create a worker thread for calculations.\r\n" + e.Message, EventLogEntryType.Error);
                    bErr = true;
                }

                // Any previous worker whose connection string is absent from the new set is told
                // to stop, interrupted and given up to 5000 ms to end; exceptions are ignored so
                // one worker cannot block the rest.
                for (int j = 0; j < this.arrWorkers.Length; j++)
                {
                    bool bFound = false;
                    try
                    {
                        for (int i = 0; i < workersNew.Length; i++)
                        {
                            if (workersNew[i].ConnectionString == this.arrWorkers[j].ConnectionString)
                            {
                                bFound = true;
                                break;
                            }
                        }

                        if (!bFound)
                        {
                            this.arrWorkers[j].ServiceStarted = false;

                            if (this.workerThreads[j] != null)
                            {
                                this.workerThreads[j].Interrupt();
                                this.workerThreads[j].Join(5000);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }

                // Swapping both arrays together keeps them index-aligned for OnStop and for the
                // next run.
                this.arrWorkers = workersNew;
                this.workerThreads = workerThreadsNew;

            }
            catch (Exception e)
            {
                m_serviceEventLog.WriteEntry("RecalcService startup: Exception.\r\n" + e.Message, EventLogEntryType.Error);
            }
            finally
            {
                // Re-arm after 1800000 ms (30 minutes) if any error occurred, otherwise after
                // 300000 ms (5 minutes); since the next callback disposes this timer on entry, the
                // 1000000 ms period does not schedule the following run.
                if (bErr)
                    this.timerStartup = new System.Threading.Timer(new TimerCallback(this.timerStartupEvent), (object)"Recalc", 1800000, 1000000);
                else
                    this.timerStartup = new System.Threading.Timer(new TimerCallback(this.timerStartupEvent), (object)"Recalc", 300000, 1000000);  //5 mins
            }
        }
    }
}
