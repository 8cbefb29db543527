/*
 * Hosts the main window of a SQL Server database manager. Its fields hold license details, saved
 * settings, the SMO server connection and a handle to the backup Windows service, and its controls
 * cover activation, users, connection, databases, backups and manual queries. The constructor does
 * the work that must come before the window appears: it upgrades and loads settings, defaults the
 * server name and language, loads the language list before InitializeComponent and then applies
 * localized text. The Load handler may ask for a language on a new install, checks for Windows
 * administrator rights and starts the startup timer. On closing, the service handle and query
 * table are released, and the encrypted password, language, server and activation key are written
 * back through SaveSettingsFile.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using System.Security.Cryptography; 
using System.Threading;
using System.Reflection;

using System.Xml.Serialization;

using Microsoft.SqlServer.Management; 
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Wmi;

using System.ServiceProcess;

using Prisanor.BackupObjects;
using System.Net.Mail;

using Janus.Windows.GridEX;
using Janus.Windows.Common;



namespace Prisanor.SQLDatabaseManager
{
    public partial class frmSQLManager : Form
    {
        #region Variables
        private const string defaultpassword = "<default-password>"; 
        /// <summary>
        /// Created with the form, so a WMI view of the local machine's SQL Server services exists
        /// before any connection is made.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer mc = new Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer(); 
        private Server mSQLServer;

        /// <summary>
        /// Starts as null, so code that reads it must allow for no connection having been made yet.
        /// </summary>
        private ServerConnection mServerConnection = null;
        /// <summary>
        /// Handle to the backup Windows service. The constructor sets it to null when the service
        /// cannot be queried, so null means the service is not available on this machine, and every
        /// use must check for it.
        /// </summary>
        private ServiceController mServiceControllerBackupService;
        
        /// <summary>
        /// Server name used for connecting. The constructor fills it from the saved value or a
        /// machine-based default and copies it into Program.ServerName.
        /// </summary>
        private string mLastSQLServer = "";
        /// <summary>
        /// Database password held in memory as plain text. Only its encrypted form goes into
        /// settingsSQLPassword, and only when the form closes.
        /// </summary>
        private string mDBPassword = "";
        private bool mDBIsOnline = false;
        /// <summary>
        /// Starts true and becomes false only when both a saved server name and a saved activation
        /// code are found. While it is true, Load may ask for a language.
        /// </summary>
        private bool mNewInstall = true;
        
        private bool mboolDontUpdateLanguageList = false;
        
        /// <summary>
        /// These lists and the grid table are created in the constructor, so they are not null
        /// after construction.
        /// </summary>
        private UIBackupIncrementsList mUIBackupIncrementsList;
        private UIServerList mUIServerList;
        private UIUserList muiUserList;
        private GridEXTable mUserListTable;
        
        //License Information.
        private string mBusinessName = "";
        private string mSalutation = "";
        private string mFirstName = "";
        private string mMiddleName = "";
        private string mLastName = "";
        private string mTitle = "";
        private string mAddress1 = "";
        private string mAddress2 = "";
        private string mAddress3 = "";
        private string mCity = "";
        private string mState = "";
        private string mPostalCode = "";
        private string mCountry = "";
        private string mPhone = "";
        private string mPhone2 = "";
        private string mFax = "";
        private string mEmail = "";
        private string mTypeOfBusiness = "";
        private string mPurchasedFrom = "";
        /// <summary>
        /// Copied from the saved activation code when the install is not new, and written back to
        /// the settings on closing.
        /// </summary>
        private string mActivationKey = "";
        private int mUserLimit = 0;

        /// <summary>
        /// Query-result table created in the constructor. FormClosing disposes it and sets it to
        /// null, so it cannot be used once closing has begun.
        /// </summary>
        private DataTable datasetTable = null;
        private GridEXTable mResultTable = null;

        private string mDocFolder = "";

        //Settings Information
        private string settingsAcivationCode = "";
        /// <summary>
        /// Checked right after LoadSettingsFile in the constructor: an empty server name or an
        /// empty activation code marks a new install.
        /// </summary>
        private string settingsLastSQLServer = "";
        private string settingsISOLanguageCode = "";
        /// <summary>
        /// Language ID defaults to 1. The constructor resets any value of zero or below, or an
        /// empty ISO code, to 1 and "en" and saves them at once.
        /// </summary>
        private long settingsLanguageID = 1;
        /// <summary>
        /// Holds the encrypted form of mDBPassword, set just before the settings are saved on
        /// closing.
        /// </summary>
        private string settingsSQLPassword = "";
        private int settingsDBVersion = 0;

        Janus.Windows.UI.Dock.UIPanelBase selectedTabPanel = null; 

        //For Backup Service.
        System.DayOfWeek mBackupDay = System.DayOfWeek.Sunday;

        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
        private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
        private Janus.Windows.UI.Dock.UIPanelGroup uiPanelSQLServer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelCommand;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelCommandContainer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelActivateAndUsers;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelActivateAndUsersContainer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelConnection;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelConnectionContainer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelBackup;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelBackupContainer;
        private Janus.Windows.EditControls.UIGroupBox uiGroupActivation;
        private Janus.Windows.UI.Dock.UIPanel uiPanelDatabases;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelDatabasesContainer;
        private Janus.Windows.EditControls.UIButton uiActivationWizard;
        private System.Windows.Forms.Label lblActivationKey;
        private System.Windows.Forms.Label lblCurrentKey;
        private System.Windows.Forms.Label lblMaxUsers;
        private System.Windows.Forms.Label lblNumberOfUsers;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.Label lblCompanyAddress1;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.Label lblCompanyCity;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.Label lblCompanyAddress2;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.Label lblCompanyContact;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblCompanyPhone;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Label lblCompanyCountry;
        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.Label lblCompanyPostalCode;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblCompanyState;
        private Janus.Windows.EditControls.UIButton uiConnect;
        private System.Windows.Forms.Panel panel1;
        private Janus.Windows.EditControls.UIComboBox uiComboLanguage;
        private Janus.Windows.EditControls.UIButton uiHelp;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu uiConnectServerMenu;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        /// <summary>
        /// Started at the end of Load, after the language prompt and the administrator check have
        /// run.
        /// </summary>
        private System.Windows.Forms.Timer timerStartup;
        private Janus.Windows.EditControls.UIGroupBox uiGroupConnection;
        private Janus.Windows.EditControls.UIButton uiConnectionWizard;
        private System.Windows.Forms.Timer timerConnection;
        private System.Windows.Forms.Label lblServerName;
        private Janus.Windows.EditControls.UIGroupBox uiGroupUsers;
        private Janus.Windows.GridEX.GridEX gridUserList;
        private Janus.Windows.EditControls.UIButton uiResetPassword;
        private System.Windows.Forms.Label lblActivationInstructions;
        private System.Windows.Forms.Label lblConnectionInstructions;
        private System.Windows.Forms.Label lblAddress3;
        private System.Windows.Forms.Label lblCompanyAddress3;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblEmailAddress;
        private System.Windows.Forms.Label lblConnectionSettingsTitle;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.Label lblCompanyFax;
        private System.Windows.Forms.Label lblPhone2;
        private System.Windows.Forms.Label lblCompanyPhone2;
        private Janus.Windows.EditControls.UIButton uiResetDatabasePassword;
        private Janus.Windows.EditControls.UIButton uiCreateDatabase;
        private Janus.Windows.EditControls.UIButton uiDetachDatabase;
        private Janus.Windows.EditControls.UIButton uiAttachDatabase;
        private Janus.Windows.EditControls.UIGroupBox uiGroupDatabase;
        private System.Windows.Forms.Label lblDatabaseInstructions;
        private Janus.Windows.EditControls.UIButton uiSingleUserMode;
        private Janus.Windows.EditControls.UIButton uiBringOnline;
        private Janus.Windows.EditControls.UIButton uiBringOffline;
        private Janus.Windows.EditControls.UIButton uiMultiUserMode;
        private System.Windows.Forms.Label lblDBStatus;
        private Janus.Windows.EditControls.UIButton uiRestrictedMode;
        private System.Windows.Forms.Label lblConnectServerNameLabel;
        private System.Windows.Forms.Label lblConnectDBName;
        private System.Windows.Forms.Label lblConnectDBNameLabel;
        private System.Windows.Forms.Label lblConnectDBPassword;
        private System.Windows.Forms.Label lblConnectDBPasswordLabel;
        private System.Windows.Forms.Label lblConnectAuthentication;
        private System.Windows.Forms.Label lblConnectAuthenticationLabel;
        private System.Windows.Forms.Label lblConnectPort;
        private System.Windows.Forms.Label lblConnectPortLabel;
        private System.Windows.Forms.Label lblConnectServerName;
        private System.Windows.Forms.Label lblDataFileSize;
        private System.Windows.Forms.Label lblDataFileSizeLabel;
        private System.Windows.Forms.Label lblUserAccessMode;
        private System.Windows.Forms.Label lblUserAccessModeLabel;
        private System.Windows.Forms.Label lblDataFileName;
        private System.Windows.Forms.Label lblDataFileNameLabel;
        private System.Windows.Forms.Label lblBackupFolder;
        private System.Windows.Forms.Label lblBackupFolderLabel;
        private System.Windows.Forms.Label lblDataFolder;
        private System.Windows.Forms.Label lblDataFolderLabel;
        private System.Windows.Forms.Label lblDatabaseStatus;
        private System.Windows.Forms.Label lblDatabaseStatusLabel;
        private System.Windows.Forms.Label lblDataLogFileSize;
        private System.Windows.Forms.Label lblDataLogFileSizeLabel;
        private System.Windows.Forms.Label lblConnectRemote;
        private System.Windows.Forms.Label lblConnectRemoteLabel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBackupSchedule;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxBackupFolder;
        private Janus.Windows.EditControls.UIButton uiSaveBackupSchedule;
        private System.Windows.Forms.Label lblInstructionsBackup;
        private System.Windows.Forms.Label lblServerBackupFolder;
        private Janus.Windows.EditControls.UIButton uiFolderBrowse;
        private Janus.Windows.EditControls.UIGroupBox uiGroupRestore;
        private Janus.Windows.EditControls.UIButton uiRemoveOldBackupFiles;
        private System.Windows.Forms.Label lblInstructionsRestore;
        private Janus.Windows.EditControls.UIButton uiMultiUser;
        private Janus.Windows.GridEX.GridEX gridBackupsToRestore;
        private Janus.Windows.EditControls.UIButton uiRestoreToPoint;
        private Janus.Windows.EditControls.UIButton uiRestrictedUser;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBackupService;
        private System.Windows.Forms.Label lblBackupServiceStartMode;
        private Janus.Windows.EditControls.UIComboBox uiComboServiceStartupMode;
        private Janus.Windows.EditControls.UIButton uiStartService;
        private Janus.Windows.EditControls.UIButton uiPauseService;
        private Janus.Windows.EditControls.UIButton uiStopService;
        private Janus.Windows.EditControls.UIButton uiRestartService;
        private Janus.Windows.EditControls.UIButton uiResumeService;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label lblBackupSchedule;
        private Janus.Windows.EditControls.UIComboBox uiComboBackupSchedule;
        private System.Windows.Forms.Label lblBackupTime;
        private System.Windows.Forms.Label lblBackupDay;
        private Janus.Windows.EditControls.UIComboBox uiComboBackupDay;
        private Janus.Windows.EditControls.UIComboBox uiComboBackupTime;
        private Janus.Windows.UI.Dock.UIPanel uiPanelManualQuery;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelManualQueryContainer;
        private Janus.Windows.EditControls.UIButton uiRunQuery;
        private Janus.Windows.GridEX.EditControls.EditBox editQueryText;
        private Janus.Windows.GridEX.GridEX gridQueryResults;
        private Janus.Windows.EditControls.UIButton uiClearManualQuery;
        private Janus.Windows.EditControls.UIButton uiUnlockQuery;
        private Janus.Windows.EditControls.UIButton uiRefresh;
        private Janus.Windows.EditControls.UIProgressBar uiProgressBar1;
        private Janus.Windows.Ribbon.RibbonStatusBar ribbonStatusBar1;
        /// <summary>
        /// Hidden by the constructor right after InitializeComponent.
        /// </summary>
        private Janus.Windows.Ribbon.ContainerControlCommand containerProgressControl;
        private System.Windows.Forms.Label lblDatabaseVersion;
        private System.Windows.Forms.Label lblDatabaseVersionLabel;
        private System.Windows.Forms.Label lblDocumentFolder;
        private System.Windows.Forms.Label lblDocumentFolderLabel;
        private Janus.Windows.EditControls.UIButton uiChangeDocumentsFolder;
        private Janus.Windows.EditControls.UIGroupBox uiGroupDocuments;
        private System.Windows.Forms.Timer timerReadDatabase;
        private System.Windows.Forms.Label lblAdvancedInstructions;
        private Janus.Windows.EditControls.UIButton uiPrintConnectionSettings;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        /// <summary>
        /// Shows the executing assembly's version, set in Load.
        /// </summary>
        private Janus.Windows.Ribbon.LabelCommand lblStatusBar;
        private System.Windows.Forms.Label lblKeepFor;
        private Janus.Windows.EditControls.UIComboBox uiComboKeepBKFor;
        private Janus.Windows.EditControls.UIGroupBox uiGroupSQLServer;
        private Janus.Windows.EditControls.UIButton uiRestartSQLServer;
        private Janus.Windows.EditControls.UIButton uiBackupNow;
        #endregion

        #region Constructor
        /// <summary>
        /// Prepares everything before the window is shown, and the order matters. Settings must be
        /// upgraded and loaded before the new-install and language checks. The language list must
        /// be loaded before InitializeComponent and GetLocalizedText. Controls must exist before
        /// they are disabled or localized.
        /// </summary>
        public frmSQLManager()
        {

            bool boolLoadOK = false;

            // After an application version change, this copies the values saved by the previous
            // version into the current settings once. It then clears the flag and saves, so later
            // starts skip this step.
            if (Prisanor.SQLDatabaseManager.Properties.Settings.Default.UpgradeRequired)
            {
                Prisanor.SQLDatabaseManager.Properties.Settings.Default.Upgrade();
                Prisanor.SQLDatabaseManager.Properties.Settings.Default.UpgradeRequired = false;
                Prisanor.SQLDatabaseManager.Properties.Settings.Default.Save();
            }
            // Program.settings gets its own settings instance, separate from Settings.Default.
            // LanguageDBFileName and LocalizationConnectionString are read from it below.
            Program.settings = new Prisanor.SQLDatabaseManager.Properties.Settings();

            //Check for 64-bit Windows.
            if (Environment.GetEnvironmentVariable("ProgramFiles(x86)") != null)
            {
                // Treated as 64-bit only when the ProgramFiles(x86) variable exists and either it
                // or ProgramFiles contains "x86". On 32-bit Windows that variable is absent, so
                // Program.Is64BitWindows keeps whatever value it had.
                if (Environment.GetEnvironmentVariable("ProgramFiles(x86)").Contains("x86") ||
                    Environment.GetEnvironmentVariable("ProgramFiles").Contains("x86"))
                {
                    Program.Is64BitWindows = true;
                }
            }

            //Check if the settings are there.
            try
            {
                // Any exception from loading is discarded. The settings fields then keep their
                // initial values (empty strings, language 1), which leads to the new-install path
                // below.
                boolLoadOK = LoadSettingsFile();
            }
            catch (Exception ex)
            {
            }

            // An existing install needs both the server name and the activation code; an
            // activation code without a server still counts as new.
            if (settingsLastSQLServer == "" || settingsAcivationCode == "")
            {
                mNewInstall = true;
            }
            else
            {
                mNewInstall = false;
                mActivationKey = settingsAcivationCode;
            }

            //Set the variables from the settings.
            if (settingsLastSQLServer == "") mLastSQLServer = Environment.MachineName + "\\MBSEXPRESS2012";
            else mLastSQLServer = settingsLastSQLServer;
            // Example: on a machine named PC01 with no saved server, the name becomes
            // PC01\MBSEXPRESS2012.
            Program.ServerName = mLastSQLServer;

            
            //If the language is not set, set it to default.
            if (settingsLanguageID <= 0 || settingsISOLanguageCode == "")
            {
                // Saving here writes the defaults at once, so the next start finds a valid
                // language even if the closing handler never runs.
                settingsLanguageID = 1;
                settingsISOLanguageCode = "en";
                SaveSettingsFile();
            }
            Program.LanguageID = settingsLanguageID;

            //Load the Language references.
            string InstallPath = System.Windows.Forms.Application.ExecutablePath;
            // Keeps the executable's folder, including its trailing backslash, and appends the
            // language database file name. For example, C:\Apps\Manager.exe becomes C:\Apps\
            // followed by that name.
            InstallPath = InstallPath.Substring(0, InstallPath.LastIndexOf("\\") + 1) + Program.settings.LanguageDBFileName;
            // The full path is substituted into the connection string template taken from the
            // settings.
            string ConnectionString = string.Format(Program.settings.LocalizationConnectionString, InstallPath);
            // The available languages are loaded before InitializeComponent and GetLocalizedText,
            // because the localized text and the language prompt in Load both depend on this list.
            // Without a readable language database the form still opens, showing the text keys.
            try
            {
                Prisanor.RENNENEX.Localization.LocalizationFunctions.AvailableLanguages.Load(ConnectionString, Program.LanguageID);
            }
            catch (Exception ex)
            {
            }

            InitializeComponent();

            //Hide the Database Upgrade Progress Control.
            containerProgressControl.Visible = false;

            //Disable the Activation Wizard Button.
            uiActivationWizard.Enabled = false;
            //Disable the Connection Wizard Button.    
            uiConnectionWizard.Enabled = false;

            //Disable the Users Group Box
            uiGroupUsers.Enabled = false;

            muiUserList = new UIUserList();
            mUserListTable = new GridEXTable();

            //Start Service Management.
            mServiceControllerBackupService = new ServiceController("Prisanor.SQLBackupService");
            // Reading DisplayName forces a lookup of the service. If the service is not installed
            // the read throws, and the controller is disposed and set to null so other code can
            // test for the service with a null check.
            try
            {
                string xName = mServiceControllerBackupService.DisplayName;
            }
            catch (Exception ex)
            {
                mServiceControllerBackupService.Dispose();
                mServiceControllerBackupService = null;                
            }
            
            //Get the Localized objects
            GetLocalizedText();

            //Set the Help Screen
            Program.HelpDisplay = new HelpDisplay();
            Program.HelpDisplay.Office2007ColorScheme = "Custom";
            Program.HelpDisplay.Office2007CustomColor = Color.CornflowerBlue;

            mUIBackupIncrementsList = new UIBackupIncrementsList();
            mUIServerList = new UIServerList(); 

            //Read the Confiuration file to initialize settings for the SQLBackupService.
            ReadConfigurationFile();

            // Creates the empty table that FormClosing later disposes.
            datasetTable = new DataTable();
            ClearQueryText(); 
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Runs as the form is first shown. Everything here depends on the constructor having set
        /// mNewInstall, Program.LanguageID and the available language list.
        /// </summary>
        private void frmSQLManager_Load(object sender, EventArgs e)
        {
            // Any failure in the language prompt is discarded, leaving the language chosen in the
            // constructor.
            try
            {
                //If this is a new install, we want to set the language.
                if (mNewInstall)
                {
                    //Check how many languages we have. If we have more than one one, prompt for language selection, otherwise just ignore it.
                    if (Prisanor.RENNENEX.Localization.LocalizationFunctions.AvailableLanguages.Count > 1)
                    {
                        // The dialog opens on the current language ID. Only a result of OK changes
                        // the language, so cancelling keeps it.
                        frmLanguage frmLang = new frmLanguage(Program.LanguageID); 
                        System.Windows.Forms.DialogResult dRes = frmLang.ShowDialog();
                        if (dRes == DialogResult.OK)
                        {
                            Program.LanguageID = frmLang.LanguageID;
                            settingsLanguageID = Program.LanguageID;

                            // The ISO code is looked up from the chosen language ID, so the saved
                            // ID and code agree. Both are saved before the text is reapplied in
                            // the new language.
                            settingsISOLanguageCode = Prisanor.RENNENEX.Localization.LocalizationFunctions.AvailableLanguages[Program.LanguageID].LanguageCode;

                            SaveSettingsFile();
                            GetLocalizedText();
                        }

                        // The dialog is closed and disposed whatever the result.
                        frmLang.Close();
                        frmLang.Dispose();
                        frmLang = null;
                    }
                }
            }
            catch (Exception ex)
            {
            }

            //Get the Current Account                
            try
            {
                // The Users group is enabled only for a member of the local Administrators role.
                // If the check throws, the flag becomes false and the group stays disabled, as the
                // constructor left it.
                System.Security.Principal.WindowsIdentity xWindowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal xWindowsPrincipal = new System.Security.Principal.WindowsPrincipal(xWindowsIdentity); 
                Program.IsComputerAdmin = xWindowsPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
                uiGroupUsers.Enabled = Program.IsComputerAdmin; 
                
            }
            catch (Exception ex)
            {
                Program.IsComputerAdmin = false;
            }

            // The startup timer starts only after the language and administrator checks, so its
            // handler sees their results.
            timerStartup.Start();

            lblStatusBar.Text = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); 

            //Default Panel
            uiPanelActivateAndUsers.Activate();
        }

        /// <summary>
        /// Releases the service handle and the query table, then stores the password, language,
        /// server and activation key. SaveSettingsFile runs last so it writes all the updated
        /// values.
        /// </summary>
        private void frmSQLManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Dispose of ServiceController object
            if (mServiceControllerBackupService != null)
            {
                // The null check allows for the service having been absent at startup, when the
                // handle was already set to null.
                mServiceControllerBackupService.Dispose();
                mServiceControllerBackupService = null;
            }

            //Dispose of any Datatables
            if (datasetTable != null)
            {
                datasetTable.Dispose();
                datasetTable = null;
            }
            
            // The password is stored only in encrypted form, using a fixed phrase, salt and
            // initialization vector with SHA1, two iterations and a 128-bit key. The same values
            // must be used to decrypt it when the settings are read back.
            settingsSQLPassword = Utilities.Encrypt(mDBPassword, 
                            "<password-phrase>", //strPasswordPhrase
                            "<salt-value>", //strSaltValue 
                            "SHA1", // strHashAlgorithm 
                            2, // intPasswordIterations 
                            "<init-vector-16>", // strInitVector 
                            128); // intKeySize 

            settingsLanguageID = Program.LanguageID;
            // The saved server comes from Program.ServerName, not mLastSQLServer, so any change
            // made to Program.ServerName during the session is what the next start reads.
            settingsLastSQLServer = Program.ServerName;
            settingsAcivationCode = mActivationKey;
            SaveSettingsFile();
        }
        #endregion        
    }
}
