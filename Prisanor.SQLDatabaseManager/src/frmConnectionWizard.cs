/*
 * Lets the user configure a SQL Server instance for network use: TCP enablement and port, login
 * mode, which local and domain Windows accounts may log in, the SQLBrowser service's start mode
 * and running state, and the 'sa' login's password and enabled state. The constructor prepares the
 * WMI ManagedComputer, localized captions and the user grid. The Load handler then reads current
 * settings from the SMO Server and WMI into the controls. The buttons write changes back through
 * SMO Alter, WMI property changes, the service controller or T-SQL on master. The form is shared
 * state: the WMI handle `mc` can be swapped during Load and is reused by every later save, and
 * SQLServerConfigChanged tells the caller whether instance configuration was altered.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Wmi;
using System.Threading;
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;  
using ServiceStartMode = Microsoft.SqlServer.Management.Smo.ServiceStartMode;
using Localization = Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	public partial class frmConnectionWizard : Form
	{
		/// <summary>
		/// SMO server handed in by the caller. Every load and save path checks it for null first
		/// and does nothing when it is missing.
		/// </summary>
		private Server mSQLServer = null;

		/// <summary>
		/// Page shown by ShowPage: 0 is the Remote Connections tab and 1 is the Advanced Settings
		/// tab.
		/// </summary>
		private int mCurrentPage = 0;

		/// <summary>
		/// Filled only when the reset-password dialog closes with OK. It is read back through the
		/// DBPassword property.
		/// </summary>
		private string mDBPassword = "";
		private string mEncryptedPassword = "";

		/// <summary>
		/// Set to true by any save path that changes login mode, TCP enablement or the port.
		/// Nothing in this form sets it back to false, so once a save has changed something, later
		/// saves also run the TCP protocol Alter.
		/// </summary>
		private bool mSQLServerConfigChanged = false;

		public bool SQLServerConfigChanged
		{
			get { return mSQLServerConfigChanged; }
			set { mSQLServerConfigChanged = value; }
		}

		/// <summary>
		/// WMI view of SQL Server instances, first opened through the 32-bit provider. Load may
		/// replace it with a 64-bit one, and the finish, save and firewall paths use whichever
		/// instance is current.
		/// </summary>
		Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer mc = new Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer();

		private GridEXTable mWindowsUsersTable = null;
		/// <summary>
		/// Binding list behind the Windows user grid. FillWindowsUserList appends to it and the
		/// grid's checkbox column edits its HasAccess values.
		/// </summary>
		private UIUsers muiWindowsUsers = null;
		/// <summary>
		/// Set while FillWindowsUserList is loading rows, so that CellValueChanged does not grant
		/// or revoke access for rows as they are added.
		/// </summary>
		private bool mDontHandleWindowsUsersChanges = false;

		/// <summary>
		/// TcpDynamicPorts value from the IPAll entry, captured during Load next to the fixed port.
		/// </summary>
		private string strdynamicport = "";

		public frmConnectionWizard(Server sqlserver)
		{
			// Controls do not exist until InitializeComponent runs. Localization and grid column
			// setup must therefore come after it, and that is the order used here.
			SQLServerConfigChanged = false;

			InitializeComponent();

			// The provider architecture has to be chosen before Initialize. If the instance cannot
			// be found this way, Load retries with a 64-bit provider on 64-bit Windows.
			mc.ConnectionSettings.ProviderArchitecture = Microsoft.SqlServer.Management.Smo.Wmi.ProviderArchitecture.Use32bit;

			mc.Initialize();

			mSQLServer = sqlserver;

			muiWindowsUsers = new UIUsers();
			mWindowsUsersTable = new GridEXTable();

			GetLocalizedText();

			BuildColumnsForUserList();

			// Reading DisplayName queries the service control manager for "SQLBrowser". Any
			// exception from that lookup is caught and dropped, so construction goes on whether or
			// not the service exists.
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				try
				{
					string name = s.DisplayName;
				}
				catch (Exception)
				{
				}
			}

		}

		/// <summary>
		/// Reads the live configuration into the controls: TCP radio buttons, login mode,
		/// SQLBrowser state, port, the Windows user grid and 'sa' status, and finally shows page 0.
		/// Errors from the port lookup only show a message and loading continues. Errors from the
		/// later steps are rethrown to the outer catch, which shows one message and skips the steps
		/// after the failure.
		/// </summary>
		private void frmConnectionWizard_Load(object sender, EventArgs e)
		{
			try //master load funciton
			{
				if (mSQLServer != null)
				{
					// Refresh makes SMO re-read the server's properties, so TcpEnabled and
					// LoginMode below reflect the current state rather than values cached earlier.
					mSQLServer.Refresh();

					//Remote connections
					if (mSQLServer.TcpEnabled)
						uiRadioYes.Checked = true;
					else
						uiRadioNo.Checked = true;

					// Only Integrated maps to "Windows users only". Any other mode (Mixed or
					// Normal) selects the radio for Windows and SQL users.
					switch(mSQLServer.LoginMode)
					{
						case ServerLoginMode.Integrated:
							uiRadioWindowsUsersOnly.Checked = true;
							break;
						default:
							uiRadioWindowsSQLUsers.Checked = true;
							break;
					}

					//SQL Browser

					CheckBrowserStartupMode();

					try
					{
						string sname = "";
						// An empty InstanceName means the default instance, which WMI lists as
						// "MSSQLSERVER". A named instance such as "SQLEXPRESS" is looked up by
						// that name.
						if (mSQLServer.InstanceName == "")
							sname = "MSSQLSERVER";
						else sname = mSQLServer.InstanceName;

						string strtemp = "";

						if (mc.ServerInstances[sname] != null)
						{
							// The IPAll entry holds the instance-wide port settings. TcpPort is
							// the fixed port, for example "1433", and it is empty when the
							// instance uses a dynamic port.
							strtemp = mc.ServerInstances[sname].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString();
							strdynamicport = mc.ServerInstances[sname].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value.ToString();
						}
						else
						{
							// When the 32-bit provider does not list the instance, on 64-bit
							// Windows `mc` is replaced by a 64-bit view. The replacement is kept
							// in the field, so later saves use the 64-bit provider too. If neither
							// view lists the instance, strtemp stays "" and the port box and
							// settings are cleared.
							if(Program.Is64BitWindows)
							{
								mc = new Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer();

								mc.ConnectionSettings.ProviderArchitecture = Microsoft.SqlServer.Management.Smo.Wmi.ProviderArchitecture.Use64bit;

								mc.Initialize();

								if (mc.ServerInstances[sname] != null)
								{
									strtemp = mc.ServerInstances[sname].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString();
									strdynamicport = mc.ServerInstances[sname].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value.ToString();
								}
							}
						}

						// The port read from WMI (or "" when no instance was found) is persisted
						// to application settings before it is shown.
						Program.settings.Port = strtemp;
						Program.settings.Save();

						editBoxTCPPort.Text = strtemp;
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
					}

					//Windows Users
					try
					{
						FillWindowsUserList();
					}
					catch (Exception ex1)
					{
						throw ex1;
					}

					//SA User
					try
					{
						CheckSAUserStatus();
					}
					catch (Exception ex1)
					{
						throw ex1;
					}

					try
					{
						//Show Page
						ShowPage(0);
					}
					catch (Exception ex1)
					{
						throw ex1;
					}
				}
			}
			catch (Exception ex1)//pass along drilldown through the stack
			{
				MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Builds a two-column table, UserName as read-only text and HasAccess as a two-state
		/// checkbox, and binds it to muiWindowsUsers. Column keys must match the UIUser property
		/// names for the binding to show values. DataSource is cleared first and set again only
		/// after RootTable is assigned.
		/// </summary>
		private void BuildColumnsForUserList()
		{
			gridWindowsUserList.DataSource = null;

			mWindowsUsersTable = new GridEXTable();
			mWindowsUsersTable.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			mWindowsUsersTable.TableHeader = Janus.Windows.GridEX.InheritableBoolean.False;
			mWindowsUsersTable.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

			Janus.Windows.GridEX.GridEXColumn col1 = new Janus.Windows.GridEX.GridEXColumn("UserName", Janus.Windows.GridEX.ColumnType.Text, Janus.Windows.GridEX.EditType.NoEdit);
			col1.Caption = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colWindowsUser");
			col1.Visible = true;
			col1.Width = 300;
			col1.WordWrap = false;
			col1.AutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.Header;
			mWindowsUsersTable.Columns.Add(col1);

			Janus.Windows.GridEX.GridEXColumn col2 = new Janus.Windows.GridEX.GridEXColumn("HasAccess", Janus.Windows.GridEX.ColumnType.CheckBox, Janus.Windows.GridEX.EditType.CheckBox);
			col2.Caption = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colAccess");
			col2.Visible = true;
			// With tri-state off and true/false values set, each cell maps directly to the bool
			// HasAccess. CellValueChanged relies on that when it flips the value.
			col2.CheckBoxTriState = false;
			col2.CheckBoxTrueValue = true;
			col2.CheckBoxFalseValue = false;
			col2.Width = 75;
			col2.WordWrap = false;
			col2.AutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.Header;
			mWindowsUsersTable.Columns.Add(col2);

			this.gridWindowsUserList.GroupByBoxVisible = false;
			this.gridWindowsUserList.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridWindowsUserList.RootTable = mWindowsUsersTable;
			this.gridWindowsUserList.AlternatingColors = true;
			this.gridWindowsUserList.DataSource = muiWindowsUsers;

			gridWindowsUserList.AutoSizeColumns();
		}

		/// <summary>
		/// Looks up each caption by form name plus control name, and uses the "Common" section for
		/// shared words such as No, Start or Cancel. It must run only once, because the combo items
		/// are appended rather than replaced.
		/// </summary>
		private void GetLocalizedText()
		{
			this.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, this.Name);
			this.officeFormAdorner1.DocumentName = this.Text;

			
			
			//Remote Connections
			uiPanelRemoteConnections.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiPanelRemoteConnections.Name);
			lblRemoteConnections.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblRemoteConnections.Name);
			uiGroupRemoteConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiGroupRemoteConnection.Name);
			lblAllowRemoteConnections.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblAllowRemoteConnections.Name);
			uiRadioYes.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiRadioYes.Name);
			uiRadioNo.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "No");
			uiGroupLoginMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiGroupLoginMode.Name);
			lblLoginMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblLoginMode.Name);
			uiRadioWindowsUsersOnly.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiRadioWindowsUsersOnly.Name);
			uiRadioWindowsSQLUsers.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiRadioWindowsSQLUsers.Name);
			uiChangeDatabasePassword.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiChangeDatabasePassword.Name);
			uiAdvancedConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiAdvancedConnection.Name);
			uiAdvancedConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiAdvancedConnection.Name);

			//Advanced connectioni settings
			uiGroupSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiGroupSQLBrowserService.Name);
			lblBrowserStartupMode.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblBrowserStartupMode.Name);
			lblSQLBrowerInstructions.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblSQLBrowerInstructions.Name);
			lblCurrentState.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblCurrentState.Name);
			lblTCPPort.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblTCPPort.Name);
			lblConnectionPortInformation.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblConnectionPortInformation.Name);
			uiSaveRemoteConnection.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiSaveRemoteConnection.Name);

			//Windows users
			uiGroupWindowsUserAccess.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiGroupWindowsUserAccess.Name);

			//SA User Account Settings
			uiGroupSAUserAccountSettings.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiGroupSAUserAccountSettings.Name);
			lblSAUserExplain.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblSAUserExplain.Name);
			lblEnterPassword.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblEnterPassword.Name);
			lblReenterPassword.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblReenterPassword.Name);
			uiCheckSAUserEnabled.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiCheckSAUserEnabled.Name);
			uiSaveSAUserSettings.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiSaveSAUserSettings.Name);
			lblPasswordError.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblPasswordError.Name);


			// Items are added in the order Auto, Manual, Disabled, which gives indexes 0, 1 and 2.
			// CheckBrowserStartupMode selects by those indexes, so this order has to stay as it
			// is. Each item carries its ServiceStartMode as its value for the SelectedIndexChanged
			// handler.
			uiComboSQLBrowserStartup.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Auto"), ServiceStartMode.Auto);
			uiComboSQLBrowserStartup.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Manual"), ServiceStartMode.Manual);
			uiComboSQLBrowserStartup.Items.Add(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Disabled"), ServiceStartMode.Disabled);

			uiStartSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Start");
			uiStopSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Stop");
			uiPauseSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Pause");
			uiResumeSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Resume");
			uiRestartSQLBrowserService.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Restart");

			
			//Panel Buttons
			uiHelp.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiHelp.Name);
			uiFinish.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiFinish.Name);
			uiNext.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiNext.Name);
			uiBack.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiBack.Name);
			uiCancel.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiCancel.Name);

		}

		/// <summary>
		/// Switches the tabbed panel group between the two pages by closing one panel and opening
		/// the other, and adjusts the navigation buttons. Any page number other than 0 or 1 is
		/// stored in mCurrentPage but changes nothing on screen.
		/// </summary>
		private void ShowPage(int pagenum)
		{
			mCurrentPage = pagenum;

			switch (mCurrentPage)
			{
				case 0:
					uiPanelAdvancedSettings.Closed = true;
					uiPanelRemoteConnections.Closed = false;
					// Finish starts enabled on page 0 only when a remote-connection choice exists.
					// The radio handlers enable it later once either option is checked.
					if (uiRadioNo.Checked || uiRadioYes.Checked)
						uiFinish.Enabled = true;
					else uiFinish.Enabled = false;

					uiNext.Visible = false;
					uiBack.Enabled = false;
					
					break;
				case 1:
					uiPanelRemoteConnections.Closed = true;
					uiPanelAdvancedSettings.Closed = false;


					uiFinish.Enabled = true;
					uiBack.Enabled = true;

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Lists local users, then local groups, and when the machine is joined to a different
		/// domain also that domain's users and groups. Each list comes from its own WMI query, and
		/// each query has its own catch, so one failing query does not stop the others. Every
		/// account is checked with QueryWindowsUserAccess. A result of -1 leads to
		/// GrantAccessToWindowsUser and a second query, so listing the accounts can itself add
		/// logins. Only a final result of 1 shows as checked.
		/// </summary>
		private void FillWindowsUserList()
		{
			try
			{
				mDontHandleWindowsUsersChanges = true;

				string domain = Environment.UserDomainName;
				string machinename = Environment.MachineName;
				SelectQuery query = null;

				try
				{
					// Filtering on Domain equal to the machine name limits the results to local
					// accounts. For example, on a machine named PC1 the query is Win32_UserAccount
					// where Domain='PC1'.
					query = new SelectQuery("Win32_UserAccount", "Domain='" + machinename + "'");
					using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
					{
						foreach (ManagementObject envVar in searcher.Get())
						{
							ManagementObject account = envVar;

							bool disabled = Convert.ToBoolean(account["Disabled"]);

							// Disabled accounts are skipped entirely. The group queries have no
							// such filter.
							if (!disabled)
							{
								string name = account["Name"].ToString();
								string dmn = account["Domain"].ToString();
								string status = account["Status"].ToString();
								string type = account["SIDType"].ToString();

								if (type == "1") //sidtypeuser
								{
									// Names are stored as "DOMAIN\name", the same form
									// CellValueChanged later compares against the current user.
									string qualifiedname = dmn + "\\" + name;

									int access = Utilities.QueryWindowsUserAccess(qualifiedname);
									if (access == -1)
									{
										Utilities.GrantAccessToWindowsUser(qualifiedname);
										access = Utilities.QueryWindowsUserAccess(qualifiedname);
									}

									bool b;
									b = false;
									if (access == 1)
										b = true;

									muiWindowsUsers.AddNew(qualifiedname, b);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}

				try
				{
					query = new SelectQuery("Win32_Group", "Domain='" + machinename + "' AND LocalAccount = TRUE ");
					using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
					{
						foreach (ManagementObject envVar in searcher.Get())
						{
							ManagementObject group = envVar;

							string name = group["Name"].ToString();
							string dmn = group["Domain"].ToString();
							string status = group["Status"].ToString();
							string type = group["SIDType"].ToString();

							if (type == "2") //siddtypegroup
							{
								// The "$" filter applies only to local groups. Domain groups below
								// are added whatever their name.
								if (!name.Contains("$")) //this is a hidden something
								{//only add groups that do not have a $ embedded, "Performance Monitor Users" and "Performance Log Users"

									string qualifiedname = dmn + "\\" + name;

									int access = Utilities.QueryWindowsUserAccess(qualifiedname);
									if (access == -1)
									{
										Utilities.GrantAccessToWindowsUser(qualifiedname);
										access = Utilities.QueryWindowsUserAccess(qualifiedname);
									}

									bool b;
									b = false;
									if (access == 1)
										b = true;

									muiWindowsUsers.AddNew(qualifiedname, b);
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}

				// Compared case-insensitively. On a machine outside a domain, UserDomainName
				// equals the machine name and the domain queries are skipped.
				if (machinename.ToLower() != domain.ToLower())
				{
					try
					{
						query = new SelectQuery("Win32_UserAccount", "Domain='" + domain + "'");
						using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
						{
							foreach (ManagementObject envVar in searcher.Get())
							{
								ManagementObject account = envVar;

								bool disabled = Convert.ToBoolean(account["Disabled"]);

								if (!disabled)
								{
									string name = account["Name"].ToString();
									string dmn = account["Domain"].ToString();
									string status = account["Status"].ToString();
									string type = account["SIDType"].ToString();

									if (type == "1") //sidtypeuser
									{
										string qualifiedname = dmn + "\\" + name;

										int access = Utilities.QueryWindowsUserAccess(qualifiedname);
										if (access == -1)
										{
											Utilities.GrantAccessToWindowsUser(qualifiedname);
											access = Utilities.QueryWindowsUserAccess(qualifiedname);
										}

										bool b;
										b = false;
										if (access == 1)
											b = true;

										muiWindowsUsers.AddNew(qualifiedname, b);
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}

					try
					{
						query = new SelectQuery("Win32_Group", "Domain='" + domain + "'");
						using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
						{
							foreach (ManagementObject envVar in searcher.Get())
							{
								ManagementObject group = envVar;

								string name = group["Name"].ToString();
								string dmn = group["Domain"].ToString();
								string status = group["Status"].ToString();
								string type = group["SIDType"].ToString();

								if (type == "2") //siddtypegroup
								{
									string qualifiedname = dmn + "\\" + name;

									int access = Utilities.QueryWindowsUserAccess(qualifiedname);
									if (access == -1)
									{
										Utilities.GrantAccessToWindowsUser(qualifiedname);
										access = Utilities.QueryWindowsUserAccess(qualifiedname);
									}

									bool b;
									b = false;
									if (access == 1)
										b = true;

									muiWindowsUsers.AddNew(qualifiedname, b);
								}
							}
						}
					}
					catch (Exception)
					{
					}

				}
			}
			catch (Exception ex1)
			{
				MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
			}
			finally
			{
				// The flag is cleared in finally, so grid edits are handled again even if filling
				// failed partway.
				mDontHandleWindowsUsersChanges = false;
			}

		}

		/// <summary>
		/// Handles a click on an access checkbox. It takes the row's current HasAccess as the state
		/// before the click, grants or revokes access to match, and stores the new value. The
		/// logged-in user's own row cannot be changed: a message is shown, the list is refreshed
		/// and the value is forced back to true.
		/// </summary>
		private void gridWindowsUserList_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			//They are trying to check or uncheck a permission to access the SQL Server
			try
			{

				if (!mDontHandleWindowsUsersChanges)
				{
					if (this.gridWindowsUserList.CurrentRow != null)
					{
						if (gridWindowsUserList.CurrentRow.DataRow != null)
						{
							UIUser user = (UIUser)gridWindowsUserList.CurrentRow.DataRow;

							string qualifiedname = System.Environment.UserDomainName + "\\" + System.Environment.UserName;

							if (user.UserName != qualifiedname)
							{
								if (user.HasAccess)
								{
									Utilities.RemoveAccessToWindowsUser(user.UserName);

									user.HasAccess = false;
								}
								else
								{
									Utilities.GrantAccessToWindowsUser(user.UserName);

									user.HasAccess = true;
								}
							}
							else
							{
								MessageBox.Show(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "CannotDisableSelf"), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);

								muiWindowsUsers.RefreshList();

								user.HasAccess = true;
							}
						}
					}
				}

			}
			catch (Exception ex1)
			{
				MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
			}
			finally
			{

			}
		}

		//Used to reset database password
		public string DBPassword
		{
			get { return mDBPassword; }
			set { mDBPassword = value; }
		}

		/// <summary>
		/// Encrypted form of the new database password taken from the reset dialog. It stays ""
		/// until that dialog returns OK.
		/// </summary>
		public string EncryptedPassword
		{
			get { return mEncryptedPassword; }
		}

		/// <summary>
		/// Finish can be disabled by ShowPage(0) when no choice was made yet. Checking either
		/// remote option enables it, and unchecking leaves it as it is.
		/// </summary>
		private void uiRadioYes_CheckedChanged(object sender, EventArgs e)
		{
			//Enable finish if its already on this page.
			if (uiRadioYes.Checked)
			{
				uiFinish.Enabled = true;
			}
		}

		private void uiRadioNo_CheckedChanged(object sender, EventArgs e)
		{
			//Enable finish if its already on this page.
			if (uiRadioNo.Checked)
			{
				uiFinish.Enabled = true;
			}
		}

		private void uiChangeDatabasePassword_Click(object sender, EventArgs e)
		{
			try
			{
				// The dialog is modal. Cancelling it leaves any password captured by an earlier OK
				// in place.
				using (frmResetDatabasePassword fResetPassword = new frmResetDatabasePassword(mSQLServer, Program.DBName, false))
				{
					DialogResult result = fResetPassword.ShowDialog();

					if (result == DialogResult.OK)
					{
						mDBPassword = fResetPassword.Password;
						mEncryptedPassword = fResetPassword.EncryptedPassword;
					}
				}
			}
			catch (Exception ex1) //pass along drilldown through the stack
			{
				MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
			}
		}

		private void uiAdvancedConnection_Click(object sender, EventArgs e)
		{
			ShowPage(1);
		}

		/// <summary>
		/// Syncs the startup combo from SMO's BrowserStartMode and the service buttons from the
		/// live SQLBrowser status. A status other than Running, Stopped or Paused, such as a
		/// pending state, leaves Stop, Pause, Resume and Restart as they were and Start disabled.
		/// If the service is not installed, every browser control is disabled and the state label
		/// is cleared.
		/// </summary>
		private void CheckBrowserStartupMode()
		{
			if (mSQLServer != null)
			{
				using (ServiceController s = new ServiceController("SQLBrowser"))
				{
					switch (mSQLServer.BrowserStartMode)
					{
						case ServiceStartMode.Auto:
							// A change of index here can raise SelectedIndexChanged. That handler
							// writes the mode back through WMI and calls this method again, where
							// the index then already matches.
							uiComboSQLBrowserStartup.SelectedIndex = 0;
							break;
						case ServiceStartMode.Manual:
							uiComboSQLBrowserStartup.SelectedIndex = 1;
							break;
						case ServiceStartMode.Disabled:
							uiComboSQLBrowserStartup.SelectedIndex = 2;
							break;
					}

					uiStartSQLBrowserService.Enabled = false;


					if (IsServiceInstalled(s))
					{
						switch (s.Status)
						{
							case ServiceControllerStatus.Running:
								uiStartSQLBrowserService.Enabled = false;
								uiStopSQLBrowserService.Enabled = true;
								uiPauseSQLBrowserService.Enabled = true;
								uiResumeSQLBrowserService.Enabled = false;
								uiRestartSQLBrowserService.Enabled = true;

								lblCurrentStateValue.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Running");

								break;
							case ServiceControllerStatus.Stopped:
								uiStartSQLBrowserService.Enabled = true;
								uiStopSQLBrowserService.Enabled = false;
								uiPauseSQLBrowserService.Enabled = false;
								uiResumeSQLBrowserService.Enabled = false;
								uiRestartSQLBrowserService.Enabled = false;

								lblCurrentStateValue.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Stopped");

								break;
							case ServiceControllerStatus.Paused:
								uiStartSQLBrowserService.Enabled = false;
								uiStopSQLBrowserService.Enabled = true;
								uiPauseSQLBrowserService.Enabled = false;
								uiResumeSQLBrowserService.Enabled = true;
								uiRestartSQLBrowserService.Enabled = true;

								lblCurrentStateValue.Text = Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Paused");

								break;
						}
					}
					else
					{
						uiComboSQLBrowserStartup.Enabled = false;
						uiStartSQLBrowserService.Enabled = false;
						uiStopSQLBrowserService.Enabled = false;
						uiPauseSQLBrowserService.Enabled = false;
						uiResumeSQLBrowserService.Enabled = false;
						uiRestartSQLBrowserService.Enabled = false;

						this.lblCurrentStateValue.Text = "";

					}
				}
			}
		}

		/// <summary>
		/// ServiceController looks the service up lazily, so reading Status is the first point
		/// where a missing service shows up, as InvalidOperationException. Any other exception is
		/// not caught here and goes to the caller.
		/// </summary>
		private static bool IsServiceInstalled(ServiceController s)
		{
			try
			{
				ServiceControllerStatus status = s.Status;
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads is_disabled for 'sa' over a Windows-authenticated connection to master and sets
		/// the checkbox and status labels. ExecuteScalar returns null when no 'sa' row exists, and
		/// Convert.ToBoolean(null) is false, so that case is shown as active. Any connection or
		/// query error is dropped and the controls keep their previous text.
		/// </summary>
		private void CheckSAUserStatus()
		{
			if (mSQLServer != null)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;

					using (System.Data.SqlClient.SqlConnection connnection = new System.Data.SqlClient.SqlConnection(@"Persist Security Info=False;Integrated Security=SSPI;database=master;server=" + mSQLServer.Name))
					{
						connnection.Open();

						using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(@"SELECT is_disabled FROM sys.server_principals WHERE name = N'sa'", connnection))
						{
							object val = command.ExecuteScalar();

							bool disabled = Convert.ToBoolean(val);

							if (disabled)
							{
								uiCheckSAUserEnabled.Checked = false;
								this.lblSAStatus.Text = "The 'sa' user inactive.";
								this.lblSAInstructions.Text = "";
							}
							else
							{
								uiCheckSAUserEnabled.Checked = true;
								this.lblSAStatus.Text = "The 'sa' user active.";
								this.lblSAInstructions.Text = "Be sure that you have changed the password to a secure one.";
							}
						}
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					this.Cursor = Cursors.Arrow;
				}
			}
		}

		/// <summary>
		/// Applies login mode and TCP settings, then, when remote connections are on, adds Windows
		/// Firewall exceptions. The two stages have separate catches: an invalid port stops the TCP
		/// stage, but the firewall stage still runs. Because the button's DialogResult is OK, the
		/// form closes after this handler returns, even if an error was shown.
		/// </summary>
		private void uiFinish_Click(object sender, EventArgs e)
		{
			if (mSQLServer != null)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;

					string strInstanceName;
					strInstanceName = "";
					if (mSQLServer.InstanceName == "")
						strInstanceName = "MSSQLSERVER";
					else strInstanceName = mSQLServer.InstanceName;
					//-------------------------------------------------------------------

					if (mSQLServer.LoginMode != ServerLoginMode.Integrated && uiRadioWindowsUsersOnly.Checked)
					{
						SQLServerConfigChanged = true;
						// Login mode is an SMO server property and takes effect through Alter. TCP
						// and port settings below go through the WMI ManagedComputer instead.
						mSQLServer.LoginMode = ServerLoginMode.Integrated;
						mSQLServer.Alter();
					}
					else if (mSQLServer.LoginMode != ServerLoginMode.Mixed && uiRadioWindowsSQLUsers.Checked)
					{
						SQLServerConfigChanged = true;
						mSQLServer.LoginMode = ServerLoginMode.Mixed;
						mSQLServer.Alter();
					}


					if (mc.ServerInstances[strInstanceName] != null)
					{
						// Only a real difference between the protocol's IsEnabled and the Yes
						// radio marks the configuration as changed.
						if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IsEnabled != uiRadioYes.Checked)
						{
							SQLServerConfigChanged = true;
							mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IsEnabled = uiRadioYes.Checked;
						}

						if (editBoxTCPPort.Text != "")
						{
							//make sure that its above 1024
							int i;
							i = 0;
							bool result = int.TryParse(editBoxTCPPort.Text, out i);

							if (!result)
								throw new Exception(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "PortNumberInvalid"));

							// Ports below 1024 are rejected. For example, "80" throws
							// PortNumberCannotBeBelow1024 and "abc" throws PortNumberInvalid, and
							// both skip the rest of the TCP stage.
							if (i < 1024)
								throw new Exception(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "PortNumberCannotBeBelow1024"));

							// A fixed port is written when a dynamic port is configured or the
							// stored port differs. For example, with TcpDynamicPorts "0" and
							// TcpPort "", entering "8080" clears the dynamic value and stores
							// TcpPort "8080".
							if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value.ToString() != "" ||
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString() != editBoxTCPPort.Text)
							{
								SQLServerConfigChanged = true;
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value = "";
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value = editBoxTCPPort.Text;

							}

							Program.settings.Port = i.ToString();
							Program.settings.Save();
						}
						else
						{
							// An empty box means a dynamic port. A stored fixed port is cleared
							// and TcpDynamicPorts is set to "0", which lets SQL Server choose a
							// port itself.
							if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString() != "")
							{
								SQLServerConfigChanged = true;
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value = "";
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value = "0";

							}

							Program.settings.Port = "";
							Program.settings.Save();
						}

						// Property changes on the WMI objects are only written to the instance
						// configuration by Alter on the Tcp protocol.
						if (SQLServerConfigChanged)
						{
							mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].Alter();
						}

						// Refreshing re-reads the protocol, the instance and the computer, so
						// values compared on a later save come from the written configuration.
						mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].Refresh();
						mc.ServerInstances[strInstanceName].Refresh();
						mc.Refresh();
					}
				}
				catch (Exception ex1)
				{
					MessageBox.Show(Utilities.ExceptionToString(ex1) + ex1.StackTrace, Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "SettingTCPFailed"));
				}

				try
				{
					if (uiRadioYes.Checked)
					{
						using (Process p = new Process())
						{
							if (p != null)
							{
								try
								{
									String instancename = mSQLServer.InstanceName;
									if (instancename == "")
									{
										instancename = "MSSQLSERVER";
									}
									// Allows sqlservr.exe under the instance's RootDirectory\Binn
									// through the legacy "netsh firewall" command, named
									// SQLServer-<instance> and limited to the local subnet. Each
									// netsh call waits at most 3 seconds, and its failure is
									// ignored.
									p.StartInfo = new ProcessStartInfo(@"netsh.exe", String.Format(@"firewall add allowedprogram ""{0}\Binn\sqlservr.exe"" SQLServer-{1} enable subnet", mSQLServer.RootDirectory, instancename));
									p.StartInfo.CreateNoWindow = true;
									p.StartInfo.RedirectStandardOutput = true;
									p.StartInfo.UseShellExecute = false;
									p.EnableRaisingEvents = true;
									p.Start();
									p.WaitForExit(3000);
								}
								catch (Exception)
								{

								}
							}
						}

						//UDP port 1434 used for  browsing SQL Server instances

						using (Process p = new Process())
						{
							try
							{
								if (p != null)
								{
									p.StartInfo = new ProcessStartInfo(@"netsh.exe", @"firewall add portopening UDP 1434 ""SQLBrowser Port 1434""");
									p.StartInfo.CreateNoWindow = true;
									p.StartInfo.RedirectStandardOutput = true;
									p.StartInfo.UseShellExecute = false;
									p.EnableRaisingEvents = true;
									p.Start();
									p.WaitForExit(3000);
								}
							}
							catch (Exception)
							{

							}
						}

						//< Fix SQL Browser to work on remote network - uses exceptions to Windows Firewall
						try
						{
							using (System.ServiceProcess.ServiceController s = new System.ServiceProcess.ServiceController("SQLBrowser"))
							{
								string strname = s.ServiceName;

								//we need to get the exe name
								Microsoft.SqlServer.Management.Smo.Wmi.Service match = null;

								// The executable path of the browser service comes from the WMI
								// Services list, matched by the service name the ServiceController
								// reports. If no entry matches, no firewall rule is added for it.
								foreach (Microsoft.SqlServer.Management.Smo.Wmi.Service inst in mc.Services)
								{
									if (inst.Name == strname)
									{
										match = inst;
										break;
									}
								}

								if (match != null)
								{

									string pathname = match.PathName;

									using (Process p = new Process())
									{
										if (p != null)
										{
											p.StartInfo = new ProcessStartInfo(@"netsh.exe", String.Format(@"firewall add allowedprogram {0} SQLBrowserEXE enable subnet", pathname));
											p.StartInfo.CreateNoWindow = true;
											p.StartInfo.RedirectStandardOutput = true;
											p.StartInfo.UseShellExecute = false;
											p.EnableRaisingEvents = true;
											p.Start();
											p.WaitForExit(3000);
										}
									}
									
								}
							}
						}
						catch (Exception)
						{

						}

					}
				}
				catch(Exception ex1)
				{
					// Only errors that escape the per-command catches reach this message. The
					// cursor is restored in finally either way.
					MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "AttemptingToSetWindowsFirewallFailed"));
				}
				finally
				{
					this.Cursor = Cursors.Arrow;
				}
			}
		}

		private void uiNext_Click(object sender, EventArgs e)
		{
		}

		private void uiBack_Click(object sender, EventArgs e)
		{
			// Back always returns to the Remote Connections page.
			ShowPage(0);
		}

		/// <summary>
		/// Shows the help topic through the shared help display. On failure it shows the exception
		/// message together with the messages of up to two nested inner exceptions.
		/// </summary>
		private void uiHelp_Click(object sender, EventArgs e)
		{
			//Use a common help display for our process
			try
			{
				Program.HelpDisplay.ShowHelp("ConnectionWizard.htm");
			}
			catch (System.Exception ex)
			{
				string strerror = ex.Message;

				if (ex.InnerException != null)
				{
					strerror += "\r\n" + ex.InnerException.Message;

					if (ex.InnerException.InnerException != null)
						strerror += "\r\n" + ex.InnerException.InnerException.Message;
				}

				MessageBox.Show(strerror, Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Writes the chosen start mode to the SQLBrowser service through WMI
		/// Win32_Service.ChangeStartMode ("Automatic", "Manual" or "Disabled"). It then refreshes
		/// SMO so BrowserStartMode is re-read, and stores RunSQLBrowser as true only for Automatic.
		/// The combo and buttons are re-synced in every case, so a failed change snaps the combo
		/// back to the actual mode.
		/// </summary>
		private void uiComboSQLBrowserStartup_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedValue is the ServiceStartMode attached when the item was added. It is null
			// while nothing is selected, and then nothing happens.
			if (uiComboSQLBrowserStartup.SelectedValue != null)
			{
				string WMIPath = "Win32_Service.Name='" + "SQLBrowser" + "'";

				using (ManagementObject obj = new ManagementObject(new ManagementPath(WMIPath)))
				{
					using (ManagementBaseObject objParms = obj.GetMethodParameters("ChangeStartMode"))
					{
						switch ((ServiceStartMode)uiComboSQLBrowserStartup.SelectedValue)
						{
							case ServiceStartMode.Disabled:
								objParms["StartMode"] = @"Disabled";
								break;
							case ServiceStartMode.Manual:
								objParms["StartMode"] = "Manual";
								break;
							default:
								objParms["StartMode"] = "Automatic";
								break;
						}

						try
						{
							using (ManagementBaseObject result = obj.InvokeMethod("ChangeStartMode", objParms, null))
							{
								string retoutput = result["ReturnValue"].ToString();


								// BrowserStartMode is read from SMO, so without this refresh
								// CheckBrowserStartupMode would show the old mode.
								mSQLServer.Refresh();

								switch ((ServiceStartMode)uiComboSQLBrowserStartup.SelectedValue)
								{
									case ServiceStartMode.Disabled:
										Program.settings.RunSQLBrowser = false;
										break;
									case ServiceStartMode.Manual:
										Program.settings.RunSQLBrowser = false;
										break;
									default:
										Program.settings.RunSQLBrowser = true;
										break;
								}
							}
							Program.settings.Save();
						}
						catch (Exception ex1)
						{
							MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "CouldNotChangeSQLBrowserStartMode"), MessageBoxButtons.OK);
						}
					}
				}
				// Runs after the WMI objects are disposed, on success and failure alike.
				CheckBrowserStartupMode();
			}
		}

		private void uiStartSQLBrowserService_Click(object sender, EventArgs e)
		{
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				if (s != null)
				{
					try
					{
						s.Start();

						// The UI blocks while the service changes state, and an error is shown if it
						// has not reached the state within 30 seconds. The same holds for the other
						// service buttons.
						s.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

						s.Refresh();
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStart"));
					}
					finally
					{
						CheckBrowserStartupMode();
					}
				}
			}
		}

		/// <summary>
		/// Stops the service and waits up to 30 seconds for Stopped. Failures show
		/// ServiceFailedToStop, and the buttons are re-synced in finally.
		/// </summary>
		private void uiStopSQLBrowserService_Click(object sender, EventArgs e)
		{
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				if (s != null)
				{
					try
					{
						s.Stop();

						s.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));

						s.Refresh();
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStop"));
					}
					finally
					{
						CheckBrowserStartupMode();
					}
				}
			}
		}

		/// <summary>
		/// Pauses the service and waits up to 30 seconds for Paused. The re-sync in finally then
		/// enables Resume and disables Pause.
		/// </summary>
		private void uiPauseSQLBrowserService_Click(object sender, EventArgs e)
		{
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				if (s != null)
				{
					try
					{
						s.Pause();

						s.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(30));

						s.Refresh();
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToPause"));
					}
					finally
					{
						CheckBrowserStartupMode();
					}
				}
			}
		}

		/// <summary>
		/// Continue resumes a paused service and waits for Running. Failures are reported with the
		/// start-failure text.
		/// </summary>
		private void uiResumeSQLBrowserService_Click(object sender, EventArgs e)
		{
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				if (s != null)
				{
					try
					{
						s.Continue();

						s.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

						s.Refresh();

						CheckBrowserStartupMode();
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStart"));
					}
					finally
					{
						CheckBrowserStartupMode();
					}
				}
			}
		}

		/// <summary>
		/// Stops, then starts, each with a 30-second wait. The inner try separates the two
		/// failures: a failed stop skips the start and reports ServiceFailedToStop, and a failed
		/// start reports ServiceFailedToStart. The buttons are re-synced in every case.
		/// </summary>
		private void uiRestartSQLBrowserService_Click(object sender, EventArgs e)
		{
			using (ServiceController s = new ServiceController("SQLBrowser"))
			{
				if (s != null)
				{
					try
					{
						s.Stop();

						s.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));

						try
						{

							s.Start();

							s.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));

							s.Refresh();
						}
						catch (Exception ex1)
						{
							MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStart"));
						}
					}
					catch (Exception ex1)
					{
						MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "ServiceFailedToStop"));
					}
					finally
					{
						CheckBrowserStartupMode();
					}
				}
			}
		}

		/// <summary>
		/// Applies the same login-mode and TCP port rules as uiFinish_Click, without the firewall
		/// stage and without closing the form. Errors are shown as SaveFailed.
		/// </summary>
		private void uiSaveRemoteConnection_Click(object sender, EventArgs e)
		{
			if (mSQLServer != null)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;

					string strInstanceName;
					strInstanceName = "";
					if (mSQLServer.InstanceName == "")
						strInstanceName = "MSSQLSERVER";
					else strInstanceName = mSQLServer.InstanceName;
					//-------------------------------------------------------------------

					if (mSQLServer.LoginMode != ServerLoginMode.Integrated && uiRadioWindowsUsersOnly.Checked)
					{
						SQLServerConfigChanged = true;
						mSQLServer.LoginMode = ServerLoginMode.Integrated;
						mSQLServer.Alter();
					}
					else if (mSQLServer.LoginMode != ServerLoginMode.Mixed && uiRadioWindowsSQLUsers.Checked)
					{
						SQLServerConfigChanged = true;
						mSQLServer.LoginMode = ServerLoginMode.Mixed;
						mSQLServer.Alter();
					}


					if (mc.ServerInstances[strInstanceName] != null)
					{
						if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IsEnabled != uiRadioYes.Checked)
						{
							SQLServerConfigChanged = true;
							mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IsEnabled = uiRadioYes.Checked;
						}

						if (editBoxTCPPort.Text != "")
						{
							//make sure that its above 1024
							int i;
							i = 0;
							bool result = int.TryParse(editBoxTCPPort.Text, out i);

							if (!result)
								throw new Exception(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "PortNumberInvalid"));

							if (i < 1024)
								throw new Exception(Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "PortNumberCannotBeBelow1024"));

							if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value.ToString() != "" ||
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString() != editBoxTCPPort.Text)
							{
								SQLServerConfigChanged = true;
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value = "";
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value = editBoxTCPPort.Text;

							}

							Program.settings.Port = i.ToString();
							Program.settings.Save();
						}
						else
						{
							if (mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString() != "")
							{
								SQLServerConfigChanged = true;
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value = "";
								mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value = "0";

							}

							Program.settings.Port = "";
							Program.settings.Save();
						}

						// The TCP protocol is altered only when this or an earlier save set the
						// changed flag. After that the instance and computer views are re-read.
						if (SQLServerConfigChanged)
							mc.ServerInstances[strInstanceName].ServerProtocols["Tcp"].Alter();

						mc.ServerInstances[strInstanceName].Refresh();
						mc.Refresh();
					}
				}
				catch (Exception ex1)
				{
					MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "SaveFailed"));
				}
				finally
				{
					this.Cursor = Cursors.Arrow;
				}
			}
		}

		private void uiCheckSAUserEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// Toggling the checkbox enables Save only when both password boxes hold the same
			// non-empty text.
			this.uiSaveSAUserSettings.Enabled = editBoxSAPassword1.Text != "" && editBoxSAPassword1.Text == editBoxSAPassword2.Text;
		}

		/// <summary>
		/// Save is allowed only when both boxes are non-empty and equal. For example, "abc" and
		/// "abd" show the error label and disable Save, while "abc" and "abc" hide it and enable
		/// Save. Both text handlers apply the same rule, so either box can be edited last.
		/// </summary>
		private void editBoxSAPassword1_TextChanged(object sender, EventArgs e)
		{
			if (editBoxSAPassword1.Text == "" || editBoxSAPassword2.Text == "" 
				|| editBoxSAPassword1.Text != editBoxSAPassword2.Text)
			{
				lblPasswordError.Visible = true;
				uiSaveSAUserSettings.Enabled = false;
			}
			else
			{
				lblPasswordError.Visible = false;
				uiSaveSAUserSettings.Enabled = true;
			}
		}

		private void editBoxSAPassword2_TextChanged(object sender, EventArgs e)
		{
			if (editBoxSAPassword1.Text == "" || editBoxSAPassword2.Text == ""
				|| editBoxSAPassword1.Text != editBoxSAPassword2.Text)
			{
				lblPasswordError.Visible = true;
				uiSaveSAUserSettings.Enabled = false;
			}
			else
			{
				lblPasswordError.Visible = false;
				uiSaveSAUserSettings.Enabled = true;
			}
		}

		/// <summary>
		/// Sets the 'sa' password if one was typed, then enables or disables the login to match the
		/// checkbox, all over one Windows-authenticated connection to master. Each statement is
		/// guarded by IF EXISTS, so nothing fails when there is no 'sa' principal. Afterwards the
		/// status labels are re-read from the server.
		/// </summary>
		private void uiSaveSAUserSettings_Click(object sender, EventArgs e)
		{
			if(mSQLServer!=null)
			{
				try
				{
					this.Cursor = Cursors.WaitCursor;

					using (System.Data.SqlClient.SqlConnection connnection = new System.Data.SqlClient.SqlConnection(@"Persist Security Info=False;Integrated Security=SSPI;database=master;server=" + mSQLServer.Name))
					{
						connnection.Open();

						// The boxes start with a row of asterisks as text. Any text containing
						// "****" is therefore treated as unchanged, and no ALTER LOGIN with
						// PASSWORD is sent.
						if (!editBoxSAPassword1.Text.Contains("****"))
						{
							// Single quotes are doubled so the password stays inside the N'...'
							// literal. For example, O'Brien1 is sent as N'O''Brien1'.
							using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(
							string.Format(@"IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'sa')
ALTER LOGIN [sa] WITH PASSWORD = N'{0}', DEFAULT_DATABASE=[master]", editBoxSAPassword1.Text.Replace("'", "''")), connnection))
							{
								command.ExecuteNonQuery();
							}
						}

						if (uiCheckSAUserEnabled.Checked)
						{
							using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(
							@"IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'sa')
ALTER LOGIN [sa] ENABLE", connnection))
							{
								command.ExecuteNonQuery();
							}
						}
						else
						{
							using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(
							@"IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'sa')
ALTER LOGIN [sa] DISABLE", connnection))
							{
								command.ExecuteNonQuery();
							}
						}
					}

					// Re-reading the status after the commands makes the labels reflect what the
					// server now reports, not what the checkbox requested.
					CheckSAUserStatus();
				}
				catch (Exception ex1)
				{
					MessageBox.Show(Utilities.ExceptionToString(ex1), Localization.LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "SaveFailed"));
				}
				finally
				{
					this.Cursor = Cursors.Arrow;
				}
			}
		}
	}
}
