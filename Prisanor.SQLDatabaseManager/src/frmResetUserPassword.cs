/*
 * Shows a modal dialog for typing a new password twice for the user named in the title. Each
 * keystroke in either box re-rates the first box's text with the PasswordStrength meter. OK is
 * enabled only when that rating is above Weak and both boxes hold the same text. OK closes with
 * DialogResult.OK, and the caller then reads NewPassword.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	public class frmResetUserPassword : System.Windows.Forms.Form
	{
		private Janus.Windows.Common.VisualStyleManager visualStyleManager1;
		private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		private System.Windows.Forms.Label lblNewPassword;
		private Janus.Windows.GridEX.EditControls.EditBox editNewPassword;
		private Janus.Windows.EditControls.UIButton uiCancel;
		private Janus.Windows.EditControls.UIButton uiOk;
		private Janus.Windows.GridEX.EditControls.EditBox editReenterPassword;
		private System.Windows.Forms.Label lblReenterPassword;
		private PasswordStrength passwordStrength2;
		private long mLangaugeID = 1;
		private string mUserName = "";
		private System.ComponentModel.IContainer components = null;

		public frmResetUserPassword(long languageid, string username)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mUserName = username;
			this.mLangaugeID = languageid;

			// Set before the first CheckPasswordStrength call, replacing the designer value of 1
			// with the caller's language.
			passwordStrength2.LangID = mLangaugeID;

			// Stays disabled until a TextChanged handler has checked the input, so Enter
			// (AcceptButton) cannot accept two empty boxes.
			this.uiOk.Enabled = false;

			this.passwordStrength2.CheckPasswordStrength("");
			GetLocalizedText();
		}

		private void GetLocalizedText()
		{
			// The localized title is a composite format string, with the user name as argument
			// {0}; the adorner then shows the same text.
			this.Text = String.Format(LocalizationFunctions.GetLocalizedText(this.mLangaugeID, this.Name, this.Name), mUserName);
			officeFormAdorner1.DocumentName=this.Text;
			this.lblNewPassword.Text = LocalizationFunctions.GetLocalizedText(this.mLangaugeID, this.Name, this.lblNewPassword.Name);
			this.lblReenterPassword.Text = LocalizationFunctions.GetLocalizedText(this.mLangaugeID, this.Name, this.lblReenterPassword.Name);
			// OK and Cancel captions come from the shared "Common" section, not this form's
			// section.
			this.uiOk.Text = LocalizationFunctions.GetLocalizedText(this.mLangaugeID, "Common", this.uiOk.Name);
			this.uiCancel.Text = LocalizationFunctions.GetLocalizedText(this.mLangaugeID, "Common", this.uiCancel.Name);
		}

		/// <summary>
		/// Only meaningful after ShowDialog returns OK, because only then did the enabling rule
		/// hold.
		/// </summary>
		public string NewPassword
		{
			get
			{
				return this.editNewPassword.Text;
			}
		}

		/// <summary>
		/// Only the first box is rated. A mismatch disables OK even when the password is strong:
		/// "Abc12345!" against "Abc12345" fails.
		/// </summary>
		private void editNewPassword_TextChanged(object sender, EventArgs e)
		{
			int passwordstrength = this.passwordStrength2.CheckPasswordStrength(this.editNewPassword.Text);
			if ((this.passwordStrength2.PswdStrength == PasswordStrength.Strength.VeryWeak
				|| this.passwordStrength2.PswdStrength == PasswordStrength.Strength.Weak)
				|| (this.editNewPassword.Text != this.editReenterPassword.Text))
				this.uiOk.Enabled = false;
			else
				this.uiOk.Enabled = true;
		}

		/// <summary>
		/// Same rule as the first handler, because editing either box can make or break the match.
		/// </summary>
		private void editReenterPassword_TextChanged(object sender, EventArgs e)
		{
			int passwordstrength = this.passwordStrength2.CheckPasswordStrength(this.editNewPassword.Text);
			if ((this.passwordStrength2.PswdStrength == PasswordStrength.Strength.VeryWeak
				|| this.passwordStrength2.PswdStrength == PasswordStrength.Strength.Weak)
				|| (this.editNewPassword.Text != this.editReenterPassword.Text))
				this.uiOk.Enabled = false;
			else
				this.uiOk.Enabled = true;
		}

		private void uiOk_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResetUserPassword));
			this.visualStyleManager1 = new Janus.Windows.Common.VisualStyleManager(this.components);
			this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
			this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
			this.passwordStrength2 = new Prisanor.SQLDatabaseManager.PasswordStrength();
			this.editReenterPassword = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblReenterPassword = new System.Windows.Forms.Label();
			this.uiCancel = new Janus.Windows.EditControls.UIButton();
			this.uiOk = new Janus.Windows.EditControls.UIButton();
			this.editNewPassword = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblNewPassword = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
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
			// uiGroupBox1
			// 
			this.uiGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.uiGroupBox1.BackgroundStyle = Janus.Windows.EditControls.BackgroundStyle.Panel;
			this.uiGroupBox1.Controls.Add(this.passwordStrength2);
			this.uiGroupBox1.Controls.Add(this.editReenterPassword);
			this.uiGroupBox1.Controls.Add(this.lblReenterPassword);
			this.uiGroupBox1.Controls.Add(this.uiCancel);
			this.uiGroupBox1.Controls.Add(this.uiOk);
			this.uiGroupBox1.Controls.Add(this.editNewPassword);
			this.uiGroupBox1.Controls.Add(this.lblNewPassword);
			this.uiGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
			this.uiGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiGroupBox1.Size = new System.Drawing.Size(356, 161);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.VisualStyleManager = this.visualStyleManager1;
			// 
			// passwordStrength2
			// 
			this.passwordStrength2.BackColor = System.Drawing.SystemColors.Window;
			this.passwordStrength2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("passwordStrength2.BackgroundImage")));
			this.passwordStrength2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.passwordStrength2.LangID = ((long)(1));
			this.passwordStrength2.Location = new System.Drawing.Point(156, 51);
			this.passwordStrength2.Name = "passwordStrength2";
			this.passwordStrength2.Office2007ColorScheme = "CornflowerBlue";
			this.passwordStrength2.Office2007CustomColor = System.Drawing.Color.CornflowerBlue;
			this.passwordStrength2.Size = new System.Drawing.Size(193, 20);
			this.passwordStrength2.TabIndex = 6;
			this.passwordStrength2.VisualStyleManager = null;
			// 
			// editReenterPassword
			// 
			this.editReenterPassword.HasImage = false;
			this.editReenterPassword.HideSelection = false;
			this.editReenterPassword.Location = new System.Drawing.Point(156, 76);
			this.editReenterPassword.MaxLength = 50;
			this.editReenterPassword.Name = "editReenterPassword";
			this.editReenterPassword.PasswordChar = '*';
			this.editReenterPassword.Size = new System.Drawing.Size(193, 20);
			this.editReenterPassword.TabIndex = 3;
			this.editReenterPassword.VisualStyleManager = this.visualStyleManager1;
			this.editReenterPassword.TextChanged += new System.EventHandler(this.editReenterPassword_TextChanged);
			// 
			// lblReenterPassword
			// 
			this.lblReenterPassword.BackColor = System.Drawing.Color.Transparent;
			this.lblReenterPassword.Location = new System.Drawing.Point(0, 75);
			this.lblReenterPassword.Name = "lblReenterPassword";
			this.lblReenterPassword.Size = new System.Drawing.Size(150, 23);
			this.lblReenterPassword.TabIndex = 2;
			this.lblReenterPassword.Text = "lblReenterPassword";
			this.lblReenterPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// uiCancel
			// 
			this.uiCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uiCancel.Location = new System.Drawing.Point(274, 119);
			this.uiCancel.Name = "uiCancel";
			this.uiCancel.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiCancel.Size = new System.Drawing.Size(75, 23);
			this.uiCancel.TabIndex = 5;
			this.uiCancel.Text = "uiCancel";
			this.uiCancel.VisualStyleManager = this.visualStyleManager1;
			// 
			// uiOk
			// 
			this.uiOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uiOk.Location = new System.Drawing.Point(193, 119);
			this.uiOk.Name = "uiOk";
			this.uiOk.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
			this.uiOk.Size = new System.Drawing.Size(75, 23);
			this.uiOk.TabIndex = 4;
			this.uiOk.Text = "uiOk";
			this.uiOk.VisualStyleManager = this.visualStyleManager1;
			this.uiOk.Click += new System.EventHandler(this.uiOk_Click);
			// 
			// editNewPassword
			// 
			this.editNewPassword.HasImage = false;
			this.editNewPassword.HideSelection = false;
			this.editNewPassword.Location = new System.Drawing.Point(156, 24);
			this.editNewPassword.MaxLength = 50;
			this.editNewPassword.Name = "editNewPassword";
			this.editNewPassword.PasswordChar = '*';
			this.editNewPassword.Size = new System.Drawing.Size(193, 20);
			this.editNewPassword.TabIndex = 1;
			this.editNewPassword.VisualStyleManager = this.visualStyleManager1;
			this.editNewPassword.TextChanged += new System.EventHandler(this.editNewPassword_TextChanged);
			// 
			// lblNewPassword
			// 
			this.lblNewPassword.BackColor = System.Drawing.Color.Transparent;
			this.lblNewPassword.Location = new System.Drawing.Point(0, 22);
			this.lblNewPassword.Name = "lblNewPassword";
			this.lblNewPassword.Size = new System.Drawing.Size(150, 23);
			this.lblNewPassword.TabIndex = 0;
			this.lblNewPassword.Text = "lblNewPassword";
			this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmResetUserPassword
			// 
			this.AcceptButton = this.uiOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uiCancel;
			this.ClientSize = new System.Drawing.Size(356, 161);
			this.Controls.Add(this.uiGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmResetUserPassword";
			this.Opacity = 0.98D;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmResetUserPassword";
			((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
