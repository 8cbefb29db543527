/*
 * Builds a message dialog in code. Each constructor flag shows or hides one button, and AddButton
 * adds it with text localized through Program.LanguageID under "Common". The caller reads the
 * form's DialogResult to learn which button was pressed. The message label fills the space above a
 * fixed 40-pixel button strip docked at the bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// The manager's message box: a title, the message, and the buttons asked for. Each button
	/// closes the box with its own result (Delete gives Abort, Deactivate gives Ignore).
	/// </summary>
	public class frmMessageBox : Form
	{
		/// <summary>
		/// Chooses which button becomes the AcceptButton, so pressing Enter activates it.
		/// </summary>
		public enum DefaultButtonType { Ok, Yes, No, Cancel, Delete, Deactivate }

		private Label lblMessage;
		private FlowLayoutPanel panelButtons;

		public frmMessageBox(string title, string message, bool okButton, bool yesButton, bool noButton, bool cancelButton, bool deleteButton, bool deactivateButton, DefaultButtonType defaultButton)
		{
			this.Text = title;
			this.Name = "frmMessageBox";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(420, 180);

			lblMessage = new Label();
			lblMessage.Text = message;
			lblMessage.Dock = DockStyle.Fill;
			lblMessage.Padding = new Padding(12);
			panelButtons = new FlowLayoutPanel();
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 40;
			// The Fill label is added before the bottom panel because WinForms docks controls in
			// reverse of their add order, so the panel claims its strip first.
			this.Controls.Add(lblMessage);
			this.Controls.Add(panelButtons);

			// Added right to left, so they read Deactivate, Delete, Cancel, No, Yes, OK.
			AddButton(okButton, "uiOk", DialogResult.OK, defaultButton == DefaultButtonType.Ok);
			AddButton(yesButton, "Yes", DialogResult.Yes, defaultButton == DefaultButtonType.Yes);
			AddButton(noButton, "No", DialogResult.No, defaultButton == DefaultButtonType.No);
			AddButton(cancelButton, "uiCancel", DialogResult.Cancel, defaultButton == DefaultButtonType.Cancel);
			AddButton(deleteButton, "Delete", DialogResult.Abort, defaultButton == DefaultButtonType.Delete);
			AddButton(deactivateButton, "Deactivate", DialogResult.Ignore, defaultButton == DefaultButtonType.Deactivate);
		}

		private void AddButton(bool show, string textKey, DialogResult result, bool isDefault)
		{
			// A hidden button is never created, so a defaultButton that names a hidden button
			// leaves no AcceptButton at all.
			if (!show)
				return;
			Button button = new Button();
			button.Name = textKey;
			// Button texts follow the program-wide Program.LanguageID rather than a language
			// passed to this form.
			button.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", textKey);
			button.DialogResult = result;
			panelButtons.Controls.Add(button);
			if (isDefault)
				this.AcceptButton = button;
			// No is added before Cancel, so when both are shown Cancel overwrites it and Escape
			// returns Cancel. With neither button shown, Escape has no button to activate.
			if (result == DialogResult.Cancel || result == DialogResult.No)
				this.CancelButton = button;
		}
	}
}
