using Prisanor.RENNENEX.Localization;
using System.Windows.Forms;
using Janus.Windows.Common;
using Janus.Windows.Ribbon;
using Janus.Windows.EditControls;
using Janus.Windows.CalendarCombo;

namespace Prisanor.SQLDatabaseManager
{
    partial class frmActivationWizard
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivationWizard));
            this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
            this.uiPanelBaseButtons = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelBaseButtonsContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiFinish = new Janus.Windows.EditControls.UIButton();
            this.uiCancel = new Janus.Windows.EditControls.UIButton();
            this.uiHelp = new Janus.Windows.EditControls.UIButton();
            this.uiBack = new Janus.Windows.EditControls.UIButton();
            this.uiNext = new Janus.Windows.EditControls.UIButton();
            this.uiPanelGroupTabs = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanelActivationKey = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelActivationKeyContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.calendarCombo1 = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.uiGroupUpgradeCode = new Janus.Windows.EditControls.UIGroupBox();
            this.lblUpgradeCodeResult = new System.Windows.Forms.Label();
            this.editBoxUpgradeCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.uiSubmitUpgradeCode = new Janus.Windows.EditControls.UIButton();
            this.linkPaste = new System.Windows.Forms.LinkLabel();
            this.lblActivationKey = new System.Windows.Forms.Label();
            this.lblProductDecode = new System.Windows.Forms.Label();
            this.editBoxCodePart1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCodeError = new System.Windows.Forms.Label();
            this.editBoxCodePart2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editBoxCodePart3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editBoxCodePart4 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editBoxCodePart7 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editBoxCodePart5 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editBoxCodePart6 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblActivationKeyInstructions = new System.Windows.Forms.Label();
            this.uiPanelRegistrationInfo = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelRegistrationInfoContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.editState = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editAddress3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyAddress3 = new System.Windows.Forms.Label();
            this.uiComboSalutation = new Janus.Windows.EditControls.UIComboBox();
            this.lblSalutation = new System.Windows.Forms.Label();
            this.editTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.uiComboCountry = new Janus.Windows.EditControls.UIComboBox();
            this.uiComboState = new Janus.Windows.EditControls.UIComboBox();
            this.editMiddleName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblMiddleName = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.label8 = new System.Windows.Forms.Label();
            this.lblRequiredState = new System.Windows.Forms.Label();
            this.lblRequiredCity = new System.Windows.Forms.Label();
            this.editLastName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblRequiredPostalCode = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editFirstName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.lblCompanyCountry = new System.Windows.Forms.Label();
            this.editPostalCode = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyPostalCode = new System.Windows.Forms.Label();
            this.lblCompanyState = new System.Windows.Forms.Label();
            this.editCity = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyCity = new System.Windows.Forms.Label();
            this.editAddress2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyAddress2 = new System.Windows.Forms.Label();
            this.editAddress1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editCompanyName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyAddress1 = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.lblRegistrationInstructions = new System.Windows.Forms.Label();
            this.uiPanelRegistrationInfo2 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelRegistrationInfo2Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.lblRegistrationInstructions2 = new System.Windows.Forms.Label();
            this.editPhone2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyPhone2 = new System.Windows.Forms.Label();
            this.uiInternetRegistration = new Janus.Windows.EditControls.UIButton();
            this.uiPrintRegistrationForm = new Janus.Windows.EditControls.UIButton();
            this.editFax = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyFax = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.uiComboBusinessType = new Janus.Windows.EditControls.UIComboBox();
            this.lblTypeOfBusiness = new System.Windows.Forms.Label();
            this.calDatePurchased = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblDatePurchased = new System.Windows.Forms.Label();
            this.editPurchasedFrom = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblPurchasedFrom = new System.Windows.Forms.Label();
            this.editEmail = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblEmailAddress = new System.Windows.Forms.Label();
            this.editPhone = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCompanyPhone = new System.Windows.Forms.Label();
            this.uiPanelRegistrationFinal = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelRegistrationFinalContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.lblThankYou = new System.Windows.Forms.Label();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelBaseButtons)).BeginInit();
            this.uiPanelBaseButtons.SuspendLayout();
            this.uiPanelBaseButtonsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelGroupTabs)).BeginInit();
            this.uiPanelGroupTabs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelActivationKey)).BeginInit();
            this.uiPanelActivationKey.SuspendLayout();
            this.uiPanelActivationKeyContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupUpgradeCode)).BeginInit();
            this.uiGroupUpgradeCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationInfo)).BeginInit();
            this.uiPanelRegistrationInfo.SuspendLayout();
            this.uiPanelRegistrationInfoContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationInfo2)).BeginInit();
            this.uiPanelRegistrationInfo2.SuspendLayout();
            this.uiPanelRegistrationInfo2Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationFinal)).BeginInit();
            this.uiPanelRegistrationFinal.SuspendLayout();
            this.uiPanelRegistrationFinalContainer.SuspendLayout();
            this.SuspendLayout();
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
            this.uiPanelBaseButtons.Id = new System.Guid("7a2c593d-d659-413d-a582-d7bd66d705ea");
            this.uiPanelManager1.Panels.Add(this.uiPanelBaseButtons);
            this.uiPanelGroupTabs.Id = new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614");
            this.uiPanelGroupTabs.StaticGroup = true;
            this.uiPanelActivationKey.Id = new System.Guid("af985316-d4f8-4251-ba20-f65e4d4df0cd");
            this.uiPanelGroupTabs.Panels.Add(this.uiPanelActivationKey);
            this.uiPanelRegistrationInfo.Id = new System.Guid("02d8817d-3a74-4005-98ea-e83030fd1371");
            this.uiPanelGroupTabs.Panels.Add(this.uiPanelRegistrationInfo);
            this.uiPanelRegistrationInfo2.Id = new System.Guid("76fe2af4-5282-464f-b52e-61ea3abb636b");
            this.uiPanelGroupTabs.Panels.Add(this.uiPanelRegistrationInfo2);
            this.uiPanelRegistrationFinal.Id = new System.Guid("f673f43e-26e9-4f96-8562-0a46246e621b");
            this.uiPanelGroupTabs.Panels.Add(this.uiPanelRegistrationFinal);
            this.uiPanelManager1.Panels.Add(this.uiPanelGroupTabs);
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("7a2c593d-d659-413d-a582-d7bd66d705ea"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(725, 44), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, Janus.Windows.UI.Dock.PanelDockStyle.Fill, true, new System.Drawing.Size(725, 481), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("af985316-d4f8-4251-ba20-f65e4d4df0cd"), new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), -1, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("02d8817d-3a74-4005-98ea-e83030fd1371"), new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), -1, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("76fe2af4-5282-464f-b52e-61ea3abb636b"), new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), -1, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("f673f43e-26e9-4f96-8562-0a46246e621b"), new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), -1, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("7a2c593d-d659-413d-a582-d7bd66d705ea"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("74934c24-e04d-4e5a-b892-1d2461347614"), Janus.Windows.UI.Dock.PanelGroupStyle.Tab, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("af985316-d4f8-4251-ba20-f65e4d4df0cd"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("02d8817d-3a74-4005-98ea-e83030fd1371"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("76fe2af4-5282-464f-b52e-61ea3abb636b"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("f673f43e-26e9-4f96-8562-0a46246e621b"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme1.Name = "CornflowerBlue";
            janusColorScheme1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Custom;
            janusColorScheme1.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            janusColorScheme1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme1);
            this.visualStyleManager1.DefaultColorScheme = "CornflowerBlue";
            // 
            // uiPanelBaseButtons
            // 
            this.uiPanelBaseButtons.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelBaseButtons.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelBaseButtons.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelBaseButtons.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Flat;
            this.uiPanelBaseButtons.InnerContainer = this.uiPanelBaseButtonsContainer;
            this.uiPanelBaseButtons.Location = new System.Drawing.Point(3, 484);
            this.uiPanelBaseButtons.Name = "uiPanelBaseButtons";
            this.uiPanelBaseButtons.Size = new System.Drawing.Size(725, 44);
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
            this.uiPanelBaseButtonsContainer.Size = new System.Drawing.Size(723, 38);
            this.uiPanelBaseButtonsContainer.TabIndex = 0;
            // 
            // uiFinish
            // 
            this.uiFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uiFinish.Location = new System.Drawing.Point(623, 7);
            this.uiFinish.Name = "uiFinish";
            this.uiFinish.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiFinish.Size = new System.Drawing.Size(75, 23);
            this.uiFinish.TabIndex = 1;
            this.uiFinish.Text = "uiFinish";
            this.uiFinish.VisualStyleManager = this.visualStyleManager1;
            this.uiFinish.Click += new System.EventHandler(this.uiFinish_Click);
            // 
            // uiCancel
            // 
            this.uiCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiCancel.Location = new System.Drawing.Point(461, 7);
            this.uiCancel.Name = "uiCancel";
            this.uiCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiCancel.Size = new System.Drawing.Size(75, 23);
            this.uiCancel.TabIndex = 3;
            this.uiCancel.Text = "uiCancel";
            this.uiCancel.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiHelp
            // 
            this.uiHelp.Location = new System.Drawing.Point(8, 7);
            this.uiHelp.Name = "uiHelp";
            this.uiHelp.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiHelp.Size = new System.Drawing.Size(75, 23);
            this.uiHelp.TabIndex = 4;
            this.uiHelp.Text = "uiHelp";
            this.uiHelp.VisualStyleManager = this.visualStyleManager1;
            this.uiHelp.Click += new System.EventHandler(this.uiHelp_Click);
            // 
            // uiBack
            // 
            this.uiBack.Location = new System.Drawing.Point(542, 7);
            this.uiBack.Name = "uiBack";
            this.uiBack.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiBack.Size = new System.Drawing.Size(75, 23);
            this.uiBack.TabIndex = 2;
            this.uiBack.Text = "uiBack";
            this.uiBack.VisualStyleManager = this.visualStyleManager1;
            this.uiBack.Click += new System.EventHandler(this.uiBack_Click);
            // 
            // uiNext
            // 
            this.uiNext.Location = new System.Drawing.Point(623, 7);
            this.uiNext.Name = "uiNext";
            this.uiNext.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiNext.Size = new System.Drawing.Size(75, 23);
            this.uiNext.TabIndex = 0;
            this.uiNext.Text = "uiNext";
            this.uiNext.VisualStyleManager = this.visualStyleManager1;
            this.uiNext.Click += new System.EventHandler(this.uiNext_Click);
            // 
            // uiPanelGroupTabs
            // 
            this.uiPanelGroupTabs.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelGroupTabs.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelGroupTabs.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelGroupTabs.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.Tab;
            this.uiPanelGroupTabs.Location = new System.Drawing.Point(3, 3);
            this.uiPanelGroupTabs.Name = "uiPanelGroupTabs";
            this.uiPanelGroupTabs.SelectedPanel = this.uiPanelActivationKey;
            this.uiPanelGroupTabs.Size = new System.Drawing.Size(725, 481);
            this.uiPanelGroupTabs.TabAlignment = Janus.Windows.UI.Dock.TabAlignment.Top;
            this.uiPanelGroupTabs.TabIndex = 4;
            this.uiPanelGroupTabs.Text = "TabGroup";
            // 
            // uiPanelActivationKey
            // 
            this.uiPanelActivationKey.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelActivationKey.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelActivationKey.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Complex;
            this.uiPanelActivationKey.InnerContainer = this.uiPanelActivationKeyContainer;
            this.uiPanelActivationKey.Location = new System.Drawing.Point(0, 19);
            this.uiPanelActivationKey.Name = "uiPanelActivationKey";
            this.uiPanelActivationKey.Size = new System.Drawing.Size(725, 462);
            this.uiPanelActivationKey.TabIndex = 4;
            this.uiPanelActivationKey.Text = "Activation Key";
            // 
            // uiPanelActivationKeyContainer
            // 
            this.uiPanelActivationKeyContainer.Controls.Add(this.calendarCombo1);
            this.uiPanelActivationKeyContainer.Controls.Add(this.uiGroupUpgradeCode);
            this.uiPanelActivationKeyContainer.Controls.Add(this.linkPaste);
            this.uiPanelActivationKeyContainer.Controls.Add(this.lblActivationKey);
            this.uiPanelActivationKeyContainer.Controls.Add(this.lblProductDecode);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart1);
            this.uiPanelActivationKeyContainer.Controls.Add(this.lblCodeError);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart2);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart3);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart4);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart7);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart5);
            this.uiPanelActivationKeyContainer.Controls.Add(this.editBoxCodePart6);
            this.uiPanelActivationKeyContainer.Controls.Add(this.lblActivationKeyInstructions);
            this.uiPanelActivationKeyContainer.Location = new System.Drawing.Point(1, 23);
            this.uiPanelActivationKeyContainer.Name = "uiPanelActivationKeyContainer";
            this.uiPanelActivationKeyContainer.Size = new System.Drawing.Size(723, 438);
            this.uiPanelActivationKeyContainer.TabIndex = 0;
            // 
            // calendarCombo1
            // 
            this.calendarCombo1.Location = new System.Drawing.Point(139, 312);
            this.calendarCombo1.Name = "calendarCombo1";
            this.calendarCombo1.Size = new System.Drawing.Size(200, 20);
            this.calendarCombo1.TabIndex = 28;
            // 
            // uiGroupUpgradeCode
            // 
            this.uiGroupUpgradeCode.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupUpgradeCode.Controls.Add(this.lblUpgradeCodeResult);
            this.uiGroupUpgradeCode.Controls.Add(this.editBoxUpgradeCode);
            this.uiGroupUpgradeCode.Controls.Add(this.uiSubmitUpgradeCode);
            this.uiGroupUpgradeCode.Location = new System.Drawing.Point(465, 165);
            this.uiGroupUpgradeCode.Name = "uiGroupUpgradeCode";
            this.uiGroupUpgradeCode.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiGroupUpgradeCode.Size = new System.Drawing.Size(233, 251);
            this.uiGroupUpgradeCode.TabIndex = 27;
            this.uiGroupUpgradeCode.Text = "uiGroupUpgradeCode";
            this.uiGroupUpgradeCode.VisualStyleManager = this.visualStyleManager1;
            // 
            // lblUpgradeCodeResult
            // 
            this.lblUpgradeCodeResult.Location = new System.Drawing.Point(6, 71);
            this.lblUpgradeCodeResult.Name = "lblUpgradeCodeResult";
            this.lblUpgradeCodeResult.Size = new System.Drawing.Size(221, 177);
            this.lblUpgradeCodeResult.TabIndex = 27;
            // 
            // editBoxUpgradeCode
            // 
            this.editBoxUpgradeCode.Location = new System.Drawing.Point(6, 19);
            this.editBoxUpgradeCode.Name = "editBoxUpgradeCode";
            this.editBoxUpgradeCode.Size = new System.Drawing.Size(221, 20);
            this.editBoxUpgradeCode.TabIndex = 26;
            this.editBoxUpgradeCode.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiSubmitUpgradeCode
            // 
            this.uiSubmitUpgradeCode.Location = new System.Drawing.Point(6, 45);
            this.uiSubmitUpgradeCode.Name = "uiSubmitUpgradeCode";
            this.uiSubmitUpgradeCode.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiSubmitUpgradeCode.Size = new System.Drawing.Size(221, 23);
            this.uiSubmitUpgradeCode.TabIndex = 25;
            this.uiSubmitUpgradeCode.Text = "Submit Upgrade Code";
            this.uiSubmitUpgradeCode.VisualStyleManager = this.visualStyleManager1;
            this.uiSubmitUpgradeCode.Click += new System.EventHandler(this.uiSubmitUpgradeCode_Click);
            // 
            // linkPaste
            // 
            this.linkPaste.BackColor = System.Drawing.Color.Transparent;
            this.linkPaste.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkPaste.Location = new System.Drawing.Point(423, 50);
            this.linkPaste.Name = "linkPaste";
            this.linkPaste.Size = new System.Drawing.Size(252, 23);
            this.linkPaste.TabIndex = 24;
            this.linkPaste.TabStop = true;
            this.linkPaste.Text = "Paste from Clipboard";
            this.linkPaste.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkPaste.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPaste_LinkClicked);
            // 
            // lblActivationKey
            // 
            this.lblActivationKey.BackColor = System.Drawing.Color.Transparent;
            this.lblActivationKey.Location = new System.Drawing.Point(11, 79);
            this.lblActivationKey.Name = "lblActivationKey";
            this.lblActivationKey.Size = new System.Drawing.Size(179, 23);
            this.lblActivationKey.TabIndex = 14;
            this.lblActivationKey.Text = "lblActivationKey";
            this.lblActivationKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProductDecode
            // 
            this.lblProductDecode.BackColor = System.Drawing.Color.Transparent;
            this.lblProductDecode.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductDecode.Location = new System.Drawing.Point(16, 139);
            this.lblProductDecode.Name = "lblProductDecode";
            this.lblProductDecode.Size = new System.Drawing.Size(427, 117);
            this.lblProductDecode.TabIndex = 23;
            this.lblProductDecode.Text = "lblProductDecode";
            this.lblProductDecode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // editBoxCodePart1
            // 
            this.editBoxCodePart1.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart1.Location = new System.Drawing.Point(196, 76);
            this.editBoxCodePart1.MaxLength = 5;
            this.editBoxCodePart1.Name = "editBoxCodePart1";
            this.editBoxCodePart1.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart1.TabIndex = 15;
            this.editBoxCodePart1.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart1.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // lblCodeError
            // 
            this.lblCodeError.AutoSize = true;
            this.lblCodeError.BackColor = System.Drawing.Color.Transparent;
            this.lblCodeError.ForeColor = System.Drawing.Color.Maroon;
            this.lblCodeError.Location = new System.Drawing.Point(54, 120);
            this.lblCodeError.Name = "lblCodeError";
            this.lblCodeError.Size = new System.Drawing.Size(354, 13);
            this.lblCodeError.TabIndex = 22;
            this.lblCodeError.Text = "The activation code entered does not match a valid code for this product.";
            // 
            // editBoxCodePart2
            // 
            this.editBoxCodePart2.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart2.Location = new System.Drawing.Point(257, 76);
            this.editBoxCodePart2.MaxLength = 5;
            this.editBoxCodePart2.Name = "editBoxCodePart2";
            this.editBoxCodePart2.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart2.TabIndex = 16;
            this.editBoxCodePart2.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart2.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // editBoxCodePart3
            // 
            this.editBoxCodePart3.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart3.Location = new System.Drawing.Point(318, 76);
            this.editBoxCodePart3.MaxLength = 5;
            this.editBoxCodePart3.Name = "editBoxCodePart3";
            this.editBoxCodePart3.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart3.TabIndex = 17;
            this.editBoxCodePart3.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart3.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // editBoxCodePart4
            // 
            this.editBoxCodePart4.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart4.Location = new System.Drawing.Point(379, 76);
            this.editBoxCodePart4.MaxLength = 5;
            this.editBoxCodePart4.Name = "editBoxCodePart4";
            this.editBoxCodePart4.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart4.TabIndex = 18;
            this.editBoxCodePart4.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart4.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // editBoxCodePart7
            // 
            this.editBoxCodePart7.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart7.Location = new System.Drawing.Point(562, 76);
            this.editBoxCodePart7.MaxLength = 2;
            this.editBoxCodePart7.Name = "editBoxCodePart7";
            this.editBoxCodePart7.Size = new System.Drawing.Size(33, 26);
            this.editBoxCodePart7.TabIndex = 21;
            this.editBoxCodePart7.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart7.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // editBoxCodePart5
            // 
            this.editBoxCodePart5.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart5.Location = new System.Drawing.Point(440, 76);
            this.editBoxCodePart5.MaxLength = 5;
            this.editBoxCodePart5.Name = "editBoxCodePart5";
            this.editBoxCodePart5.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart5.TabIndex = 19;
            this.editBoxCodePart5.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart5.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // editBoxCodePart6
            // 
            this.editBoxCodePart6.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBoxCodePart6.Location = new System.Drawing.Point(501, 76);
            this.editBoxCodePart6.MaxLength = 5;
            this.editBoxCodePart6.Name = "editBoxCodePart6";
            this.editBoxCodePart6.Size = new System.Drawing.Size(55, 26);
            this.editBoxCodePart6.TabIndex = 20;
            this.editBoxCodePart6.VisualStyleManager = this.visualStyleManager1;
            this.editBoxCodePart6.TextChanged += new System.EventHandler(this.editBoxCodePart_TextChanged);
            // 
            // lblActivationKeyInstructions
            // 
            this.lblActivationKeyInstructions.BackColor = System.Drawing.Color.Transparent;
            this.lblActivationKeyInstructions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblActivationKeyInstructions.Location = new System.Drawing.Point(8, 9);
            this.lblActivationKeyInstructions.Name = "lblActivationKeyInstructions";
            this.lblActivationKeyInstructions.Size = new System.Drawing.Size(667, 53);
            this.lblActivationKeyInstructions.TabIndex = 1;
            this.lblActivationKeyInstructions.Text = resources.GetString("lblActivationKeyInstructions.Text");
            // 
            // uiPanelRegistrationInfo
            // 
            this.uiPanelRegistrationInfo.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationInfo.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationInfo.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Complex;
            this.uiPanelRegistrationInfo.InnerContainer = this.uiPanelRegistrationInfoContainer;
            this.uiPanelRegistrationInfo.Location = new System.Drawing.Point(0, 19);
            this.uiPanelRegistrationInfo.Name = "uiPanelRegistrationInfo";
            this.uiPanelRegistrationInfo.Size = new System.Drawing.Size(725, 462);
            this.uiPanelRegistrationInfo.TabIndex = 4;
            this.uiPanelRegistrationInfo.Text = "Registration Page 1";
            // 
            // uiPanelRegistrationInfoContainer
            // 
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editState);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editAddress3);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyAddress3);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.uiComboSalutation);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblSalutation);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editTitle);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblTitle);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.uiComboCountry);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.uiComboState);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editMiddleName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblMiddleName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.webBrowser1);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.label8);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblRequiredState);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblRequiredCity);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editLastName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblLastName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.label5);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblRequiredPostalCode);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.label3);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.label2);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editFirstName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblFirstName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyCountry);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editPostalCode);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyPostalCode);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyState);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editCity);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyCity);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editAddress2);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyAddress2);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editAddress1);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.editCompanyName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyAddress1);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblCompanyName);
            this.uiPanelRegistrationInfoContainer.Controls.Add(this.lblRegistrationInstructions);
            this.uiPanelRegistrationInfoContainer.Location = new System.Drawing.Point(1, 23);
            this.uiPanelRegistrationInfoContainer.Name = "uiPanelRegistrationInfoContainer";
            this.uiPanelRegistrationInfoContainer.Size = new System.Drawing.Size(723, 438);
            this.uiPanelRegistrationInfoContainer.TabIndex = 0;
            // 
            // editState
            // 
            this.editState.Location = new System.Drawing.Point(287, 330);
            this.editState.MaxLength = 20;
            this.editState.Name = "editState";
            this.editState.Size = new System.Drawing.Size(94, 20);
            this.editState.TabIndex = 32;
            this.editState.VisualStyleManager = this.visualStyleManager1;
            // 
            // editAddress3
            // 
            this.editAddress3.Location = new System.Drawing.Point(125, 289);
            this.editAddress3.MaxLength = 60;
            this.editAddress3.Name = "editAddress3";
            this.editAddress3.Size = new System.Drawing.Size(411, 20);
            this.editAddress3.TabIndex = 27;
            this.editAddress3.VisualStyleManager = this.visualStyleManager1;
            this.editAddress3.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblCompanyAddress3
            // 
            this.lblCompanyAddress3.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyAddress3.Location = new System.Drawing.Point(122, 271);
            this.lblCompanyAddress3.Name = "lblCompanyAddress3";
            this.lblCompanyAddress3.Size = new System.Drawing.Size(167, 15);
            this.lblCompanyAddress3.TabIndex = 26;
            this.lblCompanyAddress3.Text = "lblCompanyAddress3";
            this.lblCompanyAddress3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // uiComboSalutation
            // 
            this.uiComboSalutation.Location = new System.Drawing.Point(125, 123);
            this.uiComboSalutation.Name = "uiComboSalutation";
            this.uiComboSalutation.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiComboSalutation.Size = new System.Drawing.Size(65, 20);
            this.uiComboSalutation.TabIndex = 7;
            this.uiComboSalutation.VisualStyleManager = this.visualStyleManager1;
            this.uiComboSalutation.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblSalutation
            // 
            this.lblSalutation.BackColor = System.Drawing.Color.Transparent;
            this.lblSalutation.Location = new System.Drawing.Point(122, 105);
            this.lblSalutation.Name = "lblSalutation";
            this.lblSalutation.Size = new System.Drawing.Size(68, 15);
            this.lblSalutation.TabIndex = 6;
            this.lblSalutation.Text = "lblSalutation";
            this.lblSalutation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editTitle
            // 
            this.editTitle.Location = new System.Drawing.Point(423, 164);
            this.editTitle.MaxLength = 25;
            this.editTitle.Name = "editTitle";
            this.editTitle.Size = new System.Drawing.Size(113, 20);
            this.editTitle.TabIndex = 20;
            this.editTitle.VisualStyleManager = this.visualStyleManager1;
            this.editTitle.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(420, 146);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(116, 15);
            this.lblTitle.TabIndex = 19;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // uiComboCountry
            // 
            this.uiComboCountry.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.uiComboCountry.Location = new System.Drawing.Point(125, 164);
            this.uiComboCountry.MaxDropDownItems = 20;
            this.uiComboCountry.Name = "uiComboCountry";
            this.uiComboCountry.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiComboCountry.Size = new System.Drawing.Size(184, 20);
            this.uiComboCountry.TabIndex = 17;
            this.uiComboCountry.VisualStyleManager = this.visualStyleManager1;
            this.uiComboCountry.SelectedIndexChanged += new System.EventHandler(this.uiComboCountry_SelectedIndexChanged);
            this.uiComboCountry.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // uiComboState
            // 
            this.uiComboState.Location = new System.Drawing.Point(287, 330);
            this.uiComboState.Name = "uiComboState";
            this.uiComboState.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiComboState.Size = new System.Drawing.Size(94, 20);
            this.uiComboState.TabIndex = 31;
            this.uiComboState.VisualStyleManager = this.visualStyleManager1;
            this.uiComboState.SelectedIndexChanged += new System.EventHandler(this.uiComboState_SelectedIndexChanged);
            this.uiComboState.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // editMiddleName
            // 
            this.editMiddleName.Location = new System.Drawing.Point(324, 123);
            this.editMiddleName.MaxLength = 30;
            this.editMiddleName.Name = "editMiddleName";
            this.editMiddleName.Size = new System.Drawing.Size(85, 20);
            this.editMiddleName.TabIndex = 12;
            this.editMiddleName.VisualStyleManager = this.visualStyleManager1;
            this.editMiddleName.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblMiddleName
            // 
            this.lblMiddleName.BackColor = System.Drawing.Color.Transparent;
            this.lblMiddleName.Location = new System.Drawing.Point(321, 105);
            this.lblMiddleName.Name = "lblMiddleName";
            this.lblMiddleName.Size = new System.Drawing.Size(88, 15);
            this.lblMiddleName.TabIndex = 11;
            this.lblMiddleName.Text = "lblMiddleName";
            this.lblMiddleName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(317, 353);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(169, 51);
            this.webBrowser1.TabIndex = 38;
            this.webBrowser1.Visible = false;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.Color.DarkRed;
            this.label8.Location = new System.Drawing.Point(309, 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 16);
            this.label8.TabIndex = 10;
            this.label8.Text = "*";
            // 
            // lblRequiredState
            // 
            this.lblRequiredState.BackColor = System.Drawing.Color.Transparent;
            this.lblRequiredState.ForeColor = System.Drawing.Color.DarkRed;
            this.lblRequiredState.Location = new System.Drawing.Point(381, 330);
            this.lblRequiredState.Name = "lblRequiredState";
            this.lblRequiredState.Size = new System.Drawing.Size(10, 16);
            this.lblRequiredState.TabIndex = 33;
            this.lblRequiredState.Text = "*";
            // 
            // lblRequiredCity
            // 
            this.lblRequiredCity.BackColor = System.Drawing.Color.Transparent;
            this.lblRequiredCity.ForeColor = System.Drawing.Color.DarkRed;
            this.lblRequiredCity.Location = new System.Drawing.Point(272, 330);
            this.lblRequiredCity.Name = "lblRequiredCity";
            this.lblRequiredCity.Size = new System.Drawing.Size(10, 16);
            this.lblRequiredCity.TabIndex = 30;
            this.lblRequiredCity.Text = "*";
            // 
            // editLastName
            // 
            this.editLastName.Location = new System.Drawing.Point(423, 123);
            this.editLastName.MaxLength = 30;
            this.editLastName.Name = "editLastName";
            this.editLastName.Size = new System.Drawing.Size(113, 20);
            this.editLastName.TabIndex = 14;
            this.editLastName.VisualStyleManager = this.visualStyleManager1;
            this.editLastName.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblLastName
            // 
            this.lblLastName.BackColor = System.Drawing.Color.Transparent;
            this.lblLastName.Location = new System.Drawing.Point(420, 105);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(116, 15);
            this.lblLastName.TabIndex = 13;
            this.lblLastName.Text = "lblLastName";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.DarkRed;
            this.label5.Location = new System.Drawing.Point(309, 164);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(10, 16);
            this.label5.TabIndex = 18;
            this.label5.Text = "*";
            // 
            // lblRequiredPostalCode
            // 
            this.lblRequiredPostalCode.BackColor = System.Drawing.Color.Transparent;
            this.lblRequiredPostalCode.ForeColor = System.Drawing.Color.DarkRed;
            this.lblRequiredPostalCode.Location = new System.Drawing.Point(539, 330);
            this.lblRequiredPostalCode.Name = "lblRequiredPostalCode";
            this.lblRequiredPostalCode.Size = new System.Drawing.Size(10, 16);
            this.lblRequiredPostalCode.TabIndex = 36;
            this.lblRequiredPostalCode.Text = "*";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.DarkRed;
            this.label3.Location = new System.Drawing.Point(538, 207);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "*";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DarkRed;
            this.label2.Location = new System.Drawing.Point(538, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 16);
            this.label2.TabIndex = 15;
            this.label2.Text = "*";
            // 
            // editFirstName
            // 
            this.editFirstName.Location = new System.Drawing.Point(196, 123);
            this.editFirstName.MaxLength = 30;
            this.editFirstName.Name = "editFirstName";
            this.editFirstName.Size = new System.Drawing.Size(113, 20);
            this.editFirstName.TabIndex = 9;
            this.editFirstName.VisualStyleManager = this.visualStyleManager1;
            this.editFirstName.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblFirstName
            // 
            this.lblFirstName.BackColor = System.Drawing.Color.Transparent;
            this.lblFirstName.Location = new System.Drawing.Point(193, 105);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(116, 15);
            this.lblFirstName.TabIndex = 8;
            this.lblFirstName.Text = "lblFirstName";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblCompanyCountry
            // 
            this.lblCompanyCountry.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyCountry.Location = new System.Drawing.Point(122, 146);
            this.lblCompanyCountry.Name = "lblCompanyCountry";
            this.lblCompanyCountry.Size = new System.Drawing.Size(187, 15);
            this.lblCompanyCountry.TabIndex = 16;
            this.lblCompanyCountry.Text = "lblCompanyCountry";
            this.lblCompanyCountry.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editPostalCode
            // 
            this.editPostalCode.Location = new System.Drawing.Point(392, 330);
            this.editPostalCode.MaxLength = 20;
            this.editPostalCode.Name = "editPostalCode";
            this.editPostalCode.Size = new System.Drawing.Size(145, 20);
            this.editPostalCode.TabIndex = 35;
            this.editPostalCode.VisualStyleManager = this.visualStyleManager1;
            this.editPostalCode.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblCompanyPostalCode
            // 
            this.lblCompanyPostalCode.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyPostalCode.Location = new System.Drawing.Point(389, 312);
            this.lblCompanyPostalCode.Name = "lblCompanyPostalCode";
            this.lblCompanyPostalCode.Size = new System.Drawing.Size(148, 15);
            this.lblCompanyPostalCode.TabIndex = 34;
            this.lblCompanyPostalCode.Text = "lblCompanyPostalCode";
            this.lblCompanyPostalCode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblCompanyState
            // 
            this.lblCompanyState.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyState.Location = new System.Drawing.Point(287, 312);
            this.lblCompanyState.Name = "lblCompanyState";
            this.lblCompanyState.Size = new System.Drawing.Size(93, 15);
            this.lblCompanyState.TabIndex = 31;
            this.lblCompanyState.Text = "lblCompanyState";
            this.lblCompanyState.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editCity
            // 
            this.editCity.Location = new System.Drawing.Point(126, 330);
            this.editCity.MaxLength = 50;
            this.editCity.Name = "editCity";
            this.editCity.Size = new System.Drawing.Size(145, 20);
            this.editCity.TabIndex = 29;
            this.editCity.VisualStyleManager = this.visualStyleManager1;
            this.editCity.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblCompanyCity
            // 
            this.lblCompanyCity.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyCity.Location = new System.Drawing.Point(123, 312);
            this.lblCompanyCity.Name = "lblCompanyCity";
            this.lblCompanyCity.Size = new System.Drawing.Size(146, 15);
            this.lblCompanyCity.TabIndex = 28;
            this.lblCompanyCity.Text = "lblCompanyCity";
            this.lblCompanyCity.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editAddress2
            // 
            this.editAddress2.Location = new System.Drawing.Point(125, 248);
            this.editAddress2.MaxLength = 60;
            this.editAddress2.Name = "editAddress2";
            this.editAddress2.Size = new System.Drawing.Size(411, 20);
            this.editAddress2.TabIndex = 25;
            this.editAddress2.VisualStyleManager = this.visualStyleManager1;
            this.editAddress2.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblCompanyAddress2
            // 
            this.lblCompanyAddress2.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyAddress2.Location = new System.Drawing.Point(122, 230);
            this.lblCompanyAddress2.Name = "lblCompanyAddress2";
            this.lblCompanyAddress2.Size = new System.Drawing.Size(167, 15);
            this.lblCompanyAddress2.TabIndex = 24;
            this.lblCompanyAddress2.Text = "lblCompanyAddress2";
            this.lblCompanyAddress2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editAddress1
            // 
            this.editAddress1.Location = new System.Drawing.Point(125, 207);
            this.editAddress1.MaxLength = 60;
            this.editAddress1.Name = "editAddress1";
            this.editAddress1.Size = new System.Drawing.Size(411, 20);
            this.editAddress1.TabIndex = 22;
            this.editAddress1.VisualStyleManager = this.visualStyleManager1;
            this.editAddress1.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // editCompanyName
            // 
            this.editCompanyName.Location = new System.Drawing.Point(125, 82);
            this.editCompanyName.MaxLength = 50;
            this.editCompanyName.Name = "editCompanyName";
            this.editCompanyName.Size = new System.Drawing.Size(411, 20);
            this.editCompanyName.TabIndex = 4;
            this.editCompanyName.VisualStyleManager = this.visualStyleManager1;
            this.editCompanyName.TextChanged += new System.EventHandler(this.editAddress_TextChanged);
            // 
            // lblCompanyAddress1
            // 
            this.lblCompanyAddress1.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyAddress1.Location = new System.Drawing.Point(122, 187);
            this.lblCompanyAddress1.Name = "lblCompanyAddress1";
            this.lblCompanyAddress1.Size = new System.Drawing.Size(148, 15);
            this.lblCompanyAddress1.TabIndex = 21;
            this.lblCompanyAddress1.Text = "lblCompanyAddress1";
            this.lblCompanyAddress1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyName.Location = new System.Drawing.Point(122, 64);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(167, 15);
            this.lblCompanyName.TabIndex = 3;
            this.lblCompanyName.Text = "lblCompanyName";
            this.lblCompanyName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblRegistrationInstructions
            // 
            this.lblRegistrationInstructions.BackColor = System.Drawing.Color.Transparent;
            this.lblRegistrationInstructions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRegistrationInstructions.Location = new System.Drawing.Point(5, 8);
            this.lblRegistrationInstructions.Name = "lblRegistrationInstructions";
            this.lblRegistrationInstructions.Size = new System.Drawing.Size(667, 53);
            this.lblRegistrationInstructions.TabIndex = 2;
            this.lblRegistrationInstructions.Text = "lblRegistrationInstructions";
            // 
            // uiPanelRegistrationInfo2
            // 
            this.uiPanelRegistrationInfo2.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationInfo2.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationInfo2.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Complex;
            this.uiPanelRegistrationInfo2.InnerContainer = this.uiPanelRegistrationInfo2Container;
            this.uiPanelRegistrationInfo2.Location = new System.Drawing.Point(0, 19);
            this.uiPanelRegistrationInfo2.Name = "uiPanelRegistrationInfo2";
            this.uiPanelRegistrationInfo2.Size = new System.Drawing.Size(725, 462);
            this.uiPanelRegistrationInfo2.TabIndex = 4;
            this.uiPanelRegistrationInfo2.Text = "Registration Page 2";
            // 
            // uiPanelRegistrationInfo2Container
            // 
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblRegistrationInstructions2);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.editPhone2);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblCompanyPhone2);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.uiInternetRegistration);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.uiPrintRegistrationForm);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.editFax);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblCompanyFax);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.label13);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.uiComboBusinessType);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblTypeOfBusiness);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.calDatePurchased);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.label9);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.label10);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.label11);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.label12);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblDatePurchased);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.editPurchasedFrom);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblPurchasedFrom);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.editEmail);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblEmailAddress);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.editPhone);
            this.uiPanelRegistrationInfo2Container.Controls.Add(this.lblCompanyPhone);
            this.uiPanelRegistrationInfo2Container.Location = new System.Drawing.Point(1, 23);
            this.uiPanelRegistrationInfo2Container.Name = "uiPanelRegistrationInfo2Container";
            this.uiPanelRegistrationInfo2Container.Size = new System.Drawing.Size(723, 438);
            this.uiPanelRegistrationInfo2Container.TabIndex = 0;
            // 
            // lblRegistrationInstructions2
            // 
            this.lblRegistrationInstructions2.BackColor = System.Drawing.Color.Transparent;
            this.lblRegistrationInstructions2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRegistrationInstructions2.Location = new System.Drawing.Point(3, 8);
            this.lblRegistrationInstructions2.Name = "lblRegistrationInstructions2";
            this.lblRegistrationInstructions2.Size = new System.Drawing.Size(667, 53);
            this.lblRegistrationInstructions2.TabIndex = 0;
            this.lblRegistrationInstructions2.Text = "lblRegistrationInstructions2";
            // 
            // editPhone2
            // 
            this.editPhone2.Location = new System.Drawing.Point(331, 83);
            this.editPhone2.MaxLength = 20;
            this.editPhone2.Name = "editPhone2";
            this.editPhone2.Size = new System.Drawing.Size(180, 20);
            this.editPhone2.TabIndex = 5;
            this.editPhone2.VisualStyleManager = this.visualStyleManager1;
            this.editPhone2.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblCompanyPhone2
            // 
            this.lblCompanyPhone2.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyPhone2.Location = new System.Drawing.Point(328, 64);
            this.lblCompanyPhone2.Name = "lblCompanyPhone2";
            this.lblCompanyPhone2.Size = new System.Drawing.Size(167, 15);
            this.lblCompanyPhone2.TabIndex = 4;
            this.lblCompanyPhone2.Text = "lblCompanyPhone2";
            this.lblCompanyPhone2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // uiInternetRegistration
            // 
            this.uiInternetRegistration.Enabled = false;
            this.uiInternetRegistration.Location = new System.Drawing.Point(493, 343);
            this.uiInternetRegistration.Name = "uiInternetRegistration";
            this.uiInternetRegistration.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiInternetRegistration.Size = new System.Drawing.Size(205, 23);
            this.uiInternetRegistration.TabIndex = 20;
            this.uiInternetRegistration.Text = "uiInternetRegistration";
            this.uiInternetRegistration.Visible = false;
            this.uiInternetRegistration.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiPrintRegistrationForm
            // 
            this.uiPrintRegistrationForm.Enabled = false;
            this.uiPrintRegistrationForm.Location = new System.Drawing.Point(493, 381);
            this.uiPrintRegistrationForm.Name = "uiPrintRegistrationForm";
            this.uiPrintRegistrationForm.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiPrintRegistrationForm.Size = new System.Drawing.Size(205, 23);
            this.uiPrintRegistrationForm.TabIndex = 21;
            this.uiPrintRegistrationForm.Text = "uiPrintRegistrationForm";
            this.uiPrintRegistrationForm.VisualStyleManager = this.visualStyleManager1;
            this.uiPrintRegistrationForm.Click += new System.EventHandler(this.uiPrintRegistrationForm_Click);
            // 
            // editFax
            // 
            this.editFax.Location = new System.Drawing.Point(125, 124);
            this.editFax.MaxLength = 20;
            this.editFax.Name = "editFax";
            this.editFax.Size = new System.Drawing.Size(180, 20);
            this.editFax.TabIndex = 7;
            this.editFax.VisualStyleManager = this.visualStyleManager1;
            this.editFax.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblCompanyFax
            // 
            this.lblCompanyFax.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyFax.Location = new System.Drawing.Point(122, 106);
            this.lblCompanyFax.Name = "lblCompanyFax";
            this.lblCompanyFax.Size = new System.Drawing.Size(95, 15);
            this.lblCompanyFax.TabIndex = 6;
            this.lblCompanyFax.Text = "lblCompanyFax";
            this.lblCompanyFax.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.Color.DarkRed;
            this.label13.Location = new System.Drawing.Point(309, 205);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(10, 16);
            this.label13.TabIndex = 13;
            this.label13.Text = "*";
            // 
            // uiComboBusinessType
            // 
            this.uiComboBusinessType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.uiComboBusinessType.Location = new System.Drawing.Point(125, 205);
            this.uiComboBusinessType.Name = "uiComboBusinessType";
            this.uiComboBusinessType.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiComboBusinessType.Size = new System.Drawing.Size(180, 20);
            this.uiComboBusinessType.TabIndex = 12;
            this.uiComboBusinessType.VisualStyleManager = this.visualStyleManager1;
            this.uiComboBusinessType.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblTypeOfBusiness
            // 
            this.lblTypeOfBusiness.BackColor = System.Drawing.Color.Transparent;
            this.lblTypeOfBusiness.Location = new System.Drawing.Point(122, 188);
            this.lblTypeOfBusiness.Name = "lblTypeOfBusiness";
            this.lblTypeOfBusiness.Size = new System.Drawing.Size(167, 15);
            this.lblTypeOfBusiness.TabIndex = 11;
            this.lblTypeOfBusiness.Text = "lblTypeOfBusiness";
            this.lblTypeOfBusiness.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // calDatePurchased
            // 
            this.calDatePurchased.DropDownCalendar.FirstMonth = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.calDatePurchased.DropDownCalendar.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
            this.calDatePurchased.DropDownCalendar.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            this.calDatePurchased.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calDatePurchased.Location = new System.Drawing.Point(331, 246);
            this.calDatePurchased.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.calDatePurchased.Name = "calDatePurchased";
            this.calDatePurchased.Office2007ColorScheme = Janus.Windows.CalendarCombo.Office2007ColorScheme.Custom;
            this.calDatePurchased.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            this.calDatePurchased.ShowTodayButton = false;
            this.calDatePurchased.ShowUpDown = true;
            this.calDatePurchased.Size = new System.Drawing.Size(112, 20);
            this.calDatePurchased.TabIndex = 18;
            this.calDatePurchased.Value = new System.DateTime(2010, 8, 5, 0, 0, 0, 0);
            this.calDatePurchased.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calDatePurchased.VisualStyleManager = this.visualStyleManager1;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.DarkRed;
            this.label9.Location = new System.Drawing.Point(449, 246);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(10, 16);
            this.label9.TabIndex = 19;
            this.label9.Text = "*";
            this.label9.Visible = false;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.Color.DarkRed;
            this.label10.Location = new System.Drawing.Point(309, 246);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(10, 16);
            this.label10.TabIndex = 16;
            this.label10.Text = "*";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.Color.DarkRed;
            this.label11.Location = new System.Drawing.Point(517, 165);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(10, 16);
            this.label11.TabIndex = 10;
            this.label11.Text = "*";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.Color.DarkRed;
            this.label12.Location = new System.Drawing.Point(309, 83);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(10, 16);
            this.label12.TabIndex = 3;
            this.label12.Text = "*";
            // 
            // lblDatePurchased
            // 
            this.lblDatePurchased.BackColor = System.Drawing.Color.Transparent;
            this.lblDatePurchased.Location = new System.Drawing.Point(328, 228);
            this.lblDatePurchased.Name = "lblDatePurchased";
            this.lblDatePurchased.Size = new System.Drawing.Size(167, 15);
            this.lblDatePurchased.TabIndex = 17;
            this.lblDatePurchased.Text = "lblDatePurchased";
            this.lblDatePurchased.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editPurchasedFrom
            // 
            this.editPurchasedFrom.Location = new System.Drawing.Point(125, 246);
            this.editPurchasedFrom.MaxLength = 50;
            this.editPurchasedFrom.Name = "editPurchasedFrom";
            this.editPurchasedFrom.Size = new System.Drawing.Size(180, 20);
            this.editPurchasedFrom.TabIndex = 15;
            this.editPurchasedFrom.VisualStyleManager = this.visualStyleManager1;
            this.editPurchasedFrom.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblPurchasedFrom
            // 
            this.lblPurchasedFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblPurchasedFrom.Location = new System.Drawing.Point(122, 228);
            this.lblPurchasedFrom.Name = "lblPurchasedFrom";
            this.lblPurchasedFrom.Size = new System.Drawing.Size(108, 15);
            this.lblPurchasedFrom.TabIndex = 14;
            this.lblPurchasedFrom.Text = "lblPurchasedFrom";
            this.lblPurchasedFrom.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editEmail
            // 
            this.editEmail.Location = new System.Drawing.Point(125, 165);
            this.editEmail.MaxLength = 60;
            this.editEmail.Name = "editEmail";
            this.editEmail.Size = new System.Drawing.Size(386, 20);
            this.editEmail.TabIndex = 9;
            this.editEmail.VisualStyleManager = this.visualStyleManager1;
            this.editEmail.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblEmailAddress
            // 
            this.lblEmailAddress.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailAddress.Location = new System.Drawing.Point(122, 147);
            this.lblEmailAddress.Name = "lblEmailAddress";
            this.lblEmailAddress.Size = new System.Drawing.Size(167, 15);
            this.lblEmailAddress.TabIndex = 8;
            this.lblEmailAddress.Text = "lblEmailAddress";
            this.lblEmailAddress.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // editPhone
            // 
            this.editPhone.Location = new System.Drawing.Point(125, 83);
            this.editPhone.MaxLength = 20;
            this.editPhone.Name = "editPhone";
            this.editPhone.Size = new System.Drawing.Size(180, 20);
            this.editPhone.TabIndex = 2;
            this.editPhone.VisualStyleManager = this.visualStyleManager1;
            this.editPhone.TextChanged += new System.EventHandler(this.editRegistration_TextChanged);
            // 
            // lblCompanyPhone
            // 
            this.lblCompanyPhone.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyPhone.Location = new System.Drawing.Point(122, 64);
            this.lblCompanyPhone.Name = "lblCompanyPhone";
            this.lblCompanyPhone.Size = new System.Drawing.Size(167, 15);
            this.lblCompanyPhone.TabIndex = 1;
            this.lblCompanyPhone.Text = "lblCompanyPhone";
            this.lblCompanyPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // uiPanelRegistrationFinal
            // 
            this.uiPanelRegistrationFinal.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationFinal.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanelRegistrationFinal.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Complex;
            this.uiPanelRegistrationFinal.InnerContainer = this.uiPanelRegistrationFinalContainer;
            this.uiPanelRegistrationFinal.Location = new System.Drawing.Point(0, 19);
            this.uiPanelRegistrationFinal.Name = "uiPanelRegistrationFinal";
            this.uiPanelRegistrationFinal.Size = new System.Drawing.Size(725, 462);
            this.uiPanelRegistrationFinal.TabIndex = 4;
            this.uiPanelRegistrationFinal.Text = "Registration Final";
            // 
            // uiPanelRegistrationFinalContainer
            // 
            this.uiPanelRegistrationFinalContainer.Controls.Add(this.lblThankYou);
            this.uiPanelRegistrationFinalContainer.Location = new System.Drawing.Point(1, 23);
            this.uiPanelRegistrationFinalContainer.Name = "uiPanelRegistrationFinalContainer";
            this.uiPanelRegistrationFinalContainer.Size = new System.Drawing.Size(723, 438);
            this.uiPanelRegistrationFinalContainer.TabIndex = 0;
            // 
            // lblThankYou
            // 
            this.lblThankYou.BackColor = System.Drawing.Color.Transparent;
            this.lblThankYou.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThankYou.Location = new System.Drawing.Point(129, 120);
            this.lblThankYou.Name = "lblThankYou";
            this.lblThankYou.Size = new System.Drawing.Size(448, 110);
            this.lblThankYou.TabIndex = 0;
            this.lblThankYou.Text = "lblThankYou";
            this.lblThankYou.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // frmActivationWizard
            // 
            this.AcceptButton = this.uiFinish;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.uiCancel;
            this.ClientSize = new System.Drawing.Size(731, 531);
            this.Controls.Add(this.uiPanelGroupTabs);
            this.Controls.Add(this.uiPanelBaseButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmActivationWizard";
            this.Opacity = 0.98D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmActivationWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmActivationWizard_FormClosing);
            this.Load += new System.EventHandler(this.frmActivationWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelBaseButtons)).EndInit();
            this.uiPanelBaseButtons.ResumeLayout(false);
            this.uiPanelBaseButtonsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelGroupTabs)).EndInit();
            this.uiPanelGroupTabs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelActivationKey)).EndInit();
            this.uiPanelActivationKey.ResumeLayout(false);
            this.uiPanelActivationKeyContainer.ResumeLayout(false);
            this.uiPanelActivationKeyContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupUpgradeCode)).EndInit();
            this.uiGroupUpgradeCode.ResumeLayout(false);
            this.uiGroupUpgradeCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationInfo)).EndInit();
            this.uiPanelRegistrationInfo.ResumeLayout(false);
            this.uiPanelRegistrationInfoContainer.ResumeLayout(false);
            this.uiPanelRegistrationInfoContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationInfo2)).EndInit();
            this.uiPanelRegistrationInfo2.ResumeLayout(false);
            this.uiPanelRegistrationInfo2Container.ResumeLayout(false);
            this.uiPanelRegistrationInfo2Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelRegistrationFinal)).EndInit();
            this.uiPanelRegistrationFinal.ResumeLayout(false);
            this.uiPanelRegistrationFinalContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private OfficeFormAdorner officeFormAdorner1;
        private Janus.Windows.UI.Dock.UIPanelGroup uiPanelGroupTabs;
        private Janus.Windows.UI.Dock.UIPanel uiPanelBaseButtons;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelBaseButtonsContainer;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
        private Janus.Windows.UI.Dock.UIPanel uiPanelActivationKey;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelActivationKeyContainer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelRegistrationInfo;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelRegistrationInfoContainer;
        private Janus.Windows.UI.Dock.UIPanel uiPanelRegistrationInfo2;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelRegistrationInfo2Container;
        private Label lblActivationKeyInstructions;
        private LinkLabel linkPaste;
        private Label lblActivationKey;
        private Label lblProductDecode;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart1;
        private Label lblCodeError;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart2;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart3;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart4;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart7;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart5;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxCodePart6;
        private Janus.Windows.EditControls.UIButton uiHelp;
        private Janus.Windows.EditControls.UIButton uiBack;
        private Janus.Windows.EditControls.UIButton uiNext;
        private Janus.Windows.EditControls.UIButton uiCancel;
        private Janus.Windows.EditControls.UIButton uiFinish;
        private Label lblRegistrationInstructions;
        private Label lblCompanyName;
        private Janus.Windows.GridEX.EditControls.EditBox editCompanyName;
        private Label lblCompanyAddress1;
        private Janus.Windows.GridEX.EditControls.EditBox editFirstName;
        private Label lblFirstName;
        private Label lblCompanyCountry;
        private Janus.Windows.GridEX.EditControls.EditBox editPostalCode;
        private Label lblCompanyPostalCode;
        private Label lblCompanyState;
        private Janus.Windows.GridEX.EditControls.EditBox editCity;
        private Label lblCompanyCity;
        private Janus.Windows.GridEX.EditControls.EditBox editAddress2;
        private Label lblCompanyAddress2;
        private Janus.Windows.GridEX.EditControls.EditBox editAddress1;
        private Janus.Windows.UI.Dock.UIPanel uiPanelRegistrationFinal;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanelRegistrationFinalContainer;
        private Label label5;
        private Label lblRequiredPostalCode;
        private Label lblRequiredState;
        private Label label3;
        private Label label2;
        private Janus.Windows.EditControls.UIButton uiInternetRegistration;
        private Janus.Windows.EditControls.UIButton uiPrintRegistrationForm;
        private Janus.Windows.GridEX.EditControls.EditBox editLastName;
        private Label lblLastName;
        private Label lblRequiredCity;
        private Label lblThankYou;
        private Label label8;
        private VisualStyleManager visualStyleManager1;
        private WebBrowser webBrowser1;
        private Janus.Windows.GridEX.EditControls.EditBox editMiddleName;
        private Label lblMiddleName;
        private Janus.Windows.GridEX.EditControls.EditBox editFax;
        private Label lblCompanyFax;
        private Label label13;
        private Janus.Windows.EditControls.UIComboBox uiComboBusinessType;
        private Label lblTypeOfBusiness;
        private Janus.Windows.CalendarCombo.CalendarCombo calDatePurchased;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label lblDatePurchased;
        private Janus.Windows.GridEX.EditControls.EditBox editPurchasedFrom;
        private Label lblPurchasedFrom;
        private Janus.Windows.GridEX.EditControls.EditBox editEmail;
        private Label lblEmailAddress;
        private Janus.Windows.GridEX.EditControls.EditBox editPhone;
        private Label lblCompanyPhone;
        private Janus.Windows.EditControls.UIComboBox uiComboCountry;
        private Janus.Windows.EditControls.UIComboBox uiComboState;
        private Janus.Windows.GridEX.EditControls.EditBox editTitle;
        private Label lblTitle;
        private Label lblSalutation;
        private Janus.Windows.EditControls.UIComboBox uiComboSalutation;
        private Janus.Windows.GridEX.EditControls.EditBox editAddress3;
        private Label lblCompanyAddress3;
        private Janus.Windows.GridEX.EditControls.EditBox editPhone2;
        private Label lblCompanyPhone2;
        private Label lblRegistrationInstructions2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupUpgradeCode;
        private Janus.Windows.EditControls.UIButton uiSubmitUpgradeCode;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxUpgradeCode;
        private Label lblUpgradeCodeResult;
        private Janus.Windows.GridEX.EditControls.EditBox editState;
        private PrintDialog printDialog1;
        private Janus.Windows.CalendarCombo.CalendarCombo calendarCombo1;
    }
}
