/*
 * Collects a database password in a modal dialog. OK is enabled only while both boxes are
 * non-empty, equal and free of "****". On OK, or the use-default button, the chosen password is
 * passed to Utilities.SaveRENNENEXLogin for this server name and database, then encrypted. The
 * plain and encrypted forms are exposed through Password and EncryptedPassword for the caller to
 * read after DialogResult.OK. The asterisk text preloaded into both boxes means "keep the current
 * password", which a new database does not accept.
 */
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmResetDatabasePassword : Form
    {
        /// <summary>
        /// Fixed password applied by uiUseDefault_Click without any matching check.
        /// </summary>
        private const string defaultpassword = "<DEFAULT_DATABASE_PASSWORD>";
        private Server sqlServer;
        private string dbName;
        private bool mNewDB;
        /// <summary>
        /// Both stay empty unless a save succeeds, so a caller reading them after closing without a
        /// save gets "".
        /// </summary>
        string mPassword = "";
        string mEncryptedPassword = "";

        public frmResetDatabasePassword(Server sqlserver, string dbname, bool newdb)
            : base()
        {
            InitializeComponent();

            sqlServer = sqlserver;
            dbName = dbname;
            mNewDB = newdb;

            // A text containing "****" counts as unchanged, both in the TextChanged checks and in
            // uiOK_Click.
            editBoxDatabasePassword.Text = "**************";
            editBoxReenterDatabasePassword.Text = "**************";

            lblSQLPassphraseError.Visible = false;
            // OK starts disabled; for a new database Cancel is disabled too, so only OK or
            // use-default can close the dialog.
            uiOk.Enabled = false;
            if (mNewDB)
                uiCancel.Enabled = false;
            GetLocalizedText();
        }
        private void GetLocalizedText()
        {
            // Texts are looked up by form name and control name; the localized title is also
            // handed to the adorner.
            this.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, this.Name);
            officeFormAdorner1.DocumentName = this.Text;

            lblInstructions.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblInstructions.Name);
            lblDatabasePassword1.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblDatabasePassword1.Name);
            lblReenterDatabasePassword.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblReenterDatabasePassword.Name);
            lblSQLPassphraseError.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, lblSQLPassphraseError.Name);
            uiUseDefault.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, uiUseDefault.Name);
            // OK and Cancel captions come from the shared "Common" section rather than this form's
            // section.
            uiOk.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiOk.Name);
            uiCancel.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiCancel.Name);
        }
        public Server SQLServer
        {
            set { sqlServer = value; }
            get { return sqlServer; }
        }
        public string Password
        {
            get { return mPassword; }
        }
        public string EncryptedPassword
        {
            get { return mEncryptedPassword; }
        }
        private void editBoxDatabasePassword_TextChanged(object sender, EventArgs e)
        {
            // Example: "abc"/"abc" enables OK and hides the error; "abc"/"abd", an empty box or
            // "ab****c" shows the error. This handler tests only its own box for "****"; the
            // reenter handler mirrors it for the other box.
            if (editBoxDatabasePassword.Text == "" || editBoxReenterDatabasePassword.Text == "" || editBoxDatabasePassword.Text != editBoxReenterDatabasePassword.Text || editBoxDatabasePassword.Text.Contains("****"))
            {
                lblSQLPassphraseError.Visible = true;
                uiOk.Enabled = false;
            }
            else
            {
                lblSQLPassphraseError.Visible = false;
                uiOk.Enabled = true;
            }
        }

        private void editBoxReenterDatabasePassword_TextChanged(object sender, EventArgs e)
        {
            if (editBoxDatabasePassword.Text == "" || editBoxReenterDatabasePassword.Text == "" || editBoxDatabasePassword.Text != editBoxReenterDatabasePassword.Text || editBoxReenterDatabasePassword.Text.Contains("****"))
            {
                lblSQLPassphraseError.Visible = true;
                uiOk.Enabled = false;
            }
            else
            {
                lblSQLPassphraseError.Visible = false;
                uiOk.Enabled = true;
            }
        }
        private void uiOK_Click(object sender, EventArgs e)
        {
            // A reenter box still holding the mask keeps the existing password; for an existing
            // database the dialog closes with OK and nothing is saved.
            if (editBoxReenterDatabasePassword.Text.Contains("****"))
            {
                if (!mNewDB)
                    DialogResult = DialogResult.OK;
                else
                {
                    MessageBox.Show(LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, "MustEnterAPassword"));
                    // Setting None keeps the dialog open even though the button's DialogResult is
                    // OK.
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                try
                {
                    mPassword = editBoxReenterDatabasePassword.Text;
                    // Saving runs before encryption, so if the save throws, EncryptedPassword
                    // keeps its earlier value while mPassword already holds the new text.
                    Utilities.SaveRENNENEXLogin(sqlServer.Name, dbName, mPassword);
                    // Uses the same arguments as uiUseDefault_Click, so both paths produce
                    // ciphertext the same way.
                    mEncryptedPassword = Utilities.Encrypt(mPassword, "<ENCRYPTION_PASSPHRASE>", "<ENCRYPTION_SALT>", "SHA1", 2, "<INIT_VECTOR_16>", 128);

                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, "ErrorSettingDatabaseUserPassword"));
                    // Leaves the dialog open so the user can retry or choose another option.
                    DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Works even while OK is disabled, since it ignores both edit boxes.
        /// </summary>
        private void uiUseDefault_Click(object sender, EventArgs e)
        {
            try
            {
                mPassword = defaultpassword;
                Utilities.SaveRENNENEXLogin(sqlServer.Name, dbName, defaultpassword);
                mEncryptedPassword = Utilities.Encrypt(defaultpassword, "<ENCRYPTION_PASSPHRASE>", "<ENCRYPTION_SALT>", "SHA1", 2, "<INIT_VECTOR_16>", 128);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utilities.ExceptionToString(ex), LocalizationFunctions.GetLocalizedText(Program.LanguageID, this.Name, "ErrorSettingDatabaseUserPassword"));
                // As in uiOK_Click, a failure keeps the dialog open after showing the exception
                // text.
                DialogResult = DialogResult.None;
            }
        }
    }
}
