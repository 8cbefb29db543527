/*
 * Drives the form's controls for a Windows backup service and the SQL Server instance, runs
 * free-text queries, and reads and writes the settings file. Control state is rebuilt from a
 * service's current status: each start, stop, pause, resume or restart handler calls the service,
 * waits up to 30 seconds for the target status, refreshes it, and then calls
 * SetupServiceControlButtons to re-enable the matching buttons. The SQL Server service is found by
 * mapping mSQLServer.InstanceName to a Windows service name. Queries are read into datasetTable
 * and then shown through a grid layout built from that table's columns. LoadSettingsFile and
 * SaveSettingsFile use the same six-field, "§§"-separated layout, so the two must change together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.ServiceProcess;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	public partial class frmSQLManager : System.Windows.Forms.Form
	{
		#region SQLManager Functions
        /// <summary>
        /// Sets the SQL Server group caption and the restart button from the live state of the
        /// service behind mSQLServer. When mSQLServer is null nothing is touched, so the controls
        /// keep whatever state they had before. Restarting is offered only while the service is
        /// Running or Paused, the startup-mode combo is not Disabled, and the user is a computer
        /// administrator.
        /// </summary>
        private void SetupSQLServerControlButtons()
        {
            // Make sure we have a server
            if (mSQLServer != null)
            {
                // We have a server, is it running?
                System.ServiceProcess.ServiceController SQLService = null;
                // The full service list is fetched on every call because no controller is kept for
                // SQL Server between calls.
                System.ServiceProcess.ServiceController[] ControllerService = System.ServiceProcess.ServiceController.GetServices();

                // See if this is a named instance
                string sInstanceName = "";
                // A default instance has an empty InstanceName and runs as MSSQLSERVER. A named
                // instance runs as MSSQL$ plus its name, so "SQLEXPRESS" gives "MSSQL$SQLEXPRESS".
                if (mSQLServer.InstanceName == "")
                    sInstanceName = "MSSQLSERVER";
                else
                    sInstanceName = "MSSQL$" + mSQLServer.InstanceName;

                // Get the service
                foreach (System.ServiceProcess.ServiceController Controller in ControllerService)
                {
                    // Both sides are upper-cased, so the match ignores case.
                    if (Controller.ServiceName.ToUpper() == sInstanceName.ToUpper())
                    {
                        SQLService = Controller;
                        break;
                    }
                }

                // Check the service
                if (SQLService == null)
                {
                    // We have none
                    uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerNotFound");
                }
                else
                {
                    // Running and Paused share the same restart rule, because restarting either
                    // one passes through Stopped and then Start.
                    if (SQLService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerRunning");

                        // Can we run?
                        if ((Microsoft.SqlServer.Management.Smo.ServiceStartMode)uiComboServiceStartupMode.SelectedValue == Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled)
                        {
                            uiRestartSQLServer.Enabled = false;
                        }
                        else
                        {
                            uiRestartSQLServer.Enabled = Program.IsComputerAdmin;
                        }
                    }
                    else if (SQLService.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
                    {
                        uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerPaused");

                        // Can we run?
                        if ((Microsoft.SqlServer.Management.Smo.ServiceStartMode)uiComboServiceStartupMode.SelectedValue == Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled)
                        {
                            uiRestartSQLServer.Enabled = false;
                        }
                        else
                        {
                            uiRestartSQLServer.Enabled = Program.IsComputerAdmin;
                        }
                    }
                    else if (SQLService.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        // A stopped server has no restart option here; it stays disabled until the
                        // service is running again.
                        uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerStopped");
                        uiRestartSQLServer.Enabled = false;
                    }
                    else
                    {
                        // We should disable everything because we don't know the state of the server
                        uiRestartSQLServer.Enabled = false;
                    }
                }
            }
        }


		/// <summary>
		/// Works as a state table for the backup-service buttons, keyed on the cached Status of
		/// mServiceControllerBackupService. Status is only as current as the last Refresh, so
		/// callers refresh the controller first. Every action button requires
		/// Program.IsComputerAdmin, and any action that would leave the service running also
		/// requires the startup-mode combo not to be Disabled.
		/// </summary>
		private void SetupServiceControlButtons()
		{
			// With no controller, every button and the startup-mode combo are disabled so that no
			// handler can run against a null service.
			if (this.mServiceControllerBackupService == null)
			{
                this.uiGroupBackupService.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BackupServiceNotFound");
				this.uiStartService.Enabled = false;
				this.uiStopService.Enabled = false;
				this.uiPauseService.Enabled = false;
				this.uiResumeService.Enabled = false;
				this.uiRestartService.Enabled = false;
				this.uiComboServiceStartupMode.Enabled = false;
			}
			else if (this.mServiceControllerBackupService.Status == System.ServiceProcess.ServiceControllerStatus.Running)
			{
                this.uiGroupBackupService.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,"BackupServiceRunning");
				this.uiStartService.Enabled = false;
				this.uiStopService.Enabled = Program.IsComputerAdmin;

				this.uiResumeService.Enabled = false;
				// Stop stays available even when the mode is Disabled, because stopping a running
				// service still makes sense then.
				if ((Microsoft.SqlServer.Management.Smo.ServiceStartMode)uiComboServiceStartupMode.SelectedValue == Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled)
				{
					this.uiPauseService.Enabled = false;
					this.uiRestartService.Enabled = false;
				}
				else
				{
					this.uiPauseService.Enabled = Program.IsComputerAdmin;
					this.uiRestartService.Enabled = Program.IsComputerAdmin;
				}
				this.uiComboServiceStartupMode.Enabled = Program.IsComputerAdmin;
			}
			else if (this.mServiceControllerBackupService.Status == System.ServiceProcess.ServiceControllerStatus.Paused)
			{
                this.uiGroupBackupService.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BackupServicePaused");
				this.uiStartService.Enabled = false;
				this.uiStopService.Enabled = Program.IsComputerAdmin;

				// Can we run?
				this.uiPauseService.Enabled = false;
				// Resume and Restart both leave the service running, so both depend on the mode
				// not being Disabled.
				if ((Microsoft.SqlServer.Management.Smo.ServiceStartMode)uiComboServiceStartupMode.SelectedValue == Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled)
				{
					this.uiResumeService.Enabled = false;
					this.uiRestartService.Enabled = false;
				}
				else
				{
					this.uiResumeService.Enabled = Program.IsComputerAdmin;
					this.uiRestartService.Enabled = Program.IsComputerAdmin;
				}
				this.uiComboServiceStartupMode.Enabled = Program.IsComputerAdmin;
			}
			else if (this.mServiceControllerBackupService.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
			{
                // From Stopped, the only action is Start, and it also depends on the mode.
                this.uiGroupBackupService.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BackupServiceStopped");
				this.uiStopService.Enabled = false;

				this.uiPauseService.Enabled = false;
				this.uiResumeService.Enabled = false;
				this.uiRestartService.Enabled = false;

				// Can we run?
				if ((Microsoft.SqlServer.Management.Smo.ServiceStartMode)uiComboServiceStartupMode.SelectedValue == Microsoft.SqlServer.Management.Smo.ServiceStartMode.Disabled)
				{
					this.uiStartService.Enabled = false;
				}
				else
				{
					this.uiStartService.Enabled = Program.IsComputerAdmin;
				}
				this.uiComboServiceStartupMode.Enabled = Program.IsComputerAdmin;
			}
			else
			{
				// We should disable everything because we don't know the state of the server
				this.uiStartService.Enabled = false;
				this.uiStopService.Enabled = false;
				this.uiPauseService.Enabled = false;
				this.uiResumeService.Enabled = false;
				this.uiRestartService.Enabled = false;
				// For transitional states such as StartPending, the action buttons are off but the
				// startup mode can still be changed by an administrator.
				this.uiComboServiceStartupMode.Enabled = Program.IsComputerAdmin;
			}
		}

		/// <summary>
		/// Writes the chosen startup mode to the backup service through WMI's
		/// Win32_Service.ChangeStartMode method. The method takes the strings "Disabled", "Manual"
		/// or "Automatic". Any selection other than Disabled or Manual is sent as "Automatic".
		/// </summary>
		private void uiComboServiceStartupMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.mServiceControllerBackupService != null)
			{
				if (uiComboServiceStartupMode.SelectedValue != null)
				{
					// The WMI object path names the service by its fixed service name, not by the
					// controller held in mServiceControllerBackupService.
					string ctlStr1 = "Win32_Service.Name='" + "Prisanor.SQLBackupService" + "'";
					using (System.Management.ManagementObject ctlObj = new System.Management.ManagementObject(new System.Management.ManagementPath(ctlStr1)))
					{
						System.Management.ManagementBaseObject ctlParams = ctlObj.GetMethodParameters("ChangeStartMode");
						switch ((System.ServiceProcess.ServiceStartMode)uiComboServiceStartupMode.SelectedValue)
						{
							case System.ServiceProcess.ServiceStartMode.Disabled:
								ctlParams["StartMode"] = "Disabled";
								break;
							case System.ServiceProcess.ServiceStartMode.Manual:
								ctlParams["StartMode"] = "Manual";
								break;
							default:
								ctlParams["StartMode"] = "Automatic";
								break;
						}

						// Invoke the method to change the startup mode
						try
						{
							// Only exceptions raised by the WMI call reach the message box below;
							// the method's ReturnValue is read but does not change what the user
							// sees.
							System.Management.ManagementBaseObject opObj = ctlObj.InvokeMethod("ChangeStartMode", ctlParams, null);
							string ctlRes = opObj["ReturnValue"].ToString();
						}
						catch (Exception Excepetion)
						{
                            MessageBox.Show(Utilities.ExceptionToString(Excepetion), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "AttemptToChangeStartupModeFailed"), MessageBoxButtons.OK);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each of these handlers follows the same order: issue the command, wait up to 30 seconds
		/// for the target status, Refresh, and then rebuild the buttons. If the wait times out or
		/// the command throws, control jumps to the catch, and the buttons keep their previous
		/// state.
		/// </summary>
		private void uiStartService_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mServiceControllerBackupService.Start();
				// WaitForStatus throws a timeout exception after 30 seconds, which lands in the
				// catch and shows ServiceFailedToStart.
				this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
				// Refresh is required before SetupServiceControlButtons, because Status otherwise
				// reports the cached value from before the command.
				this.mServiceControllerBackupService.Refresh();
				SetupServiceControlButtons();
			}
			catch (Exception ex)
			{
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStart"));
			}
		}

		private void uiStopService_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mServiceControllerBackupService.Stop();
				this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
				this.mServiceControllerBackupService.Refresh();
				SetupServiceControlButtons();
			}
			catch (Exception ex)
			{
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStop"));
			}
		}

		private void uiPauseService_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.mServiceControllerBackupService.Pause();
				this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Paused, TimeSpan.FromSeconds(30));
				this.mServiceControllerBackupService.Refresh();
				SetupServiceControlButtons();
			}
			catch (Exception ex)
			{
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToPause"));
			}
		}

		private void uiResumeService_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Continue is the ServiceController call that resumes a paused service.
				this.mServiceControllerBackupService.Continue();
				this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
				this.mServiceControllerBackupService.Refresh();
				SetupServiceControlButtons();
			}
			catch (Exception ex)
			{
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToResume"));
			}
		}

		/// <summary>
		/// A restart is a stop followed by a start. The nested try keeps the two failures apart: a
		/// start failure shows ServiceFailedToStart, and only a stop failure reaches the outer
		/// ServiceFailedToStop message.
		/// </summary>
		private void uiRestartService_Click(object sender, System.EventArgs e)
		{   
			try
			{
				// If the service is Paused, Stop still applies; the wait needs it to reach Stopped
				// before Start is issued.
				this.mServiceControllerBackupService.Stop();
				this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
				try
				{
					this.mServiceControllerBackupService.Start();
					this.mServiceControllerBackupService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
					this.mServiceControllerBackupService.Refresh();
					SetupServiceControlButtons();
				}
				catch (Exception ex)
				{
					MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStart"));
				}
			}
			catch (Exception ex)
			{
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStop"));
			}
		}

		private void uiRestartSQLServer_Click(object sender, EventArgs e)
		{
			RestartSQLServer();
		}
        /// <summary>
        /// Stops and then starts the SQL Server service for mSQLServer, found by the same
        /// instance-to-service-name mapping as SetupSQLServerControlButtons, and then calls
        /// OpenSQLServerConnection. The whole form is disabled for the duration, up to 60 seconds
        /// of waiting, and the finally re-enables it even when something fails. If no matching
        /// service is found, nothing happens and no message is shown.
        /// </summary>
        private void RestartSQLServer()
        {
            this.Enabled = false;
            try
            {
                if (mSQLServer != null)
                {
                    // We have a server, is it running?
                    System.ServiceProcess.ServiceController SQLService = null;
                    System.ServiceProcess.ServiceController[] ControllerService = System.ServiceProcess.ServiceController.GetServices();

                    // See if this is a named instance
                    string sInstanceName = "";
                    if (mSQLServer.InstanceName == "")
                        sInstanceName = "MSSQLSERVER";
                    else
                        sInstanceName = "MSSQL$" + mSQLServer.InstanceName;

                    // Get the service
                    foreach (System.ServiceProcess.ServiceController Controller in ControllerService)
                    {
                        if (Controller.ServiceName.ToUpper() == sInstanceName.ToUpper())
                        {
                            SQLService = Controller;
                            break;
                        }
                    }

                    // Check the service
                    if (SQLService != null)
                    {
                        SQLService.Stop();
                        SQLService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                        uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerStopped");
                        // DoEvents lets the "stopped" caption paint before the blocking wait for
                        // Running.
                        Application.DoEvents();

                        SQLService.Start();
                        SQLService.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        uiGroupSQLServer.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerRunning");

                        // Reconnection happens only after the service reports Running. Any earlier
                        // exception skips it and goes to the catch.
                        OpenSQLServerConnection();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                this.Enabled = true;
            }
        }
		#endregion

		#region Query functions
		/// <summary>
		/// Query editing and running start locked; this only enables the editor, the run button and
		/// the results grid.
		/// </summary>
		private void uiUnlockQuery_Click(object sender, EventArgs e)
		{
            editQueryText.Enabled = true;
            uiRunQuery.Enabled = true;
			gridQueryResults.Enabled = true;
		}

		private void uiClearManualQuery_Click(object sender, EventArgs e)
		{
			ClearQueryText();
		}

        private void ClearQueryText()
		{
            // Resets the editor to a single USE line for Program.DBName, so queries typed after it
            // run against that database by default. For example, a DBName of Sales gives "USE
            // [Sales]" followed by CRLF.
            editQueryText.Text = "USE [" + Program.DBName + "]\r\n";
		}

		/// <summary>
		/// Runs the editor's whole text as one batch over a new Windows-authenticated connection to
		/// Program.ServerName, loads the result into a fresh datasetTable, and rebuilds the grid.
		/// The previous table is disposed and replaced before the empty-text check, so even an
		/// empty editor discards the old table.
		/// </summary>
		private void uiRunQuery_Click(object sender, EventArgs e)
		{
			System.Data.SqlClient.SqlConnection connectionToExecute = null;
            System.Data.SqlClient.SqlCommand commandToExecute = null;

            if (this.datasetTable != null)
            {
                datasetTable.Dispose();
            }
            this.datasetTable = new System.Data.DataTable();
			this.datasetTable.Clear();

            if (editQueryText.Text != "")
            {

                try
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


                    if (this.editQueryText.Lines.Length > 0)
                    {
                        // Each run opens its own connection; nothing is shared with
                        // OpenSQLServerConnection.
                        connectionToExecute = new System.Data.SqlClient.SqlConnection("Persist Security Info=True;Integrated Security=SSPI;server=" + Program.ServerName);
                        connectionToExecute.Open();

                        commandToExecute = new System.Data.SqlClient.SqlCommand(this.editQueryText.Text, connectionToExecute);
                        System.Data.SqlClient.SqlDataReader reader = commandToExecute.ExecuteReader();
                        // DataTable.Load takes the reader's result set. A batch that returns no
                        // rows, such as the bare USE line, leaves a table with no columns.
                        this.datasetTable.Load(reader);
                        connectionToExecute.Dispose();
                    }
                    BuildQueryResultTable();
                }
                catch (Exception exception)
                {
                    // SQL errors and connection failures are reported here, and the grid is not
                    // rebuilt.
                    this.DisplayMessageBox("Error", Utilities.ExceptionToString(exception), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
                }
                finally
                {
                    // The finally disposes the command and connection whether the run succeeded or
                    // failed. Disposing the already-disposed connection again does no harm.
                    if (commandToExecute != null)
                    {
                        commandToExecute.Dispose();
                        commandToExecute = null;
                    }
                    if (connectionToExecute != null)
                    {
                        connectionToExecute.Close();
                        connectionToExecute.Dispose();
                        connectionToExecute = null;
                    }
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                }

            }
		}

		/// <summary>
		/// Builds a GridEX root table with one read-only column per datasetTable column, then binds
		/// the grid to the table. DataSource is cleared first so the grid drops its old binding
		/// before the root table is replaced.
		/// </summary>
		private void BuildQueryResultTable()
		{
			gridQueryResults.DataSource = null;

			this.mResultTable = new Janus.Windows.GridEX.GridEXTable();
			this.mResultTable.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;

			foreach (System.Data.DataColumn _Column in this.datasetTable.Columns)
			{
				Janus.Windows.GridEX.GridEXColumn _JColumn = new Janus.Windows.GridEX.GridEXColumn(_Column.ColumnName);
				_JColumn.Caption = _Column.ColumnName;
				
                // A column named pwd, in any letter case, is still added but hidden, so its values
                // never show in the grid.
                if(_Column.ColumnName.ToLower() == "pwd")
                {
                    _JColumn.Visible = false;
                }
                else
                {
                    _JColumn.Visible = true;
                    _JColumn.WordWrap = true;
                    _JColumn.MinLines = 1;
                    _JColumn.MaxLines = 30;
                    // Visible columns wrap their text and size to fit both header and cells, up to
                    // 30 lines per cell.
                    _JColumn.AutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayHeaderAndAllCells;
                }
                // Cells can be neither selected nor edited, so the grid shows results only.
                _JColumn.Selectable = false;
				_JColumn.EditType = Janus.Windows.GridEX.EditType.NoEdit;
				this.mResultTable.Columns.Add(_JColumn);
			}

			gridQueryResults.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.MultipleCell;
			gridQueryResults.FocusStyle = Janus.Windows.GridEX.FocusStyle.ItemFocus;
			// The root table is set before DataSource so the binding uses these column
			// definitions.
			gridQueryResults.RootTable = mResultTable;
			gridQueryResults.DataSource = this.datasetTable;
			gridQueryResults.AlternatingColors = true;
			gridQueryResults.AutoSizeColumns();
		}

		#endregion

		// Setup procedures
		public bool LoadSettingsFile()
		{
			// Reads DBSettings.txt from the startup folder as UTF-16 text and splits it on "§§".
			// Returns true only when at least six fields are present, and the fields are read in
			// reverse order. For example, "A§§S§§en§§1§§§§3" splits into six fields, giving
			// version 3, no stored password, language 1 with code "en", server S and activation
			// code A. With fewer than six fields, the settings fields are left unchanged and false
			// is returned. A missing or unreadable file throws to the caller.
			bool bReturn = false;
			System.IO.TextReader tw = null;
			string fileContents = "";
            string[] settingsArrayTemp;
            
            //-- v3.4.0 - we now read separation characters §§ instead of tabs
            string[] delimiters = new string[1];
            delimiters[0] = "§§";
			try
			{
                tw = new System.IO.StreamReader(Application.StartupPath + @"\DBSettings.txt", System.Text.Encoding.Unicode);
				if (tw != null) 
				{ 
					fileContents = tw.ReadToEnd();
					settingsArrayTemp = fileContents.Split(delimiters, StringSplitOptions.None);
					if (settingsArrayTemp.Length >= 6)
					{
                        // An unparsable version becomes 0 instead of failing the load.
                        if(!int.TryParse(settingsArrayTemp[5], out settingsDBVersion))
                            settingsDBVersion = 0;
                        
						settingsSQLPassword = settingsArrayTemp[4];
						// The password is decrypted only when one is stored, and a decrypted value
						// of "Not saved" is treated as no password. An empty field leaves
						// mDBPassword unchanged.
						if (settingsSQLPassword != "")
						{
							mDBPassword = Utilities.Decrypt(settingsSQLPassword,	"PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER16", 128);
                            if (mDBPassword == "Not saved")
                                mDBPassword = "";
						}

						// If the language ID cannot be parsed, both the ID and its ISO code fall
						// back together to 1 and "en", ignoring field 2.
						if (!long.TryParse(settingsArrayTemp[3], out settingsLanguageID))
						{
							settingsLanguageID = 1;
							settingsISOLanguageCode = "en";
						}
						else
						{
							settingsISOLanguageCode = settingsArrayTemp[2];
                        }

                        settingsLastSQLServer = settingsArrayTemp[1];
						settingsAcivationCode = settingsArrayTemp[0];

						bReturn = true;
					}
				}
			}
			catch (Exception ex)
			{
				throw (ex);
			}
			finally
			{
				if (tw != null)
				{
					tw.Close();
					tw.Dispose();
					tw = null;
				}
			}
			return bReturn;
		}
		/// <summary>
		/// Writes the six settings in the exact order LoadSettingsFile reads them, separated by
		/// "§§", overwriting the file as UTF-16. settingsSQLPassword is written as it is stored, so
		/// it is expected to be the already-encrypted text read at load.
		/// </summary>
		public void SaveSettingsFile()
		{
            System.IO.TextWriter tw = null;
			string settingsLine = "";
            string tab = "§§";

			try
			{
                settingsLine = settingsAcivationCode + tab + 
                    settingsLastSQLServer + tab + 
                    settingsISOLanguageCode + tab + 
                    settingsLanguageID.ToString() + tab + 
                    settingsSQLPassword + tab + 
                    settingsDBVersion.ToString();

                tw = new System.IO.StreamWriter(Application.StartupPath + @"\DBSettings.txt", false, System.Text.Encoding.Unicode);
				if (tw != null) 
				{ 
					tw.Write(settingsLine);
				}
			}
			catch (Exception ex)
			{
                throw (ex);
			}
			finally
			{
				if (tw != null)
				{
					tw.Close();
					tw.Dispose();
					tw = null;
				}
			}

		}

		

		#region Dispose
		/// <summary>
		/// Disposes the designer's component container before the base form disposes itself; on the
		/// finalizer path (disposing false) only the base is called.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose
	}
}
