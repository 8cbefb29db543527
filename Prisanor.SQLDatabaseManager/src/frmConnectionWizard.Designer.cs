namespace Prisanor.SQLDatabaseManager
{
	partial class frmConnectionWizard
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnectionWizard));
			this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
			this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
			this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.uiPanelBaseButtons = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelBaseButtonsContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiFinish = new Janus.Windows.EditControls.UIButton();
			this.uiCancel = new Janus.Windows.EditControls.UIButton();
			this.uiHelp = new Janus.Windows.EditControls.UIButton();
			this.uiBack = new Janus.Windows.EditControls.UIButton();
			this.uiNext = new Janus.Windows.EditControls.UIButton();
			this.uiPanelGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.uiPanelRemoteConnections = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelRemoteConnectionsContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.lblSAInstructions = new System.Windows.Forms.Label();
			this.lblSAStatus = new System.Windows.Forms.Label();
			this.uiGroupLoginMode = new Janus.Windows.EditControls.UIGroupBox();
			this.lblLoginMode = new System.Windows.Forms.Label();
			this.uiRadioWindowsSQLUsers = new Janus.Windows.EditControls.UIRadioButton();
			this.uiRadioWindowsUsersOnly = new Janus.Windows.EditControls.UIRadioButton();
			this.uiGroupWindowsUserAccess = new Janus.Windows.EditControls.UIGroupBox();
			this.gridWindowsUserList = new Janus.Windows.GridEX.GridEX();
			this.uiGroupRemoteConnection = new Janus.Windows.EditControls.UIGroupBox();
			this.lblAllowRemoteConnections = new System.Windows.Forms.Label();
			this.uiRadioYes = new Janus.Windows.EditControls.UIRadioButton();
			this.uiRadioNo = new Janus.Windows.EditControls.UIRadioButton();
			this.uiChangeDatabasePassword = new Janus.Windows.EditControls.UIButton();
			this.uiAdvancedConnection = new Janus.Windows.EditControls.UIButton();
			this.lblRemoteConnections = new System.Windows.Forms.Label();
			this.uiPanelAdvancedSettings = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelAdvancedSettingsContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiGroupSAUserAccountSettings = new Janus.Windows.EditControls.UIGroupBox();
			this.lblPasswordError = new System.Windows.Forms.Label();
			this.uiSaveSAUserSettings = new Janus.Windows.EditControls.UIButton();
			this.lblSAUserExplain = new System.Windows.Forms.Label();
			this.uiCheckSAUserEnabled = new Janus.Windows.EditControls.UICheckBox();
			this.lblEnterPassword = new System.Windows.Forms.Label();
			this.editBoxSAPassword2 = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblReenterPassword = new System.Windows.Forms.Label();
			this.editBoxSAPassword1 = new Janus.Windows.GridEX.EditControls.EditBox();
			this.uiGroupSQLBrowserService = new Janus.Windows.EditControls.UIGroupBox();
			this.uiSaveRemoteConnection = new Janus.Windows.EditControls.UIButton();
			this.lblSQLBrowerInstructions = new System.Windows.Forms.Label();
			this.editBoxTCPPort = new Janus.Windows.GridEX.EditControls.NumericEditBox();
			this.uiComboSQLBrowserStartup = new Janus.Windows.EditControls.UIComboBox();
			this.lblTCPPort = new System.Windows.Forms.Label();
			this.lblBrowserStartupMode = new System.Windows.Forms.Label();
			this.lblCurrentState = new System.Windows.Forms.Label();
			this.lblConnectionPortInformation = new System.Windows.Forms.Label();
			this.lblCurrentStateValue = new System.Windows.Forms.Label();
			this.uiStartSQLBrowserService = new Janus.Windows.EditControls.UIButton();
			this.uiPauseSQLBrowserService = new Janus.Windows.EditControls.UIButton();
			this.uiStopSQLBrowserService = new Janus.Windows.EditControls.UIButton();
			this.uiRestartSQLBrowserService = new Janus.Windows.EditControls.UIButton();
			this.uiResumeSQLBrowserService = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelBaseButtons)).BeginInit();
			this.uiPanelBaseButtons.SuspendLayout();
			this.uiPanelBaseButtonsContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelGroup)).BeginInit();
			this.uiPanelGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelRemoteConnections)).BeginInit();
			this.uiPanelRemoteConnections.SuspendLayout();
			this.uiPanelRemoteConnectionsContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupLoginMode)).BeginInit();
			this.uiGroupLoginMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupWindowsUserAccess)).BeginInit();
			this.uiGroupWindowsUserAccess.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridWindowsUserList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupRemoteConnection)).BeginInit();
			this.uiGroupRemoteConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelAdvancedSettings)).BeginInit();
			this.uiPanelAdvancedSettings.SuspendLayout();
			this.uiPanelAdvancedSettingsContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSAUserAccountSettings)).BeginInit();
			this.uiGroupSAUserAccountSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSQLBrowserService)).BeginInit();
			this.uiGroupSQLBrowserService.SuspendLayout();
			this.SuspendLayout();
			// 
			// visualStyleManager1
			// 
			janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
			janusColorScheme1.Name = "CornflowerBlue";
			janusColorScheme1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Custom;
			janusColorScheme1.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
			janusColorScheme1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
			this.visualStyleManager1.ColorSchemes.Add(janusColorScheme1);
			// 
			// officeFormAdorner1
			// 
			this.officeFormAdorner1.Form = this;
			this.officeFormAdorner1.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
			this.officeFormAdorner1.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
			// 
			// uiPanelManager1
			// 
			this.uiPanelManager1.AllowPanelDrag = false;
			this.uiPanelManager1.AllowPanelDrop = false;
			this.uiPanelManager1.AllowPanelResize = false;
			this.uiPanelManager1.ContainerControl = this;
			this.uiPanelManager1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiPanelManager1.VisualStyleManager = this.visualStyleManager1;
			this.uiPanelBaseButtons.Id = new System.Guid("c58dff8c-0256-4acb-a88f-91577e0b278b");
			this.uiPanelManager1.Panels.Add(this.uiPanelBaseButtons);
			this.uiPanelGroup.Id = new System.Guid("d0e372d7-1d49-470c-9e8a-82c08d99210d");
			this.uiPanelGroup.StaticGroup = true;
			this.uiPanelRemoteConnections.Id = new System.Guid("5a362a4c-d544-42a6-9ac7-bddf6acbf4eb");
			this.uiPanelGroup.Panels.Add(this.uiPanelRemoteConnections);
			this.uiPanelAdvancedSettings.Id = new System.Guid("3f5e1390-1a0e-46e5-9411-e7cdb3cee6b6");
			this.uiPanelGroup.Panels.Add(this.uiPanelAdvancedSettings);
			this.uiPanelManager1.Panels.Add(this.uiPanelGroup);
			// 
			// Design Time Panel Info:
			// 
			this.uiPanelManager1.BeginPanelInfo();
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("c58dff8c-0256-4acb-a88f-91577e0b278b"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(727, 44), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("d0e372d7-1d49-470c-9e8a-82c08d99210d"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(727, 463), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("5a362a4c-d544-42a6-9ac7-bddf6acbf4eb"), new System.Guid("d0e372d7-1d49-470c-9e8a-82c08d99210d"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("3f5e1390-1a0e-46e5-9411-e7cdb3cee6b6"), new System.Guid("d0e372d7-1d49-470c-9e8a-82c08d99210d"), -1, true);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("c58dff8c-0256-4acb-a88f-91577e0b278b"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("d0e372d7-1d49-470c-9e8a-82c08d99210d"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("5a362a4c-d544-42a6-9ac7-bddf6acbf4eb"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("3f5e1390-1a0e-46e5-9411-e7cdb3cee6b6"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.uiPanelManager1.EndPanelInfo();
			// 
			// uiPanelBaseButtons
			// 
			this.uiPanelBaseButtons.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelBaseButtons.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelBaseButtons.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelBaseButtons.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
			this.uiPanelBaseButtons.InnerContainer = this.uiPanelBaseButtonsContainer;
			this.uiPanelBaseButtons.Location = new System.Drawing.Point(3, 466);
			this.uiPanelBaseButtons.Name = "uiPanelBaseButtons";
			this.uiPanelBaseButtons.Size = new System.Drawing.Size(727, 44);
			this.uiPanelBaseButtons.TabIndex = 4;
			this.uiPanelBaseButtons.Text = "Base Buttons";
			// 
			// uiPanelBaseButtonsContainer
			// 
			this.uiPanelBaseButtonsContainer.Controls.Add(this.uiFinish);
			this.uiPanelBaseButtonsContainer.Controls.Add(this.uiCancel);
			this.uiPanelBaseButtonsContainer.Controls.Add(this.uiHelp);
			this.uiPanelBaseButtonsContainer.Controls.Add(this.uiBack);
			this.uiPanelBaseButtonsContainer.Controls.Add(this.uiNext);
			this.uiPanelBaseButtonsContainer.Location = new System.Drawing.Point(1, 5);
			this.uiPanelBaseButtonsContainer.Name = "uiPanelBaseButtonsContainer";
			this.uiPanelBaseButtonsContainer.Size = new System.Drawing.Size(725, 38);
			this.uiPanelBaseButtonsContainer.TabIndex = 0;
			// 
			// uiFinish
			// 
			this.uiFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uiFinish.Location = new System.Drawing.Point(623, 8);
			this.uiFinish.Name = "uiFinish";
			this.uiFinish.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiFinish.Size = new System.Drawing.Size(75, 23);
			this.uiFinish.TabIndex = 6;
			this.uiFinish.Text = "uiFinish";
			this.uiFinish.VisualStyleManager = this.visualStyleManager1;
			this.uiFinish.Click += new System.EventHandler(this.uiFinish_Click);
			// 
			// uiCancel
			// 
			this.uiCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uiCancel.Location = new System.Drawing.Point(461, 8);
			this.uiCancel.Name = "uiCancel";
			this.uiCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiCancel.Size = new System.Drawing.Size(75, 23);
			this.uiCancel.TabIndex = 8;
			this.uiCancel.Text = "uiCancel";
			this.uiCancel.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiHelp
			// 
			this.uiHelp.Location = new System.Drawing.Point(8, 8);
			this.uiHelp.Name = "uiHelp";
			this.uiHelp.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiHelp.Size = new System.Drawing.Size(75, 23);
			this.uiHelp.TabIndex = 9;
			this.uiHelp.Text = "uiHelp";
			this.uiHelp.VisualStyleManager = this.visualStyleManager1;
			this.uiHelp.Click += new System.EventHandler(this.uiHelp_Click);
			// 
			// uiBack
			// 
			this.uiBack.Location = new System.Drawing.Point(542, 8);
			this.uiBack.Name = "uiBack";
			this.uiBack.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiBack.Size = new System.Drawing.Size(75, 23);
			this.uiBack.TabIndex = 7;
			this.uiBack.Text = "uiBack";
			this.uiBack.VisualStyleManager = this.visualStyleManager1;
			this.uiBack.Click += new System.EventHandler(this.uiBack_Click);
			// 
			// uiNext
			// 
			this.uiNext.Location = new System.Drawing.Point(623, 8);
			this.uiNext.Name = "uiNext";
			this.uiNext.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiNext.Size = new System.Drawing.Size(75, 23);
			this.uiNext.TabIndex = 5;
			this.uiNext.Text = "uiNext";
			this.uiNext.VisualStyleManager = this.visualStyleManager1;
			this.uiNext.Click += new System.EventHandler(this.uiNext_Click);
			// 
			// uiPanelGroup
			// 
			this.uiPanelGroup.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelGroup.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelGroup.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelGroup.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Tab;
			this.uiPanelGroup.Location = new System.Drawing.Point(3, 3);
			this.uiPanelGroup.Name = "uiPanelGroup";
			this.uiPanelGroup.SelectedPanel = this.uiPanelRemoteConnections;
			this.uiPanelGroup.Size = new System.Drawing.Size(727, 463);
			this.uiPanelGroup.TabAlignment = Janus.Windows.UI.Dock.TabAlignment.Top;
			this.uiPanelGroup.TabIndex = 4;
			this.uiPanelGroup.Text = "Group";
			// 
			// uiPanelRemoteConnections
			// 
			this.uiPanelRemoteConnections.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelRemoteConnections.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelRemoteConnections.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelRemoteConnections.InnerContainer = this.uiPanelRemoteConnectionsContainer;
			this.uiPanelRemoteConnections.Location = new System.Drawing.Point(0, 19);
			this.uiPanelRemoteConnections.Name = "uiPanelRemoteConnections";
			this.uiPanelRemoteConnections.Size = new System.Drawing.Size(727, 444);
			this.uiPanelRemoteConnections.TabIndex = 4;
			this.uiPanelRemoteConnections.Text = "Remote Connections";
			// 
			// uiPanelRemoteConnectionsContainer
			// 
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.lblSAInstructions);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.lblSAStatus);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.uiGroupLoginMode);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.uiGroupWindowsUserAccess);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.uiGroupRemoteConnection);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.uiChangeDatabasePassword);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.uiAdvancedConnection);
			this.uiPanelRemoteConnectionsContainer.Controls.Add(this.lblRemoteConnections);
			this.uiPanelRemoteConnectionsContainer.Location = new System.Drawing.Point(1, 23);
			this.uiPanelRemoteConnectionsContainer.Name = "uiPanelRemoteConnectionsContainer";
			this.uiPanelRemoteConnectionsContainer.Size = new System.Drawing.Size(725, 420);
			this.uiPanelRemoteConnectionsContainer.TabIndex = 0;
			// 
			// lblSAInstructions
			// 
			this.lblSAInstructions.BackColor = System.Drawing.Color.Transparent;
			this.lblSAInstructions.Location = new System.Drawing.Point(496, 228);
			this.lblSAInstructions.Name = "lblSAInstructions";
			this.lblSAInstructions.Size = new System.Drawing.Size(202, 64);
			this.lblSAInstructions.TabIndex = 41;
			this.lblSAInstructions.Text = "lblSAInstructions";
			// 
			// lblSAStatus
			// 
			this.lblSAStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblSAStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSAStatus.ForeColor = System.Drawing.Color.ForestGreen;
			this.lblSAStatus.Location = new System.Drawing.Point(493, 201);
			this.lblSAStatus.Name = "lblSAStatus";
			this.lblSAStatus.Size = new System.Drawing.Size(205, 23);
			this.lblSAStatus.TabIndex = 40;
			this.lblSAStatus.Text = "lblSAStatus";
			// 
			// uiGroupLoginMode
			// 
			this.uiGroupLoginMode.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupLoginMode.Controls.Add(this.lblLoginMode);
			this.uiGroupLoginMode.Controls.Add(this.uiRadioWindowsSQLUsers);
			this.uiGroupLoginMode.Controls.Add(this.uiRadioWindowsUsersOnly);
			this.uiGroupLoginMode.Location = new System.Drawing.Point(356, 68);
			this.uiGroupLoginMode.Name = "uiGroupLoginMode";
			this.uiGroupLoginMode.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupLoginMode.Size = new System.Drawing.Size(342, 107);
			this.uiGroupLoginMode.TabIndex = 39;
			this.uiGroupLoginMode.Text = "uiGroupLoginMode";
			this.uiGroupLoginMode.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblLoginMode
			// 
			this.lblLoginMode.BackColor = System.Drawing.Color.Transparent;
			this.lblLoginMode.Location = new System.Drawing.Point(6, 17);
			this.lblLoginMode.Name = "lblLoginMode";
			this.lblLoginMode.Size = new System.Drawing.Size(323, 23);
			this.lblLoginMode.TabIndex = 2;
			this.lblLoginMode.Text = "lblLoginMode";
			this.lblLoginMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// uiRadioWindowsSQLUsers
			// 
			this.uiRadioWindowsSQLUsers.Location = new System.Drawing.Point(37, 72);
			this.uiRadioWindowsSQLUsers.Name = "uiRadioWindowsSQLUsers";
			this.uiRadioWindowsSQLUsers.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiRadioWindowsSQLUsers.Size = new System.Drawing.Size(265, 23);
			this.uiRadioWindowsSQLUsers.TabIndex = 1;
			this.uiRadioWindowsSQLUsers.Text = "uiRadioWindowsSQLUsers";
			this.uiRadioWindowsSQLUsers.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiRadioWindowsUsersOnly
			// 
			this.uiRadioWindowsUsersOnly.Location = new System.Drawing.Point(37, 43);
			this.uiRadioWindowsUsersOnly.Name = "uiRadioWindowsUsersOnly";
			this.uiRadioWindowsUsersOnly.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiRadioWindowsUsersOnly.Size = new System.Drawing.Size(265, 23);
			this.uiRadioWindowsUsersOnly.TabIndex = 0;
			this.uiRadioWindowsUsersOnly.Text = "uiRadioWindowsUsersOnly";
			this.uiRadioWindowsUsersOnly.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiGroupWindowsUserAccess
			// 
			this.uiGroupWindowsUserAccess.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupWindowsUserAccess.Controls.Add(this.gridWindowsUserList);
			this.uiGroupWindowsUserAccess.Location = new System.Drawing.Point(8, 182);
			this.uiGroupWindowsUserAccess.Name = "uiGroupWindowsUserAccess";
			this.uiGroupWindowsUserAccess.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupWindowsUserAccess.Size = new System.Drawing.Size(479, 214);
			this.uiGroupWindowsUserAccess.TabIndex = 7;
			this.uiGroupWindowsUserAccess.Text = "uiGroupWindowsUserAccess";
			this.uiGroupWindowsUserAccess.VisualStyleManager = this.visualStyleManager1;
			// 
			// gridWindowsUserList
			// 
			this.gridWindowsUserList.AllowCardSizing = false;
			this.gridWindowsUserList.AllowColumnDrag = false;
			this.gridWindowsUserList.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridWindowsUserList.ColumnAutoResize = true;
			this.gridWindowsUserList.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.Header;
			this.gridWindowsUserList.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
			this.gridWindowsUserList.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			this.gridWindowsUserList.Location = new System.Drawing.Point(6, 19);
			this.gridWindowsUserList.Name = "gridWindowsUserList";
			this.gridWindowsUserList.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
			this.gridWindowsUserList.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
			this.gridWindowsUserList.Size = new System.Drawing.Size(467, 189);
			this.gridWindowsUserList.TabIndex = 0;
			this.gridWindowsUserList.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridWindowsUserList.VisualStyleManager = this.visualStyleManager1;
			this.gridWindowsUserList.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridWindowsUserList_CellValueChanged);
			// 
			// uiGroupRemoteConnection
			// 
			this.uiGroupRemoteConnection.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupRemoteConnection.Controls.Add(this.lblAllowRemoteConnections);
			this.uiGroupRemoteConnection.Controls.Add(this.uiRadioYes);
			this.uiGroupRemoteConnection.Controls.Add(this.uiRadioNo);
			this.uiGroupRemoteConnection.Location = new System.Drawing.Point(8, 68);
			this.uiGroupRemoteConnection.Name = "uiGroupRemoteConnection";
			this.uiGroupRemoteConnection.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupRemoteConnection.Size = new System.Drawing.Size(342, 107);
			this.uiGroupRemoteConnection.TabIndex = 6;
			this.uiGroupRemoteConnection.Text = "uiGroupRemoteConnection";
			this.uiGroupRemoteConnection.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblAllowRemoteConnections
			// 
			this.lblAllowRemoteConnections.BackColor = System.Drawing.Color.Transparent;
			this.lblAllowRemoteConnections.Location = new System.Drawing.Point(6, 17);
			this.lblAllowRemoteConnections.Name = "lblAllowRemoteConnections";
			this.lblAllowRemoteConnections.Size = new System.Drawing.Size(282, 23);
			this.lblAllowRemoteConnections.TabIndex = 1;
			this.lblAllowRemoteConnections.Text = "lblAllowRemoteConnections";
			this.lblAllowRemoteConnections.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// uiRadioYes
			// 
			this.uiRadioYes.BackColor = System.Drawing.Color.Transparent;
			this.uiRadioYes.Location = new System.Drawing.Point(30, 43);
			this.uiRadioYes.Name = "uiRadioYes";
			this.uiRadioYes.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiRadioYes.Size = new System.Drawing.Size(228, 23);
			this.uiRadioYes.TabIndex = 2;
			this.uiRadioYes.Text = "uiRadioYes";
			this.uiRadioYes.VisualStyleManager = this.visualStyleManager1;
			this.uiRadioYes.CheckedChanged += new System.EventHandler(this.uiRadioYes_CheckedChanged);
			// 
			// uiRadioNo
			// 
			this.uiRadioNo.BackColor = System.Drawing.Color.Transparent;
			this.uiRadioNo.Location = new System.Drawing.Point(30, 72);
			this.uiRadioNo.Name = "uiRadioNo";
			this.uiRadioNo.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiRadioNo.Size = new System.Drawing.Size(187, 23);
			this.uiRadioNo.TabIndex = 3;
			this.uiRadioNo.Text = "uiRadioNo";
			this.uiRadioNo.VisualStyleManager = this.visualStyleManager1;
			this.uiRadioNo.CheckedChanged += new System.EventHandler(this.uiRadioNo_CheckedChanged);
			// 
			// uiChangeDatabasePassword
			// 
			this.uiChangeDatabasePassword.Location = new System.Drawing.Point(493, 308);
			this.uiChangeDatabasePassword.Name = "uiChangeDatabasePassword";
			this.uiChangeDatabasePassword.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiChangeDatabasePassword.Size = new System.Drawing.Size(205, 39);
			this.uiChangeDatabasePassword.TabIndex = 4;
			this.uiChangeDatabasePassword.Text = "uiChangeDatabasePassword";
			this.uiChangeDatabasePassword.VisualStyleManager = this.visualStyleManager1;
			this.uiChangeDatabasePassword.Click += new System.EventHandler(this.uiChangeDatabasePassword_Click);
			// 
			// uiAdvancedConnection
			// 
			this.uiAdvancedConnection.Location = new System.Drawing.Point(493, 357);
			this.uiAdvancedConnection.Name = "uiAdvancedConnection";
			this.uiAdvancedConnection.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiAdvancedConnection.Size = new System.Drawing.Size(205, 39);
			this.uiAdvancedConnection.TabIndex = 5;
			this.uiAdvancedConnection.Text = "uiAdvancedConnection";
			this.uiAdvancedConnection.VisualStyleManager = this.visualStyleManager1;
			this.uiAdvancedConnection.Click += new System.EventHandler(this.uiAdvancedConnection_Click);
			// 
			// lblRemoteConnections
			// 
			this.lblRemoteConnections.BackColor = System.Drawing.Color.Transparent;
			this.lblRemoteConnections.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRemoteConnections.Location = new System.Drawing.Point(5, 8);
			this.lblRemoteConnections.Name = "lblRemoteConnections";
			this.lblRemoteConnections.Size = new System.Drawing.Size(693, 53);
			this.lblRemoteConnections.TabIndex = 0;
			this.lblRemoteConnections.Text = "lblRemoteConnections";
			// 
			// uiPanelAdvancedSettings
			// 
			this.uiPanelAdvancedSettings.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelAdvancedSettings.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelAdvancedSettings.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelAdvancedSettings.InnerContainer = this.uiPanelAdvancedSettingsContainer;
			this.uiPanelAdvancedSettings.Location = new System.Drawing.Point(0, 19);
			this.uiPanelAdvancedSettings.Name = "uiPanelAdvancedSettings";
			this.uiPanelAdvancedSettings.Size = new System.Drawing.Size(727, 444);
			this.uiPanelAdvancedSettings.TabIndex = 4;
			this.uiPanelAdvancedSettings.Text = "Advanced Settings";
			// 
			// uiPanelAdvancedSettingsContainer
			// 
			this.uiPanelAdvancedSettingsContainer.Controls.Add(this.uiGroupSAUserAccountSettings);
			this.uiPanelAdvancedSettingsContainer.Controls.Add(this.uiGroupSQLBrowserService);
			this.uiPanelAdvancedSettingsContainer.Location = new System.Drawing.Point(1, 23);
			this.uiPanelAdvancedSettingsContainer.Name = "uiPanelAdvancedSettingsContainer";
			this.uiPanelAdvancedSettingsContainer.Size = new System.Drawing.Size(725, 420);
			this.uiPanelAdvancedSettingsContainer.TabIndex = 0;
			// 
			// uiGroupSAUserAccountSettings
			// 
			this.uiGroupSAUserAccountSettings.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupSAUserAccountSettings.Controls.Add(this.lblPasswordError);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.uiSaveSAUserSettings);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.lblSAUserExplain);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.uiCheckSAUserEnabled);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.lblEnterPassword);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.editBoxSAPassword2);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.lblReenterPassword);
			this.uiGroupSAUserAccountSettings.Controls.Add(this.editBoxSAPassword1);
			this.uiGroupSAUserAccountSettings.Location = new System.Drawing.Point(8, 203);
			this.uiGroupSAUserAccountSettings.Name = "uiGroupSAUserAccountSettings";
			this.uiGroupSAUserAccountSettings.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupSAUserAccountSettings.Size = new System.Drawing.Size(690, 198);
			this.uiGroupSAUserAccountSettings.TabIndex = 15;
			this.uiGroupSAUserAccountSettings.Text = "SQL Server 'sa' User Account Settings";
			this.uiGroupSAUserAccountSettings.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblPasswordError
			// 
			this.lblPasswordError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lblPasswordError.Location = new System.Drawing.Point(101, 132);
			this.lblPasswordError.Name = "lblPasswordError";
			this.lblPasswordError.Size = new System.Drawing.Size(339, 23);
			this.lblPasswordError.TabIndex = 22;
			this.lblPasswordError.Text = "lblPasswordError";
			this.lblPasswordError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPasswordError.Visible = false;
			// 
			// uiSaveSAUserSettings
			// 
			this.uiSaveSAUserSettings.Location = new System.Drawing.Point(501, 169);
			this.uiSaveSAUserSettings.Name = "uiSaveSAUserSettings";
			this.uiSaveSAUserSettings.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiSaveSAUserSettings.Size = new System.Drawing.Size(183, 23);
			this.uiSaveSAUserSettings.TabIndex = 23;
			this.uiSaveSAUserSettings.Text = "Save 'sa' User Settings";
			this.uiSaveSAUserSettings.VisualStyleManager = this.visualStyleManager1;
			this.uiSaveSAUserSettings.Click += new System.EventHandler(this.uiSaveSAUserSettings_Click);
			// 
			// lblSAUserExplain
			// 
			this.lblSAUserExplain.BackColor = System.Drawing.Color.Transparent;
			this.lblSAUserExplain.Location = new System.Drawing.Point(7, 19);
			this.lblSAUserExplain.Name = "lblSAUserExplain";
			this.lblSAUserExplain.Size = new System.Drawing.Size(677, 57);
			this.lblSAUserExplain.TabIndex = 16;
			this.lblSAUserExplain.Text = "The database has a built-in administrator user called 'sa'. For enhanced security this user account is generally disabled. You can set the password and enable or disable this user account here.";
			// 
			// uiCheckSAUserEnabled
			// 
			this.uiCheckSAUserEnabled.BackColor = System.Drawing.Color.Transparent;
			this.uiCheckSAUserEnabled.Location = new System.Drawing.Point(361, 79);
			this.uiCheckSAUserEnabled.Name = "uiCheckSAUserEnabled";
			this.uiCheckSAUserEnabled.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiCheckSAUserEnabled.Size = new System.Drawing.Size(145, 23);
			this.uiCheckSAUserEnabled.TabIndex = 21;
			this.uiCheckSAUserEnabled.Text = "uiCheckSAUserEnabled";
			this.uiCheckSAUserEnabled.VisualStyleManager = this.visualStyleManager1;
			this.uiCheckSAUserEnabled.CheckedChanged += new System.EventHandler(this.uiCheckSAUserEnabled_CheckedChanged);
			// 
			// lblEnterPassword
			// 
			this.lblEnterPassword.BackColor = System.Drawing.Color.Transparent;
			this.lblEnterPassword.Location = new System.Drawing.Point(9, 78);
			this.lblEnterPassword.Name = "lblEnterPassword";
			this.lblEnterPassword.Size = new System.Drawing.Size(164, 21);
			this.lblEnterPassword.TabIndex = 17;
			this.lblEnterPassword.Text = "Enter 'sa' password:";
			this.lblEnterPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// editBoxSAPassword2
			// 
			this.editBoxSAPassword2.Location = new System.Drawing.Point(179, 105);
			this.editBoxSAPassword2.Name = "editBoxSAPassword2";
			this.editBoxSAPassword2.PasswordChar = '*';
			this.editBoxSAPassword2.Size = new System.Drawing.Size(145, 20);
			this.editBoxSAPassword2.TabIndex = 20;
			this.editBoxSAPassword2.Text = "********************";
			this.editBoxSAPassword2.VisualStyleManager = this.visualStyleManager1;
			this.editBoxSAPassword2.TextChanged += new System.EventHandler(this.editBoxSAPassword2_TextChanged);
			// 
			// lblReenterPassword
			// 
			this.lblReenterPassword.BackColor = System.Drawing.Color.Transparent;
			this.lblReenterPassword.Location = new System.Drawing.Point(9, 105);
			this.lblReenterPassword.Name = "lblReenterPassword";
			this.lblReenterPassword.Size = new System.Drawing.Size(165, 21);
			this.lblReenterPassword.TabIndex = 19;
			this.lblReenterPassword.Text = "Reenter 'sa' password:";
			this.lblReenterPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// editBoxSAPassword1
			// 
			this.editBoxSAPassword1.Location = new System.Drawing.Point(179, 79);
			this.editBoxSAPassword1.Name = "editBoxSAPassword1";
			this.editBoxSAPassword1.PasswordChar = '*';
			this.editBoxSAPassword1.Size = new System.Drawing.Size(145, 20);
			this.editBoxSAPassword1.TabIndex = 18;
			this.editBoxSAPassword1.Text = "********************";
			this.editBoxSAPassword1.VisualStyleManager = this.visualStyleManager1;
			this.editBoxSAPassword1.TextChanged += new System.EventHandler(this.editBoxSAPassword1_TextChanged);
			// 
			// uiGroupSQLBrowserService
			// 
			this.uiGroupSQLBrowserService.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupSQLBrowserService.Controls.Add(this.uiSaveRemoteConnection);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblSQLBrowerInstructions);
			this.uiGroupSQLBrowserService.Controls.Add(this.editBoxTCPPort);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiComboSQLBrowserStartup);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblTCPPort);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblBrowserStartupMode);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblCurrentState);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblConnectionPortInformation);
			this.uiGroupSQLBrowserService.Controls.Add(this.lblCurrentStateValue);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiStartSQLBrowserService);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiPauseSQLBrowserService);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiStopSQLBrowserService);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiRestartSQLBrowserService);
			this.uiGroupSQLBrowserService.Controls.Add(this.uiResumeSQLBrowserService);
			this.uiGroupSQLBrowserService.Location = new System.Drawing.Point(8, 8);
			this.uiGroupSQLBrowserService.Name = "uiGroupSQLBrowserService";
			this.uiGroupSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupSQLBrowserService.Size = new System.Drawing.Size(690, 189);
			this.uiGroupSQLBrowserService.TabIndex = 0;
			this.uiGroupSQLBrowserService.Text = "SQL Browser Service (On Vista and later versions of Windows you need Administrator Priviledges)";
			this.uiGroupSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiSaveRemoteConnection
			// 
			this.uiSaveRemoteConnection.Location = new System.Drawing.Point(501, 160);
			this.uiSaveRemoteConnection.Name = "uiSaveRemoteConnection";
			this.uiSaveRemoteConnection.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiSaveRemoteConnection.Size = new System.Drawing.Size(183, 23);
			this.uiSaveRemoteConnection.TabIndex = 14;
			this.uiSaveRemoteConnection.Text = "Save Connection Settings";
			this.uiSaveRemoteConnection.VisualStyleManager = this.visualStyleManager1;
			this.uiSaveRemoteConnection.Click += new System.EventHandler(this.uiSaveRemoteConnection_Click);
			// 
			// lblSQLBrowerInstructions
			// 
			this.lblSQLBrowerInstructions.BackColor = System.Drawing.Color.Transparent;
			this.lblSQLBrowerInstructions.Location = new System.Drawing.Point(245, 20);
			this.lblSQLBrowerInstructions.Name = "lblSQLBrowerInstructions";
			this.lblSQLBrowerInstructions.Size = new System.Drawing.Size(434, 48);
			this.lblSQLBrowerInstructions.TabIndex = 3;
			this.lblSQLBrowerInstructions.Text = resources.GetString("lblSQLBrowerInstructions.Text");
			this.lblSQLBrowerInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// editBoxTCPPort
			// 
			this.editBoxTCPPort.DecimalDigits = 0;
			this.editBoxTCPPort.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.General;
			this.editBoxTCPPort.Location = new System.Drawing.Point(135, 112);
			this.editBoxTCPPort.MaxLength = 5;
			this.editBoxTCPPort.Name = "editBoxTCPPort";
			this.editBoxTCPPort.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.editBoxTCPPort.Size = new System.Drawing.Size(61, 20);
			this.editBoxTCPPort.TabIndex = 12;
			this.editBoxTCPPort.Text = "";
			this.editBoxTCPPort.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			this.editBoxTCPPort.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
			this.editBoxTCPPort.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiComboSQLBrowserStartup
			// 
			this.uiComboSQLBrowserStartup.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboSQLBrowserStartup.Location = new System.Drawing.Point(135, 34);
			this.uiComboSQLBrowserStartup.Name = "uiComboSQLBrowserStartup";
			this.uiComboSQLBrowserStartup.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiComboSQLBrowserStartup.Size = new System.Drawing.Size(104, 20);
			this.uiComboSQLBrowserStartup.TabIndex = 2;
			this.uiComboSQLBrowserStartup.VisualStyleManager = this.visualStyleManager1;
			this.uiComboSQLBrowserStartup.SelectedIndexChanged += new System.EventHandler(this.uiComboSQLBrowserStartup_SelectedIndexChanged);
			// 
			// lblTCPPort
			// 
			this.lblTCPPort.BackColor = System.Drawing.Color.Transparent;
			this.lblTCPPort.Location = new System.Drawing.Point(9, 112);
			this.lblTCPPort.Name = "lblTCPPort";
			this.lblTCPPort.Size = new System.Drawing.Size(120, 21);
			this.lblTCPPort.TabIndex = 11;
			this.lblTCPPort.Text = "Port:";
			this.lblTCPPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblBrowserStartupMode
			// 
			this.lblBrowserStartupMode.Location = new System.Drawing.Point(6, 33);
			this.lblBrowserStartupMode.Name = "lblBrowserStartupMode";
			this.lblBrowserStartupMode.Size = new System.Drawing.Size(123, 23);
			this.lblBrowserStartupMode.TabIndex = 1;
			this.lblBrowserStartupMode.Text = "Startup Mode:";
			this.lblBrowserStartupMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblCurrentState
			// 
			this.lblCurrentState.Location = new System.Drawing.Point(9, 77);
			this.lblCurrentState.Name = "lblCurrentState";
			this.lblCurrentState.Size = new System.Drawing.Size(120, 23);
			this.lblCurrentState.TabIndex = 4;
			this.lblCurrentState.Text = "Current State:";
			this.lblCurrentState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblConnectionPortInformation
			// 
			this.lblConnectionPortInformation.BackColor = System.Drawing.Color.Transparent;
			this.lblConnectionPortInformation.Location = new System.Drawing.Point(245, 112);
			this.lblConnectionPortInformation.Name = "lblConnectionPortInformation";
			this.lblConnectionPortInformation.Size = new System.Drawing.Size(439, 41);
			this.lblConnectionPortInformation.TabIndex = 13;
			this.lblConnectionPortInformation.Text = "If you want SQL Server to listen on a specific port, enter it here. The port cannot be in use by another program. To let SQL Server pick a port of its own, leave this blank.";
			// 
			// lblCurrentStateValue
			// 
			this.lblCurrentStateValue.Location = new System.Drawing.Point(132, 77);
			this.lblCurrentStateValue.Name = "lblCurrentStateValue";
			this.lblCurrentStateValue.Size = new System.Drawing.Size(107, 23);
			this.lblCurrentStateValue.TabIndex = 5;
			this.lblCurrentStateValue.Text = "lblCurrentStateValue";
			this.lblCurrentStateValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// uiStartSQLBrowserService
			// 
			this.uiStartSQLBrowserService.Location = new System.Drawing.Point(245, 77);
			this.uiStartSQLBrowserService.Name = "uiStartSQLBrowserService";
			this.uiStartSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiStartSQLBrowserService.Size = new System.Drawing.Size(83, 23);
			this.uiStartSQLBrowserService.TabIndex = 6;
			this.uiStartSQLBrowserService.Text = "Start";
			this.uiStartSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			this.uiStartSQLBrowserService.Click += new System.EventHandler(this.uiStartSQLBrowserService_Click);
			// 
			// uiPauseSQLBrowserService
			// 
			this.uiPauseSQLBrowserService.Location = new System.Drawing.Point(423, 77);
			this.uiPauseSQLBrowserService.Name = "uiPauseSQLBrowserService";
			this.uiPauseSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiPauseSQLBrowserService.Size = new System.Drawing.Size(83, 23);
			this.uiPauseSQLBrowserService.TabIndex = 8;
			this.uiPauseSQLBrowserService.Text = "Pause";
			this.uiPauseSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			this.uiPauseSQLBrowserService.Click += new System.EventHandler(this.uiPauseSQLBrowserService_Click);
			// 
			// uiStopSQLBrowserService
			// 
			this.uiStopSQLBrowserService.Location = new System.Drawing.Point(334, 77);
			this.uiStopSQLBrowserService.Name = "uiStopSQLBrowserService";
			this.uiStopSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiStopSQLBrowserService.Size = new System.Drawing.Size(83, 23);
			this.uiStopSQLBrowserService.TabIndex = 7;
			this.uiStopSQLBrowserService.Text = "Stop";
			this.uiStopSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			this.uiStopSQLBrowserService.Click += new System.EventHandler(this.uiStopSQLBrowserService_Click);
			// 
			// uiRestartSQLBrowserService
			// 
			this.uiRestartSQLBrowserService.Location = new System.Drawing.Point(601, 77);
			this.uiRestartSQLBrowserService.Name = "uiRestartSQLBrowserService";
			this.uiRestartSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiRestartSQLBrowserService.Size = new System.Drawing.Size(83, 23);
			this.uiRestartSQLBrowserService.TabIndex = 10;
			this.uiRestartSQLBrowserService.Text = "Restart";
			this.uiRestartSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			this.uiRestartSQLBrowserService.Click += new System.EventHandler(this.uiRestartSQLBrowserService_Click);
			// 
			// uiResumeSQLBrowserService
			// 
			this.uiResumeSQLBrowserService.Location = new System.Drawing.Point(512, 77);
			this.uiResumeSQLBrowserService.Name = "uiResumeSQLBrowserService";
			this.uiResumeSQLBrowserService.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiResumeSQLBrowserService.Size = new System.Drawing.Size(83, 23);
			this.uiResumeSQLBrowserService.TabIndex = 9;
			this.uiResumeSQLBrowserService.Text = "Resume";
			this.uiResumeSQLBrowserService.VisualStyleManager = this.visualStyleManager1;
			this.uiResumeSQLBrowserService.Click += new System.EventHandler(this.uiResumeSQLBrowserService_Click);
			// 
			// frmConnectionWizard
			// 
			this.AcceptButton = this.uiFinish;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(733, 513);
			this.Controls.Add(this.uiPanelGroup);
			this.Controls.Add(this.uiPanelBaseButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConnectionWizard";
			this.Opacity = 0.98D;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmConnectionWizard";
			this.Load += new System.EventHandler(this.frmConnectionWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelBaseButtons)).EndInit();
			this.uiPanelBaseButtons.ResumeLayout(false);
			this.uiPanelBaseButtonsContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelGroup)).EndInit();
			this.uiPanelGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelRemoteConnections)).EndInit();
			this.uiPanelRemoteConnections.ResumeLayout(false);
			this.uiPanelRemoteConnectionsContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupLoginMode)).EndInit();
			this.uiGroupLoginMode.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupWindowsUserAccess)).EndInit();
			this.uiGroupWindowsUserAccess.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridWindowsUserList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupRemoteConnection)).EndInit();
			this.uiGroupRemoteConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelAdvancedSettings)).EndInit();
			this.uiPanelAdvancedSettings.ResumeLayout(false);
			this.uiPanelAdvancedSettingsContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSAUserAccountSettings)).EndInit();
			this.uiGroupSAUserAccountSettings.ResumeLayout(false);
			this.uiGroupSAUserAccountSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSQLBrowserService)).EndInit();
			this.uiGroupSQLBrowserService.ResumeLayout(false);
			this.uiGroupSQLBrowserService.PerformLayout();
			this.ResumeLayout(false);

		}

		private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
		private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
		private Janus.Windows.UI.Dock.UIPanel uiPanelBaseButtons;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelBaseButtonsContainer;
		private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
		private Janus.Windows.EditControls.UIButton uiFinish;
		private Janus.Windows.EditControls.UIButton uiCancel;
		private Janus.Windows.EditControls.UIButton uiHelp;
		private Janus.Windows.EditControls.UIButton uiBack;
		private Janus.Windows.EditControls.UIButton uiNext;
		private Janus.Windows.UI.Dock.UIPanelGroup uiPanelGroup;
		private Janus.Windows.UI.Dock.UIPanel uiPanelRemoteConnections;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelRemoteConnectionsContainer;
		private Janus.Windows.UI.Dock.UIPanel uiPanelAdvancedSettings;
		private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelAdvancedSettingsContainer;
		private System.Windows.Forms.Label lblRemoteConnections;
		private Janus.Windows.EditControls.UIRadioButton uiRadioNo;
		private Janus.Windows.EditControls.UIRadioButton uiRadioYes;
		private System.Windows.Forms.Label lblAllowRemoteConnections;
		private Janus.Windows.EditControls.UIButton uiAdvancedConnection;
		private Janus.Windows.EditControls.UIButton uiChangeDatabasePassword;
		private Janus.Windows.EditControls.UIGroupBox uiGroupSAUserAccountSettings;
		private Janus.Windows.EditControls.UIButton uiSaveSAUserSettings;
		private System.Windows.Forms.Label lblSAUserExplain;
		private Janus.Windows.EditControls.UICheckBox uiCheckSAUserEnabled;
		private System.Windows.Forms.Label lblEnterPassword;
		private Janus.Windows.GridEX.EditControls.EditBox editBoxSAPassword2;
		private System.Windows.Forms.Label lblReenterPassword;
		private Janus.Windows.GridEX.EditControls.EditBox editBoxSAPassword1;
		private Janus.Windows.EditControls.UIGroupBox uiGroupSQLBrowserService;
		private System.Windows.Forms.Label lblSQLBrowerInstructions;
		private Janus.Windows.EditControls.UIComboBox uiComboSQLBrowserStartup;
		private System.Windows.Forms.Label lblBrowserStartupMode;
		private System.Windows.Forms.Label lblCurrentState;
		private System.Windows.Forms.Label lblCurrentStateValue;
		private Janus.Windows.EditControls.UIButton uiStartSQLBrowserService;
		private Janus.Windows.EditControls.UIButton uiPauseSQLBrowserService;
		private Janus.Windows.EditControls.UIButton uiStopSQLBrowserService;
		private Janus.Windows.EditControls.UIButton uiRestartSQLBrowserService;
		private Janus.Windows.EditControls.UIButton uiResumeSQLBrowserService;
		private Janus.Windows.EditControls.UIButton uiSaveRemoteConnection;
		private Janus.Windows.GridEX.EditControls.NumericEditBox editBoxTCPPort;
		private System.Windows.Forms.Label lblTCPPort;
		private System.Windows.Forms.Label lblConnectionPortInformation;
		private System.Windows.Forms.Label lblPasswordError;
		private Janus.Windows.EditControls.UIGroupBox uiGroupRemoteConnection;
		private Janus.Windows.EditControls.UIGroupBox uiGroupWindowsUserAccess;
		private Janus.Windows.GridEX.GridEX gridWindowsUserList;
		private Janus.Windows.EditControls.UIGroupBox uiGroupLoginMode;
		private Janus.Windows.EditControls.UIRadioButton uiRadioWindowsSQLUsers;
		private Janus.Windows.EditControls.UIRadioButton uiRadioWindowsUsersOnly;
		private System.Windows.Forms.Label lblLoginMode;
		private System.Windows.Forms.Label lblSAStatus;
		private System.Windows.Forms.Label lblSAInstructions;
	}
}
