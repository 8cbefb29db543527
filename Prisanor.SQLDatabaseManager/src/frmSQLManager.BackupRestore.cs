/*
 * Drives the backup and restore tab of the manager form against the SMO server in mSQLServer and
 * the database named by Program.DBName. BuildBackupProperties rebuilds mUIBackupIncrementsList
 * from msdb backup history, in finish-date order, and binds it to gridBackupsToRestore. Choosing a
 * grid row sets RestoreThisBackup and IsLastBackupToBeRestored flags that mark a full,
 * differential and log chain, and uiRestoreToPoint_Click restores the flagged items in list order.
 * Other handlers change the server backup folder, save the schedule to the configuration file,
 * take an immediate full backup, switch the database between restricted and multi user access, and
 * prune old backup files and history. Most database-changing handlers finish with ReadDatabase or
 * BuildBackupProperties so the tab shows the new state.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Prisanor.BackupObjects;
using Prisanor.BackupObjects.Static;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmSQLManager : Form
    {
        #region Methods
        /// <summary>
        /// Fills the folder box from the server, then rebuilds the increments list and sets the
        /// access buttons from the database's UserAccess. A multi user database enables only the
        /// restricted user button. Any other access enables the multi user and restore buttons. In
        /// both cases a button is enabled only for computer admins. With no server connected, only
        /// the schedule save button is enabled. SetupServiceControlButtons runs on every path.
        /// </summary>
        private void BuildBackupProperties()
        {
            if (mSQLServer != null)
            {
                editBoxBackupFolder.Text = mSQLServer.BackupDirectory;
                try
                {
                    // Clearing first keeps repeated calls, such as the one after old backups are
                    // removed, from adding the same increments twice.
                    mUIBackupIncrementsList.ClearList();
                    uiSaveBackupSchedule.Enabled = Program.IsComputerAdmin;
                    if (mSQLServer.Databases.Count > 0 && mSQLServer.Databases[Program.DBName] != null)
                    {
                        // Refresh makes UserAccess reflect the current server state rather than a
                        // cached SMO value, since the access handlers change it through separate
                        // SqlConnections.
                        mSQLServer.Databases[Program.DBName].Refresh();
                        if (mSQLServer.Databases[Program.DBName].UserAccess == DatabaseUserAccess.Multiple)
                        {
                            uiRestrictedUser.Enabled = Program.IsComputerAdmin;
                            uiMultiUser.Enabled = false;
                            uiRestoreToPoint.Enabled = false;
                        }
                        else
                        {
                            uiRestrictedUser.Enabled = false;
                            uiMultiUser.Enabled = Program.IsComputerAdmin;
                            uiRestoreToPoint.Enabled = Program.IsComputerAdmin;
                        }

                        // The join yields one row per media family file of each backup set.
                        // Ascending finish-date order puts the list in chronological order, and
                        // the chain scans in gridBackupsToRestore_SelectionChanged and the restore
                        // order rely on it.
                        string sql = "SELECT * FROM msdb.dbo.backupset b, msdb.dbo.backupmediafamily mf WHERE b.database_name = @dbName AND b.media_set_id = mf.media_set_id ORDER BY b.backup_finish_date";
                        SqlDataAdapter sqlAdapter = new SqlDataAdapter(sql, mServerConnection.SqlConnectionObject);
                        sqlAdapter.SelectCommand.Parameters.AddWithValue("@dbName", Program.DBName);
                        DataTable dt = new DataTable();
                        sqlAdapter.Fill(dt);
                        // Binding is set before the rows are added, so the grid shows the list as
                        // it is filled.
                        gridBackupsToRestore.DataSource = mUIBackupIncrementsList;
                        // Go through the file names and make sure each row (each increment) references an existing file
                        foreach (DataRow row in dt.Rows)
                        {
                            try
                            {
                                object[] oData = row.ItemArray;

                                // The column count is the same for every row of the joined table,
                                // so either all rows are read here or all are silently skipped.
                                if (oData.Length > 64)
                                {
                                    string sFileName = oData[row.Table.Columns["physical_device_name"].Ordinal].ToString();
                                    // History rows whose backup file no longer exists on disk are
                                    // dropped, so the grid offers only increments that can
                                    // actually be restored.
                                    if (System.IO.File.Exists(sFileName))
                                    {
                                        DateTime dtFinished;
                                        // Missing dates become DateTime.MinValue, so such rows
                                        // sort as oldest in any date comparison made later.
                                        if (oData[row.Table.Columns["backup_finish_date"].Ordinal] != DBNull.Value)
                                            dtFinished = Convert.ToDateTime(oData[row.Table.Columns["backup_finish_date"].Ordinal]);
                                        else
                                            dtFinished = DateTime.MinValue;
                                        DateTime dtExpiration;
                                        if (oData[row.Table.Columns["expiration_date"].Ordinal] != DBNull.Value)
                                            dtExpiration = Convert.ToDateTime(oData[row.Table.Columns["expiration_date"].Ordinal]);
                                        else
                                            dtExpiration = DateTime.MinValue;
                                        string sName = "";
                                        if (oData[row.Table.Columns["name"].Ordinal] != DBNull.Value)
                                            sName = oData[row.Table.Columns["name"].Ordinal].ToString();
                                        string sBackupType = "";
                                        if (oData[row.Table.Columns["type"].Ordinal] != DBNull.Value)
                                            sBackupType = oData[row.Table.Columns["type"].Ordinal].ToString();
                                        // A null is_damaged counts as undamaged. Only a true value
                                        // marks the increment as not OK, which later blocks a
                                        // restore that includes it.
                                        bool bOkStatus = true;
                                        if (oData[row.Table.Columns["is_damaged"].Ordinal] != DBNull.Value)
                                            bOkStatus = !Convert.ToBoolean(oData[row.Table.Columns["is_damaged"].Ordinal]);
                                        mUIBackupIncrementsList.AddNew(sFileName, sName, sBackupType, dtFinished, dtExpiration, bOkStatus);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // The first failing row stops the loop. Increments added before it
                                // stay in the list.
                                MessageBox.Show(Utilities.ExceptionToString(ex) + "\r\nSQL Server: " + mSQLServer.Name, "Error building backup list", MessageBoxButtons.OK);
                                break;
                            }
                        }
                        // Moves the grid to the newest increment, because the list is ordered by
                        // finish date.
                        gridBackupsToRestore.MoveLast();
                        if (mUIBackupIncrementsList.Count > 0 && gridBackupsToRestore.RowCount > 0)
                            gridBackupsToRestore.Row = gridBackupsToRestore.LastVisibleRow(true);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading history disables every action button, so no
                    // restore can start from a partly built list.
                    uiSaveBackupSchedule.Enabled = false;
                    uiRestrictedUser.Enabled = false;
                    uiMultiUser.Enabled = false;
                    uiRestoreToPoint.Enabled = false;
                    MessageBox.Show(Utilities.ExceptionToString(ex), "Error building backup list", MessageBoxButtons.OK);
                }
            }
            else
            {
                uiSaveBackupSchedule.Enabled = true;
                uiRestrictedUser.Enabled = false;
                uiMultiUser.Enabled = false;
                uiRestoreToPoint.Enabled = false;
            }
            SetupServiceControlButtons();
        }
        #endregion

        #region UI Events
        /// <summary>
        /// Shows the folder dialog, starting at the server's current backup directory, until the
        /// user cancels or picks a folder on a fixed local drive. Only then does it write the
        /// folder to the server and to both labels.
        /// </summary>
        private void uiFolderBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                bool bValidDrive = false;
                folderBrowserDialog1.ShowNewFolderButton = true;
                folderBrowserDialog1.Description = Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BrowseBackupFolderDescription");
                folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
                while (true)
                {
                    folderBrowserDialog1.SelectedPath = mSQLServer.BackupDirectory;
                    DialogResult result = folderBrowserDialog1.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The first three characters are compared with DriveInfo.Name. For
                        // example, "E:\Backups" gives "E:\", which matches drive "E:\". A path
                        // whose prefix matches no drive, such as a UNC path, leaves bValidDrive
                        // false, and the dialog reopens without a message.
                        string sLocalDrive = folderBrowserDialog1.SelectedPath.Substring(0, 3);
                        foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
                        {
                            if (drive.Name == sLocalDrive)
                            {
                                // A removable or network drive shows a warning. The loop then
                                // reopens the dialog rather than accepting the folder.
                                if (drive.DriveType != System.IO.DriveType.Fixed)
                                    MessageBox.Show(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "MustSelectLocalDrive"), "", MessageBoxButtons.OK);
                                else
                                    bValidDrive = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }

                    if (bValidDrive)
                    {
                        // Alter commits the changed BackupDirectory property to the server.
                        // Without it the new folder would exist only in the SMO object.
                        mSQLServer.BackupDirectory = folderBrowserDialog1.SelectedPath;
                        mSQLServer.Alter();
                        editBoxBackupFolder.Text = mSQLServer.BackupDirectory;
                        lblBackupFolder.Text = mSQLServer.BackupDirectory;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                string sErrMsg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"),
                        sErrMsg, true, false, false, false, false, false,
                        frmMessageBox.DefaultButtonType.Ok);
            }
        }

        /// <summary>
        /// Copies the schedule combos into the configuration item for the current server and
        /// database. Weekly saves day and time, daily saves only time, and any other schedule
        /// leaves day and time unchanged. The retention value is converted to Int16.
        /// SaveConfigurationFile runs even when no matching database item is found.
        /// </summary>
        private void uiSaveBackupSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                UIDatabaseItem dbItem = mUIServerList.FindDatabase(Program.ServerName, Program.DBName);
                if (dbItem != null)
                {
                    dbItem.BackupSchedule = (BackupScheduleType) uiComboBackupSchedule.SelectedValue;
                    if (dbItem.BackupSchedule == BackupScheduleType.WeeklyBackup)
                    {
                        dbItem.DayOfWeek = (DayOfWeek) uiComboBackupDay.SelectedValue;
                        dbItem.TimeOfDay = (TimeSpan) uiComboBackupTime.SelectedValue;
                    }
                    if (dbItem.BackupSchedule == BackupScheduleType.DailyBackup)
                        dbItem.TimeOfDay = (TimeSpan) uiComboBackupTime.SelectedValue;
                    dbItem.KeepBackupsFor = Convert.ToInt16(uiComboKeepBKFor.SelectedValue);
                }
                SaveConfigurationFile();
            }
            catch (Exception ex)
            {
                string sErrMsg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"),
                        sErrMsg, true, false, false, false, false, false,
                        frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                gridBackupsToRestore.Focus();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Takes an immediate full backup of the database named MBSData, not Program.DBName, into a
        /// file name stamped with the current time to the millisecond. The form is disabled and the
        /// progress container shown first. DoEvents lets them paint before the blocking SqlBackup
        /// call.
        /// </summary>
        private void uiBackupNow_Click(object sender, EventArgs e)
        {
            if (mSQLServer != null)
            {
                try
                {
                    containerProgressControl.Visible = true;
                    this.Enabled = false;
                    Application.DoEvents();
                    Backup sqlBackup = new Backup();
                    sqlBackup.Action = BackupActionType.Database;
                    sqlBackup.Database = "MBSData";
                    sqlBackup.DatabaseFiles.Add("MBSData-Immediate-Backup-Full-" + System.DateTime.Now.ToString("yyyyMMdd-HHmmssfff") + ".bak");
                    // The device reuses the file name just added to DatabaseFiles, so both name
                    // the same timestamped file.
                    sqlBackup.Devices.Add(new BackupDeviceItem(sqlBackup.DatabaseFiles[0], DeviceType.File));
                    sqlBackup.BackupSetName = "MBSData Immediate Full Backup";
                    sqlBackup.BackupSetDescription = "Complete backup of the MBSData database.";
                    // A 1 percent step drives sqlBackup_PercentComplete once per percent.
                    sqlBackup.PercentCompleteNotification = 1;
                    sqlBackup.PercentComplete += new PercentCompleteEventHandler(sqlBackup_PercentComplete);
                    sqlBackup.SqlBackup(mSQLServer);
                } 
                catch (Exception ex)
                {
                    // Errors show only the exception message. The finally block still refreshes
                    // the database view and re-enables the form.
                    MessageBox.Show(ex.Message, "");
                }
                finally
                {
                    ReadDatabase();
                    containerProgressControl.Visible = false;
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// After the user confirms with Yes, closes open SiteLog sessions by stamping a sign-out
        /// time and reason. It then sets the database to RESTRICTED_USER and lets connected
        /// sessions run 30 more seconds before rollback. If any step fails and a connection exists,
        /// it retries at once with ROLLBACK IMMEDIATE. An error is shown only when that retry also
        /// fails.
        /// </summary>
        private void uiRestrictedUser_Click(object sender, EventArgs e)
        {
            SqlConnection sqlConn = null;
            SqlCommand sqlCommand = null;
            try
            {
                DialogResult res = DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Alert"), Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "WillDisconnectUsers"), false, true, true, false, false, false, frmMessageBox.DefaultButtonType.Yes);
                if (res == DialogResult.Yes)
                {
                    // Pooling is off, so closing this connection ends the session and it does not
                    // linger as a pooled connection to the server.
                    sqlConn = new System.Data.SqlClient.SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=master;server=" + Program.ServerName);
                    sqlConn.Open();
                    // The connection opens master, so USE switches to the target database. Each
                    // ']' is doubled so a name like a]b is quoted as [a]]b].
                    string cmd = "USE [" + Program.DBName.Replace("]", "]]") + "]\r\n";
                    cmd += "UPDATE SiteLog SET SignOutTime = @signOutTime, SignOutReason = N'Database moved to Single User Mode' WHERE (SignOutTime Is Null)";
                    sqlCommand = new SqlCommand(cmd, sqlConn);
                    // The sign-out time is sent as a parameter. Every SiteLog row with a null
                    // SignOutTime gets this same client time.
                    sqlCommand.Parameters.AddWithValue("@signOutTime", DateTime.Now);
                    sqlCommand.ExecuteNonQuery();
                    sqlCommand.Dispose();
                    sqlCommand = new SqlCommand(string.Format("ALTER DATABASE [{0}] SET RESTRICTED_USER WITH ROLLBACK AFTER 30", Program.DBName.Replace("]", "]]")), sqlConn);
                    sqlCommand.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                try
                {
                    if (sqlCommand != null)
                    {
                        sqlCommand.Dispose();
                        sqlCommand = null;
                    }
                    if (sqlConn != null)
                    {
                        // The fallback runs on the same connection and rolls back other sessions
                        // immediately. If the connection itself never opened, sqlConn is still
                        // set, and this call fails into the inner catch.
                        sqlCommand = new SqlCommand(string.Format("ALTER DATABASE [{0}] SET RESTRICTED_USER WITH ROLLBACK IMMEDIATE", Program.DBName.Replace("]", "]]")), sqlConn);
                        sqlCommand.ExecuteScalar();
                    }
                }
                catch (Exception exc)
                {
                    string sErrMsg = Utilities.ExceptionToString(exc);
                    DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"),
                                sErrMsg, true, false, false, false, false, false,
                                frmMessageBox.DefaultButtonType.Ok);
                }
            }
            finally
            {
                if (sqlCommand != null)
                {
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }
                if (sqlConn != null)
                {
                    sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
                gridBackupsToRestore.Focus();
                // ReadDatabase refreshes the view, so the access buttons show the new user mode.
                ReadDatabase();
            }
        }

        /// <summary>
        /// Sets the database back to MULTI_USER through a connection opened on that database
        /// itself. ']' is doubled in the ALTER statement for identifier quoting.
        /// </summary>
        private void uiMultiUser_Click(object sender, EventArgs e)
        {
            SqlConnection sqlConn = null;
            SqlCommand sqlCommand = null;
            try
            {
                sqlConn = new System.Data.SqlClient.SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                sqlConn.Open();
                sqlCommand = new SqlCommand(string.Format("ALTER DATABASE [{0}] SET MULTI_USER", Program.DBName.Replace("]", "]]")), sqlConn);
                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                string sErrMsg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"),
                            sErrMsg, true, false, false, false, false, false,
                            frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (sqlCommand != null)
                {
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }
                if (sqlConn != null)
                {
                    sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
                gridBackupsToRestore.Focus();
                ReadDatabase();
            }
        }

        /// <summary>
        /// Builds the restore chain that ends at the chosen row. It clears all flags, then marks
        /// the first list item with the same FinishDate and BackupType. Next it marks the nearest
        /// Full at or before that item, then the nearest Differential after that Full. Last, it
        /// marks every item between the later of those two and the selection. Example: with [0
        /// Full, 1 Log, 2 Differential, 3 Log, 4 Log], choosing 4 marks 0, 2, 3 and 4, and choosing
        /// 1 marks 0 and 1.
        /// </summary>
        private void gridBackupsToRestore_SelectionChanged(object sender, EventArgs e)
        {
            if (gridBackupsToRestore.CurrentRow != null && gridBackupsToRestore.CurrentRow.DataRow != null)
            {
                UIBackupIncrementsItem item = (UIBackupIncrementsItem) gridBackupsToRestore.CurrentRow.DataRow;
                for (int i = 0; i < mUIBackupIncrementsList.Count; i++)
                {
                    mUIBackupIncrementsList[i].IsLastBackupToBeRestored = false;
                    mUIBackupIncrementsList[i].RestoreThisBackup = false;
                }
                mUIServerList.FindDatabase(mSQLServer.InstanceName, Program.DBName);
                int nLastFullBackup = -1;
                int nLastDiffBackup = -1;
                int nBackupSelected = -1;
                for (int i = 0; i < mUIBackupIncrementsList.Count; i++)
                {
                    if (mUIBackupIncrementsList[i].FinishDate == item.FinishDate &&
                        mUIBackupIncrementsList[i].BackupType == item.BackupType)
                    {
                        nBackupSelected = i;
                        mUIBackupIncrementsList[i].RestoreThisBackup = true;
                        mUIBackupIncrementsList[i].IsLastBackupToBeRestored = true;
                        break;
                    }
                }

                // With no matching item, or below with no Full before it, the method returns
                // early. The grid then does not refresh, and at most the selected item stays
                // flagged.
                if (nBackupSelected < 0)
                    return;
                // Go up to find last full backup
                for (int i = nBackupSelected; i >= 0; i--)
                {
                    // Choosing a Full makes it both the chain start and its end. No Differential
                    // or log items are then marked.
                    if (mUIBackupIncrementsList[i].BackupType == "Full")
                    {
                        nLastFullBackup = i;
                        mUIBackupIncrementsList[i].RestoreThisBackup = true;
                        break;
                    }
                }

                if (nLastFullBackup < 0)
                    return;
                // Find last difference backup
                for (int i = nBackupSelected; i > nLastFullBackup; i--)
                {
                    if (mUIBackupIncrementsList[i].BackupType == "Differential")
                    {
                        nLastDiffBackup = i;
                        mUIBackupIncrementsList[i].RestoreThisBackup = true;
                        break;
                    }
                }

                if (nLastDiffBackup < 0)
                {
                    // No differences, go up to create the list of transaction log backups
                    for (int i = nLastFullBackup + 1; i < nBackupSelected; i++)
                    {
                        mUIBackupIncrementsList[i].RestoreThisBackup = true;
                    }
                }
                else
                {
                    // Go up to create the list of transaction log backups
                    for (int i = nLastDiffBackup + 1; i < nBackupSelected; i++)
                    {
                        mUIBackupIncrementsList[i].RestoreThisBackup = true;
                    }
                }
                gridBackupsToRestore.Refresh();
            }
        }

        /// <summary>
        /// Restores the chain flagged by gridBackupsToRestore_SelectionChanged, while reporting
        /// progress in a frmInfo window. The first pass throws if any flagged increment is marked
        /// damaged, so nothing is restored. The second pass restores the flagged items in list
        /// order, oldest first. Afterwards it stamps open SiteLog sessions as signed out. Errors
        /// are appended to the info window, and the finally block always re-enables the form and
        /// the window's close button.
        /// </summary>
        private void uiRestoreToPoint_Click(object sender, EventArgs e)
        {
            if (mSQLServer != null && gridBackupsToRestore.CurrentRow != null && gridBackupsToRestore.CurrentRow.DataRow != null)
            {
                frmInfo infoForm = new frmInfo();
                infoForm.StartPosition = FormStartPosition.Manual;
                // Centers the info window over this form. For example, a width of 800 and an info
                // width of 400 place it 200 pixels right of this form's left edge.
                infoForm.SetDesktopLocation(this.Left + (this.Width - infoForm.Width)/2, this.Top + (this.Height - infoForm.Height)/2);
                infoForm.Show(this);
                infoForm.AppendText(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "DatabaseStatus"), Program.DBName, mSQLServer.Databases[Program.DBName].Status.ToString()), false);

                SqlConnection sqlConn = null;
                SqlCommand sqlCommand = null;
                try
                {
                    containerProgressControl.Visible = true;
                    this.Enabled = false;
                    infoForm.AppendText(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "CheckingBackupIntegrity"), true);
                    Application.DoEvents();
                    UIBackupIncrementsItem curItem;
                    foreach (object oItem in mUIBackupIncrementsList)
                    {
                        curItem = (UIBackupIncrementsItem) oItem;
                        if (curItem.RestoreThisBackup)
                        {
                            if (!curItem.OKStatus)
                            {
                                throw (new Exception(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BackupFileDamaged"), curItem.FileName)));
                            }
                        }
                    }
                    infoForm.AppendText(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                    Application.DoEvents();
                    
                    foreach (object oItem in mUIBackupIncrementsList)
                    {
                        curItem = (UIBackupIncrementsItem) oItem;
                        if (curItem.RestoreThisBackup)
                        {
                            infoForm.AppendText(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Restoring"), curItem.BackupType, curItem.FinishDate, curItem.FileName), true);
                            Microsoft.SqlServer.Management.Smo.Restore sqlRestore = new Microsoft.SqlServer.Management.Smo.Restore();
                            sqlRestore.Database = Program.DBName;
                            sqlRestore.DatabaseFiles.Add(curItem.FileName);
                            sqlRestore.Devices.AddDevice(curItem.FileName, DeviceType.File);
                            // Only the Full increment replaces the existing database. Differential
                            // and log restores apply on top of it.
                            if (curItem.BackupType == "Full")
                                sqlRestore.ReplaceDatabase = true;
                            else
                                sqlRestore.ReplaceDatabase = false;
                            // Every increment except the selected last one is restored with
                            // NORECOVERY, which leaves the database restoring so the next one can
                            // apply. The last one recovers the database and brings it online.
                            if (curItem.IsLastBackupToBeRestored)
                                sqlRestore.NoRecovery = false;
                            else
                                sqlRestore.NoRecovery = true;
                            if (curItem.BackupType == "Transaction Log")
                                sqlRestore.Action = RestoreActionType.Log;
                            else
                                sqlRestore.Action = RestoreActionType.Database;

                            // FileNumber 1 restores the first backup set in each file.
                            sqlRestore.FileNumber = 1;
                            sqlRestore.PercentCompleteNotification = 1;
                            sqlRestore.PercentComplete += new PercentCompleteEventHandler(sqlBackup_PercentComplete);
                            sqlRestore.SqlRestore(mSQLServer);
                            infoForm.AppendText(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Done"), false);
                        }
                    }
                    // This connection opens the restored database directly, so it needs the final
                    // recovery step to have run.
                    sqlConn = new System.Data.SqlClient.SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                    sqlConn.Open();
                    string cmd = "USE [" + Program.DBName.Replace("]", "]]") + "]\r\n";
                    cmd += "UPDATE SiteLog SET SignOutTime = @signOutTime, SignOutReason = N'Database moved to Single User Mode' WHERE (SignOutTime Is Null)";
                    sqlCommand = new SqlCommand(cmd, sqlConn);
                    sqlCommand.Parameters.AddWithValue("@signOutTime", DateTime.Now);
                    sqlCommand.ExecuteNonQuery();
                    infoForm.AppendText(string.Format(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "DatabaseRestored"), Program.DBName), true);
                }
                catch (Exception ex)
                {
                    infoForm.AppendText(Utilities.ExceptionToString(ex), true);
                    infoForm.EnableCloseButton = true;
                }
                finally
                {
                    if (sqlCommand != null)
                    {
                        sqlCommand.Dispose();
                        sqlCommand = null;
                    }
                    if (sqlConn != null)
                    {
                        sqlConn.Close();
                        sqlConn.Dispose();
                        sqlConn = null;
                    }
                    infoForm.EnableCloseButton = true;
                    gridBackupsToRestore.Focus();
                    ReadDatabase();
                    containerProgressControl.Visible = false;
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shared by backup and restore for progress events. The bar shows 0 to 100 and hides at
        /// 100. DoEvents repaints it, since the SMO call blocks the UI thread.
        /// </summary>
        private void sqlBackup_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            uiProgressBar1.Minimum = 0;
            uiProgressBar1.Maximum = 100;
            if (e.Percent < 100)
            {
                uiProgressBar1.Visible = true;
                uiProgressBar1.Value = e.Percent;
            }
            else
                uiProgressBar1.Visible = false;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Needs at least two increments. Scanning from the newest, it takes the first Full that
        /// finished before 20 days ago and sets the cutoff one hour before that Full's finish. It
        /// then deletes msdb backup and job history older than the Full in one transaction, and
        /// increment files older than the cutoff. Last, it scans the backup folder for .bak files
        /// containing "MBSData[" whose last write time is before the cutoff. The list is always
        /// rebuilt afterwards.
        /// </summary>
        private void uiRemoveOldBackupFiles_Click(object sender, EventArgs e)
        {
            SqlConnection sqlConn = null;
            SqlTransaction sqlTrans = null;
            SqlCommand sqlCommand = null;
            string cmd = "";
            // If no qualifying Full is found, the cutoff keeps the DateTime default, the minimum
            // value, so the folder scan below deletes nothing.
            DateTime dtBackupToRemove = new DateTime();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                sqlConn = new System.Data.SqlClient.SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=master;server=" + Program.ServerName);
                sqlConn.Open();
                if (mUIBackupIncrementsList != null && mUIBackupIncrementsList.Count > 1)
                {
                    // Find the most recent full backup older than 20 days
                    for (int i = mUIBackupIncrementsList.Count - 1; i >= 0; i--)
                    {
                        if (mUIBackupIncrementsList[i].BackupType == "Full")
                        {
                            if (mUIBackupIncrementsList[i].FinishDate < System.DateTime.Today.AddDays(-20))
                            {
                                // Example: a Full that finished at 02:00 gives a 01:00 cutoff.
                                // That Full, and anything that finished within the hour before it,
                                // is kept, because its date is not earlier than the cutoff.
                                dtBackupToRemove = mUIBackupIncrementsList[i].FinishDate.AddHours(-1);
                                try
                                {
                                    sqlTrans = sqlConn.BeginTransaction();
                                    // The date is written in the sortable yyyy-MM-ddTHH:mm:ss
                                    // form, so the server parses it the same way under any
                                    // language setting.
                                    cmd = string.Format("EXEC msdb.dbo.sp_delete_backuphistory N'{0}'", mUIBackupIncrementsList[i].FinishDate.ToString("yyyy-MM-ddTHH:mm:ss"));
                                    sqlCommand = new SqlCommand(cmd, sqlConn, sqlTrans);
                                    sqlCommand.ExecuteNonQuery();
                                    sqlCommand.Dispose();
                                    cmd = string.Format("EXEC msdb.dbo.sp_purge_jobhistory @oldest_date=N'{0}'", mUIBackupIncrementsList[i].FinishDate.ToString("yyyy-MM-ddTHH:mm:ss"));
                                    sqlCommand = new SqlCommand(cmd, sqlConn, sqlTrans);
                                    sqlCommand.ExecuteNonQuery();
                                    sqlTrans.Commit();
                                }
                                catch (Exception)
                                {
                                    // A history cleanup failure is rolled back without a message,
                                    // and file deletion below still goes ahead.
                                    sqlTrans.Rollback();
                                }
                                finally
                                {
                                    if (sqlCommand != null)
                                    {
                                        sqlCommand.Dispose();
                                        sqlCommand = null;
                                    }
                                    if (sqlTrans != null)
                                    {
                                        sqlTrans.Dispose();
                                        sqlTrans = null;
                                    }
                                }
                                try
                                {
                                    // Files that cannot be deleted are skipped silently. The first
                                    // failure ends this loop, but the folder scan still runs.
                                    for (int j = 0; j < mUIBackupIncrementsList.Count; j++)
                                    {
                                        if (mUIBackupIncrementsList[j].FinishDate < dtBackupToRemove)
                                            System.IO.File.Delete(mUIBackupIncrementsList[j].FileName);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // Only the newest qualifying Full sets the cutoff. Older Fulls are
                                // removed along with everything else before it.
                                break;
                            }
                        }
                    }
                    string[] files = System.IO.Directory.GetFiles(mSQLServer.BackupDirectory);
                    foreach (string fileName in files)
                    {
                        if (fileName.Contains("MBSData[") && fileName.EndsWith("bak"))
                        {
                            System.DateTime writeDate = System.IO.File.GetLastWriteTime(fileName);
                            if (writeDate < dtBackupToRemove)
                                System.IO.File.Delete(fileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sErrMsg = Utilities.ExceptionToString(ex);
                DisplayMessageBox(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"),
                            sErrMsg, true, false, false, false, false, false,
                            frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (sqlConn != null)
                {
                    sqlConn.Close();
                    sqlConn.Dispose();
                    sqlConn = null;
                }
                // Rebuilding the list drops increments whose files are now gone, because
                // BuildBackupProperties keeps only files that exist.
                BuildBackupProperties();
                gridBackupsToRestore.Focus();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Repopulates the day combo for the chosen schedule. Daily shows a single Everyday entry
        /// with a null value. Weekly shows the seven days with their DayOfWeek values and selects
        /// the one equal to mBackupDay. Any other schedule disables both day and time. When the
        /// schedule value is null, the day combo is simply left empty.
        /// </summary>
        private void uiComboBackupSchedule_SelectedIndexChanged(object sender, EventArgs e)
        {
            uiComboBackupDay.Items.Clear();
            if (uiComboBackupSchedule.SelectedValue != null)
            {
                if ((BackupScheduleType) uiComboBackupSchedule.SelectedValue == BackupScheduleType.DailyBackup)
                {
                    // uiComboBackupDay_SelectedIndexChanged ignores a null value, so mBackupDay
                    // keeps its weekly day across a switch to daily and back.
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Everyday"), null);
                    uiComboBackupDay.SelectedIndex = 0;
                    uiComboBackupDay.Enabled = true;
                    uiComboBackupTime.Enabled = true;
                }
                else if ((BackupScheduleType) uiComboBackupSchedule.SelectedValue == BackupScheduleType.WeeklyBackup)
                {
                    // Each selection is set right after its item is added, so the index matches
                    // the item's position, Sunday at 0 through Saturday at 6.
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Sunday"), DayOfWeek.Sunday);
                    if (mBackupDay == DayOfWeek.Sunday)
                        uiComboBackupDay.SelectedIndex = 0;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Monday"), DayOfWeek.Monday);
                    if (mBackupDay == DayOfWeek.Monday)
                        uiComboBackupDay.SelectedIndex = 1;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Tuesday"), DayOfWeek.Tuesday);
                    if (mBackupDay == DayOfWeek.Tuesday)
                        uiComboBackupDay.SelectedIndex = 2;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Wednesday"), DayOfWeek.Wednesday);
                    if (mBackupDay == DayOfWeek.Wednesday)
                        uiComboBackupDay.SelectedIndex = 3;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Thursday"), DayOfWeek.Thursday);
                    if (mBackupDay == DayOfWeek.Thursday)
                        uiComboBackupDay.SelectedIndex = 4;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Friday"), DayOfWeek.Friday);
                    if (mBackupDay == DayOfWeek.Friday)
                        uiComboBackupDay.SelectedIndex = 5;
                    uiComboBackupDay.Items.Add(Prisanor.RENNENEX.Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Saturday"), DayOfWeek.Saturday);
                    if (mBackupDay == DayOfWeek.Saturday)
                        uiComboBackupDay.SelectedIndex = 6;
                    uiComboBackupDay.Enabled = true;
                    uiComboBackupTime.Enabled = true;
                }
                else
                {
                    uiComboBackupDay.SelectedValue = null;
                    uiComboBackupDay.Enabled = false;
                    uiComboBackupTime.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Records the chosen weekday in mBackupDay, so the weekly list can restore the selection.
        /// Empty lists and null values, such as the Everyday entry, are ignored.
        /// </summary>
        private void uiComboBackupDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiComboBackupDay.Items.Count > 0 && uiComboBackupDay.SelectedValue != null)
            {
                mBackupDay = (DayOfWeek) uiComboBackupDay.SelectedValue;
            }
        }
        #endregion
    }
}
