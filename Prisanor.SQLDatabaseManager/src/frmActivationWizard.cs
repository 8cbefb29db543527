/*
 * Runs a four-page wizard that takes a product activation key, collects customer registration
 * details, and records the registration either by posting the details through a hidden web browser
 * control or by printing a registration form. Key text comes from the seven code boxes, the
 * clipboard or a server reply. ParseActivationKeyText splits it, and TestActivationCode validates
 * it and decodes the product, edition, version and user limit shown on the first page. ShowPage
 * switches the docked panels and the Back, Next and Finish buttons, while CheckAddressEntries and
 * CheckRegistrationEntries gate progress as fields change. Customer values live in private fields,
 * which PopulateCustomerProperties copies from the controls and read-only properties expose. The
 * same browser control also submits upgrade codes, and a flag chooses which branch its
 * DocumentCompleted handler runs.
 */
using Prisanor.RENNENEX.Localization;

using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using System.Drawing;
using Janus.Windows.EditControls;
using Janus.Windows.CalendarCombo;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmActivationWizard : Form
    {
        /// <summary>
        /// String formats for centred, left and right text on the printed form.
        /// m_printDoc_PrintPage creates all three on each page and disposes them in its finally
        /// block, so they are usable only during that call.
        /// </summary>
        private StringFormat               formatCenter;
        private StringFormat               formatLeft;
        private StringFormat               formatRight;
        /// <summary>
        /// Print document built in each constructor before InitializeComponent, with its page
        /// handler attached. It is disposed and the reference cleared when the form closes.
        /// </summary>
        private System.Drawing.Printing.PrintDocument m_printDoc;

 		/// <summary>
 		/// Index of the visible wizard page, 0 to 3, as last passed to ShowPage. Next and Back add
 		/// or subtract one from it.
 		/// </summary>
 		private int mCurrentPage = 0;
        /// <summary>
        /// Chooses the first-time variant of the thank-you text in GetLocalizedText. Only the
        /// single-argument constructor can set it true.
        /// </summary>
        private bool mNewInstall = false;
        /// <summary>
        /// Written only by TestActivationCode. ShowPage(0) and the upgrade reply handler read it to
        /// decide whether the key on the first page is usable.
        /// </summary>
        private bool mActivationCodeValid = false;
        /// <summary>
        /// Last key accepted by TestActivationCode, in grouped form: six five-character groups and
        /// a two-character group joined by dashes, or empty when the key failed. The second
        /// constructor seeds it with the caller's key before parsing.
        /// </summary>
        private string mActivationCode = "";
        private string mProduct = "";
        private string mVersion = "";
        private string mEdition = "";
        /// <summary>
        /// User limit decoded from key bytes 3 and 4 and capped at 32000. On screen, 32000 is shown
        /// as the localized "Unlimited".
        /// </summary>
        private int mMaxUsers = 0;
        private string mOption1 = "";
        private string mOption2 = "";
        private string mOption3 = "";
        private string mBusinessName = "";
        private string mSalutation = "";
        private string mFirstName = "";
        private string mMiddleName = "";
        private string mLastName = "";
        private string mTitle = "";
        private string mAddress1 = "";
        private string mAddress2 = "";
        private string mAddress3 = "";
        private string mCity = "";
        private string mState = "";
        private string mPostalCode = "";
        private string mCountry = "";
        private string mPhone = "";
        private string mPhone2 = "";
        private string mFax = "";
        private string mEmail = "";
        private string mTypeOfBusiness = "";
        private string mPurchasedFrom = "";
        /// <summary>
        /// State text remembered by CheckAddressEntries and the second constructor. When the
        /// country changes to one without a state list, editState is refilled with it, so typed
        /// text survives a country switch.
        /// </summary>
        private string mtempstate = "";
        private bool mRegistered = false;
        /// <summary>
        /// Read from settings in both constructors and, when not empty, passed through
        /// Utilities.Decrypt.
        /// </summary>
        private string mSQLPassword = "";
        /// <summary>
        /// Selects the branch in webBrowser1_DocumentCompleted. True treats the loaded page as a
        /// finished registration; false treats it as the reply to an upgrade code.
        /// uiSubmitUpgradeCode_Click sets it false.
        /// </summary>
        private bool bBrowserRegistration = true;
        /// <summary>
        /// Cleared by uiFinish_Click before posting and set in the finally block of
        /// webBrowser1_DocumentCompleted. The wait loop in uiFinish_Click polls it to know when the
        /// browser has answered.
        /// </summary>
        private bool bDocComplete = false;

        /// <summary>
        /// Opens the wizard with empty registration fields on the key page. Next stays disabled
        /// until a valid key is entered, and the upgrade-code group is disabled. mNewInstall is
        /// assigned before GetLocalizedText runs, so the thank-you text picks the first-time
        /// variant when newinstall is true.
        /// </summary>
        public frmActivationWizard(bool newinstall)
        {
            m_printDoc = new System.Drawing.Printing.PrintDocument();
            m_printDoc.PrintController = new System.Drawing.Printing.StandardPrintController();
            m_printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(m_printDoc_PrintPage);

            InitializeComponent();

            // Current registered state from settings. Editing page 2 clears the local copy, and
            // Finish or Print sets it again.
            mRegistered = Program.settings.Registered;

            mSQLPassword = Program.settings.SQLPassword;
            if (mSQLPassword != "")
            {
                mSQLPassword = Utilities.Decrypt(mSQLPassword
                , "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER"
                , "SHA1", 2, "IV_PLACEHOLDER16", 128);
            }

            mNewInstall = newinstall;

            // The decode and error labels stay hidden until all seven code boxes are full.
            lblProductDecode.Visible = false;
            lblCodeError.Visible = false;
            uiFinish.Visible = false;
            uiBack.Enabled = false;
            uiNext.Enabled = false;
            // Replaces the fixed date set in InitializeComponent with today.
            calDatePurchased.Value = System.DateTime.Today;
            GetLocalizedText();

            uiGroupUpgradeCode.Enabled = false;
        }

        /// <summary>
        /// Opens the wizard for an existing registration, preloading the key and every customer
        /// field. Values go into the fields first, then GetLocalizedText fills the country,
        /// salutation and business type lists. Only after that are the controls set, because
        /// selecting by value needs the list items to exist. Any exception is shown in a message
        /// box and the wizard still opens.
        /// </summary>
        public frmActivationWizard(string activationkey, string businessname, string salutation, string firstname, string middlename, string lastname, string title, string address1, string address2, string address3, string city, string state, string postalcode, string country, string phone, string phone2, string fax, string email, string typeofbusiness, string purchasedfrom)
        {
            m_printDoc = new System.Drawing.Printing.PrintDocument();
            m_printDoc.PrintController = new System.Drawing.Printing.StandardPrintController();
            m_printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(m_printDoc_PrintPage);

            InitializeComponent();

            mRegistered = Program.settings.Registered;

            mSQLPassword = Program.settings.SQLPassword;
            if (mSQLPassword != "")
            {
                mSQLPassword = Utilities.Decrypt(mSQLPassword
                , "PASSPHRASE_PLACEHOLDER", "SALT_PLACEHOLDER"
                , "SHA1", 2, "IV_PLACEHOLDER16", 128);
            }

            try
            {
                // Set before GetLocalizedText so the thank-you page uses the ordinary, not
                // first-time, text.
                mNewInstall = false;

                lblProductDecode.Visible = false;
                lblCodeError.Visible = false;
                uiFinish.Enabled = false;
                uiFinish.Visible = false;
                uiBack.Enabled = false;
                uiNext.Enabled = false;
                uiFinish.Enabled = false;

                mActivationCode = activationkey;
                mBusinessName = businessname;
                mSalutation = salutation;
                mFirstName = firstname;
                mMiddleName = middlename;
                mLastName = lastname;
                mTitle = title;
                mAddress1 = address1;
                mAddress2 = address2;
                mAddress3 = address3;
                mCity = city;
                mState = state;
                // mState and mtempstate are set before the country is selected. Selecting it
                // raises uiComboCountry_SelectedIndexChanged, which fills the state list and picks
                // the entry equal to mState, or puts mtempstate into editState for other
                // countries.
                mtempstate = state;
                mPostalCode = postalcode;
                mCountry = country;
                mPhone = phone;
                mPhone2 = phone2;
                mFax = fax;
                mEmail = email;
                mTypeOfBusiness = typeofbusiness;
                mPurchasedFrom = purchasedfrom;

                GetLocalizedText();

                this.editCompanyName.Text = mBusinessName;
                this.uiComboSalutation.SelectedValue = mSalutation;
                this.editFirstName.Text = mFirstName;
                this.editMiddleName.Text = mMiddleName;
                this.editLastName.Text = mLastName;
                this.editTitle.Text = mTitle;
                this.editAddress1.Text = mAddress1;
                this.editAddress2.Text = mAddress2;
                this.editAddress3.Text = mAddress3;
                this.editCity.Text = mCity;
                // An empty country picks the "select one" entry at index 0. Otherwise "USA"
                // becomes "US", and the list is searched for an item whose value or display text
                // matches. The leading "select one" item has a null value and is skipped by the
                // null check. If nothing matches, the selection stays as it was.
                if (mCountry == "")
                    this.uiComboCountry.SelectedIndex = 0;
                else
                {
                    if (mCountry == "USA")
                        mCountry = "US";
                    foreach (UIComboBoxItem item in this.uiComboCountry.Items)
                    {
                        if (item.Value != null)
                            if (item.Value.ToString() == mCountry || item.Text == mCountry)
                            {
                                this.uiComboCountry.SelectedItem = item;
                                break;
                            }
                    }
                }
                // Only the US and Canada branches of the country handler add state items, so this
                // runs only when one of them has filled the list. An empty mState selects the
                // "select one" entry.
                if (this.uiComboState.Items.Count > 0)
                    if (mState == "")
                        this.uiComboState.SelectedIndex = 0;
                    else
                        this.uiComboState.SelectedValue = mState;
                this.editPostalCode.Text = mPostalCode;
                this.editPhone.Text = mPhone;
                this.editPhone2.Text = mPhone2;
                this.editFax.Text = mFax;
                this.editEmail.Text = mEmail;

                this.uiComboBusinessType.SelectedValue = mTypeOfBusiness;
                this.editPurchasedFrom.Text = mPurchasedFrom;

                // Parsing fills the seven code boxes. Their TextChanged handler validates and
                // decodes the key and enables Next when it passes.
                if (mActivationCode != "")
                {
                    ParseActivationKeyText(mActivationCode);
                }
            }
            catch (Exception ex)
            {
                // Any failure while preloading is reported, and the remaining controls keep their
                // defaults.
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            // Placed outside the try so the purchase date is today even after an exception.
            calDatePurchased.Value = System.DateTime.Today;
        }

        /// <summary>
        /// Sets every caption from the localization tables and rebuilds the country, salutation and
        /// business type lists. Wizard-specific text is keyed by the form's Name, shared field
        /// labels by Program.ModuleName, and buttons by "Common". Calling it again clears and
        /// refills the lists, so any selection made in them is lost.
        /// </summary>
        private void GetLocalizedText()
        {
            Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, Name);
            // The adorned caption bar shows the same localized title as the form.
            officeFormAdorner1.DocumentName = Text;

            this.uiPanelActivationKey.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, this.uiPanelActivationKey.Name);
            this.lblActivationKeyInstructions.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblActivationKeyInstructions.Name);
            this.lblActivationKey.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblActivationKey.Name);
            this.linkPaste.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, linkPaste.Name);
            this.lblCodeError.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblCodeError.Name);

            this.uiGroupUpgradeCode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiGroupUpgradeCode.Name);
            this.uiSubmitUpgradeCode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiSubmitUpgradeCode.Name);

            this.uiPanelRegistrationInfo.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiPanelRegistrationInfo.Name);
            this.lblRegistrationInstructions.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblRegistrationInstructions.Name);
            this.lblCompanyName.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyName.Name);
            this.lblSalutation.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblSalutation.Name);
            this.lblFirstName.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblFirstName.Name);
            this.lblMiddleName.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblMiddleName.Name);
            this.lblLastName.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblLastName.Name);
            this.lblTitle.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblTitle.Name);
            this.lblCompanyAddress1.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyAddress1.Name);
            this.lblCompanyAddress2.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyAddress2.Name);
            this.lblCompanyAddress3.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyAddress3.Name);
            this.lblCompanyCity.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyCity.Name);
            this.lblCompanyState.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyState.Name);
            this.lblCompanyPostalCode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyPostalCode.Name);
            this.lblCompanyCountry.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyCountry.Name);

            this.uiPanelRegistrationInfo2.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiPanelRegistrationInfo2.Name);
            this.lblRegistrationInstructions2.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblRegistrationInstructions2.Name);
            this.lblCompanyPhone.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyPhone.Name);
            this.lblCompanyPhone2.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyPhone2.Name);
            this.lblCompanyFax.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyFax.Name);
            this.lblEmailAddress.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblEmailAddress.Name);
            this.lblTypeOfBusiness.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblTypeOfBusiness.Name);
            this.lblPurchasedFrom.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblPurchasedFrom.Name);
            this.lblDatePurchased.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblDatePurchased.Name);
            this.uiInternetRegistration.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiInternetRegistration.Name);
            this.uiPrintRegistrationForm.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiPrintRegistrationForm.Name);

            this.uiPanelRegistrationFinal.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, uiPanelRegistrationFinal.Name);
            this.calDatePurchased.TodayButtonText = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Calendar.Today");

            // mNewInstall picks the ".FirstTime" variant of the thank-you key.
            if (mNewInstall)
                this.lblThankYou.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblThankYou.Name + ".FirstTime");
            else
                this.lblThankYou.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Name, lblThankYou.Name);

            this.uiHelp.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiHelp.Name);
            this.uiFinish.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiFinish.Name);
            this.uiNext.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiNext.Name);
            this.uiBack.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiBack.Name);
            this.uiCancel.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", uiCancel.Name);

            // Item 0 is the "select one" entry with a null value, which CheckAddressEntries treats
            // as no country. Items 1 to N take text key "Country"+h in language 1 and value
            // Utilities.Countries[h-1]. For h = 1 that is the array's first element, so the list
            // order follows the array.
            uiComboCountry.Items.Clear();
            uiComboCountry.Items.Add(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "SelectOne"), null);
            for (int h = 1; h <= Utilities.Countries.Length; h++)
            {
                string item = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "Country" + h);
                uiComboCountry.Items.Add(item, Utilities.Countries[h - 1]);
            }

            // The blank first item is selected before the titles are added. Each title uses its
            // language 1 text as both display and value, so the saved salutation does not depend
            // on the interface language.
            uiComboSalutation.Items.Clear();
            uiComboSalutation.Items.Add("", null);
            uiComboSalutation.SelectedIndex = 0;
            string sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Mr");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Ms");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Mrs");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Miss");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Dr");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Prof");
            uiComboSalutation.Items.Add(sItem, sItem);
            sItem = LocalizationFunctions.GetLocalizedText(1, "Common", "Rev");
            uiComboSalutation.Items.Add(sItem, sItem);

            // Business types 1 to 39 are displayed in the current language but carry the language
            // 1 text as their value. The stored and posted type is therefore the same whatever
            // language the wizard shows.
            uiComboBusinessType.Items.Clear();
            uiComboBusinessType.Items.Add(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "SelectOne"), null);
            for (int h = 1; h <= 39; h++)
            {
                uiComboBusinessType.Items.Add(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "BizType" + h), 
                    LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "BizType" + h));
            }
        }
        /// <summary>
        /// Showing page 0 closes the other three panels.
        /// </summary>
        private void frmActivationWizard_Load(object sender, EventArgs e)
        {
          ShowPage(0);
        }

        /// <summary>
        /// Disposes the print document when the form closes, and clears the reference so it is not
        /// disposed twice.
        /// </summary>
        private void frmActivationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_printDoc != null)
            {
                m_printDoc.Dispose();
                m_printDoc = null;
            }
        }
        /// <summary>
        /// Shows the project's message box modally and returns the button the user chose. Any
        /// exception while creating or showing it is swallowed and DialogResult.None is returned,
        /// so the catch blocks that call this cannot throw again from here.
        /// </summary>
        private DialogResult DisplayMessageBox(string title, string message
        , bool okButton, bool yesButton, bool noButton, bool cancelButton
        , bool deleteButton, bool deactivateButton, frmMessageBox.DefaultButtonType DefaultButton)
        {
            DialogResult result = DialogResult.None;

            try
            {
                using (frmMessageBox msgbox = new frmMessageBox(title
                , message, okButton, yesButton, noButton, cancelButton, deleteButton, deactivateButton, DefaultButton))
                {
                    result = msgbox.ShowDialog();
                }
            }
            catch (System.Exception)
            {
            }
            return result;
        }
        /// <summary>
        /// Read-only results for the caller after the dialog closes. They return the private
        /// fields, which the second constructor fills and PopulateCustomerProperties refreshes from
        /// the controls when Finish or Print is used. ActivationKey is the dashed key produced by
        /// TestActivationCode.
        /// </summary>
        public string ActivationKey { get { return mActivationCode; } }
        public string BusinessName { get { return mBusinessName; } }
        public string Salutation { get { return mSalutation; } }
        public string FirstName { get { return mFirstName; } }
        public string MiddleName { get { return mMiddleName; } }
        public string LastName { get { return mLastName; } }
        public string Title { get { return mTitle; } }
        public string Address1 { get { return mAddress1; } }
        public string Address2 { get { return mAddress2; } }
        public string Address3 { get { return mAddress3; } }
        public string City { get { return mCity; } }
        public string State { get { return mState; } }
        public string PostalCode { get { return mPostalCode; } }
        public string Country { get { return mCountry; } }
        public string Phone { get { return mPhone; } }
        public string Phone2 { get { return mPhone2; } }
        public string Fax { get { return mFax; } }
        public string Email { get { return mEmail; } }
        public string TypeOfBusiness { get { return mTypeOfBusiness; } }
        public string PurchasedFrom { get { return mPurchasedFrom; } }
        /// <summary>
        /// Decoded from the key and capped at 32000, so 0 until a key has been decoded.
        /// </summary>
        public int UserLimit { get { return mMaxUsers; } }
        /// <summary>
        /// Shows one page by closing the other three docked panels and opening the chosen one, then
        /// sets the buttons for it and records pagenum in mCurrentPage. Values other than 0 to 3
        /// only change mCurrentPage.
        /// </summary>
        private void ShowPage(int pagenum)
        {
            mCurrentPage = pagenum;
            switch (mCurrentPage)
            {
                // Page 0 is the activation key page. Next is enabled here when the key is valid
                // but is not disabled here, so it keeps whatever state the code-box handler left.
                case 0:
                    this.uiPanelRegistrationInfo.Closed = true;
                    this.uiPanelRegistrationInfo2.Closed = true;
                    this.uiPanelRegistrationFinal.Closed = true;
                    this.uiPanelActivationKey.Closed = false;
                    this.uiNext.Visible = true;
                    if (mActivationCodeValid)
                        uiNext.Enabled = true;
                    this.uiBack.Enabled = false;
                    this.uiFinish.Visible = false;
                    break;
                // Page 1 is the name and address page. Next follows CheckAddressEntries, which
                // also sets uiNext itself.
                case 1:
                    this.uiPanelActivationKey.Closed = true;
                    this.uiPanelRegistrationInfo2.Closed = true;
                    this.uiPanelRegistrationFinal.Closed = true;
                    this.uiPanelRegistrationInfo.Closed = false;
                    this.uiNext.Visible = true;
                    if (CheckAddressEntries())
                        uiNext.Enabled = true;
                    else
                        uiNext.Enabled = false;
                    this.uiBack.Enabled = true;
                    this.uiFinish.Visible = false;
                    break;
                // Page 2 is the contact and purchase page. Next is hidden, and Finish appears only
                // if page 1 is still complete, so address edits made after going back are
                // honoured.
                case 2:
                    this.uiPanelActivationKey.Closed = true;
                    this.uiPanelRegistrationInfo.Closed = true;
                    this.uiPanelRegistrationFinal.Closed = true;
                    this.uiPanelRegistrationInfo2.Closed = false;
                    this.uiNext.Visible = false;
                    this.uiBack.Enabled = true;
                    if (CheckAddressEntries())
                    {
                        uiFinish.Visible = true;
                        uiFinish.Enabled = true;
                    }
                    else
                    {
                        uiFinish.Visible = false;
                        uiFinish.Enabled = false;
                    }
                    break;
                // Page 3 is the thank-you page. Back keeps the enabled state page 2 gave it, so it
                // returns to page 2.
                case 3:
                    this.uiPanelActivationKey.Closed = true;
                    this.uiPanelRegistrationInfo.Closed = true;
                    this.uiPanelRegistrationInfo2.Closed = true;
                    this.uiPanelRegistrationFinal.Closed = false;
                    this.uiNext.Visible = false;
                    uiFinish.Visible = true;
                    uiFinish.Enabled = true;

                    break;
            }
        }

        /// <summary>
        /// Pastes a key from the clipboard into the seven boxes. Non-text clipboard content is
        /// ignored, and exceptions are shown in a message box.
        /// </summary>
        private void linkPaste_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (Clipboard.ContainsText(TextDataFormat.Text))
                {
                    ParseActivationKeyText(Clipboard.GetText());
                }
            }
            catch (Exception ex)
            {
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }

        }

        /// <summary>
        /// Splits key text into the seven code boxes. After trimming, 38 or more characters are
        /// read as the grouped form with one separator after each group, so groups start at 0, 6,
        /// 12, 18, 24, 30 and 36. From 32 to 37 characters the groups are packed, starting at 0, 5,
        /// 10, 15, 20, 25 and 30. Shorter or empty text leaves the boxes unchanged.
        /// </summary>
        private void ParseActivationKeyText(string keyText)
        {
            if (keyText != "")
            {
                string sActivationCode = keyText.Trim();
                if (sActivationCode.Length >= 38)
                {
                    // Separator characters are skipped by position, not checked. Each assignment
                    // raises editBoxCodePart_TextChanged, and the seventh box is set last, so the
                    // final validation sees the complete key.
                    this.editBoxCodePart1.Text = sActivationCode.Substring(0, 5);
                    this.editBoxCodePart2.Text = sActivationCode.Substring(6, 5);
                    this.editBoxCodePart3.Text = sActivationCode.Substring(12, 5);
                    this.editBoxCodePart4.Text = sActivationCode.Substring(18, 5);
                    this.editBoxCodePart5.Text = sActivationCode.Substring(24, 5);
                    this.editBoxCodePart6.Text = sActivationCode.Substring(30, 5);
                    this.editBoxCodePart7.Text = sActivationCode.Substring(36, 2);
                }
                else if (sActivationCode.Length >= 32)
                {
                    this.editBoxCodePart1.Text = sActivationCode.Substring(0, 5);
                    this.editBoxCodePart2.Text = sActivationCode.Substring(5, 5);
                    this.editBoxCodePart3.Text = sActivationCode.Substring(10, 5);
                    this.editBoxCodePart4.Text = sActivationCode.Substring(15, 5);
                    this.editBoxCodePart5.Text = sActivationCode.Substring(20, 5);
                    this.editBoxCodePart6.Text = sActivationCode.Substring(25, 5);
                    this.editBoxCodePart7.Text = sActivationCode.Substring(30, 2);
                }
            }
        }
        /// <summary>
        /// Runs whenever any code box changes. When all seven boxes are full, with five characters
        /// in each and two in the last, it joins them into a 32-character string and passes it to
        /// TestActivationCode. It then shows either the decoded product summary or the error label
        /// and sets Next to match. Otherwise both labels are hidden and Next is disabled. Finally
        /// it moves focus to the next box once the changed box holds five characters.
        /// </summary>
        private void editBoxCodePart_TextChanged(object sender, EventArgs e)
        {
            string temp;
            if (editBoxCodePart1.Text.Length == 5 
                && editBoxCodePart2.Text.Length == 5
                && editBoxCodePart3.Text.Length == 5
                && editBoxCodePart4.Text.Length == 5
                && editBoxCodePart5.Text.Length == 5
                && editBoxCodePart6.Text.Length == 5
                && editBoxCodePart7.Text.Length == 2)
            {
                temp = editBoxCodePart1.Text + editBoxCodePart2.Text + editBoxCodePart3.Text + editBoxCodePart4.Text
                    + editBoxCodePart5.Text + editBoxCodePart6.Text + editBoxCodePart7.Text;
               // TestActivationCode throws on text that is not valid Base64, such as characters
               // outside that alphabet. That case is shown the same way as a key that decodes but
               // fails its checks.
               try
                {
                    TestActivationCode(temp);
                    if (mActivationCodeValid)
                    {
                        lblCodeError.Visible = false;
                        uiNext.Enabled = true;
                        string sTemp = "";
                        // Example: a decoded limit of 300 shows "300", while 32000, the cap for
                        // any larger value, shows the localized "Unlimited".
                        if (mMaxUsers >= 32000)
                            sTemp = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Unlimited");
                        else
                            sTemp = mMaxUsers.ToString();
                        // Summary shown under the key: product, version, edition and user limit,
                        // one per line.
                        lblProductDecode.Text = mProduct + "\r\n" +
                            LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Version") + " " + mVersion + "\r\n"
                            + mEdition + "\r\n" + LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "MaxUsers") + " " + sTemp;
                        lblProductDecode.Visible = true;
                    }
                    else
                    {
                        lblProductDecode.Visible = false;
                        lblCodeError.Visible = true;
                        uiNext.Enabled = false;
                    }
                }
                catch (Exception)
                {
                    lblCodeError.Visible = true;
                    lblProductDecode.Visible = false;
                    uiNext.Enabled = false;
                }
            }
            else
            {
                lblCodeError.Visible = false;
                lblProductDecode.Visible = false;
                uiNext.Enabled = false;
            }

            // The cast assumes sender is one of the seven code boxes, which are the only controls
            // wired to this handler in InitializeComponent. Focus also moves when
            // ParseActivationKeyText fills the boxes.
            Janus.Windows.GridEX.EditControls.EditBox box = (Janus.Windows.GridEX.EditControls.EditBox)sender;
            if (box.Name == "editBoxCodePart1"
                && box.Text.Length >= 5)
            {
                editBoxCodePart2.Focus();
            }
            else if (box.Name == "editBoxCodePart2"
                && box.Text.Length >= 5)
            {
                editBoxCodePart3.Focus();
            }
            else if (box.Name == "editBoxCodePart3"
                && box.Text.Length >= 5)
            {
                editBoxCodePart4.Focus();
            }
            else if (box.Name == "editBoxCodePart4"
                && box.Text.Length >= 5)
            {
                editBoxCodePart5.Focus();
            }
            else if (box.Name == "editBoxCodePart5"
                && box.Text.Length >= 5)
            {
                editBoxCodePart6.Focus();
            }
            else if (box.Name == "editBoxCodePart6"
                && box.Text.Length >= 5)
            {
                editBoxCodePart7.Focus();
            }
        }

        /// <summary>
        /// Decides whether a key is valid and decodes its fields. Dashes are removed and the rest
        /// is Base64-decoded; it must give 24 bytes, which Utilities.Decrypt must turn into 23
        /// bytes. Any other length clears the key and marks it invalid. kFlag then collects the
        /// content checks, and on success mActivationCode becomes the dashed form of the input; on
        /// failure it is emptied.
        /// </summary>
        private void TestActivationCode(string testActivationCode)
        {
            bool kFlag = true;
            // An empty key is simply invalid, with no decoding attempted.
            if (testActivationCode == "")
            {
                mActivationCodeValid = false;
                mActivationCode = "";
            }
            else
            {
                string sTemp = testActivationCode.Replace("-", "");
                // Thirty-two Base64 characters without padding encode exactly 24 bytes, which is
                // what a key from the seven boxes provides. Invalid Base64 throws FormatException
                // to the caller.
                byte[] activationKeyBytes = Convert.FromBase64String(sTemp);
                if (activationKeyBytes.Length != 24)
                {
                    mActivationCodeValid = false;
                    mActivationCode = "";
                }
                else
                {
                    byte[]                  resultActivationKeyBytes;
                    resultActivationKeyBytes = Utilities.Decrypt(activationKeyBytes
                              , new byte[16]
                              , new byte[8]);

                    if (resultActivationKeyBytes.Length != 23)
                    {
                        mActivationCodeValid = false;
                        mActivationCode = "";
                    }
                    else
                    {
                        // Byte 19 must equal 66, or the key is rejected.
                        if (resultActivationKeyBytes[19] != 66)
                            kFlag = false;
                        // Checksum: byte 22 must equal the XOR of bytes 0 to 21. For example, if
                        // those 22 bytes XOR to 0x5A, byte 22 must be 0x5A.
                        if (resultActivationKeyBytes[22] != (byte)(resultActivationKeyBytes[0] ^ resultActivationKeyBytes[1]
                            ^ resultActivationKeyBytes[2] ^ resultActivationKeyBytes[3]
                            ^ resultActivationKeyBytes[4] ^ resultActivationKeyBytes[5]
                            ^ resultActivationKeyBytes[6] ^ resultActivationKeyBytes[7]
                            ^ resultActivationKeyBytes[8] ^ resultActivationKeyBytes[9]
                            ^ resultActivationKeyBytes[10] ^ resultActivationKeyBytes[11]
                            ^ resultActivationKeyBytes[12] ^ resultActivationKeyBytes[13]
                            ^ resultActivationKeyBytes[14] ^ resultActivationKeyBytes[15]
                            ^ resultActivationKeyBytes[16] ^ resultActivationKeyBytes[17]
                            ^ resultActivationKeyBytes[18] ^ resultActivationKeyBytes[19]
                                                  ^ resultActivationKeyBytes[20] ^ resultActivationKeyBytes[21]))
                            kFlag = false;

                            // Decoded fields are written before the outcome is known, so after a
                            // failed check they hold the rejected key's values. Byte 4 is the high
                            // part and byte 3 the low part: byte 4 = 1 and byte 3 = 44 give
                            // 1*256+44 = 300. Any result above 32000, up to 65535, is capped at
                            // 32000.
                            mMaxUsers = resultActivationKeyBytes[4] * 256 + resultActivationKeyBytes[3];
                            if (mMaxUsers > 32000)
                                mMaxUsers = 32000;
                            // Byte 6 must be 'S', which gives the localized product name. Any
                            // other value rejects the key.
                            if (resultActivationKeyBytes[6] == 'S')
                                mProduct = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "MBS");
                            else
                                kFlag = false;

                            // Example: bytes 9 and 10 holding 3 and 1 give version "3.1".
                            mVersion = resultActivationKeyBytes[9].ToString() + "." + resultActivationKeyBytes[10].ToString();

                            // Byte 13 selects the edition text; only 'S', 'N' or 'E' are accepted.
                            if (resultActivationKeyBytes[13] == 'S')
                                mEdition = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "StandardEdition");
                            else if (resultActivationKeyBytes[13] == 'N')
                                mEdition = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "StandardEditionNoWeb");
                            else if (resultActivationKeyBytes[13] == 'E')
                                mEdition = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "EnterpriseEdition");
                            else
                                kFlag = false;
                            // Bytes 16 to 18 give three option values. Zero becomes the localized
                            // "None", and any other value becomes its number as text.
                            if (resultActivationKeyBytes[16] == 0)
                                mOption1 = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "None");
                            else
                                mOption1 = resultActivationKeyBytes[16].ToString();
                            if (resultActivationKeyBytes[17] == 0)
                                mOption2 = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "None");
                            else
                                mOption2 = resultActivationKeyBytes[17].ToString();
                            if (resultActivationKeyBytes[18] == 0)
                                mOption3 = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "None");
                            else
                                mOption3 = resultActivationKeyBytes[18].ToString();
                            // For the 32-character string built from the code boxes, this gives
                            // six groups of five and a group of two joined by dashes, 38
                            // characters in all. That is the grouped form ParseActivationKeyText
                            // reads first, so a stored key can be parsed back.
                            if (kFlag
                                    && testActivationCode.Length >= 32)
                                mActivationCode = testActivationCode.Substring(0, 5)
                                    + "-" + testActivationCode.Substring(5, 5)
                                    + "-" + testActivationCode.Substring(10, 5)
                                    + "-" + testActivationCode.Substring(15, 5)
                                    + "-" + testActivationCode.Substring(20, 5)
                                    + "-" + testActivationCode.Substring(25, 5)
                                    + "-" + testActivationCode.Substring(30, 2);
                            else
                                mActivationCode = "";

                            // Set last, after every check has had its chance to clear kFlag.
                            mActivationCodeValid = kFlag;

                    }
                }
            }
        }
        /// <summary>
        /// Registers online. It copies the controls into the customer fields, posts them as a
        /// URL-encoded form to the registration page through the hidden browser, and waits for
        /// DocumentCompleted. Whether or not the page loaded in time, it then marks the product
        /// registered, saves the setting and shows the thank-you page. Exceptions appear in a
        /// message box.
        /// </summary>
        private void uiFinish_Click(object sender, EventArgs e)
        {
            string version;
            Uri targetUri;
            try
            {
                // populate our customer properties
                PopulateCustomerProperties();

                // Reset before Navigate so the loop below waits for this request's reply rather
                // than an earlier one.
                bDocComplete = false;

                // The running assembly's version is posted as txtversion.
                version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                targetUri = new Uri("https://www.vendor.example/RegistrationMBS3/registration.aspx");
                // Field values are joined as they are, then escaped by StrToByteArray. The
                // purchase date uses the short date format of the current culture, and the header
                // marks the body as form data.
                webBrowser1.Navigate(targetUri, "", StrToByteArray("txtactivationkey=" + mActivationCode + "&txtusercount=" + mMaxUsers.ToString()
                    + "&txtcompany=" + mBusinessName + "&txtsalutation=" + mSalutation + "&txtfirstname=" + mFirstName + "&txtmiddlename=" + mMiddleName + "&txtlastname="
                    + mLastName + "&txttitle=" + mTitle + "&txtaddress1=" + mAddress1 + "&txtaddress2=" + mAddress2 + "&txtaddress3=" + mAddress3 + "&txtcity=" + mCity + "&txtstate=" + mState + "&txtpostalcode=" + mPostalCode
                    + "&txtcountry=" + mCountry + "&txtemail=" + mEmail + "&txtphone1=" + mPhone + "&txtphone2=" + mPhone2 + "&txtfax=" + mFax + "&txtlanguageid=" + Program.LanguageID.ToString() + "&opttypebusiness=" + mTypeOfBusiness
                    + "&txtdatepurchased=" + calDatePurchased.Value.ToShortDateString() + "&txtpurchasedfrom=" + mPurchasedFrom + "&txtversion=" + version ), "Content-Type: application/x-www-form-urlencoded\r\n");

                // wait a max of 60 seconds for registration to complete
                DateTime begTime = System.DateTime.Now;
                // The loop pumps messages with Application.DoEvents so the browser can load and
                // raise DocumentCompleted. It ends when bDocComplete is set or after 60 seconds.
                TimeSpan spanMax = new TimeSpan(0, 0, 60);
                while (!this.bDocComplete)
                {
                    Application.DoEvents();
                    if ((System.DateTime.Now - begTime) > spanMax)
                    {
                        break;
                    }
                }

                // Also done in the DocumentCompleted registration branch, so a reply that arrives
                // in time repeats this step. A timeout still reaches it.
                mRegistered = true;
                Program.settings.Registered = true;
                Program.settings.Save();

                ShowPage(3);
            }
            catch(Exception ex)
            {
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);

            }
        }

        /// <summary>
        /// Next and Back move one page through ShowPage. Back is disabled on page 0 and Next is
        /// hidden on pages 2 and 3, which keeps the index within 0 to 3.
        /// </summary>
        private void uiNext_Click(object sender, EventArgs e)
        {
            ShowPage(mCurrentPage + 1);
        }

        private void uiBack_Click(object sender, EventArgs e)
        {
            ShowPage(mCurrentPage - 1);
        }

        /// <summary>
        /// Opens the wizard's help topic; failures are shown in a message box.
        /// </summary>
        private void uiHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Program.HelpDisplay.ShowHelp("ActivationWizard.htm");
            }
            catch (Exception ex)
            {
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);

            }
        }
        /// <summary>
        /// Wired to every name and address control on page 1, including the TextChanged events of
        /// the country, state and salutation combos.
        /// </summary>
        private void editAddress_TextChanged(object sender, EventArgs e)
        {
            CheckAddressEntries();
        }
        /// <summary>
        /// Returns whether page 1 is complete and sets Next to match. For list values US and CA it
        /// requires first name, last name, first address line, city, a chosen state with a non-null
        /// value, and postal code. Other countries need the same fields without the state. No
        /// country, or the null-valued "select one" item, returns false. Exceptions are swallowed
        /// and the value reached so far is returned.
        /// </summary>
        private bool CheckAddressEntries()
        {
            bool retval = false;
            string tempCountry;

            try
            {
                if (uiComboCountry.SelectedValue == null)
                {
                }
                else
                {
                    tempCountry = uiComboCountry.SelectedValue.ToString();
                    switch (tempCountry)
                    {
                        case "US":
                        case "CA":
                            if (editFirstName.Text != "" && editLastName.Text != "" && editAddress1.Text != ""
                                && editCity.Text != "" && uiComboState.SelectedValue != null && editPostalCode.Text != "")
                            {
                                retval = true;
                            }
                            // Remembers the state for uiComboCountry_SelectedIndexChanged: the
                            // combo value for US and CA, the typed text otherwise.
                            if (uiComboState.SelectedValue != null)
                                mtempstate = uiComboState.SelectedValue.ToString();
                                break;
                        default:
                            if (editFirstName.Text != "" && editLastName.Text != "" && editAddress1.Text != ""
                                && editCity.Text != "" && editPostalCode.Text != "")
                            {
                                retval = true;
                            }
                            mtempstate = editState.Text;
                            break;
                    }
                }
                if (retval)
                    uiNext.Enabled = true;
                else
                    uiNext.Enabled = false;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }

            return retval;
        }

        /// <summary>
        /// Any change on page 2 rechecks the fields, then clears mRegistered. The check therefore
        /// still sees the value from before this edit.
        /// </summary>
        private void editRegistration_TextChanged(object sender, EventArgs e)
        {
            CheckRegistrationEntries();
            mRegistered = false;
        }


        private bool CheckRegistrationEntries()
        {
            try
            {
                if (editPhone.Text != ""
                    && editEmail.Text != "" && editEmail.Text.Contains("@") && editEmail.Text.Contains(".") 
                    && editPurchasedFrom.Text != "")
                {
                    uiNext.Enabled = mRegistered;
                    uiInternetRegistration.Enabled = true;
                    uiPrintRegistrationForm.Enabled = true;
                    return true;
                }
                uiNext.Enabled = false;
                uiInternetRegistration.Enabled = false;
                uiPrintRegistrationForm.Enabled = false;
                return false;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Makes the POST body. UrlPathEncode escapes spaces and non-ASCII characters but leaves
        /// '&amp;' and '=' as they are, so the separators between fields survive. The result is
        /// then taken as ASCII bytes. For example, "txtcity=New York" becomes "txtcity=New%20York".
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            byte[] retData;
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            string encodeStr = System.Web.HttpUtility.UrlPathEncode(str);
            retData = encoding.GetBytes(encodeStr);
            return retData;
        }

        private void uiInternetRegistration_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends the current key with the typed upgrade code to the upgrade handler through the
        /// hidden browser. bBrowserRegistration is cleared so DocumentCompleted treats the reply as
        /// an upgrade response. The form is disabled with a wait cursor until that handler's
        /// finally block restores both. If Navigate throws, the form is re-enabled here.
        /// </summary>
        private void uiSubmitUpgradeCode_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string sUpgradeCode = editBoxUpgradeCode.Text;

                bBrowserRegistration = false;

                this.Enabled = false;

                Uri targetUri = new Uri("https://www.vendor.example/UpgradeHandler.ashx");
                string  request;
                // The key posted is the dashed form held in mActivationCode, and values are
                // escaped only by StrToByteArray.
                request = "ActivationKey=" + mActivationCode + "&UpgradeCode=" + sUpgradeCode;
                webBrowser1.Navigate(targetUri, "", StrToByteArray(request), "Content-Type: application/x-www-form-urlencoded\r\n");
            }
            catch (Exception ex)
            {
                this.Enabled = true;

                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);

            }
        }

        /// <summary>
        /// Handles each page load of the hidden browser. In registration mode it marks the product
        /// registered, saves the setting and shows the thank-you page. In upgrade mode it reads the
        /// text of the document's active element: a reply containing "ERROR:" is shown as is, and
        /// anything else is parsed as a new key. The finally block always re-enables the form,
        /// restores the cursor and sets bDocComplete, which releases the wait in uiFinish_Click.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (bBrowserRegistration)
                {
                    mRegistered = true;
                    Program.settings.Registered = true;
                    Program.settings.Save();

                    ShowPage(3);
                }
                else
                {
                    string response;
                    response = webBrowser1.Document.ActiveElement.InnerText;
                    if (response.Contains("ERROR:"))
                    {
                        lblUpgradeCodeResult.Text = response;
                    }
                    else
                    {
                        // ParseActivationKeyText sets the code boxes, and their TextChanged
                        // handler runs TestActivationCode during those assignments.
                        // mActivationCodeValid and mMaxUsers therefore reflect the reply by the
                        // next line.
                        ParseActivationKeyText(response);
                        if (mActivationCodeValid)
                        {
                            string sConnectionString, sql;
                            // Connects with Windows authentication to Program.ServerName and
                            // Program.DBName without pooling. The single Account row named
                            // ClientServerAccount receives the new key and user limit.
                            sConnectionString = "Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server="
                                    + Program.ServerName;
                            try
                            {
                                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(sConnectionString))
                                {
                                    conn.Open();

                                    sql = "UPDATE Account SET ActivationCode = @ActivationCode, UserLimit = @UserLimit WHERE AccountName = N'ClientServerAccount'";

                                    using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
                                    {
                                        // Values go in as parameters: the dashed key as NVarChar
                                        // and the capped limit as Int.
                                        cmd.Parameters.Add("@ActivationCode", SqlDbType.NVarChar).Value = mActivationCode;
                                        cmd.Parameters.Add("@UserLimit", SqlDbType.Int).Value = mMaxUsers;
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                                lblUpgradeCodeResult.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID,  Name, "UserUpgradeSuccessful");

                            }
                            catch (Exception ex)
                            {
                                // Rethrown to the outer catch, which shows it in a message box;
                                // the finally block still runs.
                                throw ex;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Enabled = true;

                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);

            }
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Arrow;

                bDocComplete = true;
            }

        }

        /// <summary>
        /// Prints the registration form. The customer fields are refreshed, the user picks a
        /// printer, and m_printDoc_PrintPage draws the single page. Only when the print dialog
        /// returns OK is the product marked registered and the thank-you page shown; cancelling
        /// leaves everything as it was.
        /// </summary>
        private void uiPrintRegistrationForm_Click(object sender, EventArgs e)
        {
            try
            {
                // populate our customer properties
                PopulateCustomerProperties();

                DialogResult result = printDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    m_printDoc.PrinterSettings = printDialog1.PrinterSettings;
                    m_printDoc.DocumentName = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "RegistrationForm");
                    // The StandardPrintController set in the constructor prints without a progress
                    // dialog, and Print returns after the page has been spooled.
                    m_printDoc.Print();

                    mRegistered = true;
                    Program.settings.Registered = true;
                    Program.settings.Save();

                    ShowPage(3);
                }
            }
            catch (Exception ex)
            {
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            
        }

        private void m_printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            RectangleF rectMargins, rectPrintable;
            string strPrintText = "";

            // Portrait is set on the document defaults before the printable area is read.
            m_printDoc.PrinterSettings.DefaultPageSettings.Landscape = false;
            // Only the width of this rectangle is used, as the right edge of the value column.
            rectMargins = new RectangleF(0.0F, 75.0F, m_printDoc.PrinterSettings.DefaultPageSettings.PrintableArea.Width, m_printDoc.PrinterSettings.DefaultPageSettings.PrintableArea.Height - 150.0F);

            System.Drawing.Font fontTitle = null, fontLabel = null, fontContent = null;
            System.Drawing.Brush brush = null;
            try
            {
                fontTitle = new Font("Arial", 18.0F, (System.Drawing.FontStyle.Bold));
                fontLabel = new Font("Arial", 11.0F, (System.Drawing.FontStyle.Bold));
                fontContent = new Font("Arial", 11.0F, (System.Drawing.FontStyle.Regular));

                brush = new SolidBrush(Color.Black);

                formatCenter = new StringFormat();
                formatCenter.Alignment = StringAlignment.Center;
                formatCenter.FormatFlags = StringFormatFlags.LineLimit;
                formatLeft = new StringFormat();
                formatLeft.Alignment = StringAlignment.Near;
                formatLeft.FormatFlags = StringFormatFlags.LineLimit;
                formatRight = new StringFormat();
                formatRight.Alignment = StringAlignment.Far;
                formatRight.FormatFlags = StringFormatFlags.LineLimit;

                // The title starts at y = 75 and spans the printable width. Example: with a title
                // font 29 units high, the title row runs from 75 to 106. The instruction block
                // then starts 20 units lower at 126, and its height is twice the label font height
                // plus 2.
                RectangleF r = new RectangleF(0.0F, 75.0F, m_printDoc.PrinterSettings.DefaultPageSettings.PrintableArea.Width, (float)(fontTitle.Height + 2));

                strPrintText = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "RegistrationForm");
                e.Graphics.DrawString(strPrintText, fontTitle, brush, r, this.formatCenter);
                r.Y = r.Bottom + 20.0F;
                r.Height = (float)(fontLabel.Height * 2 + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "RegistrationInstructions");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatCenter);

                r.X = 0.0F;
                r.Y = r.Bottom + 30.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                // Title, instructions, company and contact labels use the current language. Labels
                // from the address row onward are taken from language 1.
                strPrintText = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "lblCompanyName");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mBusinessName, fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "lblCompanyContact");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                r.Height = (float)(fontContent.Height + 2);
                // Contact line: salutation, first, middle and last names joined by single spaces,
                // skipping empty parts, then the title after two spaces. "Dr", "First", "",
                // "Last", "Head" gives "Dr First Last  Head".
                strPrintText = "";
                if (mSalutation != "")
                    strPrintText = mSalutation + " ";
                if (mFirstName != "")
                    strPrintText = strPrintText + mFirstName + " ";
                if (mMiddleName != "")
                    strPrintText = strPrintText + mMiddleName + " ";
                if (mLastName != "")
                    strPrintText += mLastName;
                if (mTitle != "")
                    strPrintText = strPrintText + "  " + mTitle;
                e.Graphics.DrawString(strPrintText, fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyAddress1");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mAddress1, fontContent, brush, r, this.formatLeft);

                if (mAddress2 != "")
                {
                    r.X = 0.0F;
                    r.Y = r.Bottom + 10.0F;
                    r.Width = (float)(250.0F);
                    r.Height = (float)(fontLabel.Height + 2);
                    strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyAddress2");
                    e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                    r.X = 254.0F;
                    r.Width = (float)(rectMargins.Width - 254.0F);
                    e.Graphics.DrawString(mAddress2, fontContent, brush, r, this.formatLeft);
                }

                if (mAddress3 != "")
                {
                    r.X = 0.0F;
                    r.Y = r.Bottom + 10.0F;
                    r.Width = (float)(250.0F);
                    r.Height = (float)(fontLabel.Height + 2);
                    strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyAddress3");
                    e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                    r.X = 254.0F;
                    r.Width = (float)(rectMargins.Width - 254.0F);
                    e.Graphics.DrawString(mAddress3, fontContent, brush, r, this.formatLeft);
                }

                if (mCity != "")
                {
                    r.X = 0.0F;
                    r.Y = r.Bottom + 10.0F;
                    r.Width = (float)(250.0F);
                    r.Height = (float)(fontLabel.Height + 2);
                    strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyCity");
                    e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                    r.X = 254.0F;
                    r.Width = (float)(rectMargins.Width - 254.0F);
                    // City and state share one row as "City, ST"; an empty state still leaves the
                    // comma and space.
                    e.Graphics.DrawString(mCity + ", " + mState, fontContent, brush, r, this.formatLeft);
                }

                if (mPostalCode != "")
                {
                    r.X = 0.0F;
                    r.Y = r.Bottom + 10.0F;
                    r.Width = (float)(250.0F);
                    r.Height = (float)(fontLabel.Height + 2);
                    strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyPostalCode");
                    e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                    r.X = 254.0F;
                    r.Width = (float)(rectMargins.Width - 254.0F);
                    e.Graphics.DrawString(mPostalCode, fontContent, brush, r, this.formatLeft);
                }

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyPhone");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mPhone, fontContent, brush, r, this.formatLeft);

                if (mPhone2 != "")
                {
                    r.X = 0.0F;
                    r.Y = r.Bottom + 10.0F;
                    r.Width = (float)(250.0F);
                    r.Height = (float)(fontLabel.Height + 2);
                    strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblCompanyPhone2");
                    e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                    r.X = 254.0F;
                    r.Width = (float)(rectMargins.Width - 254.0F);
                    e.Graphics.DrawString(mPhone2, fontContent, brush, r, this.formatLeft);
                }

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblEmailAddress");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mEmail, fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblTypeOfBusiness");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mTypeOfBusiness, fontContent, brush, r, this.formatLeft);

                // Edition
                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblEdition");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mEdition, fontContent, brush, r, this.formatLeft);

                // Version
                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblVersion");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mVersion, fontContent, brush, r, this.formatLeft);

                // activation key
                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblActivationKey");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mActivationCode, fontContent, brush, r, this.formatLeft);

                // number of users
                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblNumberOfUsers");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                // The capped number is printed, so a limit of 32000 appears as the number rather
                // than "Unlimited".
                e.Graphics.DrawString(mMaxUsers.ToString(), fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblPurchasedFrom");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                e.Graphics.DrawString(mPurchasedFrom, fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblDatePurchased");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                // Read from the date picker rather than a field, in the long date format of the
                // current culture.
                e.Graphics.DrawString(calDatePurchased.Value.ToLongDateString(), fontContent, brush, r, this.formatLeft);

                r.X = 0.0F;
                r.Y = r.Bottom + 10.0F;
                r.Width = (float)(250.0F);
                r.Height = (float)(fontLabel.Height + 2);
                strPrintText = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "lblPreferredLanguage");
                e.Graphics.DrawString(strPrintText, fontLabel, brush, r, this.formatRight);
                r.X = 254.0F;
                r.Width = (float)(rectMargins.Width - 254.0F);
                // The preferred language name is looked up by Program.LanguageID in the
                // "Languages" table.
                e.Graphics.DrawString(LocalizationFunctions.GetLocalizedText(1, "Languages", "Language" + Program.LanguageID), fontContent, brush, r, this.formatLeft);
            }
            catch (Exception ex)
            {
                string msg;
                msg = Utilities.ExceptionToString(ex);

                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error")
                , msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (fontTitle != null) fontTitle.Dispose();
                if (fontLabel != null) fontLabel.Dispose();
                if (fontContent != null) fontContent.Dispose();
                if (brush != null) brush.Dispose();
                if (formatCenter != null) formatCenter.Dispose();
                if (formatLeft != null) formatLeft.Dispose();
                if (formatRight != null) formatRight.Dispose();
            }

            // Set after finally, so even a drawing error ends the job after this page.
            e.HasMorePages = false;
        }

        /// <summary>
        /// Copies the page 1 and page 2 controls into the customer fields that the properties, the
        /// online post and the printout read. A combo with nothing chosen, or with its null-valued
        /// first item selected, gives an empty string. The purchase date is not copied; the post
        /// and the printout read it from the date picker.
        /// </summary>
        private void PopulateCustomerProperties()
        {
            mBusinessName = editCompanyName.Text;
            if (uiComboSalutation.SelectedValue != null)
                mSalutation = uiComboSalutation.SelectedValue.ToString();
            else
                mSalutation = "";
            mFirstName = editFirstName.Text;
            mMiddleName = editMiddleName.Text;
            mLastName = editLastName.Text;
            mTitle = editTitle.Text;
            mAddress1 = editAddress1.Text;
            mAddress2 = editAddress2.Text;
            mAddress3 = editAddress3.Text;
            mCity = editCity.Text;
            if (uiComboState.SelectedValue != null)
                mState = uiComboState.SelectedValue.ToString();
            else
                mState = "";
            mPostalCode = editPostalCode.Text;
            if (uiComboCountry.SelectedValue != null)
                mCountry = uiComboCountry.SelectedValue.ToString();
            else
                mCountry = "";
            mPhone = editPhone.Text;
            mPhone2 = editPhone2.Text;
            mFax = editFax.Text;
            mEmail = editEmail.Text;
            if (uiComboBusinessType.SelectedValue != null)
                mTypeOfBusiness = uiComboBusinessType.SelectedValue.ToString();
            else
                mTypeOfBusiness = "";
            mPurchasedFrom = editPurchasedFrom.Text;
        }

        /// <summary>
        /// Rebuilds the state input for the chosen country. US or USA fill the combo with "select
        /// one" plus 59 entries, and CA or Canada with 13, all from language 1 with equal text and
        /// value. Other countries hide the combo and show editState holding mtempstate. A null
        /// value changes nothing. It ends with CheckAddressEntries so Next follows the new
        /// requirements, and exceptions are swallowed.
        /// </summary>
        private void uiComboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tempCountry, temp;
            int i;

            try
            {
                if (uiComboCountry.SelectedValue == null)
                {
                }
                else
                {
                    tempCountry = uiComboCountry.SelectedValue.ToString();

                    switch (tempCountry)
                    {
                        case "US":
                        case "USA":
                            lblRequiredState.Visible = true;
                            uiComboState.Visible = true;
                            editState.Visible = false;
                            lblCompanyState.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyState.Name);
                            uiComboState.Items.Clear();
                            uiComboState.Items.Add(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "SelectOne"), null);
                            // The entry equal to mState is selected as it is added. Because
                            // "select one" sits at index 0, entry i lands at index i; for example,
                            // the third state added is selected with SelectedIndex 3.
                            for (i = 1; i <= 59; ++i)
                            {
                                temp = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "USState" + i);
                                uiComboState.Items.Add(temp, temp);
                                if (mState == temp)
                                    uiComboState.SelectedIndex = i;
                            }
                            // An empty mState selects "select one", which leaves page 1 incomplete
                            // for this country.
                            if (mState == "")
                                uiComboState.SelectedIndex = 0;


                            uiComboState.MaxDropDownItems = 18;
                            break;
                        case "CA":
                        case "Canada":
                            lblRequiredState.Visible = true;
                            uiComboState.Visible = true;
                            editState.Visible = false;
                            // Canada uses the ".Province" variant of the state label.
                            lblCompanyState.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, lblCompanyState.Name + ".Province");
                            uiComboState.Items.Clear();
                            uiComboState.Items.Add(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "SelectOne"), null);
                            for (i = 1; i <= 13; ++i)
                            {
                                temp = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "CANState" + i);
                                uiComboState.Items.Add(temp, temp);
                                if (mState == temp)
                                    uiComboState.SelectedIndex = i;
                            }
                            if (mState == "")
                                uiComboState.SelectedIndex = 0;

                            // Drop-down heights fit the list: 14 rows cover "select one" plus all
                            // 13 entries.
                            uiComboState.MaxDropDownItems = 14;
                            break;
                        // Without a list, the state is optional, so its required marker is hidden.
                        default:
                            uiComboState.Visible = false;
                            editState.Visible = true;
                            editState.Text = mtempstate;

                            lblRequiredState.Visible = false;
                            break;
                    }
                }
                CheckAddressEntries();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
        }

        /// <summary>
        /// A new state choice can complete or break page 1, so the address check runs again.
        /// </summary>
        private void uiComboState_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckAddressEntries();
        }
	}
}
