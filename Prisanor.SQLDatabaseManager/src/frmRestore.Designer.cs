namespace Prisanor.SQLDatabaseManager
{
    partial class frmRestore
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIButton uiCancel;
        private Janus.Windows.EditControls.UIButton uiRestore;
        private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxRestoreFile;
        private System.Windows.Forms.Label lblRestoreFile;
        private Janus.Windows.EditControls.UIButton uiFileBrowse;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Janus.Windows.EditControls.UIRadioButton uiRadioRestoreTransactionLogBackup;
        private Janus.Windows.EditControls.UIRadioButton uiRadioRestoreDatabaseBackup;
        private System.Windows.Forms.Label lblFileInfo;
        private Janus.Windows.EditControls.UICheckBox uiCheckRecovery;
        private Janus.Windows.EditControls.UIButton uiHelp;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            Janus.Windows.Common.JanusColorScheme janusColorScheme4 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme6 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme7 = new Janus.Windows.Common.JanusColorScheme();
            this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiHelp = new Janus.Windows.EditControls.UIButton();
            this.uiCheckRecovery = new Janus.Windows.EditControls.UICheckBox();
            this.lblFileInfo = new System.Windows.Forms.Label();
            this.uiRadioRestoreTransactionLogBackup = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRadioRestoreDatabaseBackup = new Janus.Windows.EditControls.UIRadioButton();
            this.uiFileBrowse = new Janus.Windows.EditControls.UIButton();
            this.editBoxRestoreFile = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblRestoreFile = new System.Windows.Forms.Label();
            this.uiCancel = new Janus.Windows.EditControls.UIButton();
            this.uiRestore = new Janus.Windows.EditControls.UIButton();
            this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
            this.SuspendLayout();
            // 
            // visualStyleManager1
            // 
            janusColorScheme4.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme4.Name = "Black";
            janusColorScheme4.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Black;
            janusColorScheme4.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme4.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            janusColorScheme6.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme6.Name = "Black2005";
            janusColorScheme6.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme6.VisualStyle = Janus.Windows.Common.VisualStyle.Office2003;
            janusColorScheme7.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme7.Name = "CornflowerBlue";
            janusColorScheme7.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Custom;
            janusColorScheme7.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            janusColorScheme7.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme4);
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme6);
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme7);
            this.visualStyleManager1.DefaultColorScheme = "CornflowerBlue";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.uiGroupBox1.Controls.Add(this.uiHelp);
            this.uiGroupBox1.Controls.Add(this.uiCheckRecovery);
            this.uiGroupBox1.Controls.Add(this.lblFileInfo);
            this.uiGroupBox1.Controls.Add(this.uiRadioRestoreTransactionLogBackup);
            this.uiGroupBox1.Controls.Add(this.uiRadioRestoreDatabaseBackup);
            this.uiGroupBox1.Controls.Add(this.uiFileBrowse);
            this.uiGroupBox1.Controls.Add(this.editBoxRestoreFile);
            this.uiGroupBox1.Controls.Add(this.lblRestoreFile);
            this.uiGroupBox1.Controls.Add(this.uiCancel);
            this.uiGroupBox1.Controls.Add(this.uiRestore);
            this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiGroupBox1.Size = new System.Drawing.Size(588, 243);
            this.uiGroupBox1.TabIndex = 0;
            this.uiGroupBox1.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiHelp
            // 
            this.uiHelp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiHelp.Location = new System.Drawing.Point(16, 209);
            this.uiHelp.Name = "uiHelp";
            this.uiHelp.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiHelp.Size = new System.Drawing.Size(75, 23);
            this.uiHelp.TabIndex = 11;
            this.uiHelp.Text = "Help";
            this.uiHelp.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiCheckRecovery
            // 
            this.uiCheckRecovery.BackColor = System.Drawing.Color.Transparent;
            this.uiCheckRecovery.Checked = true;
            this.uiCheckRecovery.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uiCheckRecovery.Location = new System.Drawing.Point(138, 142);
            this.uiCheckRecovery.Name = "uiCheckRecovery";
            this.uiCheckRecovery.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiCheckRecovery.Size = new System.Drawing.Size(409, 45);
            this.uiCheckRecovery.TabIndex = 10;
            this.uiCheckRecovery.Text = "Bring database back online after this restore. Check this if this is the last fil" +
                "e you are going to restore. Uncheck this if you are going to restore another fil" +
                "e, such as a later transaction log.";
            this.uiCheckRecovery.VisualStyleManager = this.visualStyleManager1;
            // 
            // lblFileInfo
            // 
            this.lblFileInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblFileInfo.ForeColor = System.Drawing.Color.DarkRed;
            this.lblFileInfo.Location = new System.Drawing.Point(135, 50);
            this.lblFileInfo.Name = "lblFileInfo";
            this.lblFileInfo.Size = new System.Drawing.Size(412, 30);
            this.lblFileInfo.TabIndex = 9;
            this.lblFileInfo.Text = "lblFileInfo";
            // 
            // uiRadioRestoreTransactionLogBackup
            // 
            this.uiRadioRestoreTransactionLogBackup.BackColor = System.Drawing.Color.Transparent;
            this.uiRadioRestoreTransactionLogBackup.Location = new System.Drawing.Point(138, 112);
            this.uiRadioRestoreTransactionLogBackup.Name = "uiRadioRestoreTransactionLogBackup";
            this.uiRadioRestoreTransactionLogBackup.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiRadioRestoreTransactionLogBackup.Size = new System.Drawing.Size(409, 23);
            this.uiRadioRestoreTransactionLogBackup.TabIndex = 7;
            this.uiRadioRestoreTransactionLogBackup.Text = "Restore transaction log backup.";
            this.uiRadioRestoreTransactionLogBackup.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiRadioRestoreDatabaseBackup
            // 
            this.uiRadioRestoreDatabaseBackup.BackColor = System.Drawing.Color.Transparent;
            this.uiRadioRestoreDatabaseBackup.Checked = true;
            this.uiRadioRestoreDatabaseBackup.Location = new System.Drawing.Point(138, 83);
            this.uiRadioRestoreDatabaseBackup.Name = "uiRadioRestoreDatabaseBackup";
            this.uiRadioRestoreDatabaseBackup.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiRadioRestoreDatabaseBackup.Size = new System.Drawing.Size(409, 23);
            this.uiRadioRestoreDatabaseBackup.TabIndex = 5;
            this.uiRadioRestoreDatabaseBackup.TabStop = true;
            this.uiRadioRestoreDatabaseBackup.Text = "Restore database backup.";
            this.uiRadioRestoreDatabaseBackup.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiFileBrowse
            // 
            this.uiFileBrowse.ButtonStyle = Janus.Windows.EditControls.ButtonStyle.Button;
            this.uiFileBrowse.Location = new System.Drawing.Point(553, 22);
            this.uiFileBrowse.Name = "uiFileBrowse";
            this.uiFileBrowse.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiFileBrowse.Size = new System.Drawing.Size(26, 23);
            this.uiFileBrowse.TabIndex = 2;
            this.uiFileBrowse.VisualStyleManager = this.visualStyleManager1;
            this.uiFileBrowse.Click += new System.EventHandler(this.uiFileBrowse_Click);
            // 
            // editBoxRestoreFile
            // 
            this.editBoxRestoreFile.Location = new System.Drawing.Point(138, 23);
            this.editBoxRestoreFile.Name = "editBoxRestoreFile";
            this.editBoxRestoreFile.Size = new System.Drawing.Size(409, 20);
            this.editBoxRestoreFile.TabIndex = 1;
            this.editBoxRestoreFile.VisualStyleManager = this.visualStyleManager1;
            // 
            // lblRestoreFile
            // 
            this.lblRestoreFile.BackColor = System.Drawing.Color.Transparent;
            this.lblRestoreFile.Location = new System.Drawing.Point(13, 22);
            this.lblRestoreFile.Name = "lblRestoreFile";
            this.lblRestoreFile.Size = new System.Drawing.Size(119, 23);
            this.lblRestoreFile.TabIndex = 0;
            this.lblRestoreFile.Text = "File to Restore:";
            this.lblRestoreFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uiCancel
            // 
            this.uiCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiCancel.Location = new System.Drawing.Point(423, 209);
            this.uiCancel.Name = "uiCancel";
            this.uiCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiCancel.Size = new System.Drawing.Size(75, 23);
            this.uiCancel.TabIndex = 4;
            this.uiCancel.Text = "Cancel";
            this.uiCancel.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiRestore
            // 
            this.uiRestore.Location = new System.Drawing.Point(504, 209);
            this.uiRestore.Name = "uiRestore";
            this.uiRestore.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiRestore.Size = new System.Drawing.Size(75, 23);
            this.uiRestore.TabIndex = 3;
            this.uiRestore.Text = "Restore";
            this.uiRestore.VisualStyleManager = this.visualStyleManager1;
            this.uiRestore.Click += new System.EventHandler(this.uiRestore_Click);
            // 
            // officeFormAdorner1
            // 
            this.officeFormAdorner1.Form = this;
            this.officeFormAdorner1.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
            this.officeFormAdorner1.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmRestore
            // 
            this.AcceptButton = this.uiRestore;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uiCancel;
            this.ClientSize = new System.Drawing.Size(588, 243);
            this.Controls.Add(this.uiGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRestore";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Immediate Restore";
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
