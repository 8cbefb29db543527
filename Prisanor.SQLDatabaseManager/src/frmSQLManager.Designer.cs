namespace Prisanor.SQLDatabaseManager
{
	partial class frmSQLManager
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
			this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
			this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
			this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.uiConnectServerMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.timerStartup = new System.Windows.Forms.Timer(this.components);
			this.timerConnection = new System.Windows.Forms.Timer(this.components);
			this.timerReadDatabase = new System.Windows.Forms.Timer(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.ribbonStatusBar1 = new Janus.Windows.Ribbon.RibbonStatusBar();
			this.uiPanelCommand = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelCommandContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanelSQLServer = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.uiPanelActivateAndUsers = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelActivateAndUsersContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanelConnection = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelConnectionContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanelDatabases = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelDatabasesContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanelBackup = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelBackupContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.uiPanelManualQuery = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanelManualQueryContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.uiConnect = new Janus.Windows.EditControls.UIButton();
			this.lblServerName = new System.Windows.Forms.Label();
			this.uiRefresh = new Janus.Windows.EditControls.UIButton();
			this.uiComboLanguage = new Janus.Windows.EditControls.UIComboBox();
			this.uiHelp = new Janus.Windows.EditControls.UIButton();
			this.uiGroupActivation = new Janus.Windows.EditControls.UIGroupBox();
			this.lblActivationInstructions = new System.Windows.Forms.Label();
			this.uiActivationWizard = new Janus.Windows.EditControls.UIButton();
			this.lblDBStatus = new System.Windows.Forms.Label();
			this.lblActivationKey = new System.Windows.Forms.Label();
			this.lblCurrentKey = new System.Windows.Forms.Label();
			this.lblNumberOfUsers = new System.Windows.Forms.Label();
			this.lblMaxUsers = new System.Windows.Forms.Label();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblCompanyContact = new System.Windows.Forms.Label();
			this.lblContact = new System.Windows.Forms.Label();
			this.lblCompanyAddress1 = new System.Windows.Forms.Label();
			this.lblAddress1 = new System.Windows.Forms.Label();
			this.lblCompanyAddress2 = new System.Windows.Forms.Label();
			this.lblAddress2 = new System.Windows.Forms.Label();
			this.lblCompanyAddress3 = new System.Windows.Forms.Label();
			this.lblAddress3 = new System.Windows.Forms.Label();
			this.lblCompanyCity = new System.Windows.Forms.Label();
			this.lblCity = new System.Windows.Forms.Label();
			this.lblCompanyState = new System.Windows.Forms.Label();
			this.lblState = new System.Windows.Forms.Label();
			this.lblCompanyPostalCode = new System.Windows.Forms.Label();
			this.lblPostalCode = new System.Windows.Forms.Label();
			this.lblCompanyCountry = new System.Windows.Forms.Label();
			this.lblCountry = new System.Windows.Forms.Label();
			this.lblCompanyPhone = new System.Windows.Forms.Label();
			this.lblPhone = new System.Windows.Forms.Label();
			this.lblCompanyPhone2 = new System.Windows.Forms.Label();
			this.lblPhone2 = new System.Windows.Forms.Label();
			this.lblCompanyFax = new System.Windows.Forms.Label();
			this.lblFax = new System.Windows.Forms.Label();
			this.lblEmailAddress = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.uiGroupUsers = new Janus.Windows.EditControls.UIGroupBox();
			this.gridUserList = new Janus.Windows.GridEX.GridEX();
			this.uiResetPassword = new Janus.Windows.EditControls.UIButton();
			this.uiGroupConnection = new Janus.Windows.EditControls.UIGroupBox();
			this.lblConnectionInstructions = new System.Windows.Forms.Label();
			this.uiConnectionWizard = new Janus.Windows.EditControls.UIButton();
			this.uiResetDatabasePassword = new Janus.Windows.EditControls.UIButton();
			this.lblConnectionSettingsTitle = new System.Windows.Forms.Label();
			this.lblConnectServerNameLabel = new System.Windows.Forms.Label();
			this.lblConnectServerName = new System.Windows.Forms.Label();
			this.lblConnectRemoteLabel = new System.Windows.Forms.Label();
			this.lblConnectRemote = new System.Windows.Forms.Label();
			this.lblConnectPortLabel = new System.Windows.Forms.Label();
			this.lblConnectPort = new System.Windows.Forms.Label();
			this.lblConnectAuthenticationLabel = new System.Windows.Forms.Label();
			this.lblConnectAuthentication = new System.Windows.Forms.Label();
			this.lblConnectDBPasswordLabel = new System.Windows.Forms.Label();
			this.lblConnectDBPassword = new System.Windows.Forms.Label();
			this.lblConnectDBNameLabel = new System.Windows.Forms.Label();
			this.lblConnectDBName = new System.Windows.Forms.Label();
			this.uiPrintConnectionSettings = new Janus.Windows.EditControls.UIButton();
			this.uiGroupSQLServer = new Janus.Windows.EditControls.UIGroupBox();
			this.uiRestartSQLServer = new Janus.Windows.EditControls.UIButton();
			this.uiGroupDatabase = new Janus.Windows.EditControls.UIGroupBox();
			this.lblDatabaseInstructions = new System.Windows.Forms.Label();
			this.lblDatabaseStatusLabel = new System.Windows.Forms.Label();
			this.lblDatabaseStatus = new System.Windows.Forms.Label();
			this.lblDataFolderLabel = new System.Windows.Forms.Label();
			this.lblDataFolder = new System.Windows.Forms.Label();
			this.lblBackupFolderLabel = new System.Windows.Forms.Label();
			this.lblBackupFolder = new System.Windows.Forms.Label();
			this.lblDataFileNameLabel = new System.Windows.Forms.Label();
			this.lblDataFileName = new System.Windows.Forms.Label();
			this.lblUserAccessModeLabel = new System.Windows.Forms.Label();
			this.lblUserAccessMode = new System.Windows.Forms.Label();
			this.lblDataFileSizeLabel = new System.Windows.Forms.Label();
			this.lblDataFileSize = new System.Windows.Forms.Label();
			this.lblDataLogFileSizeLabel = new System.Windows.Forms.Label();
			this.lblDataLogFileSize = new System.Windows.Forms.Label();
			this.lblDatabaseVersionLabel = new System.Windows.Forms.Label();
			this.lblDatabaseVersion = new System.Windows.Forms.Label();
			this.uiCreateDatabase = new Janus.Windows.EditControls.UIButton();
			this.uiAttachDatabase = new Janus.Windows.EditControls.UIButton();
			this.uiDetachDatabase = new Janus.Windows.EditControls.UIButton();
			this.uiBringOnline = new Janus.Windows.EditControls.UIButton();
			this.uiBringOffline = new Janus.Windows.EditControls.UIButton();
			this.uiSingleUserMode = new Janus.Windows.EditControls.UIButton();
			this.uiMultiUserMode = new Janus.Windows.EditControls.UIButton();
			this.uiRestrictedMode = new Janus.Windows.EditControls.UIButton();
			this.uiGroupDocuments = new Janus.Windows.EditControls.UIGroupBox();
			this.lblDocumentFolderLabel = new System.Windows.Forms.Label();
			this.lblDocumentFolder = new System.Windows.Forms.Label();
			this.uiChangeDocumentsFolder = new Janus.Windows.EditControls.UIButton();
			this.uiGroupBackupSchedule = new Janus.Windows.EditControls.UIGroupBox();
			this.lblInstructionsBackup = new System.Windows.Forms.Label();
			this.lblServerBackupFolder = new System.Windows.Forms.Label();
			this.editBoxBackupFolder = new Janus.Windows.GridEX.EditControls.EditBox();
			this.uiFolderBrowse = new Janus.Windows.EditControls.UIButton();
			this.lblBackupSchedule = new System.Windows.Forms.Label();
			this.uiComboBackupSchedule = new Janus.Windows.EditControls.UIComboBox();
			this.lblBackupDay = new System.Windows.Forms.Label();
			this.uiComboBackupDay = new Janus.Windows.EditControls.UIComboBox();
			this.lblBackupTime = new System.Windows.Forms.Label();
			this.uiComboBackupTime = new Janus.Windows.EditControls.UIComboBox();
			this.lblKeepFor = new System.Windows.Forms.Label();
			this.uiComboKeepBKFor = new Janus.Windows.EditControls.UIComboBox();
			this.uiSaveBackupSchedule = new Janus.Windows.EditControls.UIButton();
			this.uiBackupNow = new Janus.Windows.EditControls.UIButton();
			this.uiGroupBackupService = new Janus.Windows.EditControls.UIGroupBox();
			this.lblBackupServiceStartMode = new System.Windows.Forms.Label();
			this.uiComboServiceStartupMode = new Janus.Windows.EditControls.UIComboBox();
			this.uiStartService = new Janus.Windows.EditControls.UIButton();
			this.uiStopService = new Janus.Windows.EditControls.UIButton();
			this.uiPauseService = new Janus.Windows.EditControls.UIButton();
			this.uiResumeService = new Janus.Windows.EditControls.UIButton();
			this.uiRestartService = new Janus.Windows.EditControls.UIButton();
			this.uiGroupRestore = new Janus.Windows.EditControls.UIGroupBox();
			this.lblInstructionsRestore = new System.Windows.Forms.Label();
			this.gridBackupsToRestore = new Janus.Windows.GridEX.GridEX();
			this.uiRestrictedUser = new Janus.Windows.EditControls.UIButton();
			this.uiMultiUser = new Janus.Windows.EditControls.UIButton();
			this.uiRestoreToPoint = new Janus.Windows.EditControls.UIButton();
			this.uiRemoveOldBackupFiles = new Janus.Windows.EditControls.UIButton();
			this.lblAdvancedInstructions = new System.Windows.Forms.Label();
			this.editQueryText = new Janus.Windows.GridEX.EditControls.EditBox();
			this.uiUnlockQuery = new Janus.Windows.EditControls.UIButton();
			this.uiClearManualQuery = new Janus.Windows.EditControls.UIButton();
			this.uiRunQuery = new Janus.Windows.EditControls.UIButton();
			this.gridQueryResults = new Janus.Windows.GridEX.GridEX();
			this.lblStatusBar = new Janus.Windows.Ribbon.LabelCommand();
			this.containerProgressControl = new Janus.Windows.Ribbon.ContainerControlCommand();
			this.uiProgressBar1 = new Janus.Windows.EditControls.UIProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelCommand)).BeginInit();
			this.uiPanelCommand.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelSQLServer)).BeginInit();
			this.uiPanelSQLServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelActivateAndUsers)).BeginInit();
			this.uiPanelActivateAndUsers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelConnection)).BeginInit();
			this.uiPanelConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelDatabases)).BeginInit();
			this.uiPanelDatabases.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelBackup)).BeginInit();
			this.uiPanelBackup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManualQuery)).BeginInit();
			this.uiPanelManualQuery.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupActivation)).BeginInit();
			this.uiGroupActivation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupUsers)).BeginInit();
			this.uiGroupUsers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUserList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupConnection)).BeginInit();
			this.uiGroupConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSQLServer)).BeginInit();
			this.uiGroupSQLServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupDatabase)).BeginInit();
			this.uiGroupDatabase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupDocuments)).BeginInit();
			this.uiGroupDocuments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBackupSchedule)).BeginInit();
			this.uiGroupBackupSchedule.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBackupService)).BeginInit();
			this.uiGroupBackupService.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupRestore)).BeginInit();
			this.uiGroupRestore.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridBackupsToRestore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQueryResults)).BeginInit();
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
			this.visualStyleManager1.DefaultColorScheme = "CornflowerBlue";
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
			this.uiPanelManager1.PanelActivated += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager1_PanelActivated);
			this.uiPanelCommand.Id = new System.Guid("d7700bd9-7a48-5ee4-8c38-8e6fb48d224f");
			this.uiPanelManager1.Panels.Add(this.uiPanelCommand);
			this.uiPanelSQLServer.Id = new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd");
			this.uiPanelSQLServer.StaticGroup = true;
			this.uiPanelActivateAndUsers.Id = new System.Guid("f819bd08-fa76-5bb7-a82a-c17dea039e1b");
			this.uiPanelSQLServer.Panels.Add(this.uiPanelActivateAndUsers);
			this.uiPanelConnection.Id = new System.Guid("bcc440a2-1ae1-588d-99c0-2743c60e4682");
			this.uiPanelSQLServer.Panels.Add(this.uiPanelConnection);
			this.uiPanelDatabases.Id = new System.Guid("9985018a-1623-51c6-b8b1-d837cf3676db");
			this.uiPanelSQLServer.Panels.Add(this.uiPanelDatabases);
			this.uiPanelBackup.Id = new System.Guid("76bfcb6b-edb8-543e-8b10-b8aac75b9f1f");
			this.uiPanelSQLServer.Panels.Add(this.uiPanelBackup);
			this.uiPanelManualQuery.Id = new System.Guid("23c05ca5-1ece-51ee-9810-509ccfb5fc96");
			this.uiPanelSQLServer.Panels.Add(this.uiPanelManualQuery);
			this.uiPanelManager1.Panels.Add(this.uiPanelSQLServer);
			this.uiPanelManager1.BeginPanelInfo();
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("d7700bd9-7a48-5ee4-8c38-8e6fb48d224f"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(828, 42), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(828, 520), true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("f819bd08-fa76-5bb7-a82a-c17dea039e1b"), new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("bcc440a2-1ae1-588d-99c0-2743c60e4682"), new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("9985018a-1623-51c6-b8b1-d837cf3676db"), new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("76bfcb6b-edb8-543e-8b10-b8aac75b9f1f"), new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), -1, true);
			this.uiPanelManager1.AddDockPanelInfo(new System.Guid("23c05ca5-1ece-51ee-9810-509ccfb5fc96"), new System.Guid("953966c2-f76d-538e-babf-ffa397f07dcd"), -1, true);
			this.uiPanelManager1.EndPanelInfo();
			// 
			// uiConnectServerMenu
			// 
			this.uiConnectServerMenu.Name = "uiConnectServerMenu";
			this.uiConnectServerMenu.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiConnectServerMenu_CommandClick);
			// 
			// TopRebar1
			// 
			this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopRebar1.Name = "TopRebar1";
			this.TopRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// BottomRebar1
			// 
			this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomRebar1.Name = "BottomRebar1";
			this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// LeftRebar1
			// 
			this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
			this.LeftRebar1.Name = "LeftRebar1";
			this.LeftRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// RightRebar1
			// 
			this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.RightRebar1.Name = "RightRebar1";
			this.RightRebar1.Size = new System.Drawing.Size(0, 0);
			// 
			// timerStartup
			// 
			this.timerStartup.Interval = 250;
			this.timerStartup.Tick += new System.EventHandler(this.timerStartup_Tick);
			// 
			// timerConnection
			// 
			this.timerConnection.Interval = 250;
			this.timerConnection.Tick += new System.EventHandler(this.timerConnection_Tick);
			// 
			// timerReadDatabase
			// 
			this.timerReadDatabase.Interval = 250;
			this.timerReadDatabase.Tick += new System.EventHandler(this.timerReadDatabase_Tick);
			// 
			// printDialog1
			// 
			this.printDialog1.Document = this.printDocument1;
			this.printDialog1.UseEXDialog = true;
			// 
			// printDocument1
			// 
			this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// 
			// ribbonStatusBar1
			// 
			this.ribbonStatusBar1.Controls.Add(this.lblStatusBar);
			this.ribbonStatusBar1.Controls.Add(this.containerProgressControl);
			this.ribbonStatusBar1.Name = "ribbonStatusBar1";
			// 
			// uiPanelCommand
			// 
			this.uiPanelCommand.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelCommand.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelCommand.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelCommand.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Flat;
			this.uiPanelCommand.InnerContainer = this.uiPanelCommandContainer;
			this.uiPanelCommand.Name = "uiPanelCommand";
			this.uiPanelCommand.Text = "Command";
			// 
			// uiPanelCommandContainer
			// 
			this.uiPanelCommandContainer.Controls.Add(this.panel1);
			this.uiPanelCommandContainer.Name = "uiPanelCommandContainer";
			// 
			// uiPanelSQLServer
			// 
			this.uiPanelSQLServer.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelSQLServer.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelSQLServer.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelSQLServer.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Tab;
			this.uiPanelSQLServer.Name = "uiPanelSQLServer";
			this.uiPanelSQLServer.SelectedPanel = this.uiPanelActivateAndUsers;
			this.uiPanelSQLServer.TabAlignment = Janus.Windows.UI.Dock.TabAlignment.Top;
			this.uiPanelSQLServer.Text = "SQL Server";
			// 
			// uiPanelActivateAndUsers
			// 
			this.uiPanelActivateAndUsers.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelActivateAndUsers.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelActivateAndUsers.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelActivateAndUsers.InnerContainer = this.uiPanelActivateAndUsersContainer;
			this.uiPanelActivateAndUsers.Name = "uiPanelActivateAndUsers";
			this.uiPanelActivateAndUsers.Text = "Activation and Users";
			// 
			// uiPanelActivateAndUsersContainer
			// 
			this.uiPanelActivateAndUsersContainer.Controls.Add(this.uiGroupActivation);
			this.uiPanelActivateAndUsersContainer.Controls.Add(this.uiGroupUsers);
			this.uiPanelActivateAndUsersContainer.Name = "uiPanelActivateAndUsersContainer";
			// 
			// uiPanelConnection
			// 
			this.uiPanelConnection.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelConnection.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelConnection.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelConnection.InnerContainer = this.uiPanelConnectionContainer;
			this.uiPanelConnection.Name = "uiPanelConnection";
			this.uiPanelConnection.Text = "Connection";
			// 
			// uiPanelConnectionContainer
			// 
			this.uiPanelConnectionContainer.Controls.Add(this.uiGroupConnection);
			this.uiPanelConnectionContainer.Name = "uiPanelConnectionContainer";
			// 
			// uiPanelDatabases
			// 
			this.uiPanelDatabases.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelDatabases.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelDatabases.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelDatabases.InnerContainer = this.uiPanelDatabasesContainer;
			this.uiPanelDatabases.Name = "uiPanelDatabases";
			this.uiPanelDatabases.Text = "Databases";
			// 
			// uiPanelDatabasesContainer
			// 
			this.uiPanelDatabasesContainer.Controls.Add(this.uiGroupSQLServer);
			this.uiPanelDatabasesContainer.Controls.Add(this.uiGroupDatabase);
			this.uiPanelDatabasesContainer.Controls.Add(this.uiGroupDocuments);
			this.uiPanelDatabasesContainer.Name = "uiPanelDatabasesContainer";
			// 
			// uiPanelBackup
			// 
			this.uiPanelBackup.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelBackup.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelBackup.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelBackup.InnerContainer = this.uiPanelBackupContainer;
			this.uiPanelBackup.Name = "uiPanelBackup";
			this.uiPanelBackup.Text = "Backup";
			// 
			// uiPanelBackupContainer
			// 
			this.uiPanelBackupContainer.Controls.Add(this.uiGroupBackupSchedule);
			this.uiPanelBackupContainer.Controls.Add(this.uiGroupBackupService);
			this.uiPanelBackupContainer.Controls.Add(this.uiGroupRestore);
			this.uiPanelBackupContainer.Name = "uiPanelBackupContainer";
			// 
			// uiPanelManualQuery
			// 
			this.uiPanelManualQuery.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelManualQuery.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanelManualQuery.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.ContainerPanel;
			this.uiPanelManualQuery.InnerContainer = this.uiPanelManualQueryContainer;
			this.uiPanelManualQuery.Name = "uiPanelManualQuery";
			this.uiPanelManualQuery.Text = "Maintenance";
			// 
			// uiPanelManualQueryContainer
			// 
			this.uiPanelManualQueryContainer.Controls.Add(this.lblAdvancedInstructions);
			this.uiPanelManualQueryContainer.Controls.Add(this.editQueryText);
			this.uiPanelManualQueryContainer.Controls.Add(this.uiUnlockQuery);
			this.uiPanelManualQueryContainer.Controls.Add(this.uiClearManualQuery);
			this.uiPanelManualQueryContainer.Controls.Add(this.uiRunQuery);
			this.uiPanelManualQueryContainer.Controls.Add(this.gridQueryResults);
			this.uiPanelManualQueryContainer.Name = "uiPanelManualQueryContainer";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.uiConnect);
			this.panel1.Controls.Add(this.lblServerName);
			this.panel1.Controls.Add(this.uiRefresh);
			this.panel1.Controls.Add(this.uiComboLanguage);
			this.panel1.Controls.Add(this.uiHelp);
			this.panel1.Name = "panel1";
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Size = new System.Drawing.Size(828, 40);
			this.panel1.TabIndex = 0;
			// 
			// uiConnect
			// 
			this.uiConnect.Location = new System.Drawing.Point(8, 8);
			this.uiConnect.Name = "uiConnect";
			this.uiConnect.DropDownContextMenu = this.uiConnectServerMenu;
			this.uiConnect.Size = new System.Drawing.Size(130, 23);
			this.uiConnect.TabIndex = 1;
			this.uiConnect.Text = "uiConnect";
			this.uiConnect.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblServerName
			// 
			this.lblServerName.Location = new System.Drawing.Point(146, 11);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new System.Drawing.Size(330, 17);
			this.lblServerName.Text = "lblServerName";
			// 
			// uiRefresh
			// 
			this.uiRefresh.Location = new System.Drawing.Point(484, 8);
			this.uiRefresh.Name = "uiRefresh";
			this.uiRefresh.Text = "Refresh";
			this.uiRefresh.Size = new System.Drawing.Size(75, 23);
			this.uiRefresh.TabIndex = 2;
			this.uiRefresh.VisualStyleManager = this.visualStyleManager1;
			this.uiRefresh.Click += new System.EventHandler(this.uiRefresh_Click);
			// 
			// uiComboLanguage
			// 
			this.uiComboLanguage.Location = new System.Drawing.Point(572, 9);
			this.uiComboLanguage.Name = "uiComboLanguage";
			this.uiComboLanguage.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboLanguage.Size = new System.Drawing.Size(160, 21);
			this.uiComboLanguage.TabIndex = 3;
			this.uiComboLanguage.VisualStyleManager = this.visualStyleManager1;
			this.uiComboLanguage.SelectedIndexChanged += new System.EventHandler(this.uiComboLanguage_SelectedIndexChanged);
			// 
			// uiHelp
			// 
			this.uiHelp.Location = new System.Drawing.Point(742, 8);
			this.uiHelp.Name = "uiHelp";
			this.uiHelp.Size = new System.Drawing.Size(75, 23);
			this.uiHelp.TabIndex = 4;
			this.uiHelp.Text = "uiHelp";
			this.uiHelp.VisualStyleManager = this.visualStyleManager1;
			this.uiHelp.Click += new System.EventHandler(this.uiHelp_Click);
			// 
			// uiGroupActivation
			// 
			this.uiGroupActivation.Controls.Add(this.lblActivationInstructions);
			this.uiGroupActivation.Controls.Add(this.uiActivationWizard);
			this.uiGroupActivation.Controls.Add(this.lblDBStatus);
			this.uiGroupActivation.Controls.Add(this.lblActivationKey);
			this.uiGroupActivation.Controls.Add(this.lblCurrentKey);
			this.uiGroupActivation.Controls.Add(this.lblNumberOfUsers);
			this.uiGroupActivation.Controls.Add(this.lblMaxUsers);
			this.uiGroupActivation.Controls.Add(this.lblCompanyName);
			this.uiGroupActivation.Controls.Add(this.lblCompany);
			this.uiGroupActivation.Controls.Add(this.lblCompanyContact);
			this.uiGroupActivation.Controls.Add(this.lblContact);
			this.uiGroupActivation.Controls.Add(this.lblCompanyAddress1);
			this.uiGroupActivation.Controls.Add(this.lblAddress1);
			this.uiGroupActivation.Controls.Add(this.lblCompanyAddress2);
			this.uiGroupActivation.Controls.Add(this.lblAddress2);
			this.uiGroupActivation.Controls.Add(this.lblCompanyAddress3);
			this.uiGroupActivation.Controls.Add(this.lblAddress3);
			this.uiGroupActivation.Controls.Add(this.lblCompanyCity);
			this.uiGroupActivation.Controls.Add(this.lblCity);
			this.uiGroupActivation.Controls.Add(this.lblCompanyState);
			this.uiGroupActivation.Controls.Add(this.lblState);
			this.uiGroupActivation.Controls.Add(this.lblCompanyPostalCode);
			this.uiGroupActivation.Controls.Add(this.lblPostalCode);
			this.uiGroupActivation.Controls.Add(this.lblCompanyCountry);
			this.uiGroupActivation.Controls.Add(this.lblCountry);
			this.uiGroupActivation.Controls.Add(this.lblCompanyPhone);
			this.uiGroupActivation.Controls.Add(this.lblPhone);
			this.uiGroupActivation.Controls.Add(this.lblCompanyPhone2);
			this.uiGroupActivation.Controls.Add(this.lblPhone2);
			this.uiGroupActivation.Controls.Add(this.lblCompanyFax);
			this.uiGroupActivation.Controls.Add(this.lblFax);
			this.uiGroupActivation.Controls.Add(this.lblEmailAddress);
			this.uiGroupActivation.Controls.Add(this.lblEmail);
			this.uiGroupActivation.Location = new System.Drawing.Point(8, 6);
			this.uiGroupActivation.Name = "uiGroupActivation";
			this.uiGroupActivation.Size = new System.Drawing.Size(500, 478);
			this.uiGroupActivation.TabIndex = 5;
			this.uiGroupActivation.Text = "uiGroupActivation";
			this.uiGroupActivation.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblActivationInstructions
			// 
			this.lblActivationInstructions.Location = new System.Drawing.Point(10, 18);
			this.lblActivationInstructions.Name = "lblActivationInstructions";
			this.lblActivationInstructions.Size = new System.Drawing.Size(480, 44);
			this.lblActivationInstructions.Text = "lblActivationInstructions";
			// 
			// uiActivationWizard
			// 
			this.uiActivationWizard.Location = new System.Drawing.Point(10, 64);
			this.uiActivationWizard.Name = "uiActivationWizard";
			this.uiActivationWizard.Size = new System.Drawing.Size(160, 23);
			this.uiActivationWizard.TabIndex = 6;
			this.uiActivationWizard.Text = "uiActivationWizard";
			this.uiActivationWizard.VisualStyleManager = this.visualStyleManager1;
			this.uiActivationWizard.Click += new System.EventHandler(this.uiActivationWizard_Click);
			// 
			// lblDBStatus
			// 
			this.lblDBStatus.Location = new System.Drawing.Point(180, 68);
			this.lblDBStatus.Name = "lblDBStatus";
			this.lblDBStatus.Size = new System.Drawing.Size(310, 17);
			this.lblDBStatus.Text = "lblDBStatus";
			// 
			// lblActivationKey
			// 
			this.lblActivationKey.Location = new System.Drawing.Point(10, 96);
			this.lblActivationKey.Name = "lblActivationKey";
			this.lblActivationKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblActivationKey.Size = new System.Drawing.Size(150, 17);
			this.lblActivationKey.Text = "lblActivationKey";
			// 
			// lblCurrentKey
			// 
			this.lblCurrentKey.Location = new System.Drawing.Point(165, 96);
			this.lblCurrentKey.Name = "lblCurrentKey";
			this.lblCurrentKey.Size = new System.Drawing.Size(280, 17);
			this.lblCurrentKey.Text = "lblCurrentKey";
			// 
			// lblNumberOfUsers
			// 
			this.lblNumberOfUsers.Location = new System.Drawing.Point(10, 120);
			this.lblNumberOfUsers.Name = "lblNumberOfUsers";
			this.lblNumberOfUsers.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblNumberOfUsers.Size = new System.Drawing.Size(150, 17);
			this.lblNumberOfUsers.Text = "lblNumberOfUsers";
			// 
			// lblMaxUsers
			// 
			this.lblMaxUsers.Location = new System.Drawing.Point(165, 120);
			this.lblMaxUsers.Name = "lblMaxUsers";
			this.lblMaxUsers.Size = new System.Drawing.Size(280, 17);
			this.lblMaxUsers.Text = "lblMaxUsers";
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.Location = new System.Drawing.Point(10, 144);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyName.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyName.Text = "lblCompanyName";
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(165, 144);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(280, 17);
			this.lblCompany.Text = "lblCompany";
			// 
			// lblCompanyContact
			// 
			this.lblCompanyContact.Location = new System.Drawing.Point(10, 168);
			this.lblCompanyContact.Name = "lblCompanyContact";
			this.lblCompanyContact.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyContact.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyContact.Text = "lblCompanyContact";
			// 
			// lblContact
			// 
			this.lblContact.Location = new System.Drawing.Point(165, 168);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new System.Drawing.Size(280, 17);
			this.lblContact.Text = "lblContact";
			// 
			// lblCompanyAddress1
			// 
			this.lblCompanyAddress1.Location = new System.Drawing.Point(10, 192);
			this.lblCompanyAddress1.Name = "lblCompanyAddress1";
			this.lblCompanyAddress1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyAddress1.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyAddress1.Text = "lblCompanyAddress1";
			// 
			// lblAddress1
			// 
			this.lblAddress1.Location = new System.Drawing.Point(165, 192);
			this.lblAddress1.Name = "lblAddress1";
			this.lblAddress1.Size = new System.Drawing.Size(280, 17);
			this.lblAddress1.Text = "lblAddress1";
			// 
			// lblCompanyAddress2
			// 
			this.lblCompanyAddress2.Location = new System.Drawing.Point(10, 216);
			this.lblCompanyAddress2.Name = "lblCompanyAddress2";
			this.lblCompanyAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyAddress2.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyAddress2.Text = "lblCompanyAddress2";
			// 
			// lblAddress2
			// 
			this.lblAddress2.Location = new System.Drawing.Point(165, 216);
			this.lblAddress2.Name = "lblAddress2";
			this.lblAddress2.Size = new System.Drawing.Size(280, 17);
			this.lblAddress2.Text = "lblAddress2";
			// 
			// lblCompanyAddress3
			// 
			this.lblCompanyAddress3.Location = new System.Drawing.Point(10, 240);
			this.lblCompanyAddress3.Name = "lblCompanyAddress3";
			this.lblCompanyAddress3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyAddress3.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyAddress3.Text = "lblCompanyAddress3";
			// 
			// lblAddress3
			// 
			this.lblAddress3.Location = new System.Drawing.Point(165, 240);
			this.lblAddress3.Name = "lblAddress3";
			this.lblAddress3.Size = new System.Drawing.Size(280, 17);
			this.lblAddress3.Text = "lblAddress3";
			// 
			// lblCompanyCity
			// 
			this.lblCompanyCity.Location = new System.Drawing.Point(10, 264);
			this.lblCompanyCity.Name = "lblCompanyCity";
			this.lblCompanyCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyCity.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyCity.Text = "lblCompanyCity";
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(165, 264);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(280, 17);
			this.lblCity.Text = "lblCity";
			// 
			// lblCompanyState
			// 
			this.lblCompanyState.Location = new System.Drawing.Point(10, 288);
			this.lblCompanyState.Name = "lblCompanyState";
			this.lblCompanyState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyState.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyState.Text = "lblCompanyState";
			// 
			// lblState
			// 
			this.lblState.Location = new System.Drawing.Point(165, 288);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(280, 17);
			this.lblState.Text = "lblState";
			// 
			// lblCompanyPostalCode
			// 
			this.lblCompanyPostalCode.Location = new System.Drawing.Point(10, 312);
			this.lblCompanyPostalCode.Name = "lblCompanyPostalCode";
			this.lblCompanyPostalCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyPostalCode.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyPostalCode.Text = "lblCompanyPostalCode";
			// 
			// lblPostalCode
			// 
			this.lblPostalCode.Location = new System.Drawing.Point(165, 312);
			this.lblPostalCode.Name = "lblPostalCode";
			this.lblPostalCode.Size = new System.Drawing.Size(280, 17);
			this.lblPostalCode.Text = "lblPostalCode";
			// 
			// lblCompanyCountry
			// 
			this.lblCompanyCountry.Location = new System.Drawing.Point(10, 336);
			this.lblCompanyCountry.Name = "lblCompanyCountry";
			this.lblCompanyCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyCountry.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyCountry.Text = "lblCompanyCountry";
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(165, 336);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(280, 17);
			this.lblCountry.Text = "lblCountry";
			// 
			// lblCompanyPhone
			// 
			this.lblCompanyPhone.Location = new System.Drawing.Point(10, 360);
			this.lblCompanyPhone.Name = "lblCompanyPhone";
			this.lblCompanyPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyPhone.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyPhone.Text = "lblCompanyPhone";
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(165, 360);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(280, 17);
			this.lblPhone.Text = "lblPhone";
			// 
			// lblCompanyPhone2
			// 
			this.lblCompanyPhone2.Location = new System.Drawing.Point(10, 384);
			this.lblCompanyPhone2.Name = "lblCompanyPhone2";
			this.lblCompanyPhone2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyPhone2.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyPhone2.Text = "lblCompanyPhone2";
			// 
			// lblPhone2
			// 
			this.lblPhone2.Location = new System.Drawing.Point(165, 384);
			this.lblPhone2.Name = "lblPhone2";
			this.lblPhone2.Size = new System.Drawing.Size(280, 17);
			this.lblPhone2.Text = "lblPhone2";
			// 
			// lblCompanyFax
			// 
			this.lblCompanyFax.Location = new System.Drawing.Point(10, 408);
			this.lblCompanyFax.Name = "lblCompanyFax";
			this.lblCompanyFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCompanyFax.Size = new System.Drawing.Size(150, 17);
			this.lblCompanyFax.Text = "lblCompanyFax";
			// 
			// lblFax
			// 
			this.lblFax.Location = new System.Drawing.Point(165, 408);
			this.lblFax.Name = "lblFax";
			this.lblFax.Size = new System.Drawing.Size(280, 17);
			this.lblFax.Text = "lblFax";
			// 
			// lblEmailAddress
			// 
			this.lblEmailAddress.Location = new System.Drawing.Point(10, 432);
			this.lblEmailAddress.Name = "lblEmailAddress";
			this.lblEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblEmailAddress.Size = new System.Drawing.Size(150, 17);
			this.lblEmailAddress.Text = "lblEmailAddress";
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(165, 432);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(280, 17);
			this.lblEmail.Text = "lblEmail";
			// 
			// uiGroupUsers
			// 
			this.uiGroupUsers.Controls.Add(this.gridUserList);
			this.uiGroupUsers.Controls.Add(this.uiResetPassword);
			this.uiGroupUsers.Location = new System.Drawing.Point(514, 6);
			this.uiGroupUsers.Name = "uiGroupUsers";
			this.uiGroupUsers.Size = new System.Drawing.Size(300, 478);
			this.uiGroupUsers.TabIndex = 7;
			this.uiGroupUsers.Text = "uiGroupUsers";
			this.uiGroupUsers.VisualStyleManager = this.visualStyleManager1;
			// 
			// gridUserList
			// 
			this.gridUserList.Location = new System.Drawing.Point(8, 18);
			this.gridUserList.Name = "gridUserList";
			this.gridUserList.Size = new System.Drawing.Size(284, 420);
			this.gridUserList.TabIndex = 8;
			this.gridUserList.VisualStyleManager = this.visualStyleManager1;
			this.gridUserList.SelectionChanged += new System.EventHandler(this.gridUserList_SelectionChanged);
			this.gridUserList.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.gridUserList_RowDoubleClick);
			// 
			// uiResetPassword
			// 
			this.uiResetPassword.Location = new System.Drawing.Point(172, 446);
			this.uiResetPassword.Name = "uiResetPassword";
			this.uiResetPassword.Size = new System.Drawing.Size(120, 23);
			this.uiResetPassword.TabIndex = 9;
			this.uiResetPassword.Text = "uiResetPassword";
			this.uiResetPassword.VisualStyleManager = this.visualStyleManager1;
			this.uiResetPassword.Click += new System.EventHandler(this.uiResetPassword_Click);
			// 
			// uiGroupConnection
			// 
			this.uiGroupConnection.Controls.Add(this.lblConnectionInstructions);
			this.uiGroupConnection.Controls.Add(this.uiConnectionWizard);
			this.uiGroupConnection.Controls.Add(this.uiResetDatabasePassword);
			this.uiGroupConnection.Controls.Add(this.lblConnectionSettingsTitle);
			this.uiGroupConnection.Controls.Add(this.lblConnectServerNameLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectServerName);
			this.uiGroupConnection.Controls.Add(this.lblConnectRemoteLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectRemote);
			this.uiGroupConnection.Controls.Add(this.lblConnectPortLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectPort);
			this.uiGroupConnection.Controls.Add(this.lblConnectAuthenticationLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectAuthentication);
			this.uiGroupConnection.Controls.Add(this.lblConnectDBPasswordLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectDBPassword);
			this.uiGroupConnection.Controls.Add(this.lblConnectDBNameLabel);
			this.uiGroupConnection.Controls.Add(this.lblConnectDBName);
			this.uiGroupConnection.Controls.Add(this.uiPrintConnectionSettings);
			this.uiGroupConnection.Location = new System.Drawing.Point(8, 6);
			this.uiGroupConnection.Name = "uiGroupConnection";
			this.uiGroupConnection.Size = new System.Drawing.Size(806, 478);
			this.uiGroupConnection.TabIndex = 10;
			this.uiGroupConnection.Text = "uiGroupConnection";
			this.uiGroupConnection.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblConnectionInstructions
			// 
			this.lblConnectionInstructions.Location = new System.Drawing.Point(10, 18);
			this.lblConnectionInstructions.Name = "lblConnectionInstructions";
			this.lblConnectionInstructions.Size = new System.Drawing.Size(786, 44);
			this.lblConnectionInstructions.Text = "lblConnectionInstructions";
			// 
			// uiConnectionWizard
			// 
			this.uiConnectionWizard.Location = new System.Drawing.Point(10, 64);
			this.uiConnectionWizard.Name = "uiConnectionWizard";
			this.uiConnectionWizard.Size = new System.Drawing.Size(180, 23);
			this.uiConnectionWizard.TabIndex = 11;
			this.uiConnectionWizard.Text = "uiConnectionWizard";
			this.uiConnectionWizard.VisualStyleManager = this.visualStyleManager1;
			this.uiConnectionWizard.Click += new System.EventHandler(this.uiConnectionWizard_Click);
			// 
			// uiResetDatabasePassword
			// 
			this.uiResetDatabasePassword.Location = new System.Drawing.Point(200, 64);
			this.uiResetDatabasePassword.Name = "uiResetDatabasePassword";
			this.uiResetDatabasePassword.Size = new System.Drawing.Size(180, 23);
			this.uiResetDatabasePassword.TabIndex = 12;
			this.uiResetDatabasePassword.Text = "uiResetDatabasePassword";
			this.uiResetDatabasePassword.VisualStyleManager = this.visualStyleManager1;
			this.uiResetDatabasePassword.Click += new System.EventHandler(this.uiResetDatabasePassword_Click);
			// 
			// lblConnectionSettingsTitle
			// 
			this.lblConnectionSettingsTitle.Location = new System.Drawing.Point(10, 104);
			this.lblConnectionSettingsTitle.Name = "lblConnectionSettingsTitle";
			this.lblConnectionSettingsTitle.Size = new System.Drawing.Size(786, 17);
			this.lblConnectionSettingsTitle.Text = "lblConnectionSettingsTitle";
			// 
			// lblConnectServerNameLabel
			// 
			this.lblConnectServerNameLabel.Location = new System.Drawing.Point(10, 128);
			this.lblConnectServerNameLabel.Name = "lblConnectServerNameLabel";
			this.lblConnectServerNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectServerNameLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectServerNameLabel.Text = "lblConnectServerNameLabel";
			// 
			// lblConnectServerName
			// 
			this.lblConnectServerName.Location = new System.Drawing.Point(165, 128);
			this.lblConnectServerName.Name = "lblConnectServerName";
			this.lblConnectServerName.Size = new System.Drawing.Size(280, 17);
			this.lblConnectServerName.Text = "lblConnectServerName";
			// 
			// lblConnectRemoteLabel
			// 
			this.lblConnectRemoteLabel.Location = new System.Drawing.Point(10, 152);
			this.lblConnectRemoteLabel.Name = "lblConnectRemoteLabel";
			this.lblConnectRemoteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectRemoteLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectRemoteLabel.Text = "lblConnectRemoteLabel";
			// 
			// lblConnectRemote
			// 
			this.lblConnectRemote.Location = new System.Drawing.Point(165, 152);
			this.lblConnectRemote.Name = "lblConnectRemote";
			this.lblConnectRemote.Size = new System.Drawing.Size(280, 17);
			this.lblConnectRemote.Text = "lblConnectRemote";
			// 
			// lblConnectPortLabel
			// 
			this.lblConnectPortLabel.Location = new System.Drawing.Point(10, 176);
			this.lblConnectPortLabel.Name = "lblConnectPortLabel";
			this.lblConnectPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectPortLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectPortLabel.Text = "lblConnectPortLabel";
			// 
			// lblConnectPort
			// 
			this.lblConnectPort.Location = new System.Drawing.Point(165, 176);
			this.lblConnectPort.Name = "lblConnectPort";
			this.lblConnectPort.Size = new System.Drawing.Size(280, 17);
			this.lblConnectPort.Text = "lblConnectPort";
			// 
			// lblConnectAuthenticationLabel
			// 
			this.lblConnectAuthenticationLabel.Location = new System.Drawing.Point(10, 200);
			this.lblConnectAuthenticationLabel.Name = "lblConnectAuthenticationLabel";
			this.lblConnectAuthenticationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectAuthenticationLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectAuthenticationLabel.Text = "lblConnectAuthenticationLabel";
			// 
			// lblConnectAuthentication
			// 
			this.lblConnectAuthentication.Location = new System.Drawing.Point(165, 200);
			this.lblConnectAuthentication.Name = "lblConnectAuthentication";
			this.lblConnectAuthentication.Size = new System.Drawing.Size(280, 17);
			this.lblConnectAuthentication.Text = "lblConnectAuthentication";
			// 
			// lblConnectDBPasswordLabel
			// 
			this.lblConnectDBPasswordLabel.Location = new System.Drawing.Point(10, 224);
			this.lblConnectDBPasswordLabel.Name = "lblConnectDBPasswordLabel";
			this.lblConnectDBPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectDBPasswordLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectDBPasswordLabel.Text = "lblConnectDBPasswordLabel";
			// 
			// lblConnectDBPassword
			// 
			this.lblConnectDBPassword.Location = new System.Drawing.Point(165, 224);
			this.lblConnectDBPassword.Name = "lblConnectDBPassword";
			this.lblConnectDBPassword.Size = new System.Drawing.Size(280, 17);
			this.lblConnectDBPassword.Text = "lblConnectDBPassword";
			// 
			// lblConnectDBNameLabel
			// 
			this.lblConnectDBNameLabel.Location = new System.Drawing.Point(10, 248);
			this.lblConnectDBNameLabel.Name = "lblConnectDBNameLabel";
			this.lblConnectDBNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblConnectDBNameLabel.Size = new System.Drawing.Size(150, 17);
			this.lblConnectDBNameLabel.Text = "lblConnectDBNameLabel";
			// 
			// lblConnectDBName
			// 
			this.lblConnectDBName.Location = new System.Drawing.Point(165, 248);
			this.lblConnectDBName.Name = "lblConnectDBName";
			this.lblConnectDBName.Size = new System.Drawing.Size(280, 17);
			this.lblConnectDBName.Text = "lblConnectDBName";
			// 
			// uiPrintConnectionSettings
			// 
			this.uiPrintConnectionSettings.Location = new System.Drawing.Point(165, 280);
			this.uiPrintConnectionSettings.Name = "uiPrintConnectionSettings";
			this.uiPrintConnectionSettings.Size = new System.Drawing.Size(180, 23);
			this.uiPrintConnectionSettings.TabIndex = 13;
			this.uiPrintConnectionSettings.Text = "uiPrintConnectionSettings";
			this.uiPrintConnectionSettings.VisualStyleManager = this.visualStyleManager1;
			this.uiPrintConnectionSettings.Click += new System.EventHandler(this.uiPrintConnectionSettings_Click);
			// 
			// uiGroupSQLServer
			// 
			this.uiGroupSQLServer.Controls.Add(this.uiRestartSQLServer);
			this.uiGroupSQLServer.Location = new System.Drawing.Point(8, 6);
			this.uiGroupSQLServer.Name = "uiGroupSQLServer";
			this.uiGroupSQLServer.Size = new System.Drawing.Size(806, 52);
			this.uiGroupSQLServer.TabIndex = 14;
			this.uiGroupSQLServer.Text = "uiGroupSQLServer";
			this.uiGroupSQLServer.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiRestartSQLServer
			// 
			this.uiRestartSQLServer.Location = new System.Drawing.Point(10, 20);
			this.uiRestartSQLServer.Name = "uiRestartSQLServer";
			this.uiRestartSQLServer.Size = new System.Drawing.Size(120, 23);
			this.uiRestartSQLServer.TabIndex = 15;
			this.uiRestartSQLServer.Text = "uiRestartSQLServer";
			this.uiRestartSQLServer.VisualStyleManager = this.visualStyleManager1;
			this.uiRestartSQLServer.Click += new System.EventHandler(this.uiRestartSQLServer_Click);
			// 
			// uiGroupDatabase
			// 
			this.uiGroupDatabase.Controls.Add(this.lblDatabaseInstructions);
			this.uiGroupDatabase.Controls.Add(this.lblDatabaseStatusLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDatabaseStatus);
			this.uiGroupDatabase.Controls.Add(this.lblDataFolderLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDataFolder);
			this.uiGroupDatabase.Controls.Add(this.lblBackupFolderLabel);
			this.uiGroupDatabase.Controls.Add(this.lblBackupFolder);
			this.uiGroupDatabase.Controls.Add(this.lblDataFileNameLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDataFileName);
			this.uiGroupDatabase.Controls.Add(this.lblUserAccessModeLabel);
			this.uiGroupDatabase.Controls.Add(this.lblUserAccessMode);
			this.uiGroupDatabase.Controls.Add(this.lblDataFileSizeLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDataFileSize);
			this.uiGroupDatabase.Controls.Add(this.lblDataLogFileSizeLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDataLogFileSize);
			this.uiGroupDatabase.Controls.Add(this.lblDatabaseVersionLabel);
			this.uiGroupDatabase.Controls.Add(this.lblDatabaseVersion);
			this.uiGroupDatabase.Controls.Add(this.uiCreateDatabase);
			this.uiGroupDatabase.Controls.Add(this.uiAttachDatabase);
			this.uiGroupDatabase.Controls.Add(this.uiDetachDatabase);
			this.uiGroupDatabase.Controls.Add(this.uiBringOnline);
			this.uiGroupDatabase.Controls.Add(this.uiBringOffline);
			this.uiGroupDatabase.Controls.Add(this.uiSingleUserMode);
			this.uiGroupDatabase.Controls.Add(this.uiMultiUserMode);
			this.uiGroupDatabase.Controls.Add(this.uiRestrictedMode);
			this.uiGroupDatabase.Location = new System.Drawing.Point(8, 62);
			this.uiGroupDatabase.Name = "uiGroupDatabase";
			this.uiGroupDatabase.Size = new System.Drawing.Size(806, 350);
			this.uiGroupDatabase.TabIndex = 16;
			this.uiGroupDatabase.Text = "uiGroupDatabase";
			this.uiGroupDatabase.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblDatabaseInstructions
			// 
			this.lblDatabaseInstructions.Location = new System.Drawing.Point(10, 18);
			this.lblDatabaseInstructions.Name = "lblDatabaseInstructions";
			this.lblDatabaseInstructions.Size = new System.Drawing.Size(786, 44);
			this.lblDatabaseInstructions.Text = "lblDatabaseInstructions";
			// 
			// lblDatabaseStatusLabel
			// 
			this.lblDatabaseStatusLabel.Location = new System.Drawing.Point(10, 66);
			this.lblDatabaseStatusLabel.Name = "lblDatabaseStatusLabel";
			this.lblDatabaseStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDatabaseStatusLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDatabaseStatusLabel.Text = "lblDatabaseStatusLabel";
			// 
			// lblDatabaseStatus
			// 
			this.lblDatabaseStatus.Location = new System.Drawing.Point(165, 66);
			this.lblDatabaseStatus.Name = "lblDatabaseStatus";
			this.lblDatabaseStatus.Size = new System.Drawing.Size(300, 17);
			this.lblDatabaseStatus.Text = "lblDatabaseStatus";
			// 
			// lblDataFolderLabel
			// 
			this.lblDataFolderLabel.Location = new System.Drawing.Point(10, 90);
			this.lblDataFolderLabel.Name = "lblDataFolderLabel";
			this.lblDataFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDataFolderLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDataFolderLabel.Text = "lblDataFolderLabel";
			// 
			// lblDataFolder
			// 
			this.lblDataFolder.Location = new System.Drawing.Point(165, 90);
			this.lblDataFolder.Name = "lblDataFolder";
			this.lblDataFolder.Size = new System.Drawing.Size(300, 17);
			this.lblDataFolder.Text = "lblDataFolder";
			// 
			// lblBackupFolderLabel
			// 
			this.lblBackupFolderLabel.Location = new System.Drawing.Point(10, 114);
			this.lblBackupFolderLabel.Name = "lblBackupFolderLabel";
			this.lblBackupFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupFolderLabel.Size = new System.Drawing.Size(150, 17);
			this.lblBackupFolderLabel.Text = "lblBackupFolderLabel";
			// 
			// lblBackupFolder
			// 
			this.lblBackupFolder.Location = new System.Drawing.Point(165, 114);
			this.lblBackupFolder.Name = "lblBackupFolder";
			this.lblBackupFolder.Size = new System.Drawing.Size(300, 17);
			this.lblBackupFolder.Text = "lblBackupFolder";
			// 
			// lblDataFileNameLabel
			// 
			this.lblDataFileNameLabel.Location = new System.Drawing.Point(10, 138);
			this.lblDataFileNameLabel.Name = "lblDataFileNameLabel";
			this.lblDataFileNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDataFileNameLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDataFileNameLabel.Text = "lblDataFileNameLabel";
			// 
			// lblDataFileName
			// 
			this.lblDataFileName.Location = new System.Drawing.Point(165, 138);
			this.lblDataFileName.Name = "lblDataFileName";
			this.lblDataFileName.Size = new System.Drawing.Size(300, 17);
			this.lblDataFileName.Text = "lblDataFileName";
			// 
			// lblUserAccessModeLabel
			// 
			this.lblUserAccessModeLabel.Location = new System.Drawing.Point(10, 162);
			this.lblUserAccessModeLabel.Name = "lblUserAccessModeLabel";
			this.lblUserAccessModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblUserAccessModeLabel.Size = new System.Drawing.Size(150, 17);
			this.lblUserAccessModeLabel.Text = "lblUserAccessModeLabel";
			// 
			// lblUserAccessMode
			// 
			this.lblUserAccessMode.Location = new System.Drawing.Point(165, 162);
			this.lblUserAccessMode.Name = "lblUserAccessMode";
			this.lblUserAccessMode.Size = new System.Drawing.Size(300, 17);
			this.lblUserAccessMode.Text = "lblUserAccessMode";
			// 
			// lblDataFileSizeLabel
			// 
			this.lblDataFileSizeLabel.Location = new System.Drawing.Point(10, 186);
			this.lblDataFileSizeLabel.Name = "lblDataFileSizeLabel";
			this.lblDataFileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDataFileSizeLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDataFileSizeLabel.Text = "lblDataFileSizeLabel";
			// 
			// lblDataFileSize
			// 
			this.lblDataFileSize.Location = new System.Drawing.Point(165, 186);
			this.lblDataFileSize.Name = "lblDataFileSize";
			this.lblDataFileSize.Size = new System.Drawing.Size(300, 17);
			this.lblDataFileSize.Text = "lblDataFileSize";
			// 
			// lblDataLogFileSizeLabel
			// 
			this.lblDataLogFileSizeLabel.Location = new System.Drawing.Point(10, 210);
			this.lblDataLogFileSizeLabel.Name = "lblDataLogFileSizeLabel";
			this.lblDataLogFileSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDataLogFileSizeLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDataLogFileSizeLabel.Text = "lblDataLogFileSizeLabel";
			// 
			// lblDataLogFileSize
			// 
			this.lblDataLogFileSize.Location = new System.Drawing.Point(165, 210);
			this.lblDataLogFileSize.Name = "lblDataLogFileSize";
			this.lblDataLogFileSize.Size = new System.Drawing.Size(300, 17);
			this.lblDataLogFileSize.Text = "lblDataLogFileSize";
			// 
			// lblDatabaseVersionLabel
			// 
			this.lblDatabaseVersionLabel.Location = new System.Drawing.Point(10, 234);
			this.lblDatabaseVersionLabel.Name = "lblDatabaseVersionLabel";
			this.lblDatabaseVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDatabaseVersionLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDatabaseVersionLabel.Text = "lblDatabaseVersionLabel";
			// 
			// lblDatabaseVersion
			// 
			this.lblDatabaseVersion.Location = new System.Drawing.Point(165, 234);
			this.lblDatabaseVersion.Name = "lblDatabaseVersion";
			this.lblDatabaseVersion.Size = new System.Drawing.Size(300, 17);
			this.lblDatabaseVersion.Text = "lblDatabaseVersion";
			// 
			// uiCreateDatabase
			// 
			this.uiCreateDatabase.Location = new System.Drawing.Point(620, 66);
			this.uiCreateDatabase.Name = "uiCreateDatabase";
			this.uiCreateDatabase.Size = new System.Drawing.Size(176, 26);
			this.uiCreateDatabase.TabIndex = 17;
			this.uiCreateDatabase.Text = "uiCreateDatabase";
			this.uiCreateDatabase.VisualStyleManager = this.visualStyleManager1;
			this.uiCreateDatabase.Click += new System.EventHandler(this.uiCreateDatabase_Click);
			// 
			// uiAttachDatabase
			// 
			this.uiAttachDatabase.Location = new System.Drawing.Point(620, 100);
			this.uiAttachDatabase.Name = "uiAttachDatabase";
			this.uiAttachDatabase.Size = new System.Drawing.Size(176, 26);
			this.uiAttachDatabase.TabIndex = 18;
			this.uiAttachDatabase.Text = "uiAttachDatabase";
			this.uiAttachDatabase.VisualStyleManager = this.visualStyleManager1;
			this.uiAttachDatabase.Click += new System.EventHandler(this.uiAttachDatabase_Click);
			// 
			// uiDetachDatabase
			// 
			this.uiDetachDatabase.Location = new System.Drawing.Point(620, 134);
			this.uiDetachDatabase.Name = "uiDetachDatabase";
			this.uiDetachDatabase.Size = new System.Drawing.Size(176, 26);
			this.uiDetachDatabase.TabIndex = 19;
			this.uiDetachDatabase.Text = "uiDetachDatabase";
			this.uiDetachDatabase.VisualStyleManager = this.visualStyleManager1;
			this.uiDetachDatabase.Click += new System.EventHandler(this.uiDetachDatabase_Click);
			// 
			// uiBringOnline
			// 
			this.uiBringOnline.Location = new System.Drawing.Point(620, 168);
			this.uiBringOnline.Name = "uiBringOnline";
			this.uiBringOnline.Size = new System.Drawing.Size(176, 26);
			this.uiBringOnline.TabIndex = 20;
			this.uiBringOnline.Text = "uiBringOnline";
			this.uiBringOnline.VisualStyleManager = this.visualStyleManager1;
			this.uiBringOnline.Click += new System.EventHandler(this.uiBringOnline_Click);
			// 
			// uiBringOffline
			// 
			this.uiBringOffline.Location = new System.Drawing.Point(620, 202);
			this.uiBringOffline.Name = "uiBringOffline";
			this.uiBringOffline.Size = new System.Drawing.Size(176, 26);
			this.uiBringOffline.TabIndex = 21;
			this.uiBringOffline.Text = "uiBringOffline";
			this.uiBringOffline.VisualStyleManager = this.visualStyleManager1;
			this.uiBringOffline.Click += new System.EventHandler(this.uiBringOffline_Click);
			// 
			// uiSingleUserMode
			// 
			this.uiSingleUserMode.Location = new System.Drawing.Point(620, 236);
			this.uiSingleUserMode.Name = "uiSingleUserMode";
			this.uiSingleUserMode.Size = new System.Drawing.Size(176, 26);
			this.uiSingleUserMode.TabIndex = 22;
			this.uiSingleUserMode.Text = "uiSingleUserMode";
			this.uiSingleUserMode.VisualStyleManager = this.visualStyleManager1;
			this.uiSingleUserMode.Click += new System.EventHandler(this.uiSingleUserMode_Click);
			// 
			// uiMultiUserMode
			// 
			this.uiMultiUserMode.Location = new System.Drawing.Point(620, 270);
			this.uiMultiUserMode.Name = "uiMultiUserMode";
			this.uiMultiUserMode.Size = new System.Drawing.Size(176, 26);
			this.uiMultiUserMode.TabIndex = 23;
			this.uiMultiUserMode.Text = "uiMultiUserMode";
			this.uiMultiUserMode.VisualStyleManager = this.visualStyleManager1;
			this.uiMultiUserMode.Click += new System.EventHandler(this.uiMultiUserMode_Click);
			// 
			// uiRestrictedMode
			// 
			this.uiRestrictedMode.Location = new System.Drawing.Point(620, 304);
			this.uiRestrictedMode.Name = "uiRestrictedMode";
			this.uiRestrictedMode.Size = new System.Drawing.Size(176, 26);
			this.uiRestrictedMode.TabIndex = 24;
			this.uiRestrictedMode.Text = "uiRestrictedMode";
			this.uiRestrictedMode.VisualStyleManager = this.visualStyleManager1;
			this.uiRestrictedMode.Click += new System.EventHandler(this.uiRestrictedMode_Click);
			// 
			// uiGroupDocuments
			// 
			this.uiGroupDocuments.Controls.Add(this.lblDocumentFolderLabel);
			this.uiGroupDocuments.Controls.Add(this.lblDocumentFolder);
			this.uiGroupDocuments.Controls.Add(this.uiChangeDocumentsFolder);
			this.uiGroupDocuments.Location = new System.Drawing.Point(8, 416);
			this.uiGroupDocuments.Name = "uiGroupDocuments";
			this.uiGroupDocuments.Size = new System.Drawing.Size(806, 68);
			this.uiGroupDocuments.TabIndex = 25;
			this.uiGroupDocuments.Text = "uiGroupDocuments";
			this.uiGroupDocuments.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblDocumentFolderLabel
			// 
			this.lblDocumentFolderLabel.Location = new System.Drawing.Point(10, 22);
			this.lblDocumentFolderLabel.Name = "lblDocumentFolderLabel";
			this.lblDocumentFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblDocumentFolderLabel.Size = new System.Drawing.Size(150, 17);
			this.lblDocumentFolderLabel.Text = "lblDocumentFolderLabel";
			// 
			// lblDocumentFolder
			// 
			this.lblDocumentFolder.Location = new System.Drawing.Point(165, 22);
			this.lblDocumentFolder.Name = "lblDocumentFolder";
			this.lblDocumentFolder.Size = new System.Drawing.Size(440, 17);
			this.lblDocumentFolder.Text = "lblDocumentFolder";
			// 
			// uiChangeDocumentsFolder
			// 
			this.uiChangeDocumentsFolder.Location = new System.Drawing.Point(620, 18);
			this.uiChangeDocumentsFolder.Name = "uiChangeDocumentsFolder";
			this.uiChangeDocumentsFolder.Size = new System.Drawing.Size(176, 26);
			this.uiChangeDocumentsFolder.TabIndex = 26;
			this.uiChangeDocumentsFolder.Text = "uiChangeDocumentsFolder";
			this.uiChangeDocumentsFolder.VisualStyleManager = this.visualStyleManager1;
			this.uiChangeDocumentsFolder.Click += new System.EventHandler(this.uiChangeDocumentsFolder_Click);
			// 
			// uiGroupBackupSchedule
			// 
			this.uiGroupBackupSchedule.Controls.Add(this.lblInstructionsBackup);
			this.uiGroupBackupSchedule.Controls.Add(this.lblServerBackupFolder);
			this.uiGroupBackupSchedule.Controls.Add(this.editBoxBackupFolder);
			this.uiGroupBackupSchedule.Controls.Add(this.uiFolderBrowse);
			this.uiGroupBackupSchedule.Controls.Add(this.lblBackupSchedule);
			this.uiGroupBackupSchedule.Controls.Add(this.uiComboBackupSchedule);
			this.uiGroupBackupSchedule.Controls.Add(this.lblBackupDay);
			this.uiGroupBackupSchedule.Controls.Add(this.uiComboBackupDay);
			this.uiGroupBackupSchedule.Controls.Add(this.lblBackupTime);
			this.uiGroupBackupSchedule.Controls.Add(this.uiComboBackupTime);
			this.uiGroupBackupSchedule.Controls.Add(this.lblKeepFor);
			this.uiGroupBackupSchedule.Controls.Add(this.uiComboKeepBKFor);
			this.uiGroupBackupSchedule.Controls.Add(this.uiSaveBackupSchedule);
			this.uiGroupBackupSchedule.Controls.Add(this.uiBackupNow);
			this.uiGroupBackupSchedule.Location = new System.Drawing.Point(8, 6);
			this.uiGroupBackupSchedule.Name = "uiGroupBackupSchedule";
			this.uiGroupBackupSchedule.Size = new System.Drawing.Size(400, 300);
			this.uiGroupBackupSchedule.TabIndex = 27;
			this.uiGroupBackupSchedule.Text = "uiGroupBackupSchedule";
			this.uiGroupBackupSchedule.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblInstructionsBackup
			// 
			this.lblInstructionsBackup.Location = new System.Drawing.Point(10, 18);
			this.lblInstructionsBackup.Name = "lblInstructionsBackup";
			this.lblInstructionsBackup.Size = new System.Drawing.Size(380, 44);
			this.lblInstructionsBackup.Text = "lblInstructionsBackup";
			// 
			// lblServerBackupFolder
			// 
			this.lblServerBackupFolder.Location = new System.Drawing.Point(10, 66);
			this.lblServerBackupFolder.Name = "lblServerBackupFolder";
			this.lblServerBackupFolder.Size = new System.Drawing.Size(380, 17);
			this.lblServerBackupFolder.Text = "lblServerBackupFolder";
			// 
			// editBoxBackupFolder
			// 
			this.editBoxBackupFolder.Location = new System.Drawing.Point(10, 86);
			this.editBoxBackupFolder.Name = "editBoxBackupFolder";
			this.editBoxBackupFolder.ReadOnly = true;
			this.editBoxBackupFolder.Size = new System.Drawing.Size(340, 20);
			this.editBoxBackupFolder.TabIndex = 28;
			this.editBoxBackupFolder.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiFolderBrowse
			// 
			this.uiFolderBrowse.Location = new System.Drawing.Point(356, 84);
			this.uiFolderBrowse.Name = "uiFolderBrowse";
			this.uiFolderBrowse.Text = "...";
			this.uiFolderBrowse.Size = new System.Drawing.Size(34, 23);
			this.uiFolderBrowse.TabIndex = 29;
			this.uiFolderBrowse.VisualStyleManager = this.visualStyleManager1;
			this.uiFolderBrowse.Click += new System.EventHandler(this.uiFolderBrowse_Click);
			// 
			// lblBackupSchedule
			// 
			this.lblBackupSchedule.Location = new System.Drawing.Point(10, 118);
			this.lblBackupSchedule.Name = "lblBackupSchedule";
			this.lblBackupSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupSchedule.Size = new System.Drawing.Size(140, 17);
			this.lblBackupSchedule.Text = "lblBackupSchedule";
			// 
			// uiComboBackupSchedule
			// 
			this.uiComboBackupSchedule.Location = new System.Drawing.Point(155, 116);
			this.uiComboBackupSchedule.Name = "uiComboBackupSchedule";
			this.uiComboBackupSchedule.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboBackupSchedule.Size = new System.Drawing.Size(235, 21);
			this.uiComboBackupSchedule.TabIndex = 30;
			this.uiComboBackupSchedule.VisualStyleManager = this.visualStyleManager1;
			this.uiComboBackupSchedule.SelectedIndexChanged += new System.EventHandler(this.uiComboBackupSchedule_SelectedIndexChanged);
			// 
			// lblBackupDay
			// 
			this.lblBackupDay.Location = new System.Drawing.Point(10, 148);
			this.lblBackupDay.Name = "lblBackupDay";
			this.lblBackupDay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupDay.Size = new System.Drawing.Size(140, 17);
			this.lblBackupDay.Text = "lblBackupDay";
			// 
			// uiComboBackupDay
			// 
			this.uiComboBackupDay.Location = new System.Drawing.Point(155, 146);
			this.uiComboBackupDay.Name = "uiComboBackupDay";
			this.uiComboBackupDay.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboBackupDay.Size = new System.Drawing.Size(235, 21);
			this.uiComboBackupDay.TabIndex = 31;
			this.uiComboBackupDay.VisualStyleManager = this.visualStyleManager1;
			this.uiComboBackupDay.SelectedIndexChanged += new System.EventHandler(this.uiComboBackupDay_SelectedIndexChanged);
			// 
			// lblBackupTime
			// 
			this.lblBackupTime.Location = new System.Drawing.Point(10, 178);
			this.lblBackupTime.Name = "lblBackupTime";
			this.lblBackupTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupTime.Size = new System.Drawing.Size(140, 17);
			this.lblBackupTime.Text = "lblBackupTime";
			// 
			// uiComboBackupTime
			// 
			this.uiComboBackupTime.Location = new System.Drawing.Point(155, 176);
			this.uiComboBackupTime.Name = "uiComboBackupTime";
			this.uiComboBackupTime.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboBackupTime.Size = new System.Drawing.Size(235, 21);
			this.uiComboBackupTime.TabIndex = 32;
			this.uiComboBackupTime.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblKeepFor
			// 
			this.lblKeepFor.Location = new System.Drawing.Point(10, 208);
			this.lblKeepFor.Name = "lblKeepFor";
			this.lblKeepFor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblKeepFor.Size = new System.Drawing.Size(140, 17);
			this.lblKeepFor.Text = "lblKeepFor";
			// 
			// uiComboKeepBKFor
			// 
			this.uiComboKeepBKFor.Location = new System.Drawing.Point(155, 206);
			this.uiComboKeepBKFor.Name = "uiComboKeepBKFor";
			this.uiComboKeepBKFor.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboKeepBKFor.Size = new System.Drawing.Size(235, 21);
			this.uiComboKeepBKFor.TabIndex = 33;
			this.uiComboKeepBKFor.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiSaveBackupSchedule
			// 
			this.uiSaveBackupSchedule.Location = new System.Drawing.Point(270, 246);
			this.uiSaveBackupSchedule.Name = "uiSaveBackupSchedule";
			this.uiSaveBackupSchedule.Size = new System.Drawing.Size(120, 23);
			this.uiSaveBackupSchedule.TabIndex = 34;
			this.uiSaveBackupSchedule.Text = "uiSaveBackupSchedule";
			this.uiSaveBackupSchedule.VisualStyleManager = this.visualStyleManager1;
			this.uiSaveBackupSchedule.Click += new System.EventHandler(this.uiSaveBackupSchedule_Click);
			// 
			// uiBackupNow
			// 
			this.uiBackupNow.Location = new System.Drawing.Point(10, 246);
			this.uiBackupNow.Name = "uiBackupNow";
			this.uiBackupNow.Text = "Backup Now";
			this.uiBackupNow.Size = new System.Drawing.Size(120, 23);
			this.uiBackupNow.TabIndex = 35;
			this.uiBackupNow.VisualStyleManager = this.visualStyleManager1;
			this.uiBackupNow.Click += new System.EventHandler(this.uiBackupNow_Click);
			// 
			// uiGroupBackupService
			// 
			this.uiGroupBackupService.Controls.Add(this.lblBackupServiceStartMode);
			this.uiGroupBackupService.Controls.Add(this.uiComboServiceStartupMode);
			this.uiGroupBackupService.Controls.Add(this.uiStartService);
			this.uiGroupBackupService.Controls.Add(this.uiStopService);
			this.uiGroupBackupService.Controls.Add(this.uiPauseService);
			this.uiGroupBackupService.Controls.Add(this.uiResumeService);
			this.uiGroupBackupService.Controls.Add(this.uiRestartService);
			this.uiGroupBackupService.Location = new System.Drawing.Point(8, 310);
			this.uiGroupBackupService.Name = "uiGroupBackupService";
			this.uiGroupBackupService.Size = new System.Drawing.Size(400, 174);
			this.uiGroupBackupService.TabIndex = 36;
			this.uiGroupBackupService.Text = "uiGroupBackupService";
			this.uiGroupBackupService.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblBackupServiceStartMode
			// 
			this.lblBackupServiceStartMode.Location = new System.Drawing.Point(10, 24);
			this.lblBackupServiceStartMode.Name = "lblBackupServiceStartMode";
			this.lblBackupServiceStartMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblBackupServiceStartMode.Size = new System.Drawing.Size(140, 17);
			this.lblBackupServiceStartMode.Text = "lblBackupServiceStartMode";
			// 
			// uiComboServiceStartupMode
			// 
			this.uiComboServiceStartupMode.Location = new System.Drawing.Point(155, 22);
			this.uiComboServiceStartupMode.Name = "uiComboServiceStartupMode";
			this.uiComboServiceStartupMode.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.uiComboServiceStartupMode.Size = new System.Drawing.Size(235, 21);
			this.uiComboServiceStartupMode.TabIndex = 37;
			this.uiComboServiceStartupMode.VisualStyleManager = this.visualStyleManager1;
			this.uiComboServiceStartupMode.SelectedIndexChanged += new System.EventHandler(this.uiComboServiceStartupMode_SelectedIndexChanged);
			// 
			// uiStartService
			// 
			this.uiStartService.Location = new System.Drawing.Point(10, 60);
			this.uiStartService.Name = "uiStartService";
			this.uiStartService.Size = new System.Drawing.Size(120, 26);
			this.uiStartService.TabIndex = 38;
			this.uiStartService.Text = "uiStartService";
			this.uiStartService.VisualStyleManager = this.visualStyleManager1;
			this.uiStartService.Click += new System.EventHandler(this.uiStartService_Click);
			// 
			// uiStopService
			// 
			this.uiStopService.Location = new System.Drawing.Point(137, 60);
			this.uiStopService.Name = "uiStopService";
			this.uiStopService.Size = new System.Drawing.Size(120, 26);
			this.uiStopService.TabIndex = 39;
			this.uiStopService.Text = "uiStopService";
			this.uiStopService.VisualStyleManager = this.visualStyleManager1;
			this.uiStopService.Click += new System.EventHandler(this.uiStopService_Click);
			// 
			// uiPauseService
			// 
			this.uiPauseService.Location = new System.Drawing.Point(264, 60);
			this.uiPauseService.Name = "uiPauseService";
			this.uiPauseService.Size = new System.Drawing.Size(120, 26);
			this.uiPauseService.TabIndex = 40;
			this.uiPauseService.Text = "uiPauseService";
			this.uiPauseService.VisualStyleManager = this.visualStyleManager1;
			this.uiPauseService.Click += new System.EventHandler(this.uiPauseService_Click);
			// 
			// uiResumeService
			// 
			this.uiResumeService.Location = new System.Drawing.Point(10, 94);
			this.uiResumeService.Name = "uiResumeService";
			this.uiResumeService.Size = new System.Drawing.Size(120, 26);
			this.uiResumeService.TabIndex = 41;
			this.uiResumeService.Text = "uiResumeService";
			this.uiResumeService.VisualStyleManager = this.visualStyleManager1;
			this.uiResumeService.Click += new System.EventHandler(this.uiResumeService_Click);
			// 
			// uiRestartService
			// 
			this.uiRestartService.Location = new System.Drawing.Point(137, 94);
			this.uiRestartService.Name = "uiRestartService";
			this.uiRestartService.Size = new System.Drawing.Size(120, 26);
			this.uiRestartService.TabIndex = 42;
			this.uiRestartService.Text = "uiRestartService";
			this.uiRestartService.VisualStyleManager = this.visualStyleManager1;
			this.uiRestartService.Click += new System.EventHandler(this.uiRestartService_Click);
			// 
			// uiGroupRestore
			// 
			this.uiGroupRestore.Controls.Add(this.lblInstructionsRestore);
			this.uiGroupRestore.Controls.Add(this.gridBackupsToRestore);
			this.uiGroupRestore.Controls.Add(this.uiRestrictedUser);
			this.uiGroupRestore.Controls.Add(this.uiMultiUser);
			this.uiGroupRestore.Controls.Add(this.uiRestoreToPoint);
			this.uiGroupRestore.Controls.Add(this.uiRemoveOldBackupFiles);
			this.uiGroupRestore.Location = new System.Drawing.Point(414, 6);
			this.uiGroupRestore.Name = "uiGroupRestore";
			this.uiGroupRestore.Size = new System.Drawing.Size(400, 478);
			this.uiGroupRestore.TabIndex = 43;
			this.uiGroupRestore.Text = "uiGroupRestore";
			this.uiGroupRestore.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblInstructionsRestore
			// 
			this.lblInstructionsRestore.Location = new System.Drawing.Point(10, 18);
			this.lblInstructionsRestore.Name = "lblInstructionsRestore";
			this.lblInstructionsRestore.Size = new System.Drawing.Size(380, 44);
			this.lblInstructionsRestore.Text = "lblInstructionsRestore";
			// 
			// gridBackupsToRestore
			// 
			this.gridBackupsToRestore.Location = new System.Drawing.Point(10, 66);
			this.gridBackupsToRestore.Name = "gridBackupsToRestore";
			this.gridBackupsToRestore.Size = new System.Drawing.Size(380, 300);
			this.gridBackupsToRestore.TabIndex = 44;
			this.gridBackupsToRestore.VisualStyleManager = this.visualStyleManager1;
			this.gridBackupsToRestore.SelectionChanged += new System.EventHandler(this.gridBackupsToRestore_SelectionChanged);
			// 
			// uiRestrictedUser
			// 
			this.uiRestrictedUser.Location = new System.Drawing.Point(10, 376);
			this.uiRestrictedUser.Name = "uiRestrictedUser";
			this.uiRestrictedUser.Size = new System.Drawing.Size(185, 26);
			this.uiRestrictedUser.TabIndex = 45;
			this.uiRestrictedUser.Text = "uiRestrictedUser";
			this.uiRestrictedUser.VisualStyleManager = this.visualStyleManager1;
			this.uiRestrictedUser.Click += new System.EventHandler(this.uiRestrictedUser_Click);
			// 
			// uiMultiUser
			// 
			this.uiMultiUser.Location = new System.Drawing.Point(205, 376);
			this.uiMultiUser.Name = "uiMultiUser";
			this.uiMultiUser.Size = new System.Drawing.Size(185, 26);
			this.uiMultiUser.TabIndex = 46;
			this.uiMultiUser.Text = "uiMultiUser";
			this.uiMultiUser.VisualStyleManager = this.visualStyleManager1;
			this.uiMultiUser.Click += new System.EventHandler(this.uiMultiUser_Click);
			// 
			// uiRestoreToPoint
			// 
			this.uiRestoreToPoint.Location = new System.Drawing.Point(10, 410);
			this.uiRestoreToPoint.Name = "uiRestoreToPoint";
			this.uiRestoreToPoint.Size = new System.Drawing.Size(185, 26);
			this.uiRestoreToPoint.TabIndex = 47;
			this.uiRestoreToPoint.Text = "uiRestoreToPoint";
			this.uiRestoreToPoint.VisualStyleManager = this.visualStyleManager1;
			this.uiRestoreToPoint.Click += new System.EventHandler(this.uiRestoreToPoint_Click);
			// 
			// uiRemoveOldBackupFiles
			// 
			this.uiRemoveOldBackupFiles.Location = new System.Drawing.Point(205, 410);
			this.uiRemoveOldBackupFiles.Name = "uiRemoveOldBackupFiles";
			this.uiRemoveOldBackupFiles.Size = new System.Drawing.Size(185, 26);
			this.uiRemoveOldBackupFiles.TabIndex = 48;
			this.uiRemoveOldBackupFiles.Text = "uiRemoveOldBackupFiles";
			this.uiRemoveOldBackupFiles.VisualStyleManager = this.visualStyleManager1;
			this.uiRemoveOldBackupFiles.Click += new System.EventHandler(this.uiRemoveOldBackupFiles_Click);
			// 
			// lblAdvancedInstructions
			// 
			this.lblAdvancedInstructions.Location = new System.Drawing.Point(8, 8);
			this.lblAdvancedInstructions.Name = "lblAdvancedInstructions";
			this.lblAdvancedInstructions.Size = new System.Drawing.Size(806, 44);
			this.lblAdvancedInstructions.Text = "lblAdvancedInstructions";
			// 
			// editQueryText
			// 
			this.editQueryText.Location = new System.Drawing.Point(8, 56);
			this.editQueryText.Name = "editQueryText";
			this.editQueryText.Multiline = true;
			this.editQueryText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.editQueryText.Enabled = false;
			this.editQueryText.Size = new System.Drawing.Size(806, 120);
			this.editQueryText.TabIndex = 49;
			this.editQueryText.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiUnlockQuery
			// 
			this.uiUnlockQuery.Location = new System.Drawing.Point(8, 182);
			this.uiUnlockQuery.Name = "uiUnlockQuery";
			this.uiUnlockQuery.Size = new System.Drawing.Size(120, 23);
			this.uiUnlockQuery.TabIndex = 50;
			this.uiUnlockQuery.Text = "uiUnlockQuery";
			this.uiUnlockQuery.VisualStyleManager = this.visualStyleManager1;
			this.uiUnlockQuery.Click += new System.EventHandler(this.uiUnlockQuery_Click);
			// 
			// uiClearManualQuery
			// 
			this.uiClearManualQuery.Location = new System.Drawing.Point(136, 182);
			this.uiClearManualQuery.Name = "uiClearManualQuery";
			this.uiClearManualQuery.Size = new System.Drawing.Size(120, 23);
			this.uiClearManualQuery.TabIndex = 51;
			this.uiClearManualQuery.Text = "uiClearManualQuery";
			this.uiClearManualQuery.VisualStyleManager = this.visualStyleManager1;
			this.uiClearManualQuery.Click += new System.EventHandler(this.uiClearManualQuery_Click);
			// 
			// uiRunQuery
			// 
			this.uiRunQuery.Location = new System.Drawing.Point(694, 182);
			this.uiRunQuery.Name = "uiRunQuery";
			this.uiRunQuery.Enabled = false;
			this.uiRunQuery.Size = new System.Drawing.Size(120, 23);
			this.uiRunQuery.TabIndex = 52;
			this.uiRunQuery.Text = "uiRunQuery";
			this.uiRunQuery.VisualStyleManager = this.visualStyleManager1;
			this.uiRunQuery.Click += new System.EventHandler(this.uiRunQuery_Click);
			// 
			// gridQueryResults
			// 
			this.gridQueryResults.Location = new System.Drawing.Point(8, 214);
			this.gridQueryResults.Name = "gridQueryResults";
			this.gridQueryResults.Enabled = false;
			this.gridQueryResults.Size = new System.Drawing.Size(806, 270);
			this.gridQueryResults.TabIndex = 53;
			this.gridQueryResults.VisualStyleManager = this.visualStyleManager1;
			// 
			// lblStatusBar
			// 
			this.lblStatusBar.Name = "lblStatusBar";
			this.lblStatusBar.Size = new System.Drawing.Size(300, 17);
			this.lblStatusBar.TabIndex = 54;
			// 
			// containerProgressControl
			// 
			this.containerProgressControl.Controls.Add(this.uiProgressBar1);
			this.containerProgressControl.Name = "containerProgressControl";
			this.containerProgressControl.Size = new System.Drawing.Size(210, 19);
			this.containerProgressControl.TabIndex = 55;
			// 
			// uiProgressBar1
			// 
			this.uiProgressBar1.Name = "uiProgressBar1";
			this.uiProgressBar1.Size = new System.Drawing.Size(200, 17);
			this.uiProgressBar1.TabIndex = 56;
			// 
			// frmSQLManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(828, 620);
			this.Controls.Add(this.uiPanelSQLServer);
			this.Controls.Add(this.uiPanelCommand);
			this.Controls.Add(this.ribbonStatusBar1);
			this.Controls.Add(this.LeftRebar1);
			this.Controls.Add(this.RightRebar1);
			this.Controls.Add(this.TopRebar1);
			this.Controls.Add(this.BottomRebar1);
			this.MinimumSize = new System.Drawing.Size(844, 658);
			this.Name = "frmSQLManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmSQLManager";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSQLManager_FormClosing);
			this.Load += new System.EventHandler(this.frmSQLManager_Load);
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanelCommand)).EndInit();
			this.uiPanelCommand.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelSQLServer)).EndInit();
			this.uiPanelSQLServer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelActivateAndUsers)).EndInit();
			this.uiPanelActivateAndUsers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelConnection)).EndInit();
			this.uiPanelConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelDatabases)).EndInit();
			this.uiPanelDatabases.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelBackup)).EndInit();
			this.uiPanelBackup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanelManualQuery)).EndInit();
			this.uiPanelManualQuery.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupActivation)).EndInit();
			this.uiGroupActivation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupUsers)).EndInit();
			this.uiGroupUsers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUserList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupConnection)).EndInit();
			this.uiGroupConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupSQLServer)).EndInit();
			this.uiGroupSQLServer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupDatabase)).EndInit();
			this.uiGroupDatabase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupDocuments)).EndInit();
			this.uiGroupDocuments.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBackupSchedule)).EndInit();
			this.uiGroupBackupSchedule.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBackupService)).EndInit();
			this.uiGroupBackupService.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupRestore)).EndInit();
			this.uiGroupRestore.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridBackupsToRestore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQueryResults)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
