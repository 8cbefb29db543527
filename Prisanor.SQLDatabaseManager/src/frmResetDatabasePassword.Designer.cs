namespace Prisanor.SQLDatabaseManager
{
    partial class frmResetDatabasePassword
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme2 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme3 = new Janus.Windows.Common.JanusColorScheme();
            this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
            this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiUseDefault = new Janus.Windows.EditControls.UIButton();
            this.lblSQLPassphraseError = new System.Windows.Forms.Label();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.uiCancel = new Janus.Windows.EditControls.UIButton();
            this.uiOk = new Janus.Windows.EditControls.UIButton();
            this.editBoxReenterDatabasePassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblReenterDatabasePassword = new System.Windows.Forms.Label();
            this.editBoxDatabasePassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblDatabasePassword1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // visualStyleManager1
            // 
            janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme1.Name = "Black2005";
            janusColorScheme1.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme1.VisualStyle = Janus.Windows.Common.VisualStyle.Office2003;
            janusColorScheme2.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme2.Name = "Black";
            janusColorScheme2.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Black;
            janusColorScheme2.Office2007CustomColor = System.Drawing.Color.Empty;
            janusColorScheme2.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            janusColorScheme3.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme3.Name = "CornflowerBlue";
            janusColorScheme3.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Custom;
            janusColorScheme3.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            janusColorScheme3.VisualStyle = Janus.Windows.Common.VisualStyle.Office2007;
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme1);
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme2);
            this.visualStyleManager1.ColorSchemes.Add(janusColorScheme3);
            this.visualStyleManager1.DefaultColorScheme = "CornflowerBlue";
            // 
            // officeFormAdorner1
            // 
            this.officeFormAdorner1.Form = this;
            this.officeFormAdorner1.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
            this.officeFormAdorner1.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
            this.uiGroupBox1.Controls.Add(this.uiUseDefault);
            this.uiGroupBox1.Controls.Add(this.lblSQLPassphraseError);
            this.uiGroupBox1.Controls.Add(this.lblInstructions);
            this.uiGroupBox1.Controls.Add(this.uiCancel);
            this.uiGroupBox1.Controls.Add(this.uiOk);
            this.uiGroupBox1.Controls.Add(this.editBoxReenterDatabasePassword);
            this.uiGroupBox1.Controls.Add(this.lblReenterDatabasePassword);
            this.uiGroupBox1.Controls.Add(this.editBoxDatabasePassword);
            this.uiGroupBox1.Controls.Add(this.lblDatabasePassword1);
            this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiGroupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.uiGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiGroupBox1.Size = new System.Drawing.Size(507, 203);
            this.uiGroupBox1.TabIndex = 0;
            this.uiGroupBox1.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiUseDefault
            // 
            this.uiUseDefault.Location = new System.Drawing.Point(193, 165);
            this.uiUseDefault.Name = "uiUseDefault";
            this.uiUseDefault.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiUseDefault.Size = new System.Drawing.Size(111, 23);
            this.uiUseDefault.TabIndex = 17;
            this.uiUseDefault.Text = "uiUseDefault";
            this.uiUseDefault.VisualStyleManager = this.visualStyleManager1;
            this.uiUseDefault.Click += new System.EventHandler(this.uiUseDefault_Click);
            // 
            // lblSQLPassphraseError
            // 
            this.lblSQLPassphraseError.BackColor = System.Drawing.Color.Transparent;
            this.lblSQLPassphraseError.ForeColor = System.Drawing.Color.Maroon;
            this.lblSQLPassphraseError.Location = new System.Drawing.Point(6, 135);
            this.lblSQLPassphraseError.Name = "lblSQLPassphraseError";
            this.lblSQLPassphraseError.Size = new System.Drawing.Size(298, 27);
            this.lblSQLPassphraseError.TabIndex = 16;
            this.lblSQLPassphraseError.Text = "Both passwords need to be the same.";
            // 
            // lblInstructions
            // 
            this.lblInstructions.BackColor = System.Drawing.Color.Transparent;
            this.lblInstructions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInstructions.Location = new System.Drawing.Point(6, 13);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(493, 55);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "Use this screen to reset the password. If you are changing the password you will" +
                " need to make this change on each installation of the Management by Statistics " +
                "Software installed on your network.";
            // 
            // uiCancel
            // 
            this.uiCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uiCancel.Location = new System.Drawing.Point(424, 165);
            this.uiCancel.Name = "uiCancel";
            this.uiCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiCancel.Size = new System.Drawing.Size(75, 23);
            this.uiCancel.TabIndex = 7;
            this.uiCancel.Text = "Cancel";
            this.uiCancel.VisualStyleManager = this.visualStyleManager1;
            // 
            // uiOk
            // 
            this.uiOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uiOk.Location = new System.Drawing.Point(343, 165);
            this.uiOk.Name = "uiOk";
            this.uiOk.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.uiOk.Size = new System.Drawing.Size(75, 23);
            this.uiOk.TabIndex = 6;
            this.uiOk.Text = "OK";
            this.uiOk.VisualStyleManager = this.visualStyleManager1;
            this.uiOk.Click += new System.EventHandler(this.uiOK_Click);
            // 
            // editBoxReenterDatabasePassword
            // 
            this.editBoxReenterDatabasePassword.Location = new System.Drawing.Point(193, 102);
            this.editBoxReenterDatabasePassword.Name = "editBoxReenterDatabasePassword";
            this.editBoxReenterDatabasePassword.PasswordChar = '*';
            this.editBoxReenterDatabasePassword.Size = new System.Drawing.Size(192, 20);
            this.editBoxReenterDatabasePassword.TabIndex = 5;
            this.editBoxReenterDatabasePassword.VisualStyleManager = this.visualStyleManager1;
            this.editBoxReenterDatabasePassword.TextChanged += new System.EventHandler(this.editBoxReenterDatabasePassword_TextChanged);
            // 
            // lblReenterDatabasePassword
            // 
            this.lblReenterDatabasePassword.BackColor = System.Drawing.Color.Transparent;
            this.lblReenterDatabasePassword.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReenterDatabasePassword.Location = new System.Drawing.Point(3, 100);
            this.lblReenterDatabasePassword.Name = "lblReenterDatabasePassword";
            this.lblReenterDatabasePassword.Size = new System.Drawing.Size(184, 23);
            this.lblReenterDatabasePassword.TabIndex = 4;
            this.lblReenterDatabasePassword.Text = "Reenter Database Password:";
            this.lblReenterDatabasePassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // editBoxDatabasePassword
            // 
            this.editBoxDatabasePassword.Location = new System.Drawing.Point(193, 76);
            this.editBoxDatabasePassword.Name = "editBoxDatabasePassword";
            this.editBoxDatabasePassword.PasswordChar = '*';
            this.editBoxDatabasePassword.Size = new System.Drawing.Size(192, 20);
            this.editBoxDatabasePassword.TabIndex = 3;
            this.editBoxDatabasePassword.VisualStyleManager = this.visualStyleManager1;
            this.editBoxDatabasePassword.TextChanged += new System.EventHandler(this.editBoxDatabasePassword_TextChanged);
            // 
            // lblDatabasePassword1
            // 
            this.lblDatabasePassword1.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabasePassword1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDatabasePassword1.Location = new System.Drawing.Point(3, 74);
            this.lblDatabasePassword1.Name = "lblDatabasePassword1";
            this.lblDatabasePassword1.Size = new System.Drawing.Size(184, 23);
            this.lblDatabasePassword1.TabIndex = 2;
            this.lblDatabasePassword1.Text = "Database Password:";
            this.lblDatabasePassword1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmResetDatabasePassword
            // 
            this.AcceptButton = this.uiOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uiCancel;
            this.ClientSize = new System.Drawing.Size(507, 203);
            this.ControlBox = false;
            this.Controls.Add(this.uiGroupBox1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResetDatabasePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reset Database Password";
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
        private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxReenterDatabasePassword;
        private System.Windows.Forms.Label lblReenterDatabasePassword;
        private Janus.Windows.GridEX.EditControls.EditBox editBoxDatabasePassword;
        private System.Windows.Forms.Label lblDatabasePassword1;
        private Janus.Windows.EditControls.UIButton uiOk;
        private Janus.Windows.EditControls.UIButton uiCancel;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Label lblSQLPassphraseError;
        private Janus.Windows.EditControls.UIButton uiUseDefault;
    }
}
