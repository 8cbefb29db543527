/*
 * Event handlers and helpers of the SQL manager form that find local SQL Server instances, connect
 * to a chosen one and make sure its application database exists and is current. At startup a
 * one-shot timer enumerates 32-bit instances, and also 64-bit ones on 64-bit Windows, whose
 * services are running. It lists them in the connect menu and reopens the saved server if it is
 * found; otherwise it drops the menu down. OpenSQLServerConnection builds the SMO Server for
 * Program.ServerName and starts timerConnection, whose tick reads configuration, reads or creates
 * the database, applies version upgrades and, on a new install, runs the wizards.
 * Program.ServerName, Program.frmInfo, mNewInstall and mDBPassword carry state between these
 * steps.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.XPath;
using Janus.Windows.CalendarCombo;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;
using Prisanor.BackupObjects;
using Prisanor.RENNENEX.Localization;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Wmi;
using Microsoft.Win32;


namespace Prisanor.SQLDatabaseManager
{
    public partial class frmSQLManager : Form
    {
        #region Utilities

        /// <summary>
        /// Shows the custom message box modally over this form with the chosen buttons and returns
        /// the user's choice. Any exception while building or showing the dialog is swallowed, and
        /// DialogResult.None is then returned, so callers that switch on the result match none of
        /// their cases.
        /// </summary>
        private DialogResult DisplayMessageBox(string title, string message, bool okButton, bool yesButton, bool noButton, bool cancelButton, bool deleteButton, bool deactivateButton, frmMessageBox.DefaultButtonType DefaultButton)
        {
            DialogResult returnResult = DialogResult.None;
            frmMessageBox msgBox = null;
            try
            {
                msgBox = new frmMessageBox(title, message, okButton, yesButton, noButton, cancelButton, deleteButton, deactivateButton, DefaultButton);
                returnResult = msgBox.ShowDialog(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The dialog is closed and disposed in every case, including after a failure in
                // ShowDialog.
                if (msgBox != null)
                {
                    msgBox.Close();
                    msgBox.Dispose();
                    msgBox = null;
                }
            }
            return returnResult;
        }

        #endregion

        /// <summary>
        /// Switches the UI language. It stores the new ID, reloads the language list from the local
        /// localization database and saves the choice in the settings file. It then relocalizes all
        /// text and rebuilds the connection and backup panels so their text follows the new
        /// language.
        /// </summary>
        private void uiComboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Guard flag, so changes made while the combo is being filled do not trigger a
                // reload.
                if (mboolDontUpdateLanguageList) return;

                this.Cursor = Cursors.WaitCursor;

                int dbItemID = 1;

                // With no selection the language falls back to ID 1.
                if (uiComboLanguage.SelectedValue != null) dbItemID = System.Convert.ToInt32(uiComboLanguage.SelectedValue);
                else dbItemID = 1;

                // Picking the language already in use does nothing, which avoids a reload and a
                // settings write.
                if (dbItemID == Program.LanguageID) return;

                Program.LanguageID = dbItemID;

                string executableFolder = Application.ExecutablePath;
                // Keeps the folder part including the trailing backslash, e.g.
                // "C:\App\Manager.exe" becomes "C:\App\", so the database file name can be
                // appended directly.
                executableFolder = executableFolder.Substring(0, executableFolder.LastIndexOf("\\") + 1);
                string databaseFullName = executableFolder + Program.settings.LanguageDBFileName;
                // The connection string setting is a format string whose {0} placeholder receives
                // the full database path.
                string languageConnection = string.Format(Program.settings.LocalizationConnectionString, databaseFullName);

                // The list must be reloaded before the ISO code lookup below, since that lookup
                // indexes the list by the new ID.
                LocalizationFunctions.AvailableLanguages.Load(languageConnection, Program.LanguageID);

                settingsLanguageID = Program.LanguageID;
                settingsISOLanguageCode = LocalizationFunctions.AvailableLanguages[Program.LanguageID].LanguageCode;
                SaveSettingsFile();

                GetLocalizedText();

                BuildConnectionData();
                BuildBackupProperties();
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Runs once after the form is shown: checks for administrator rights, discovers running
        /// local SQL Server instances and tries to reconnect to the last used server.
        /// </summary>
        private void timerStartup_Tick(object sender, EventArgs e)
        {
            // Stopped first so the startup work runs only once.
            timerStartup.Stop();

            bool IfServerNameFound = false;

            // A limited elevation type means the process runs under a filtered UAC token even when
            // the user is an administrator, so both cases are treated as lacking rights.
            if (Program.IsComputerAdmin == false || ProcessElevation.CurrentElevation == ProcessElevation.TokenElevationType.TokenElevationTypeLimited)
            {
                MessageBox.Show(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "NoAdminPriviledges"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "Notice"), MessageBoxButtons.OK);

                Program.IsComputerAdmin = false;
                uiGroupUsers.Enabled = false;

                this.Close();
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                ServerInstanceCollection instances = null;
                // Instance discovery goes through the SMO WMI provider. The 32-bit provider is
                // queried here and the 64-bit one below, so instances of both architectures are
                // found.
                ManagedComputer managedComputer = new ManagedComputer();
                managedComputer.ConnectionSettings.ProviderArchitecture = ProviderArchitecture.Use32bit;
                managedComputer.Initialize();
                instances = managedComputer.ServerInstances;

                foreach (ServerInstance instance in instances)
                {
                    string serverKey = "";
                    string serverName = "";
                    string serviceName = "";

                    // Builds three names per instance. Named instance "SQLEXPRESS" on machine
                    // "PC1" gives key "PC1\SQLEXPRESS" and service "SQL Server (SQLEXPRESS)". The
                    // default instance is keyed by the plain machine name. "MSSQLSERVER" gives key
                    // "PC1", display "PC1\MSSQLSERVER" and service "SQL Server (MSSQLSERVER)". An
                    // empty name gives key and display "PC1" with service "SQL Server".
                    if (instance.Name != "" && instance.Name.ToUpper() != "MSSQLSERVER")
                    {
                        serverKey = System.Environment.MachineName + @"\" + instance.Name;
                        serverName = serverKey;
                        serviceName = "SQL Server (" + instance.Name + ")";
                    }
                    else
                    {
                        serverKey = System.Environment.MachineName;
                        if (instance.Name != "")
                        {
                            serverName = System.Environment.MachineName + @"\" + instance.Name;
                            serviceName = "SQL Server (" + instance.Name + ")";
                        }
                        else
                        {
                            serverName = System.Environment.MachineName;
                            serviceName = "SQL Server";
                        }
                    }

                    // ServiceController accepts either a service name or a display name, and the
                    // computed name is in display-name form.
                    using (ServiceController sc = new ServiceController(serviceName))
                    {
                        try
                        {
                            // Only running instances are offered. Reading Status throws when no
                            // such service exists; the inner catch then skips this instance and
                            // the loop continues with the rest.
                            if (sc.Status == ServiceControllerStatus.Running)
                            {
                                // The server list is keyed by serverKey, so an instance reported
                                // by both providers gets a single list entry.
                                UIServerItem serverItem = mUIServerList.Find(serverKey);
                                if (serverItem == null) mUIServerList.AddNew(serverKey);

                                UICommand commandServer = new UICommand(serverKey, serverName, Janus.Windows.UI.CommandBars.CommandType.Command);
                                uiConnectServerMenu.Commands.Add(commandServer);

                                // Records that the server saved from the previous session is still
                                // available, which decides below whether to reconnect
                                // automatically.
                                if (serverKey == Program.ServerName)
                                {
                                    IfServerNameFound = true;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            string exception = Utilities.ExceptionToString(ex);
                        }
                    }
                }

                // Every failure in the 64-bit pass is caught here, so the 32-bit results and the
                // reconnect step below still run when the 64-bit provider is unavailable.
                if (Program.Is64BitWindows)
                {
                    try
                    {
                        managedComputer = new ManagedComputer();
                        managedComputer.ConnectionSettings.ProviderArchitecture = ProviderArchitecture.Use64bit;
                        managedComputer.Initialize();
                        instances = managedComputer.ServerInstances;

                        foreach (ServerInstance instance in instances)
                        {
                            string serverKey = "";
                            string serverName = "";
                            string serviceName = "";

                            if (instance.Name != "" && instance.Name.ToUpper() != "MSSQLSERVER")
                            {
                                serverKey = System.Environment.MachineName + @"\" + instance.Name;
                                serverName = serverKey;
                                serviceName = "SQL Server (" + instance.Name + ")";
                            }
                            else
                            {
                                serverKey = System.Environment.MachineName;
                                if (instance.Name != "")
                                {
                                    serverName = System.Environment.MachineName + @"\" + instance.Name;
                                    serviceName = "SQL Server (" + instance.Name + ")";
                                }
                                else
                                {
                                    serverName = System.Environment.MachineName;
                                    serviceName = "SQL Server";
                                }
                            }

                            using (ServiceController sc = new ServiceController(serviceName))
                            {
                                try
                                {
                                    if (sc.Status == ServiceControllerStatus.Running)
                                    {
                                        UIServerItem serverItem = mUIServerList.Find(serverKey);
                                        if (serverItem == null) mUIServerList.AddNew(serverKey);

                                        UICommand commandServer = new UICommand(serverKey, serverName, Janus.Windows.UI.CommandBars.CommandType.Command);
                                        uiConnectServerMenu.Commands.Add(commandServer);

                                        if (serverKey == Program.ServerName)
                                        {
                                            IfServerNameFound = true;
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    string exception = Utilities.ExceptionToString(ex);
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        string exception = Utilities.ExceptionToString(ex);
                    }
                }

                // When the saved server was found, a connection is attempted. On failure, or when
                // it was not found, the connect drop-down opens so the user can pick from the menu
                // built above.
                if (IfServerNameFound)
                {
                    try
                    {
                        bool successfulConnection = OpenSQLServerConnection();
                        if (!successfulConnection) uiConnect.DropDown();
                    }
                    catch (System.Exception ex)
                    {
                        string exception = Utilities.ExceptionToString(ex);
                        DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error 1"), exception + "\r\n" + ex.StackTrace, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                        uiConnect.DropDown();
                    }
                }
                else
                {
                    uiConnect.DropDown();
                }
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error 2"), exception + "\r\n" + ex.StackTrace, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Replaces any current connection with a new SMO connection to Program.ServerName, using
        /// Windows authentication and a 120-second timeout. It then starts timerConnection so the
        /// database checks run on its next tick. Returns true once the Server object is built;
        /// errors are shown in a message box and give false.
        /// </summary>
        private bool OpenSQLServerConnection()
        {
            bool successfulConnection = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The wizards and user group stay disabled while servers are switched and are
                // re-enabled below only for administrators.
                uiActivationWizard.Enabled = false;
                uiConnectionWizard.Enabled = false;
                uiGroupUsers.Enabled = false;

                if (mServerConnection != null)
                {
                    // The previous connection is disconnected and dropped before the user list is
                    // cleared, so nothing from the old server remains shown.
                    mServerConnection.Disconnect();
                    mServerConnection = null;
                }

                muiUserList.ClearList();

                mServerConnection = new Microsoft.SqlServer.Management.Common.ServerConnection(Program.ServerName);
                mServerConnection.ConnectTimeout = 120;
                mServerConnection.LoginSecure = true;
                mSQLServer = new Server(mServerConnection);

                if (mSQLServer != null)
                {
                    if (Program.IsComputerAdmin)
                    {
                        uiActivationWizard.Enabled = true;
                        uiConnectionWizard.Enabled = true;
                        uiGroupUsers.Enabled = true;
                    }
                    else
                    {
                        uiActivationWizard.Enabled = false;
                        uiConnectionWizard.Enabled = false;
                        uiGroupUsers.Enabled = false;
                    }

                    // The heavier database work is deferred to the timer tick, so this method
                    // returns to the menu handler or startup tick first.
                    timerConnection.Start();
                    successfulConnection = true;
                }
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error 3"), exception + "\r\n" + ex.StackTrace, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
            return successfulConnection;
        }

        /// <summary>
        /// The clicked command's key is the serverKey built at startup, e.g. "PC1\SQLEXPRESS", and
        /// it becomes Program.ServerName. Clearing mNewInstall means a server picked by hand runs
        /// the wizards only if the connection tick goes on to create its database.
        /// </summary>
        private void uiConnectServerMenu_CommandClick(object sender, CommandEventArgs e)
        {
            try
            {
                Program.ServerName = e.Command.Key;

                mNewInstall = false;
                bool successfulConnection = OpenSQLServerConnection();
                if (!successfulConnection) uiConnect.DropDown();
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
        }

        /// <summary>
        /// Runs the database stage after a connection. It loads configuration, reads the database
        /// and offers to create it when missing. It then stores a password if none is set, runs
        /// upgrades and, for a new install, the activation and connection wizards. The finally
        /// block always refreshes the panels and backup folder and, after the wizards, shows how to
        /// connect.
        /// </summary>
        private void timerConnection_Tick(object sender, EventArgs e)
        {
            bool DBIsOnline = false;
            bool ActivationWizardExecuted = false;

            this.Cursor = Cursors.WaitCursor;

            // Stopped so the tick runs once per Start, whether from OpenSQLServerConnection or the
            // refresh button.
            timerConnection.Stop();
            try
            {
                ReadConfigurationFile();
                SetupSQLServerControlButtons();

                DBIsOnline = ReadDatabase();

                if (DBIsOnline == false)
                {
                    // Yes creates a new data file and reads it again. No leaves the database
                    // offline, so the steps that need it are skipped. A None result from a failed
                    // dialog behaves like No.
                    switch (DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "DataFileNeeded"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CreateNewDataFileOrAttachOne"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes))
                    {
                        case DialogResult.Yes:
                            // Set before creation so the wizards below run once the new database
                            // is online.
                            mNewInstall = true;

                            CreateDatabase();

                            // The progress window opened by CreateDatabase is closed before the
                            // new database is read.
                            if (Program.frmInfo != null && Program.frmInfo.Visible)
                            {
                                Program.frmInfo.Close();
                                Program.frmInfo = null;
                            }

                            DBIsOnline = ReadDatabase();

                            break;
                        case DialogResult.No:
                            break;
                    }
                }

                if (DBIsOnline)
                {
                    // An empty password is replaced by the default one, saved to the server login
                    // and stored encrypted in the settings file, so later runs find a stored
                    // password.
                    if (mDBPassword == "")
                    {
                        mDBPassword = defaultpassword;
                        Utilities.SaveRENNENEXLogin(Program.ServerName, Program.DBName, mDBPassword);

                        settingsSQLPassword = Utilities.Encrypt(mDBPassword, "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "IV_PLACEHOLDER16", 128);
                        SaveSettingsFile();
                    }

                    // Upgrades depend on the mDBIsOnline field, not on the local DBIsOnline result
                    // of ReadDatabase.
                    if (mDBIsOnline) CheckAndUpdateDatabase();
                }

                // The wizards require a new install and both online flags. The connection wizard
                // runs only when the activation wizard returns true.
                if (mNewInstall == true && DBIsOnline != false && mDBIsOnline != false)
                {
                    if (RunActivationWizard())
                    {
                        RunConnectionWizard();
                        ActivationWizardExecuted = true;
                    }
                }

                // Lets pending window messages be processed before the finally block rebuilds the
                // panels.
                Application.DoEvents();
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (Program.frmInfo != null && Program.frmInfo.Visible)
                {
                    Program.frmInfo.Close();
                    Program.frmInfo = null;
                }

                BuildConnectionData();
                BuildBackupProperties();

                try
                {
                // The backup folder box ends up showing mSQLServer.BackupDirectory in every
                // branch. That value is copied into the stored entry when the entry is blank or
                // differs, and the else branch is reached only when the stored folder already
                // equals it. Errors here are shown without stopping the rest of the block.
                UIServerItem uiServerItem = mUIServerList.Find(Program.ServerName);
                if (uiServerItem != null)
                {
                    if (uiServerItem.BackupFolder == "" || editBoxBackupFolder.Text != mSQLServer.BackupDirectory || mUIServerList.Find(Program.ServerName).BackupFolder != mSQLServer.BackupDirectory)
                    {
                        mUIServerList.Find(Program.ServerName).BackupFolder = mSQLServer.BackupDirectory;
                        editBoxBackupFolder.Text = mSQLServer.BackupDirectory;
                    }
                    else
                    {
                        editBoxBackupFolder.Text = mUIServerList.Find(Program.ServerName).BackupFolder;
                    }
                }
                else
                {
                    editBoxBackupFolder.Text = mSQLServer.BackupDirectory;
                }
                }
                catch (System.Exception ex)
                {
                    string exception = Utilities.ExceptionToString(ex);
                    DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                }

                // The cursor is reset before the final dialog so it does not stay busy while the
                // user reads it.
                this.Cursor = Cursors.Arrow;

                if (ActivationWizardExecuted == true)
                {
                    string PasswordInfo = "";

                    // A password equal to the default is shown as localized text rather than as
                    // its value.
                    if (mDBPassword == defaultpassword) PasswordInfo = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "DBManager", "DefaultPassword");
                    else PasswordInfo = mDBPassword;

                    // The format arguments fill the message with the server name, the password
                    // text and the "admin" and "password" strings.
                    using (frmMessageBox frmMsgBox = new frmMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "InitializeComplete"), string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "HowToConnectToDatabase"), new object[] { Program.ServerName, PasswordInfo, "admin", "password" }), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok))
                    {
                        frmMsgBox.ShowDialog(this);
                    }
                    // Cleared after the message so a later tick does not rerun the new-install
                    // steps.
                    mNewInstall = false;
                }
            }
        }

        /// <summary>
        /// Applies, in ascending order and against Program.ServerName, each schema upgrade whose
        /// threshold exceeds settingsDBVersion. A version of 3510, for example, runs the 3511,
        /// 3520, 3526, 3530 and 3535 steps and then rereads the database. A version of 3535 or
        /// higher runs nothing.
        /// </summary>
        private void CheckAndUpdateDatabase()
        {
            if (settingsDBVersion < 3042) Utilities.UpgradeDatabaseTo3042(Program.ServerName);
            if (settingsDBVersion < 3043) Utilities.UpgradeDatabaseTo3043(Program.ServerName);
            if (settingsDBVersion < 3044) Utilities.UpgradeDatabaseTo3044(Program.ServerName);
            if (settingsDBVersion < 3045) Utilities.UpgradeDatabaseTo3045(Program.ServerName);
            if (settingsDBVersion < 3046) Utilities.UpgradeDatabaseTo3046(Program.ServerName);
            if (settingsDBVersion < 3048) Utilities.UpgradeDatabaseTo3048(Program.ServerName);
            if (settingsDBVersion < 3147) Utilities.UpgradeDatabaseTo3147(Program.ServerName);
            if (settingsDBVersion < 3153) Utilities.UpgradeDatabaseTo3153(Program.ServerName);
            if (settingsDBVersion < 3160) Utilities.UpgradeDatabaseTo3160(Program.ServerName);
            if (settingsDBVersion < 3205) Utilities.UpgradeDatabaseTo3205(Program.ServerName);
            if (settingsDBVersion < 3504)
            {
                Utilities.UpgradeDatabaseTo3501(Program.ServerName);
            }
            if (settingsDBVersion < 3510)
            {
                Utilities.UpgradeDatabaseTo3510(Program.ServerName);
            }
            if (settingsDBVersion < 3511)
            {
                Utilities.UpgradeDatabaseTo3511(Program.ServerName);
            }
            if (settingsDBVersion < 3520)
            {
                Utilities.UpgradeDatabaseTo3520(Program.ServerName);
            }
            if (settingsDBVersion < 3526)
            {
                Utilities.UpgradeDatabaseTo3526(Program.ServerName);
            }
            if (settingsDBVersion < 3531)
            {
                Utilities.UpgradeDatabaseTo3530(Program.ServerName);
            }
            if (settingsDBVersion < 3535)
            {
                Utilities.UpgradeDatabaseTo3535(Program.ServerName);
                ReadDatabase();
            }
        }

        /// <summary>
        /// Moves focus off the clicked control to the active panel, or to the help control when
        /// none is active. It then reruns the database stage through timerConnection and refreshes
        /// the service buttons.
        /// </summary>
        private void uiRefresh_Click(object sender, EventArgs e)
        {
            if (uiPanelManager1.ActivePanel != null) uiPanelManager1.ActivePanel.Focus();
            else uiHelp.Focus();
            timerConnection.Start();
            SetupServiceControlButtons();
        }

        /// <summary>
        /// Creates the application database on Program.ServerName while showing progress in the
        /// shared Program.frmInfo window. It creates or updates the server login, runs the build
        /// script, adds the system user and adds a default backup entry. Returns true once the
        /// build script and system-user steps both succeed. Errors are shown in a message box and
        /// in the progress window.
        /// </summary>
        private bool CreateDatabase()
        {
            bool successful = false;
            try
            {
                // The info window is shared through Program so timerConnection_Tick can close it
                // after creation.
                if (Program.frmInfo == null) Program.frmInfo = new frmInfo();
                Program.frmInfo.Title = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CreatingDataFile");
                Program.frmInfo.Show(this);

                if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CreatingDataFile"), false);
                // DoEvents after each progress line lets the window repaint while the long server
                // calls run on the UI thread.
                Application.DoEvents();

                Microsoft.SqlServer.Management.Smo.Database rennenexDatabase = Utilities.CreateRENNENEXDatabase(Program.ServerName, Program.DBName);

                // A null result from the creation call skips every later step, and the method
                // returns false.
                if (rennenexDatabase != null)
                {
                    if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);

                    Application.DoEvents();

                    try
                    {
                        // An existing login is updated for the new database rather than created
                        // again.
                        if (Utilities.DoesRENNENEXLoginExist(Program.ServerName))
                        {
                            if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "UpdatingRENNENEXUser"), true);
                            Application.DoEvents();

                            Utilities.UpdateRENNENEXLogin(Program.ServerName, Program.DBName);

                            if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                            Application.DoEvents();
                        }
                        else
                        {
                            if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CreatingRENNENEXUser"), true);
                            Application.DoEvents();

                            frmResetDatabasePassword frmPassword = null;
                            try
                            {
                                // A new login gets the default password when none is set yet. The
                                // encrypted password goes into both the settings field and
                                // Program.settings before saving.
                                if (mDBPassword == "") mDBPassword = defaultpassword;
                                Utilities.CreateRENNENEXLogin(Program.ServerName, Program.DBName, mDBPassword);

                                settingsSQLPassword = Program.settings.SQLPassword = Utilities.Encrypt(mDBPassword, "ENCRYPTION_PASSPHRASE", "ENCRYPTION_SALT", "SHA1", 2, "IV_PLACEHOLDER16", 128);
                                SaveSettingsFile();

                                if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                                Application.DoEvents();

                            }
                            catch (System.Exception ex)
                            {
                                string exception = Utilities.ExceptionToString(ex);
                                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                                // Rethrown so the outer catch below tries to drop the half-built
                                // database.
                                throw;
                            }
                            finally
                            {
                                if (frmPassword != null)
                                {
                                    frmPassword.Close();
                                    frmPassword.Dispose();
                                    frmPassword = null;
                                }
                                Application.DoEvents();
                            }
                        }

                        if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BuildingDataFile"), true);
                        Application.DoEvents();

                        // The system user is added only after the build script reports success. If
                        // the script fails, the backup entry below is still added but the method
                        // returns false.
                        if (Utilities.RunRENNENEXDatabaseScript(Application.StartupPath, Program.ServerName, Program.DBName))
                        {
                            if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                            Application.DoEvents();

                            if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "AddingSystemUser"), true);
                            Application.DoEvents();

                            if (Utilities.CreateMBSSystemUser(Program.ServerName, Program.DBName))
                            {
                                if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                                Application.DoEvents();

                                successful = true;
                            }
                        }

                        UIServerItem uiServerItem = mUIServerList.Find(Program.ServerName);
                        if (uiServerItem != null)
                        {
                            UIDatabaseItem uiDatabaseItem = uiServerItem.DatabaseList.Find(Program.DBName);

                            if (uiDatabaseItem == null)
                            {
                                // A new entry defaults to a weekly backup on Sunday at 02:00 with
                                // a value of 28. The combo indices set below are meant to show the
                                // same schedule.
                                uiServerItem.DatabaseList.AddNew(Program.DBName, "", "", Prisanor.BackupObjects.Static.BackupScheduleType.WeeklyBackup, DayOfWeek.Sunday, new TimeSpan(2,0,0), 28);

                                uiComboBackupSchedule.SelectedIndex = 2;
                                uiComboBackupDay.SelectedIndex = 0;
                                uiComboBackupTime.SelectedIndex = 2;

                                // Saved right away so the new backup entry persists without
                                // further action from the user.
                                SaveConfigurationFile();
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failure after the database was created makes this block try to drop
                        // that database before rethrowing to the outer handler.
                        if (Program.frmInfo != null)
                        {
                            Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error") + ": " + Utilities.ExceptionToString(ex), true);
                            Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "AttemptingToRemoveDatabase"), true);
                        }
                        Application.DoEvents();

                        Utilities.DropRENNENEXDatabase(Program.ServerName, Program.DBName);

                        if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                        Application.DoEvents();

                        throw ex;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string exception = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), exception, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                if (Program.frmInfo != null) Program.frmInfo.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error") + ": " + Utilities.ExceptionToString(ex), true);
            }
            finally
            {
                // Enabling the close button lets the user dismiss the progress window after
                // success or failure; timerConnection_Tick also closes it when it is visible.
                if (Program.frmInfo != null) Program.frmInfo.EnableCloseButton = true;
            }
            return successful;
        }

        /// <summary>
        /// Stops its timer first, so the database is reread once per Start.
        /// </summary>
        private void timerReadDatabase_Tick(object sender, EventArgs e)
        {
            timerReadDatabase.Stop();
            ReadDatabase();
        }
    }
}
