/*
 * Runs the Database tab of a SQL Server manager form. It attaches and detaches the program's
 * database through the shared SMO server object `mSQLServer`. It takes the database online or
 * offline and switches it between multi-user, single-user and restricted-user access. It also
 * moves the document files to a new folder while the folder path stored in the database is updated
 * in one transaction. The remaining parts route Help by the active dock panel, read and write the
 * backup-service XML file in the startup folder, and lay out the backup grid. Most handlers
 * disable the form under a wait cursor, report any exception through `DisplayMessageBox` and call
 * `ReadDatabase` in `finally` to redisplay the state.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX;

using Microsoft.SqlServer.Management.Smo;
using Prisanor.BackupObjects;
using Prisanor.BackupObjects.Static;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmSQLManager : Form
    {
        /// <summary>
        /// Wraps a name in square brackets and doubles each closing bracket, so the name cannot end
        /// the identifier early: "a]b" becomes "[a]]b]", and null becomes "[]". Every ALTER
        /// DATABASE and USE statement below builds its database name through this method.
        /// </summary>
        private static string QuoteSqlIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Lets the user pick the data file, attaches it under `Program.DBName` with a log file
        /// derived from its path, and then sets up the RENNENEX login for that database. If the
        /// login already exists it is updated. Otherwise it is created and its password is saved.
        /// Errors from the login step are shown separately and do not undo the attach.
        /// </summary>
        private void AttachDatabase()
        {
            // A fresh dialog is created on every call and disposed in the outer `finally`, so no
            // state carries over from an earlier pick.
            openFileDialog1 = new OpenFileDialog();

            try
            {
                // The form stays disabled for the whole operation. The outer `finally` re-enables
                // it and restores the cursor on every path, including a cancelled dialog.
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                // The default name and the filter only offer the expected file, such as "Shop.MDF"
                // when `DBName` is "Shop". The user can still type another name, so the name is
                // checked again after OK.
                openFileDialog1.FileName = Program.DBName + ".MDF";
                openFileDialog1.DefaultExt = "MDF";
                openFileDialog1.Filter = "Prisanor Database File(" + Program.DBName + ".mdf)|" + Program.DBName + ".MDF";
                openFileDialog1.AddExtension = false;
                openFileDialog1.SupportMultiDottedExtensions = true;
                openFileDialog1.FilterIndex = 0;

                DialogResult dr = openFileDialog1.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    // The comparison ignores case: with `DBName` "Shop", "SHOP.mdf" is accepted.
                    // Any other file name shows the WrongName error, with `DBName` filled into its
                    // text.
                    string fileName = (Program.DBName + ".mdf").ToLower();
                    if (openFileDialog1.SafeFileName.ToLower() == fileName)
                    {
                        // With no connected server object, nothing is attached and no message is
                        // shown.
                        if (mSQLServer != null)
                        {
                            string MDFFile = openFileDialog1.FileName;
                            // The log path is taken from the data path by replacing everything
                            // from the last dot with "_log.LDF": "C:\Data\Shop.MDF" becomes
                            // "C:\Data\Shop_log.LDF". The name check above guarantees a dot is
                            // present.
                            int dotPos = MDFFile.LastIndexOf(".");
                            string LDFFile = MDFFile.Substring(0, dotPos) + "_log.LDF";
                            StringCollection sc = new StringCollection();
                            sc.Add(MDFFile);
                            sc.Add(LDFFile);

                            // Both files are passed, data first, and the database is attached
                            // under the fixed name `Program.DBName`, whatever folder the files are
                            // in.
                            mSQLServer.AttachDatabase(Program.DBName, sc);
                            // The refresh makes the server object's cached database list include
                            // the newly attached database.
                            mSQLServer.Refresh();
                            // An existing login is only re-pointed at this database. A missing one
                            // is created, which needs a password.
                            if (Utilities.DoesRENNENEXLoginExist(Program.ServerName))
                            {
                                Utilities.UpdateRENNENEXLogin(Program.ServerName, Program.DBName);
                            }
                            else
                            {
                                try
                                {
                                    // An empty stored password is replaced by `defaultpassword`,
                                    // and the field keeps that value afterwards.
                                    if (mDBPassword == "") mDBPassword = defaultpassword;
                                    Utilities.CreateRENNENEXLogin(Program.ServerName, Program.DBName, mDBPassword);
                                    Utilities.SaveRENNENEXLogin(Program.ServerName, Program.DBName, mDBPassword);
                                    // The password is stored encrypted in both the form field and
                                    // `Program.settings`. `SaveSettingsFile` then writes it out,
                                    // so the encryption must finish before the save.
                                    settingsSQLPassword = Program.settings.SQLPassword = Utilities.Encrypt(mDBPassword, "<PASS_PHRASE>", "<SALT_VALUE>", "SHA1", 2, "<INIT_VECTOR_16>", 128);
                                    SaveSettingsFile();
                                }
                                catch (Exception ex)
                                {
                                    // A failure while creating or saving the login is reported
                                    // here, and control still reaches the timer start below. The
                                    // attached database stays attached.
                                    string msg = Utilities.ExceptionToString(ex);
                                    DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                                }
                                finally
                                {
                                    Application.DoEvents();
                                }
                            }
                            // The connection timer is started once the attach has run, whether or
                            // not the login step succeeded. Only an exception before this point
                            // skips it.
                            timerConnection.Start();
                        }
                    }
                    else
                    {
                        DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), String.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "WrongName"), Program.DBName), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the dialog, the attach or the refresh land here. The `finally`
                // block then re-enables the form and disposes the dialog.
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
                openFileDialog1.Dispose();
            }
        }

        /// <summary>
        /// After the user confirms the disconnect warning, the database is first taken offline and
        /// then detached by name. `ReadDatabase` runs in `finally` on every path, including a "No"
        /// answer or a missing server object.
        /// </summary>
        private void uiDetachDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                if (mSQLServer != null)
                {
                    // Same confirmation as the offline and user-mode handlers, defaulting to Yes.
                    // The form is disabled only after Yes, but `finally` re-enables it either way.
                    DialogResult dr = DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Alert"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "WillDisconnectUsers"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes);
                    if (dr == DialogResult.Yes)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        this.Enabled = false;
                        // Going offline comes before the detach, matching the warning that users
                        // will be disconnected.
                        Utilities.SetDatabaseOffline(Program.ServerName, Program.DBName);
                        // The second argument of SMO's `DetachDatabase` is the update-statistics
                        // flag, so no statistics update is run before the detach.
                        mSQLServer.DetachDatabase(Program.DBName, false);
                        mSQLServer.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                // The tab is redisplayed even after an error, so it shows the server's actual
                // state instead of the intended one.
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Brings the database online with no confirmation, since no users are disconnected by this
        /// step. The tab is redisplayed afterwards whatever the outcome.
        /// </summary>
        private void uiBringOnline_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                Utilities.SetDatabaseOnline(Program.ServerName, Program.DBName);
            }
            catch (Exception ex)
            {
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Takes the database offline only after the user answers Yes to the disconnect warning.
        /// The tab is redisplayed on every path, including "No".
        /// </summary>
        private void uiBringOffline_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Alert"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "WillDisconnectUsers"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes);
                if (dr == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.Enabled = false;
                    Utilities.SetDatabaseOffline(Program.ServerName, Program.DBName);
                }
            }
            catch (Exception ex)
            {
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns the database to multi-user access with a single ALTER DATABASE statement on a
        /// short-lived connection. No confirmation is asked, since no session is ended by this
        /// change.
        /// </summary>
        private void uiMultiUserMode_Click(object sender, EventArgs e)
        {
            SqlConnection DBConnection = null;
            SqlCommand command = null;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;
                // Pooling is off, so `Close` in `finally` ends the server session instead of
                // returning it to a pool. The database and server names go into the connection
                // string as they are.
                DBConnection = new SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                DBConnection.Open();
                // Only the database name is bracket-quoted. The statement text has no user input
                // beyond it.
                command = new SqlCommand(String.Format("ALTER DATABASE {0} SET MULTI_USER", QuoteSqlIdentifier(Program.DBName)), DBConnection);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (DBConnection != null)
                {
                    DBConnection.Close();
                    DBConnection.Dispose();
                    DBConnection = null;
                }
                // Command and connection are released before `ReadDatabase`, so the refresh does
                // not run beside this handler's own open session.
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// After confirmation, marks every still-open SiteLog row as signed out and then switches
        /// the database to single-user access. The switch first gives other sessions 30 seconds
        /// before their open transactions are rolled back. If any step throws, an immediate
        /// rollback is tried on the same connection, and only an error from that second attempt is
        /// shown.
        /// </summary>
        private void uiSingleUserMode_Click(object sender, EventArgs e)
        {
            SqlConnection DBConnection = null;
            SqlCommand command = null;

            try
            {
                // Answering anything but Yes skips all database work, but the `finally` block
                // still refreshes the tab.
                DialogResult dr = DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Alert"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "WillDisconnectUsers"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes);
                if (dr == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.Enabled = false;
                    // The connection opens directly on the target database. The ALTER then runs
                    // from a session that belongs to that database.
                    DBConnection = new SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                    DBConnection.Open();
                    // The USE line and the update run as one batch. Only rows whose `SignOutTime`
                    // is null are changed, so sessions that were already closed keep their own
                    // times.
                    string sqlstring = "USE " + QuoteSqlIdentifier(Program.DBName) + "\r\n";
                    sqlstring += "UPDATE SiteLog SET SignOutTime = @SignOutTime, SignOutReason = N'Database moved to Single User Mode' WHERE (SignOutTime Is Null)";
                    command = new SqlCommand(sqlstring, DBConnection);
                    // The time is sent as a DateTime, so the server does not have to convert a
                    // text format.
                    command.Parameters.AddWithValue("@SignOutTime", DateTime.Now);
                    // The sign-out update runs before the mode change, so the log is written while
                    // other sessions may still be connected.
                    command.ExecuteNonQuery();
                    command.Dispose();
                    // The first command is disposed on the line above before the variable is
                    // reused. `ROLLBACK AFTER 30` lets other sessions run for 30 seconds, then
                    // rolls back their open transactions and ends them.
                    command = new SqlCommand(String.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK AFTER 30", QuoteSqlIdentifier(Program.DBName)), DBConnection);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                // The original exception is discarded. Any half-built command is disposed, and the
                // change is retried with `ROLLBACK IMMEDIATE`, which ends other sessions at once.
                try
                {
                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                    if (DBConnection != null)
                    {
                        // The retry only runs when a connection object exists. If the failure came
                        // before the connection was created, nothing is retried and no message is
                        // shown.
                        command = new SqlCommand(String.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE", QuoteSqlIdentifier(Program.DBName)), DBConnection);
                        command.ExecuteScalar();
                    }
                }
                catch (Exception ex)
                {
                    string msg = Utilities.ExceptionToString(ex);
                    DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                }
            }
            finally
            {
                // Cleanup is the same for success, retry and failure: the command is disposed, the
                // unpooled connection is closed, and the tab is re-read.
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (DBConnection != null)
                {
                    DBConnection.Close();
                    DBConnection.Dispose();
                    DBConnection = null;
                }
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Works like the single-user handler, but sets `RESTRICTED_USER` access. It signs out open
        /// SiteLog rows first, then allows 30 seconds before rolling back other sessions. On any
        /// failure it retries once with an immediate rollback.
        /// </summary>
        private void uiRestrictedMode_Click(object sender, EventArgs e)
        {
            SqlConnection DBConnection = null;
            SqlCommand command = null;

            try
            {
                DialogResult dr = DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Alert"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "WillDisconnectUsers"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes);
                if (dr == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.Enabled = false;
                    // This connection opens on master. The USE line in the batch below switches
                    // the session to the target database before SiteLog is updated.
                    DBConnection = new SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=master;server=" + Program.ServerName);
                    DBConnection.Open();
                    // The database name is bracket-quoted, and the sign-out time is sent as a
                    // DateTime parameter.
                    string sqlstring = "USE " + QuoteSqlIdentifier(Program.DBName) + "\r\n";
                    sqlstring += "UPDATE SiteLog SET SignOutTime = @SignOutTime, SignOutReason = N'Database moved to Single User Mode' WHERE (SignOutTime Is Null)";
                    command = new SqlCommand(sqlstring, DBConnection);
                    command.Parameters.AddWithValue("@SignOutTime", DateTime.Now);
                    command.ExecuteNonQuery();
                    command.Dispose();
                    // The previous command was disposed just above. Other sessions have 30 seconds
                    // before their open transactions are rolled back.
                    command = new SqlCommand(String.Format("ALTER DATABASE {0} SET RESTRICTED_USER WITH ROLLBACK AFTER 30", QuoteSqlIdentifier(Program.DBName)), DBConnection);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                try
                {
                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                    if (DBConnection != null)
                    {
                        // Retry after any failure in the try block, using an immediate rollback.
                        // Its error, if any, is the only one reported.
                        command = new SqlCommand(String.Format("ALTER DATABASE {0} SET RESTRICTED_USER WITH ROLLBACK IMMEDIATE", QuoteSqlIdentifier(Program.DBName)), DBConnection);
                        command.ExecuteScalar();
                    }
                }
                catch (Exception ex)
                {
                    string msg = Utilities.ExceptionToString(ex);
                    DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                }
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
                if (DBConnection != null)
                {
                    DBConnection.Close();
                    DBConnection.Dispose();
                    DBConnection = null;
                }
                ReadDatabase();
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Moves every .MDoc file from the current documents folder into a folder the user picks
        /// and stores the new path in the database. The work runs under a transaction that holds an
        /// exclusive lock on the Doc table. If any copy fails, the copies made so far are deleted,
        /// the transaction is rolled back and `mDocFolder` keeps the old folder. Errors are
        /// gathered in `lastErrorMessage` and shown in `finally`.
        /// </summary>
        private void uiChangeDocumentsFolder_Click(object sender, EventArgs e)
        {
            // `frmI` stays null unless a move actually starts, which is why `finally` checks it.
            // `lastErrorMessage` collects the latest error from any stage.
            frmInfo frmI = null;
            string lastErrorMessage = "";
            try
            {
                // The folder dialog opens at the current documents folder.
                folderBrowserDialog1.SelectedPath = mDocFolder;
                folderBrowserDialog1.ShowNewFolderButton = true;
                DialogResult dr = folderBrowserDialog1.ShowDialog();
                // Returning here still runs the outer `finally`, which only restores the cursor
                // and hides the progress container, since no error is recorded.
                if (dr != DialogResult.OK) return;

                this.Cursor = Cursors.WaitCursor;

                string newFolder = folderBrowserDialog1.SelectedPath;
                // Nothing happens when the same folder is chosen again or no current folder is
                // known. The database path is then left unchanged.
                if (mDocFolder != newFolder && mDocFolder != "")
                {
                    // A target that already holds .MDoc files is refused. This is what lets the
                    // failure clean-up delete every .MDoc file in the new folder without touching
                    // files it did not copy.
                    string[] FileArray = Directory.GetFiles(newFolder, "*.MDoc", SearchOption.TopDirectoryOnly);
                    if (FileArray.Length > 0)
                    {
                        DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "DocumentFilesAlreadyExist"), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                    }
                    else
                    {
                        // The progress window is placed at the centre of this form, for example at
                        // `Left + (800 - 400) / 2` for an 800-wide form and a 400-wide window. It
                        // is shown modeless, so text can be appended while the copy runs.
                        frmI = new frmInfo();
                        frmI.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "MovingDocs");
                        frmI.StartPosition = FormStartPosition.Manual;
                        frmI.SetDesktopLocation(this.Left + (this.Width - frmI.Width) / 2, this.Top + (this.Height - frmI.Height) / 2);
                        frmI.Show(this);
                        frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "MovingDocsFrom") + " " + mDocFolder, true);
                        Application.DoEvents();
                        frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "MovingDocsTo") + " " + newFolder, true);
                        Application.DoEvents();
                        // `oldFilesArray` starts as one empty entry. Together with the
                        // `oldFilesArray[0] != ""` test below, this sends the "no files to move"
                        // case to the path-only update.
                        string[] oldFilesArray = new string[] { "" };
                        if (mDocFolder != "")
                        {
                            oldFilesArray = Directory.GetFiles(mDocFolder, "*.MDoc", SearchOption.TopDirectoryOnly);
                        }

                        SqlConnection DBConnection = null;
                        SqlCommand command = null;
                        SqlTransaction transaction = null;

                        try
                        {
                            // Unlike the user-mode handlers, this connection keeps pooling on. It
                            // stays open for the whole move because the transaction and the table
                            // lock live on it.
                            DBConnection = new SqlConnection("Persist Security Info=True;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                            DBConnection.Open();
                            // `TABLOCKX` inside the transaction holds an exclusive lock on Doc
                            // until commit or rollback. Other sessions therefore cannot read or
                            // change document rows while files are moving. `ExecuteScalar` is used
                            // only to run the statement.
                            transaction = DBConnection.BeginTransaction();
                            command = new SqlCommand("SELECT * FROM Doc WITH (TABLOCKX)", DBConnection, transaction);
                            command.ExecuteScalar();
                            command.Dispose();
                            // An empty old folder skips the copy loop and goes straight to
                            // updating the stored path in the else branch.
                            if (oldFilesArray.Length > 0 && oldFilesArray[0] != "")
                            {
                                bool allValid = true;
                                // The bar runs from 0 to the number of old files and advances by
                                // one after each successful copy.
                                uiProgressBar1.Maximum = oldFilesArray.Length;
                                uiProgressBar1.Value = 0;
                                containerProgressControl.Visible = true;
                                for (int i = 0; i < oldFilesArray.Length; i++)
                                {

                                    try
                                    {
                                        string oldFileName = oldFilesArray[i];
                                        string newFileName = "";
                                        // Each path is split at its last backslash to get the bare
                                        // file name, which is then joined to the new folder. A
                                        // path without a backslash is skipped, and the bar is not
                                        // advanced for it.
                                        if (oldFileName.Contains("\\"))
                                        {
                                            int slashPos =  oldFileName.LastIndexOf("\\");
                                            string thisFileName = oldFileName.Substring(slashPos + 1);
                                            frmI.AppendText(String.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CopyingFile"), thisFileName), true);
                                            Application.DoEvents();
                                            newFileName = newFolder + "\\" + thisFileName;
                                            // `File.Copy` without the overwrite flag throws if the
                                            // target file exists. The emptiness check above keeps
                                            // that from happening for .MDoc names.
                                            File.Copy(oldFileName, newFileName);
                                            uiProgressBar1.Value = i + 1;
                                            frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                                            Application.DoEvents();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The first failed copy is logged in the progress window
                                        // and stops the loop. No later files are tried.
                                        frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), true);
                                        lastErrorMessage = Utilities.ExceptionToString(ex);
                                        frmI.AppendText(lastErrorMessage, true);
                                        Application.DoEvents();
                                        allValid = false;
                                        break;
                                    }
                                }
                                if (!allValid)
                                {
                                    // The clean-up removes every .MDoc file in the new folder,
                                    // which the earlier check guaranteed was free of them, so only
                                    // copies made here are deleted. After a failed copy, the
                                    // transaction is rolled back and mDocFolder keeps the old
                                    // folder.
                                    string[] removeFiles = Directory.GetFiles(newFolder, "*.MDoc", SearchOption.TopDirectoryOnly);
                                    if (removeFiles.Length > 0)
                                    {
                                        for (int i = 0; i < removeFiles.Length; i++)
                                        {
                                            File.Delete(removeFiles[i]);
                                        }
                                    }
                                    // The thrown exception is caught a few lines below, where the
                                    // transaction is rolled back and `lastErrorMessage` is
                                    // replaced by this exception's text, which contains the copy
                                    // error. The outer catch is not reached, so the error reaches
                                    // the user through the outer `finally`.
                                    throw new ApplicationException(lastErrorMessage);
                                }
                                else
                                {
                                    // Every row of MBSDBVersion is updated, because there is no
                                    // WHERE clause. The new path is passed as a parameter and
                                    // written inside the same transaction that holds the Doc lock.
                                    command = new SqlCommand("UPDATE MBSDBVersion SET DocumentsFolder = @DocumentsFolder", DBConnection, transaction);
                                    command.Parameters.AddWithValue("@DocumentsFolder", newFolder);
                                    command.ExecuteNonQuery();
                                    command.Dispose();
                                    // The label shows the new folder as soon as the update has
                                    // run, before the transaction is committed below.
                                    lblDocumentFolder.Text = newFolder;
                                    if (oldFilesArray.Length > 0)
                                    {
                                        frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "RemovingOldFiles"), true);
                                        Application.DoEvents();
                                        for (int i = 0; i < oldFilesArray.Length; i++)
                                        {
                                            // If a delete fails, the error is kept and the other
                                            // old files are still deleted, so the stored path stays
                                            // on the new folder, which holds every copy.
                                            try
                                            {
                                                File.Delete(oldFilesArray[i]);
                                            }
                                            catch (Exception ex)
                                            {
                                                lastErrorMessage = Utilities.ExceptionToString(ex);
                                            }
                                        }
                                        frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                                    }
                                }
                            }
                            else
                            {
                                // With no files to move, only the stored path and the label
                                // change, still inside the transaction.
                                command = new SqlCommand("UPDATE MBSDBVersion SET DocumentsFolder = @DocumentsFolder", DBConnection, transaction);
                                command.Parameters.AddWithValue("@DocumentsFolder", newFolder);
                                command.ExecuteNonQuery();
                                command.Dispose();
                                lblDocumentFolder.Text = newFolder;
                            }
                            // `mDocFolder` is only reached after a full copy or an empty old
                            // folder, since a failed copy throws before this line.
                            mDocFolder = newFolder;
                            frmI.AppendText(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "DocumentsMoveCompleted"), true);
                            // The commit makes the new path permanent and releases the exclusive
                            // lock on Doc.
                            if (transaction != null) transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            lastErrorMessage = Utilities.ExceptionToString(ex);
                            // The rollback undoes the path update and releases the lock. The files
                            // already deleted by the failure clean-up stay deleted.
                            if (transaction != null) transaction.Rollback();
                        }
                        finally
                        {
                            if (transaction != null)
                            {
                                transaction.Dispose();
                                transaction = null;
                            }
                            if (DBConnection != null)
                            {
                                // The connection is closed only if it is still open, then
                                // disposed. The transaction is disposed first because it belongs
                                // to this connection.
                                if (DBConnection.State == ConnectionState.Open) DBConnection.Close();
                                DBConnection.Dispose();
                                DBConnection = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the inner try, such as a failed directory listing, are shown
                // together with any message already collected. If `lastErrorMessage` is set,
                // `finally` shows it again in a box of its own.
                string msg = Utilities.ExceptionToString(ex) + "\r\n" + lastErrorMessage;
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                // This box is how a failed move, or an old file that could not be deleted, reaches
                // the user.
                if (lastErrorMessage != "")
                {
                    DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), lastErrorMessage, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                }
                // The progress window is left open so its log can be read. `EnableCloseButton` is
                // set once all work has ended, including after a failure.
                if (frmI != null) frmI.EnableCloseButton = true;
                containerProgressControl.Visible = false;
                this.Cursor = Cursors.Arrow;
            }

        }

        /// <summary>
        /// Opens the help page for the last recorded panel. With no panel recorded yet, or a panel
        /// name not in this list, nothing is shown.
        /// </summary>
        private void uiHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedTabPanel != null)
                {
                    // The panel names here must match the five names accepted in
                    // `uiPanelManager1_PanelActivated`, or that tab gets no help page.
                    if (selectedTabPanel.Name == "uiPanelActivateAndUsers") Program.HelpDisplay.ShowHelp("DatabaseManager.htm");
                    else if (selectedTabPanel.Name == "uiPanelConnection") Program.HelpDisplay.ShowHelp("ConnectionsTab.htm");
                    else if (selectedTabPanel.Name == "uiPanelDatabases") Program.HelpDisplay.ShowHelp("DatabaseTab.htm");
                    else if (selectedTabPanel.Name == "uiPanelBackup") Program.HelpDisplay.ShowHelp("BackupRestoreTab.htm");
                    else if (selectedTabPanel.Name == "uiPanelManualQuery") Program.HelpDisplay.ShowHelp("MaintenanceTab.htm");
                }
            }
            catch (Exception ex)
            {
                string msg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
        }

        /// <summary>
        /// Records the active panel in `selectedTabPanel` for `uiHelp_Click`. Activating any other
        /// panel leaves the previous choice in place.
        /// </summary>
        private void uiPanelManager1_PanelActivated(object sender, PanelActionEventArgs e)
        {
            if (e.Panel != null && e.Panel.IsActive)
            {
                // Only these five panel names are recorded, which are the same five that
                // `uiHelp_Click` maps to pages.
                if (e.Panel.Name == "uiPanelActivateAndUsers" || e.Panel.Name == "uiPanelConnection" || e.Panel.Name == "uiPanelDatabases" || e.Panel.Name == "uiPanelBackup" || e.Panel.Name == "uiPanelManualQuery") selectedTabPanel = e.Panel;
            }
        }

        /// <summary>
        /// Loads the backup settings from BackupServiceConfig.xml into `mUIServerList`. Each Server
        /// element selects or creates a server entry, and the BackupSettings and Database elements
        /// after it apply to that entry. The inner catches wrap errors with context, but the empty
        /// outer catch discards them. A missing or malformed file therefore leaves the list with
        /// whatever was read before the failure, and no message is shown.
        /// </summary>
        private void ReadConfigurationFile()
        {
            try
            {
                StreamReader configFileReader;
                try
                {
                    // The file is read from the program's startup folder as UTF-8. A missing file
                    // throws here and ends the read.
                    configFileReader = new StreamReader(Application.StartupPath + "\\BackupServiceConfig.xml", System.Text.Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Error ReadBackupServiceConfigFile()." + "\r\n" + Utilities.ExceptionToString(ex));
                }
                try
                {

                    XmlTextReader xmlReader = new XmlTextReader(configFileReader);
                    // A null resolver stops the reader from fetching external DTDs or entities
                    // named in the file.
                    xmlReader.XmlResolver = null;
                    // `server` holds the most recent Server element with a non-empty name.
                    // BackupSettings and Database elements that come before any such Server are
                    // skipped.
                    UIServerItem server = null;
                    while (xmlReader.Read())
                    {
                        // `Read` also visits end tags, which share the element name.
                        // `GetAttribute` returns null on them, so a closing Server tag does not
                        // change the current server.
                        if (xmlReader.Name == "Server")
                        {
                            if (xmlReader.GetAttribute("ServerName") != null && xmlReader.GetAttribute("ServerName") != "")
                            {
                                // An existing entry with the same name is reused, so repeated
                                // Server elements merge into one entry instead of creating
                                // duplicates.
                                server = mUIServerList.Find(xmlReader.GetAttribute("ServerName"));
                                if (server == null) server = mUIServerList.AddNew(xmlReader.GetAttribute("ServerName"));
                            }
                        }
                        // The backup folder is taken as it is. A missing attribute stores null.
                        if (xmlReader.Name == "BackupSettings" && server != null)
                        {
                            server.BackupFolder = xmlReader.GetAttribute("BackupFolder");
                        }
                        if (xmlReader.Name == "Database" && server != null)
                        {
                            string schedule = xmlReader.GetAttribute("BackupSchedule");
                            BackupScheduleType bs;
                            // Any schedule text other than DailyBackup or WeeklyBackup, including a
                            // missing attribute, is read as NoBackup.
                            if (schedule == BackupScheduleType.DailyBackup.ToString()) bs = BackupScheduleType.DailyBackup;
                            else if (schedule == BackupScheduleType.WeeklyBackup.ToString()) bs = BackupScheduleType.WeeklyBackup;
                            else bs = BackupScheduleType.NoBackup;

                            DayOfWeek dayOfWeek;
                            // A missing `DayOfWeek` defaults to Sunday. Otherwise the number is
                            // cast to the enum, so "3" becomes Wednesday. Non-numeric text throws
                            // and ends the whole read, keeping only the entries read so far.
                            if (xmlReader.GetAttribute("DayOfWeek") == null) dayOfWeek = DayOfWeek.Sunday;
                            else dayOfWeek = (System.DayOfWeek)Int32.Parse(xmlReader.GetAttribute("DayOfWeek"));
                            TimeSpan timeOfDay;
                            // `TimeOfDay` is a whole hour, with 1:00 as the default: "14" becomes
                            // 14:00. The value is not range-checked, so "25" becomes one day and
                            // one hour.
                            if (xmlReader.GetAttribute("TimeOfDay") == null) timeOfDay = new TimeSpan(1, 0, 0);
                            else timeOfDay = new TimeSpan(Int32.Parse(xmlReader.GetAttribute("TimeOfDay")), 0, 0);
                            // `KeepBackupFor` defaults to 28. Values outside the Int16 range of
                            // -32768 to 32767, or non-numeric text, throw and end the read.
                            short keepBackup = 28;
                            if (xmlReader.GetAttribute("KeepBackupFor") == null) keepBackup = 28;
                            else keepBackup = Int16.Parse(xmlReader.GetAttribute("KeepBackupFor"));
                            string name = xmlReader.GetAttribute("Name");

                            // An entry already in the list gets the schedule, day and time from
                            // the file, but not the keep value. The keep value is only used when a
                            // new entry is added.
                            UIDatabaseItem db = server.DatabaseList[name];
                            if(db != null) {
                                db.BackupSchedule = bs;
                                db.DayOfWeek = dayOfWeek;
                                db.TimeOfDay = timeOfDay;
                                server.DatabaseList[db.Name] = db;
                            }
                            else if(name.ToLower() == Program.DBName.ToLower()) {
                                // A database missing from the list is added only when its name
                                // matches `Program.DBName`, ignoring case. Other unknown database
                                // names in the file are ignored. A Database element without a Name
                                // throws on the `ToLower` call above and ends the read.
                                server.DatabaseList.AddNew(name, "", "", bs, dayOfWeek, timeOfDay, keepBackup);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures are wrapped with context, but the empty outer catch discards
                    // them. The `finally` below still closes the file.
                    throw new ApplicationException("Parsing ReadBackupServiceConfigFile()." + "\r\n" + Utilities.ExceptionToString(ex));
                }
                finally
                {
                    // The stream is closed whether parsing succeeded or not, so the file is not
                    // left locked for a later save.
                    configFileReader.Close();
                    configFileReader.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overwrites BackupServiceConfig.xml in the startup folder with a SQLBackup root element.
        /// Each server entry writes its own content inside it. There is no try block, so a write
        /// failure reaches the caller.
        /// </summary>
        private void SaveConfigurationFile()
        {
            // The writer creates or truncates the file straight away, so the old contents are gone
            // as soon as this line runs.
            XmlTextWriter xmlWriter = new XmlTextWriter(Application.StartupPath + "\\BackupServiceConfig.xml", System.Text.Encoding.UTF8);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("SQLBackup");
            // A null or empty server list still produces a valid file with just the SQLBackup root
            // element.
            if (mUIServerList != null && mUIServerList.Count > 0)
                mUIServerList.ToXMLConfig(xmlWriter);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

        }
        /// <summary>
        /// Rebuilds the grid's table layout and then binds it to `mUIBackupIncrementsList`. The
        /// data source is set only after the layout, so the grid shows the four defined columns
        /// instead of generating its own.
        /// </summary>
        private void BuildColumnsForBackupList()
        {
            // Clearing the data source and root table first stops the grid from applying the new
            // layout to the old binding.
            gridBackupsToRestore.DataSource = null;
            gridBackupsToRestore.RootTable = null;
            GridEXTable gridBackup = new GridEXTable();
            // The four column keys must match member names of the items in
            // `mUIBackupIncrementsList`: RestoreThisBackup, FinishDate, BackupType and FileName.
            // Each column is created with `EditType.NoEdit` and is not selectable. The check box
            // is two-state, so it shows only checked or unchecked.
            GridEXColumn colRestore = new GridEXColumn("RestoreThisBackup", ColumnType.CheckBox, EditType.NoEdit);
            colRestore.CheckBoxAlignment = CheckBoxAlignment.Center;
            colRestore.CheckBoxTriState = false;
            colRestore.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colRestore");
            colRestore.Width = 50;
            colRestore.Selectable = false;
            GridEXColumn colFinishDate = new GridEXColumn("FinishDate", ColumnType.Text, EditType.NoEdit);
            colFinishDate.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colFinishDate");
            colFinishDate.Width = 125;
            colFinishDate.Selectable = false;
            GridEXColumn colBackupType = new GridEXColumn("BackupType", ColumnType.Text, EditType.NoEdit);
            colBackupType.Visible = true;
            colBackupType.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colBackupType");
            colBackupType.Width = 90;
            colBackupType.Selectable = false;
            GridEXColumn colFileName = new GridEXColumn("FileName", ColumnType.Text, EditType.NoEdit);
            colFileName.Visible = true;
            colFileName.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colFileName");
            colFileName.Width = 600;
            colFileName.Selectable = false;
            gridBackup.Columns.Add(colRestore);
            gridBackup.Columns.Add(colFinishDate);
            gridBackup.Columns.Add(colBackupType);
            gridBackup.Columns.Add(colFileName);
            // Column headers are turned on for this table, and the grid also shows the table
            // caption, which is the localized SelectBackup text.
            gridBackup.TableHeader = Janus.Windows.GridEX.InheritableBoolean.True;
            gridBackup.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SelectBackup");

            gridBackupsToRestore.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            gridBackupsToRestore.AlternatingColors = true;
            gridBackupsToRestore.RootTable = gridBackup;
            gridBackupsToRestore.HideSelection = HideSelection.HighlightInactive;

            // Binding last fills the rows using the column keys set above.
            gridBackupsToRestore.DataSource = mUIBackupIncrementsList;
        }
    }
}
