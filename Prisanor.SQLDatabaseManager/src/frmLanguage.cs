/*
 * Builds a small fixed-size dialog in code that lists the active languages from
 * LocalizationFunctions.AvailableLanguages in a drop-down and preselects the language passed in.
 * All texts, including the language names, are localized in that passed language. The caller shows
 * the dialog, checks OK or Cancel, then reads LanguageID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// Asks for the language on a new install: the active languages of the language tables, the
	/// current one selected.
	/// </summary>
	public class frmLanguage : Form
	{
		private ComboBox uiComboLanguage;
		private Button uiOk;
		private Button uiCancel;
		/// <summary>
		/// The language given to the constructor: it localizes every text here and is what
		/// LanguageID returns when nothing is selected.
		/// </summary>
		private long mLanguageID;

		private class LanguageItem
		{
			public long ID;
			public string Text;
			/// <summary>
			/// The combo box shows items through ToString, so each entry displays its localized
			/// name.
			/// </summary>
			public override string ToString() { return Text; }
		}

		public frmLanguage(long languageID)
		{
			mLanguageID = languageID;
			this.Name = "frmLanguage";
			this.Text = LocalizationFunctions.GetLocalizedText(languageID, Program.ModuleName, this.Name);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(300, 90);

			uiComboLanguage = new ComboBox();
			uiComboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			uiComboLanguage.SetBounds(12, 12, 276, 21);
			foreach (Language lang in LocalizationFunctions.AvailableLanguages)
			{
				if (lang.IsActive)
				{
					LanguageItem item = new LanguageItem();
					item.ID = lang.LanguageID;
					// Names are looked up under "Languages" with key "Language" plus the ID (ID 3
					// gives "Language3"), translated into the passed language rather than into
					// each language itself.
					item.Text = LocalizationFunctions.GetLocalizedText(languageID, "Languages", "Language" + lang.LanguageID.ToString());
					uiComboLanguage.Items.Add(item);
					// If the passed language is inactive or absent, no item is selected and
					// LanguageID falls back to mLanguageID.
					if (lang.LanguageID == languageID)
						uiComboLanguage.SelectedItem = item;
				}
			}
			uiOk = new Button();
			uiOk.Text = LocalizationFunctions.GetLocalizedText(languageID, "Common", "uiOk");
			uiOk.DialogResult = DialogResult.OK;
			uiOk.SetBounds(132, 55, 75, 23);
			uiCancel = new Button();
			uiCancel.Text = LocalizationFunctions.GetLocalizedText(languageID, "Common", "uiCancel");
			uiCancel.DialogResult = DialogResult.Cancel;
			uiCancel.SetBounds(213, 55, 75, 23);
			this.Controls.Add(uiComboLanguage);
			this.Controls.Add(uiOk);
			this.Controls.Add(uiCancel);
			this.AcceptButton = uiOk;
			this.CancelButton = uiCancel;
		}

		/// <summary>The language chosen, or the one given when none is selected.</summary>
		public long LanguageID
		{
			get
			{
				LanguageItem item = uiComboLanguage.SelectedItem as LanguageItem;
				// A DropDownList combo cannot hold typed text, so a null SelectedItem only means
				// no selection.
				return item != null ? item.ID : mLanguageID;
			}
		}
	}
}
