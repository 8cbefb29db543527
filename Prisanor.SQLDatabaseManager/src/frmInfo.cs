using System;
using System.Drawing;
using System.Windows.Forms;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// The progress log of long jobs (create the data file, move documents, restore). It can be
	/// closed by the user only once the job has set EnableCloseButton.
	/// </summary>
	public class frmInfo : Form
	{
		private TextBox editLog;
		private Button uiClose;

		public frmInfo()
		{
			this.Name = "frmInfo";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(480, 300);

			editLog = new TextBox();
			editLog.Multiline = true;
			editLog.ReadOnly = true;
			editLog.ScrollBars = ScrollBars.Vertical;
			editLog.Dock = DockStyle.Fill;
			uiClose = new Button();
			uiClose.Name = "uiClose";
			uiClose.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "uiClose");
			uiClose.Dock = DockStyle.Bottom;
			uiClose.Enabled = false;
			uiClose.Click += new EventHandler(uiClose_Click);
			this.Controls.Add(editLog);
			this.Controls.Add(uiClose);
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public bool EnableCloseButton
		{
			get { return uiClose.Enabled; }
			set { uiClose.Enabled = value; }
		}

		/// <summary>
		/// Adds the text to the log, on a new line or after the last text ("Creating... Done").
		/// </summary>
		public void AppendText(string text, bool newLine)
		{
			if (newLine && editLog.TextLength > 0)
				editLog.AppendText("\r\n");
			else if (!newLine && editLog.TextLength > 0)
				editLog.AppendText(" ");
			editLog.AppendText(text);
		}

		private void uiClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
