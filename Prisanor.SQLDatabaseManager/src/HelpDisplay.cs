using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// The help window: shows a page of the Help folder beside the program, and stays open
	/// beside the manager for the next page asked for.
	/// </summary>
	public class HelpDisplay : Form
	{
		private WebBrowser webHelp;
		private string mOffice2007ColorScheme = "Custom";
		private Color mOffice2007CustomColor = Color.CornflowerBlue;

		public HelpDisplay()
		{
			this.Name = "HelpDisplay";
			this.ClientSize = new Size(640, 480);
			this.StartPosition = FormStartPosition.CenterScreen;
			webHelp = new WebBrowser();
			webHelp.Dock = DockStyle.Fill;
			this.Controls.Add(webHelp);
			// Closing only hides the window, so Program.HelpDisplay stays usable.
			this.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				if (e.CloseReason == CloseReason.UserClosing)
				{
					e.Cancel = true;
					Hide();
				}
			};
		}

		public string Office2007ColorScheme
		{
			get { return mOffice2007ColorScheme; }
			set { mOffice2007ColorScheme = value; }
		}

		/// <summary>The window's colour while Office2007ColorScheme is "Custom".</summary>
		public Color Office2007CustomColor
		{
			get { return mOffice2007CustomColor; }
			set
			{
				mOffice2007CustomColor = value;
				if (mOffice2007ColorScheme == "Custom")
					this.BackColor = value;
			}
		}

		public void ShowHelp(string page)
		{
			string path = Path.Combine(Path.Combine(Application.StartupPath, "Help"), page);
			if (!File.Exists(path))
				throw new FileNotFoundException(path);
			this.Text = page;
			webHelp.Navigate(new Uri(path));
			Show();
			BringToFront();
		}
	}
}
