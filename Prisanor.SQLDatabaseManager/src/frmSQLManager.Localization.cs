/*
 * Fills every caption on the SQL manager form from a localization lookup keyed by language ID,
 * module name and the control's own Name, with shared captions read from the "Common" and
 * "Languages" modules. GetLocalizedText walks the form's sections in order and also rebuilds the
 * lists of the backup schedule, backup time, retention, service start mode and language combos.
 * Each list is cleared before it is refilled, so the method can run again after a language change
 * without duplicating items, and the backup combos keep their earlier position by index. It reads
 * the backup service's start mode through WMI, then calls helpers that set up the service buttons
 * and the user and backup list columns.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.ServiceProcess;
namespace Prisanor.SQLDatabaseManager 
{
    using Localization = Prisanor.RENNENEX.Localization;

	public partial class frmSQLManager : System.Windows.Forms.Form
	{
        #region Localization
        /// <summary>
        /// Reads Program.LanguageID and Program.ModuleName on every call, so changing either and
        /// calling again reapplies all captions in the new language. Apart from the fixed keys
        /// passed for shared text, the lookup key is the control's Name, so renaming a control in
        /// the designer changes which text it gets. It depends on mServerConnection, mDBIsOnline
        /// and mServiceControllerBackupService already holding their current values, since each of
        /// them picks a branch here.
        /// </summary>
        private void GetLocalizedText()
        {
            // The title is looked up with the form's own Name as the key.
            this.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.Name);
            // Copies the title just set, so this has to follow the line above; placed earlier, it
            // would copy the previous language's title.
            officeFormAdorner1.DocumentName = this.Text;
            // The server caption is shown only once a connection object exists; before that the
            // label is blanked rather than left showing an old server name.
            if (this.mServerConnection != null)
            {
                // The localized text is used as a format string whose {0} placeholder receives
                // Program.ServerName; e.g. a text of "Server: {0}" with server name SQL01 shows
                // "Server: SQL01". A text with a placeholder index above 0 would make
                // string.Format throw.
                this.lblServerName.Text = string.Format(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblServerName.Name), Program.ServerName);
            }
            else
            {
                this.lblServerName.Text = "";
            }
            
            this.uiConnect.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiConnect.Name);
            // The help caption is read from the "Common" module rather than this module, so its
            // wording comes from the shared section, not from this form's own entries.
            this.uiHelp.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", this.uiHelp.Name);			

            #region Activation and Users
            //Activation Tab
            this.uiPanelActivateAndUsers.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPanelActivateAndUsers.Name);
            this.uiGroupActivation.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupActivation.Name);
            this.lblActivationInstructions.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblActivationInstructions.Name);
            // After this button, the status label gets one of two texts chosen by mDBIsOnline,
            // keyed by the label's Name plus ".Online" or ".Offline", e.g. "lblDBStatus.Online".
            // The text reflects the flag only as of this call, so the method must run again to
            // show a change of state.
            this.uiActivationWizard.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiActivationWizard.Name);
            //Status
            if (mDBIsOnline)
                this.lblDBStatus.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDBStatus.Name + ".Online");
            else
                this.lblDBStatus.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDBStatus.Name + ".Offline");
            // The key and company labels below are captions only; each takes its text from this
            // module by its own Name, and the values shown beside them are not set here.
            this.lblActivationKey.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblActivationKey.Name);
            this.lblNumberOfUsers.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblNumberOfUsers.Name);
            this.lblCompanyName.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyName.Name);
            this.lblCompanyContact.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyContact.Name);
            this.lblCompanyAddress1.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyAddress1.Name);
            this.lblCompanyAddress2.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyAddress2.Name);
            this.lblCompanyAddress3.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyAddress3.Name);
            this.lblCompanyCity.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyCity.Name);
            this.lblCompanyState.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyState.Name);
            this.lblCompanyPostalCode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyPostalCode.Name);
            this.lblCompanyCountry.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyCountry.Name);
            this.lblCompanyPhone.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyPhone.Name);
            this.lblCompanyPhone2.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyPhone2.Name);
            this.lblCompanyFax.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblCompanyFax.Name);
            this.lblEmailAddress.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblEmailAddress.Name);

            //Users
            this.uiGroupUsers.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupUsers.Name);
            this.uiResetPassword.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiResetPassword.Name);
            #endregion

            #region ActivationUsers
            // The connection panel's captions follow the same Name-keyed pattern; the connection
            // values displayed next to these labels are not changed by this method.
            this.uiPanelConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPanelConnection.Name);
            this.uiGroupConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupConnection.Name);
            this.lblConnectionInstructions.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectionInstructions.Name);
            this.lblConnectionSettingsTitle.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectionSettingsTitle.Name);
            this.uiConnectionWizard.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiConnectionWizard.Name);
            this.uiResetDatabasePassword.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiResetDatabasePassword.Name);
            //Info
            this.lblConnectServerNameLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectServerNameLabel.Name);
            this.lblConnectRemoteLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectRemoteLabel.Name);
            this.lblConnectPortLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectPortLabel.Name);
            this.lblConnectAuthenticationLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectAuthenticationLabel.Name);
            this.lblConnectDBPasswordLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectDBPasswordLabel.Name);
            this.lblConnectDBNameLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblConnectDBNameLabel.Name);
            this.uiPrintConnectionSettings.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPrintConnectionSettings.Name);
            #endregion

            #region Database
            //Database
            this.uiGroupSQLServer.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupSQLServer.Name);
            // The restart button takes the shared "Restart" text instead of a key built from its
            // own Name, the same key the backup service's restart button uses further down.
            this.uiRestartSQLServer.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Restart");
            this.uiPanelDatabases.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPanelDatabases.Name);
            this.uiGroupDatabase.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupDatabase.Name);
            this.lblDatabaseInstructions.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDatabaseInstructions.Name);
            this.lblDatabaseStatusLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDatabaseStatusLabel.Name);
            this.lblDataFolderLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDataFolderLabel.Name);
            this.lblBackupFolderLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblBackupFolderLabel.Name);
            this.lblDataFileNameLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDataFileNameLabel.Name);
            this.lblUserAccessModeLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblUserAccessModeLabel.Name);
            this.lblDataFileSizeLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDataFileSizeLabel.Name);
            this.lblDataLogFileSizeLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDataLogFileSizeLabel.Name);
            this.lblDatabaseVersionLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDatabaseVersionLabel.Name);
            //Buttons
            this.uiCreateDatabase.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiCreateDatabase.Name);
            this.uiAttachDatabase.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiAttachDatabase.Name);
            this.uiDetachDatabase.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiDetachDatabase.Name);
            this.uiBringOffline.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiBringOffline.Name);
            this.uiBringOnline.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiBringOnline.Name);
            this.uiSingleUserMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiSingleUserMode.Name);
            this.uiMultiUserMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiMultiUserMode.Name);
            this.uiRestrictedMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiRestrictedMode.Name);
            //Documents
            this.uiGroupDocuments.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupDocuments.Name);
            lblDocumentFolderLabel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblDocumentFolderLabel.Name);
            this.uiChangeDocumentsFolder.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiChangeDocumentsFolder.Name);
            #endregion

            #region Backup & Restore
            //Backup Tab
            this.uiPanelBackup.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPanelBackup.Name);
            this.uiGroupBackupSchedule.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupBackupSchedule.Name);
            this.lblServerBackupFolder.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblServerBackupFolder.Name);
            this.lblInstructionsBackup.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblInstructionsBackup.Name);
            this.lblServerBackupFolder.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblServerBackupFolder.Name);
            this.lblBackupSchedule.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblBackupSchedule.Name);

            //Backup Schedule - Repopulate
            int indexcurr = this.uiComboBackupSchedule.SelectedIndex;
            // The selected index was saved just above, before Clear empties the list. Items are
            // re-added in the same order with their enum values attached, so the saved index
            // points at the same schedule after the text changes; when the saved index is
            // negative, index 2 selects WeeklyBackup.
            this.uiComboBackupSchedule.Items.Clear();
            this.uiComboBackupSchedule.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "NoBackup"), BackupObjects.Static.BackupScheduleType.NoBackup);
            this.uiComboBackupSchedule.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "DailyBackup"), BackupObjects.Static.BackupScheduleType.DailyBackup);
            this.uiComboBackupSchedule.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "WeeklyBackup"), BackupObjects.Static.BackupScheduleType.WeeklyBackup);
            // Reusing the index relies on the three items keeping this order; inserting or
            // reordering entries would shift a saved choice to a different schedule.
            if(indexcurr >= 0)
                this.uiComboBackupSchedule.SelectedIndex = indexcurr;
            else
                this.uiComboBackupSchedule.SelectedIndex = 2;
            this.lblBackupDay.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblBackupDay.Name);
            this.lblBackupTime.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblBackupTime.Name);

            //Backup Time - Repopulate
            indexcurr = this.uiComboBackupTime.SelectedIndex;
            // Twenty-four entries, one per whole hour, each carrying a TimeSpan from the start of
            // the day: index 0 is TimeSpan.Zero for midnight, and index 13 is 13:00 for the "1PM"
            // key. Only whole hours are offered, so a time with minutes has no matching entry.
            this.uiComboBackupTime.Items.Clear();
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Midnight"), TimeSpan.Zero);
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "1AM"), new TimeSpan(1, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "2AM"), new TimeSpan(2, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "3AM"), new TimeSpan(3, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "4AM"), new TimeSpan(4, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "5AM"), new TimeSpan(5, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "6AM"), new TimeSpan(6, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "7AM"), new TimeSpan(7, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "8AM"), new TimeSpan(8, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "9AM"), new TimeSpan(9, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "10AM"), new TimeSpan(10, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "11AM"), new TimeSpan(11, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "12PM"), new TimeSpan(12, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "1PM"), new TimeSpan(13, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "2PM"), new TimeSpan(14, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "3PM"), new TimeSpan(15, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "4PM"), new TimeSpan(16, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "5PM"), new TimeSpan(17, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "6PM"), new TimeSpan(18, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "7PM"), new TimeSpan(19, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "8PM"), new TimeSpan(20, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "9PM"), new TimeSpan(21, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "10PM"), new TimeSpan(22, 0, 0));
            this.uiComboBackupTime.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "11PM"), new TimeSpan(23, 0, 0));
            // A negative saved index falls back to index 2, the 02:00 entry; a kept index is
            // reused as it is, which holds because all 24 items come back in the same order.
            if(indexcurr >= 0)
                this.uiComboBackupTime.SelectedIndex = indexcurr;
            else
                this.uiComboBackupTime.SelectedIndex = 2;

            this.lblKeepFor.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblKeepFor.Name);

            // Retention choices pair a text with a day count: 10, 14, 21, 28, and 9999 for the
            // "Forever" text. Code reading the item value gets that number of days rather than a
            // separate marker, so the forever entry is a count of 9999 days.
            indexcurr = this.uiComboKeepBKFor.SelectedIndex;
            this.uiComboKeepBKFor.Items.Clear();
            this.uiComboKeepBKFor.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "10Days"), 10);
            this.uiComboKeepBKFor.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "14Days"), 14);
            this.uiComboKeepBKFor.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "21Days"), 21);
            this.uiComboKeepBKFor.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "28Days"), 28);
            this.uiComboKeepBKFor.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Forever"), 9999);
            // Falls back to index 3, the 28-day entry, when no item was selected before the
            // rebuild.
            if(indexcurr >= 0)
                this.uiComboKeepBKFor.SelectedIndex = indexcurr;
            else
                this.uiComboKeepBKFor.SelectedIndex = 3;

            this.uiSaveBackupSchedule.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiSaveBackupSchedule.Name);

            //Restore
            this.uiGroupRestore.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupRestore.Name);
            this.lblInstructionsRestore.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblInstructionsRestore.Name);
            this.uiRestrictedUser.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiRestrictedUser.Name);
            this.uiMultiUser.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiMultiUser.Name);
            this.uiRestoreToPoint.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiRestoreToPoint.Name);
            //Restore Files
            this.uiRemoveOldBackupFiles.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiRemoveOldBackupFiles.Name);
            //Backup Service
            this.uiGroupBackupService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiGroupBackupService.Name);
            this.lblBackupServiceStartMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblBackupServiceStartMode.Name);
            // Unlike the three combos above, this list does not save its previous index; its
            // selection is worked out below from the service's current configuration. The items go
            // in as Auto, Manual, Disabled, the order the index numbers in the switch below depend
            // on.
            this.uiComboServiceStartupMode.Items.Clear();
            this.uiComboServiceStartupMode.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Auto"), Microsoft.SqlServer.Management.Smo.ServiceStartMode.Auto);
            this.uiComboServiceStartupMode.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Manual"), Microsoft.SqlServer.Management.Smo.ServiceStartMode.Manual);
            this.uiComboServiceStartupMode.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Disabled"), Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled);

            //Check what backup service modes to turn on
            String wmipath = "Win32_Service.Name='Prisanor.SQLBackupService'";


            // The WMI lookup runs only when a controller for the backup service exists; otherwise
            // the combo shows Disabled.
            if (mServiceControllerBackupService != null)
            {
                // Binds a WMI object to the Win32_Service instance named in wmipath; the instance
                // is loaded when a property is first read, so a missing service or a WMI failure
                // shows up on the next line as an exception rather than here. The using block
                // disposes the object after the read.
                using (ManagementObject mo = new ManagementObject(new ManagementPath(wmipath)))
                {
                    // ToString on the StartMode value throws if WMI returns null for that
                    // property.
                    string startmode = mo["StartMode"].ToString();
                    // Maps the WMI text to the combo index set up above: "Auto" to 0, "Manual" to
                    // 1, "Disabled" to 2.
                    switch (startmode)
                    {
                        case "Auto":
                            this.uiComboServiceStartupMode.SelectedIndex = 0;
                            break;
                        case "Manual":
                            this.uiComboServiceStartupMode.SelectedIndex = 1;
                            break;
                        case "Disabled":
                            this.uiComboServiceStartupMode.SelectedIndex = 2;
                            break;
                        // Other start modes that Win32_Service can report, such as Boot or System,
                        // match no item, so no index is set and the combo keeps whatever selection
                        // it had after Clear.
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Without a controller the combo is set to Disabled, index 2, however the service
                // is actually configured.
                this.uiComboServiceStartupMode.SelectedIndex = 2;
            }

            // Called after the start-mode combo has its items and selection, and before the
            // service button captions below are set.
            SetupServiceControlButtons();

            #region ServiceControls
            // The service control buttons use shared verb keys from "Common" rather than their
            // control Names.
            this.uiStartService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Start");
            this.uiStopService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Stop");
            this.uiPauseService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Pause");
            this.uiResumeService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Resume");
            this.uiRestartService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Restart");
            #endregion

            #endregion
            #region Language
            // The flag is raised before Clear and lowered only after the loop, so it stays true
            // while the list is emptied and while SelectedItem is set; if anything in the loop
            // throws, it is left true.
            this.mboolDontUpdateLanguageList = true;
            this.uiComboLanguage.Items.Clear();
            // Only active languages get an item; each item's text is looked up in the "Languages"
            // module under "Language" plus the ID, e.g. ID 3 uses the key "Language3", and the ID
            // itself is stored as the item value.
            foreach (Localization.Language lang in Localization.LocalizationFunctions.AvailableLanguages)
            {
                if (lang.IsActive)
                {
                    Janus.Windows.EditControls.UIComboBoxItem langitem = this.uiComboLanguage.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Languages", "Language" + lang.LanguageID.ToString()), lang.LanguageID);
                    // The item for the current language is selected; if that language is inactive
                    // or absent from the list, the combo ends up with no selection.
                    if (lang.LanguageID == Program.LanguageID)
                    {
                        this.uiComboLanguage.SelectedItem = langitem;
                    }
                }
            }
            
            this.mboolDontUpdateLanguageList = false;
            #endregion
            #region Advanced
            this.uiPanelManualQuery.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiPanelManualQuery.Name);
            this.lblAdvancedInstructions.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.lblAdvancedInstructions.Name);
            this.uiClearManualQuery.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiClearManualQuery.Name);
            this.uiUnlockQuery.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiUnlockQuery.Name);
            this.uiRunQuery.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, this.uiRunQuery.Name);
            #endregion
            #region Users and Backups List
            // Column setup runs last, after every caption has been set, each time the texts are
            // reloaded.
            this.BuildColumnsForUserList();
            this.BuildColumnsForBackupList();
            #endregion
        }
       #endregion
    }
}
