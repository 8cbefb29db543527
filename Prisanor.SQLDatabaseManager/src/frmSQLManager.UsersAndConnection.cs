/*
 * Handles the activation, user and connection parts of the SQL manager form. RunActivationWizard
 * shows the activation dialog, copies its values into form fields and labels, and then inserts or
 * updates the single 'ClientServerAccount' row; on first insert it also seeds an Admin user and
 * reloads the user grid. The user grid is built by BuildColumnsForUserList, filled by
 * FillTheUserList and drives ResetPassword, which writes a hashed password for the selected row.
 * BuildConnectionData reads server, port and database details into labels and settings; the
 * connection and password wizards and the print handler all rely on it or on the same fields.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Data;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.Drawing;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Wmi;
using Prisanor.RENNENEX.Localization;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Drawing.Imaging;
using System.Resources;
using Janus.Windows.GridEX;
using System.Drawing.Printing;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmSQLManager : Form
    {
        /// <summary>
        /// Returns true once the database connection has opened after an OK from the wizard; a
        /// cancelled wizard or an exception before that point returns false.
        /// </summary>
        private bool RunActivationWizard()
        {
            bool retval = false;
            frmActivationWizard awizard = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                // A new install with no key yet gets the blank wizard; otherwise the wizard is
                // pre-filled with every stored account field.
                if (mNewInstall && mActivationKey == "")
                {
                    awizard = new frmActivationWizard(mNewInstall);
                }
                else
                {
                    awizard = new frmActivationWizard(mActivationKey, mBusinessName, mSalutation, mFirstName, mMiddleName, mLastName,
                                                      mTitle, mAddress1, mAddress2, mAddress3, mCity, mState, mPostalCode,
                                                      mCountry, mPhone, mPhone2, mFax, mEmail, mTypeOfBusiness, mPurchasedFrom);
                }

                // Passing this form as owner keeps the wizard modal over it; the wait cursor stays
                // on until the finally block.
                DialogResult res = awizard.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    mActivationKey = awizard.ActivationKey;
                    lblCurrentKey.Text = mActivationKey;
                    mUserLimit = awizard.UserLimit;
                    lblMaxUsers.Text = mUserLimit.ToString();

                    // The m-fields keep a copy with each single quote doubled, while the labels
                    // show the raw text; the SQL below binds the raw wizard values through
                    // parameters, not these escaped fields.
                    mBusinessName = awizard.BusinessName.Replace("'", "''");
                    lblCompany.Text = awizard.BusinessName;
                    mSalutation = awizard.Salutation.Replace("'", "''");
                    mFirstName = awizard.FirstName.Replace("'", "''");
                    mMiddleName = awizard.MiddleName.Replace("'", "''");
                    mLastName = awizard.LastName.Replace("'", "''");
                    mTitle = awizard.Title.Replace("'", "''");
                    // Builds a display name from the non-empty parts. For example, salutation "X",
                    // first name "Y", no middle name, last name "Z" and no title gives "X Y Z "
                    // before the Trim and "X Y Z" after it.
                    string contact = "";
                    if (mSalutation.Length > 0)
                        contact = awizard.Salutation + " ";
                    if (mFirstName.Length > 0)
                        contact = contact + awizard.FirstName + " ";
                    if (mMiddleName.Length > 0)
                        contact = contact + awizard.MiddleName + " ";
                    if (mLastName.Length > 0)
                        contact = contact + awizard.LastName + " ";
                    if (mTitle.Length > 0)
                        contact += awizard.Title;
                    contact = contact.Trim();
                    lblContact.Text = contact;
                    mAddress1 = awizard.Address1.Replace("'", "''");
                    lblAddress1.Text = awizard.Address1;
                    mAddress2 = awizard.Address2.Replace("'", "''");
                    lblAddress2.Text = awizard.Address2;
                    mAddress3 = awizard.Address3.Replace("'", "''");
                    lblAddress3.Text = awizard.Address3;
                    mCity = awizard.City.Replace("'", "''");
                    lblCity.Text = awizard.City;
                    mState = awizard.State.Replace("'", "''");
                    lblState.Text = awizard.State;
                    mCountry = awizard.Country.Replace("'", "''");
                    lblCountry.Text = awizard.Country;
                    // Postal code, phones, fax, email and business type are stored without quote
                    // doubling, and AddAccountParameters later reads these fields rather than the
                    // wizard for those parameters.
                    mPostalCode = awizard.PostalCode;
                    lblPostalCode.Text = mPostalCode;
                    mPhone = awizard.Phone;
                    lblPhone.Text = mPhone;
                    mPhone2 = awizard.Phone2;
                    lblPhone2.Text = mPhone2;
                    mFax = awizard.Fax;
                    lblFax.Text = mFax;
                    mEmail = awizard.Email;
                    lblEmail.Text = mEmail;
                    mTypeOfBusiness = awizard.TypeOfBusiness;
                    mPurchasedFrom = awizard.PurchasedFrom.Replace("'", "''");

                    // Windows authentication with pooling off, so every open makes a fresh
                    // physical connection to Program.ServerName and Program.DBName.
                    using (SqlConnection cn = new SqlConnection(@"Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName))
                    {
                        cn.Open();
                        retval = true;
                        string sql = "";
                        string tempResult = "";
                        bool rowExist = false;
                        // Only the existence of a row matters here; ExecuteScalar returns null
                        // when the query yields no rows, which chooses between the insert and
                        // update branches.
                        sql = "SELECT * FROM ACCOUNT WHERE AccountName = N'ClientServerAccount'";
                        using (SqlCommand cmd = new SqlCommand(sql, cn))
                        {
                            object obj = cmd.ExecuteScalar();

                            if (obj != null)
                                rowExist = true;
                        }

                        if (!rowExist)
                        {
                            // New account row: IsActive is fixed at 1 and WebAccountID at 0, the
                            // name is the constant 'ClientServerAccount', and all other columns
                            // come from AddAccountParameters.
                            sql = @"INSERT INTO Account (AccountName, 
                 BusinessName, 
                 Salutation, 
                 ContactFirstName, 
                 ContactMiddleName, 
                 ContactLastName, 
                 Title, 
                 Address1, 
                 Address2, 
                 Address3, 
                 City, 
                 [State], 
                 PostalCode, 
                 Country, 
                 Phone, 
                 Phone2, 
                 Fax, 
                 Email, 
                 TypeOfBusiness, 
                 PurchasedFrom, 
                 IsActive, 
                 WebAccountID,
                 ActivationCode,
                 UserLimit
              ) VALUES (N'ClientServerAccount', @BusinessName, @Salutation, @ContactFirstName, @ContactMiddleName, @ContactLastName, @Title, @Address1, @Address2, @Address3, @City, @State, @PostalCode, @Country, @Phone, @Phone2, @Fax, @Email, @TypeOfBusiness, @PurchasedFrom, 1, 0, @ActivationCode, @UserLimit)";
                            using (SqlCommand cmd = new SqlCommand(sql, cn))
                            {
                                AddAccountParameters(cmd, awizard);
                                cmd.ExecuteNonQuery();
                            }
                            // The seeded Admin user gets the hash of the literal text "password"
                            // as its starting Pwd value.
                            tempResult = Utilities.ToHashValueString("password");
                            // Looks the account up again by name to get its generated AccountID,
                            // and inserts an Admin with role 2 only if the account has no user in
                            // role 2 and none named Admin, so running this twice adds no
                            // duplicate.
                            sql = @"DECLARE @AccountID INT
SET @AccountID = 0
SELECT @AccountID = AccountID FROM Account WHERE AccountName = N'ClientServerAccount'
--Is there a client server account?
IF (@AccountID > 0)
BEGIN
   --Is there an Account Administrator for this account?
   IF NOT EXISTS(SELECT * FROM [User] WHERE (AccountID = @AccountID AND (AccountRoleID = 2 OR UserName = N'Admin')))
      INSERT INTO [User] (AccountID, UserName, Pwd, LanguageID, AccountRoleID, ViewsPrivateStats, IsActive) VALUES (@AccountID, N'Admin', @Pwd, @LanguageID, 2, 1, 1)
END
";
                            using (SqlCommand cmd = new SqlCommand(sql, cn))
                            {
                                // A null hash is bound as an empty string instead of a null
                                // parameter value.
                                cmd.Parameters.AddWithValue("@Pwd", (object)tempResult ?? "");
                                cmd.Parameters.AddWithValue("@LanguageID", Program.LanguageID);
                                cmd.ExecuteNonQuery();
                            }
                            // Reloads the grid so the newly seeded Admin appears.
                            FillTheUserList();
                        }
                        else
                        {
                            //Update the account info
                            sql = @"UPDATE Account 
 SET BusinessName = @BusinessName, " +
                  "Salutation = @Salutation, " +
                  "ContactFirstName = @ContactFirstName, " +
                  "ContactMiddleName = @ContactMiddleName, " +
                  "ContactLastName = @ContactLastName, " +
                  "Title = @Title, " +
                  "Address1 = @Address1, " +
                  "Address2 = @Address2, " +
                  "Address3 = @Address3, " +
                  "City = @City, " +
                  "[State] = @State, " +
                  "PostalCode = @PostalCode, " +
                  "Country = @Country, " +
                  "Phone = @Phone, " +
                  "Phone2 = @Phone2, " +
                  "Fax = @Fax, " +
                  "Email = @Email, " +
                  "TypeOfBusiness = @TypeOfBusiness, " +
                  "PurchasedFrom = @PurchasedFrom, " +
                  "IsActive = 1" +
                 ",ActivationCode = @ActivationCode," +
                 "UserLimit = @UserLimit" +
              " WHERE AccountName = N'ClientServerAccount'";
                            // Same parameter set as the insert, so both statements must keep the
                            // same parameter names.
                            using (SqlCommand cmd = new SqlCommand(sql, cn))
                            {
                                AddAccountParameters(cmd, awizard);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                else
                {
                    // All three conditions must hold: a different key, a non-empty key and a
                    // different user limit. A new key with the same user limit leaves the stored
                    // key and labels unchanged.
                    if (awizard.ActivationKey != mActivationKey && awizard.ActivationKey != "" && awizard.UserLimit != mUserLimit)
                    {
                        mActivationKey = awizard.ActivationKey;
                        lblCurrentKey.Text = mActivationKey;
                        mUserLimit = awizard.UserLimit;
                        lblMaxUsers.Text = mUserLimit.ToString();
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure, including SQL errors, is shown in the shared message box rather
                // than rethrown.
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                // The wizard is disposed here whether it was closed with OK, cancelled or
                // interrupted by an exception.
                if (awizard != null)
                {
                    awizard.Dispose();
                    awizard = null;
                }
                Cursor = Cursors.Arrow;
            }
            return retval;
        }

        /// <summary>
        /// Binds the 21 account parameters used by both the INSERT and the UPDATE. Name and address
        /// values come straight from the wizard; postal code, phones, fax, email, business type,
        /// key and user limit come from the form fields set just before.
        /// </summary>
        private void AddAccountParameters(SqlCommand cmd, frmActivationWizard awizard)
        {
            AddTextParameter(cmd, "@BusinessName", awizard.BusinessName);
            AddTextParameter(cmd, "@Salutation", awizard.Salutation);
            AddTextParameter(cmd, "@ContactFirstName", awizard.FirstName);
            AddTextParameter(cmd, "@ContactMiddleName", awizard.MiddleName);
            AddTextParameter(cmd, "@ContactLastName", awizard.LastName);
            AddTextParameter(cmd, "@Title", awizard.Title);
            AddTextParameter(cmd, "@Address1", awizard.Address1);
            AddTextParameter(cmd, "@Address2", awizard.Address2);
            AddTextParameter(cmd, "@Address3", awizard.Address3);
            AddTextParameter(cmd, "@City", awizard.City);
            AddTextParameter(cmd, "@State", awizard.State);
            AddTextParameter(cmd, "@PostalCode", mPostalCode);
            AddTextParameter(cmd, "@Country", awizard.Country);
            AddTextParameter(cmd, "@Phone", mPhone);
            AddTextParameter(cmd, "@Phone2", mPhone2);
            AddTextParameter(cmd, "@Fax", mFax);
            AddTextParameter(cmd, "@Email", mEmail);
            AddTextParameter(cmd, "@TypeOfBusiness", mTypeOfBusiness);
            AddTextParameter(cmd, "@PurchasedFrom", awizard.PurchasedFrom);
            AddTextParameter(cmd, "@ActivationCode", mActivationKey);
            // UserLimit is bound from the numeric field, so AddWithValue infers a numeric SQL type
            // instead of text.
            cmd.Parameters.AddWithValue("@UserLimit", mUserLimit);
        }

        /// <summary>
        /// Binds a string parameter, turning null into an empty string so the column receives text
        /// instead of a missing parameter value.
        /// </summary>
        private static void AddTextParameter(SqlCommand cmd, string name, string value)
        {
            cmd.Parameters.AddWithValue(name, (object)value ?? "");
        }

        /// <summary>
        /// Rebuilds the grid layout from scratch: the data source is cleared first, the new root
        /// table is attached, and only then is muiUserList bound again.
        /// </summary>
        void BuildColumnsForUserList()
        {
            gridUserList.DataSource = null;

            mUserListTable = new GridEXTable();
            mUserListTable.ColumnHeaders = InheritableBoolean.Default;
            mUserListTable.TableHeader = InheritableBoolean.True;
            mUserListTable.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "ActiveUsers");

            // UserID is kept as a hidden column so each grid row still carries the key
            // ResetPassword needs.
            GridEXColumn fieldUserID = new GridEXColumn("UserID", ColumnType.Text, EditType.NoEdit);
            fieldUserID.Caption = "";
            fieldUserID.Visible = false;
            mUserListTable.Columns.Add(fieldUserID);

            GridEXColumn fieldName = new GridEXColumn("UserName", ColumnType.Text, EditType.NoEdit);
            fieldName.Caption = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "colUserName");
            fieldName.Visible = true;
            fieldName.Width = 150;
            fieldName.WordWrap = false;
            // The user name column starts at 150 wide and is sized to its data by the
            // AutoSizeColumns call below.
            fieldName.AutoSizeMode = ColumnAutoSizeMode.DataWidth;
            mUserListTable.Columns.Add(fieldName);

            gridUserList.GroupByBoxVisible = false;
            gridUserList.TableHeaders = InheritableBoolean.True;

            gridUserList.RootTable = mUserListTable;
            gridUserList.AlternatingColors = true;
            gridUserList.DataSource = muiUserList;
            gridUserList.AutoSizeColumns();
        }

        /// <summary>
        /// Clears the list first, so when the current user is not a computer administrator the grid
        /// ends up empty instead of keeping old rows.
        /// </summary>
        private void FillTheUserList()
        {
            SqlConnection sqlCon = null;
            SqlCommand cmd = null;
            SqlDataReader dr = null;
            try
            {
                muiUserList.ClearList();
                if (Program.IsComputerAdmin)
                {
                    sqlCon = new SqlConnection(@"Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                    sqlCon.Open();

                    // Joins each user to its account and keeps only users and accounts whose
                    // IsActive is 1.
                    string sql = "SELECT [User].* FROM [User], [Account] WHERE ([Account].IsActive = 1 AND [User].AccountID = [Account].AccountID AND [User].IsActive = 1)";
                    cmd = new SqlCommand(sql, sqlCon);
                    dr = cmd.ExecuteReader();

                    if (dr != null)
                    {
                        if (dr.HasRows)
                        {
                            bool foundRow = dr.Read();
                            while (foundRow)
                            {
                                // UserID is read as a 32-bit integer and widened into a long; a
                                // null ID stays 0.
                                long tempUserID = 0;
                                int index = dr.GetOrdinal("UserID");
                                if (!dr.IsDBNull(index))
                                    tempUserID = dr.GetInt32(index);

                                string tempUserName = "";
                                index = dr.GetOrdinal("UserName");
                                if (!dr.IsDBNull(index))
                                    tempUserName = dr.GetString(index);

                                // Rows with a null or non-positive ID or an empty name are
                                // skipped, so every list item has a usable ID and name.
                                if (tempUserID > 0 && tempUserName != "")
                                {
                                    muiUserList.AddNew(tempUserID, tempUserName);
                                }
                                foundRow = dr.Read();
                            } // While foundrow
                        }
                    }
                }
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                // The connection, command and reader are each checked for null, because any of
                // them may be unset when the exception came early.
                if (sqlCon != null)
                {
                    if (sqlCon.State != ConnectionState.Closed)
                        sqlCon.Close();
                    sqlCon.Dispose();
                    sqlCon = null;
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (dr != null)
                {
                    if (!dr.IsClosed)
                        dr.Close();
                    dr.Dispose();
                    dr = null;
                }
            }
        }

        /// <summary>
        /// The reset button is enabled only while a row bound to a data item is current; group or
        /// empty rows turn it off.
        /// </summary>
        private void gridUserList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (gridUserList.CurrentRow != null && gridUserList.CurrentRow.DataRow != null)
                {
                    uiResetPassword.Enabled = true;
                }
                else
                {
                    uiResetPassword.Enabled = false;
                }
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
        }

        private void uiResetPassword_Click(object sender, EventArgs e)
        {
            ResetPassword();
        }

        /// <summary>
        /// Double-clicking a row does the same as the reset button.
        /// </summary>
        private void gridUserList_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            ResetPassword();
        }

        /// <summary>
        /// Resets the password of the user in the current grid row, taking the new password from a
        /// dialog. Nothing is written unless a data row is selected and the dialog returns OK.
        /// </summary>
        private void ResetPassword()
        {
            frmResetUserPassword frmReset = null;
            SqlConnection cn = null;
            SqlCommand cmd = null;
            try
            {
                if (gridUserList.CurrentRow != null && gridUserList.CurrentRow.DataRow != null)
                {
                    // The data row is cast to the list item type bound in BuildColumnsForUserList,
                    // which supplies the name shown in the dialog and the UserID for the update.
                    Prisanor.BackupObjects.UIUserItem user = (Prisanor.BackupObjects.UIUserItem)gridUserList.CurrentRow.DataRow;

                    frmReset = new frmResetUserPassword(Program.LanguageID, user.UserName);
                    DialogResult res = frmReset.ShowDialog();
                    if (res == DialogResult.OK)
                    {
                        string pass = frmReset.NewPassword;

                        // Only the hash of the new password is stored, produced by the same helper
                        // used for the seeded Admin password.
                        pass = Utilities.ToHashValueString(pass);

                        cn = new SqlConnection(@"Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=" + Program.DBName + ";server=" + Program.ServerName);
                        cn.Open();

                        // Besides the new hash, IsSynced is cleared and LastUpdateDate is set, so
                        // the row counts as changed.
                        cmd = new SqlCommand(@"UPDATE [User] SET Pwd = @Pwd, IsSynced = 0, LastUpdateDate = @LastUpdateDate WHERE [User].UserID = @UserID", cn);
                        cmd.Parameters.AddWithValue("@Pwd", (object)pass ?? "");
                        // The timestamp is UTC, sent as a text value in the "yyyy-MM-dd HH:mm:ss"
                        // format.
                        cmd.Parameters.AddWithValue("@LastUpdateDate", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                        cmd.Parameters.AddWithValue("@UserID", user.UserID);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (frmReset != null)
                {
                    frmReset.Dispose();
                    frmReset = null;
                }
                if (cn != null)
                    cn.Dispose();
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        /// <summary>
        /// Fills the connection labels from Program.ServerName, Program.DBName, the SMO server and
        /// the WMI instance data, and writes the TCP flag and port back to Program.settings.
        /// </summary>
        private void BuildConnectionData()
        {
            try
            {
                lblConnectServerName.Text = Program.ServerName;

                // Without an SMO server object the remote label is blank and the port label falls
                // back to whatever port the settings already hold.
                if (mSQLServer != null)
                {
                    // Refresh reloads the server properties so TcpEnabled reflects the current
                    // configuration.
                    mSQLServer.Refresh();
                    if (mSQLServer.TcpEnabled)
                    {
                        lblConnectRemote.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Enabled");
                        Program.settings.TCPEnabled = true;
                    }
                    else
                    {
                        lblConnectRemote.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Disabled");
                        Program.settings.TCPEnabled = false;
                    }

                    try
                    {
                        string instance = "";
                        // An empty instance name means the default instance, which WMI lists under
                        // the name "MSSQLSERVER".
                        if (mSQLServer.InstanceName == "")
                            instance = "MSSQLSERVER";
                        else
                            instance = mSQLServer.InstanceName;

                        string port = "";
                        string dynamicPort = "0";
                        // When WMI has no such instance, port stays empty and that empty value is
                        // still saved to settings.
                        if (mc.ServerInstances[instance] != null)
                        {
                            // The static TCP port is read from the IPAll entry of the instance's
                            // Tcp protocol.
                            port = mc.ServerInstances[instance].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpPort"].Value.ToString();
                            dynamicPort = mc.ServerInstances[instance].ServerProtocols["Tcp"].IPAddresses["IPAll"].IPAddressProperties["TcpDynamicPorts"].Value.ToString();
                        }
                        Program.settings.Port = port;
                        lblConnectPort.Text = port;
                    }
                    catch (Exception err)
                    {
                        // A failed port lookup is reported with a plain MessageBox and does not
                        // stop the rest of the labels being filled.
                        MessageBox.Show(Utilities.ExceptionToString(err), LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), MessageBoxButtons.OK);
                    }
                    finally
                    {
                        // Settings are saved in finally, so the TCP flag written above persists
                        // even if the port lookup fails.
                        Program.settings.Save();
                    }
                }
                else
                {
                    lblConnectRemote.Text = "";
                }

                // An empty stored port shows the localized "Blank" text instead of an empty label.
                if (Program.settings.Port == "")
                    lblConnectPort.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Blank");
                else
                    lblConnectPort.Text = Program.settings.Port.ToString();

                lblConnectAuthentication.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLServerAuthentication");

                lblConnectDBName.Text = Program.DBName;

                // The label always shows a fixed mask instead of the password.
                lblConnectDBPassword.Text = "****************";
            }
            catch (Exception)
            {
            }

        }

        private void uiConnectionWizard_Click(object sender, EventArgs e)
        {
            RunConnectionWizard();
        }
        /// <summary>
        /// Runs the connection wizard on the current SMO server with the current database password,
        /// then saves any new password, offers a restart, and refreshes the connection labels.
        /// </summary>
        private void RunConnectionWizard()
        {
            frmConnectionWizard cwizard = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                cwizard = new frmConnectionWizard(mSQLServer);
                cwizard.DBPassword = mDBPassword;
                DialogResult res = cwizard.ShowDialog();
                // The password is stored whenever the wizard produced an encrypted value, whatever
                // button closed it.
                if (cwizard.EncryptedPassword != "")
                {
                    mDBPassword = cwizard.DBPassword;
                    settingsSQLPassword = cwizard.EncryptedPassword;
                    SaveSettingsFile();
                }
                // Server configuration changes need a SQL Server restart; declining the prompt
                // leaves the change waiting for a later restart.
                if (cwizard.SQLServerConfigChanged)
                {
                    res = MessageBox.Show(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "SQLConfigChangesReqRestart"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        RestartSQLServer();
                    }
                }
                // Settings are reloaded before BuildConnectionData so the labels read the values
                // stored by the wizard.
                Program.settings.Reload();
                BuildConnectionData();
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (cwizard != null)
                {
                    cwizard.Dispose();
                    cwizard = null;
                }
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opens the database password dialog for Program.DBName; on OK the plain and encrypted
        /// passwords are kept and the settings file is saved.
        /// </summary>
        private void uiResetDatabasePassword_Click(object sender, EventArgs e)
        {
            frmResetDatabasePassword resetPass = null;
            try
            {
                resetPass = new frmResetDatabasePassword(mSQLServer, Program.DBName, false);
                DialogResult res = resetPass.ShowDialog();
                if (res == DialogResult.OK)
                {
                    mDBPassword = resetPass.Password;
                    settingsSQLPassword = resetPass.EncryptedPassword;
                    SaveSettingsFile();
                }
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                if (resetPass != null)
                {
                    resetPass.Close();
                    resetPass.Dispose();
                    resetPass = null;
                }
                // Runs in finally, so the connection labels are refreshed even after a cancel or
                // an error.
                BuildConnectionData();
            }

        }

        /// <summary>
        /// Prints through printDocument1, whose PrintPage handler below draws the page, using the
        /// printer chosen in the dialog.
        /// </summary>
        private void uiPrintConnectionSettings_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = printDialog1.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    printDocument1.DocumentName = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "ConnectionSettings");
                    printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                    printDocument1.Print();
                }
            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
        }

        /// <summary>
        /// Draws one page: a centred title and subtitle, then four rows with a bold right-aligned
        /// label in the first 300 units and the value left-aligned from 304 to the printable width.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            string s = "";
            Brush b = null;
            Font titleFont = null;
            Font fontLabel = null;
            Font fontValue = null;
            StringFormat sfCenter = null;
            StringFormat sfLeft = null;
            StringFormat sfRight = null;

            // rect spans the printable width from y 75; only its Width is used, as the right edge
            // for each value column.
            RectangleF rect = new RectangleF(0, 75, printDocument1.PrinterSettings.DefaultPageSettings.PrintableArea.Width, printDocument1.PrinterSettings.DefaultPageSettings.PrintableArea.Height - 150);
            try
            {
                b = new SolidBrush(Color.Black);
                titleFont = new Font("Arial", 18, FontStyle.Bold);
                fontLabel = new Font("Arial", 11, FontStyle.Bold);
                fontValue = new Font("Arial", 11, FontStyle.Regular);
                sfCenter = new StringFormat();
                sfCenter.Alignment = StringAlignment.Center;
                sfCenter.FormatFlags = StringFormatFlags.LineLimit; //Text is chopped off without this
                sfLeft = new StringFormat();
                sfLeft.Alignment = StringAlignment.Near;
                sfLeft.FormatFlags = StringFormatFlags.LineLimit; //Text is chopped off without this
                sfRight = new StringFormat();
                sfRight.Alignment = StringAlignment.Far;
                sfRight.FormatFlags = StringFormatFlags.LineLimit; //Text is chopped off without this

                RectangleF rt = new RectangleF(0, 75, printDocument1.PrinterSettings.DefaultPageSettings.PrintableArea.Width, titleFont.Height + 2);
                s = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "ConnectionSettings");
                e.Graphics.DrawString(s, titleFont, b, rt, sfCenter);

                // Each block starts below the previous one: 20 under the title, 30 under the
                // subtitle and 10 between rows, with row heights taken from the font heights.
                rt.Y = rt.Bottom + 20;
                // The subtitle box is two label lines high, so a long subtitle wraps to a second
                // line instead of being cut.
                rt.Height = (fontLabel.Height * 2) + 2;
                s = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "ConnectionInfo");
                e.Graphics.DrawString(s, fontLabel, b, rt, sfCenter);

                rt.X = 0;
                rt.Y = rt.Bottom + 30;
                rt.Width = 300;
                rt.Height = fontLabel.Height + 2;
                s = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "ConnectionServer");
                e.Graphics.DrawString(s, fontLabel, b, rt, sfRight);
                rt.X = 304;
                rt.Width = rect.Width - 304;
                e.Graphics.DrawString(Program.ServerName, fontValue, b, rt, sfLeft);

                rt.X = 0;
                rt.Y = rt.Bottom + 10;
                rt.Width = 300;
                rt.Height = fontLabel.Height + 2;
                // These row labels are looked up with language ID 1 rather than
                // Program.LanguageID.
                s = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "ConnectionPort");
                e.Graphics.DrawString(s, fontLabel, b, rt, sfRight);
                rt.X = 304;
                rt.Width = rect.Width - 304;
                // The port value is taken from the label that BuildConnectionData filled, so it
                // shows "Blank" text when no port is stored.
                e.Graphics.DrawString(lblConnectPort.Text, fontValue, b, rt, sfLeft);

                rt.X = 0;
                rt.Y = rt.Bottom + 10;
                rt.Width = 300;
                rt.Height = fontLabel.Height + 2;
                s = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "ConnectionDBPassword");
                e.Graphics.DrawString(s, fontLabel, b, rt, sfRight);
                rt.X = 304;
                rt.Width = rect.Width - 304;
                // When the password equals defaultpassword the localized "DefaultPassword" text is
                // printed; any other password is printed as it is.
                if (mDBPassword == defaultpassword)
                    s = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "DefaultPassword");
                else
                    s = mDBPassword;
                e.Graphics.DrawString(s, fontValue, b, rt, sfLeft);

                rt.X = 0;
                rt.Y = rt.Bottom + 10;
                rt.Width = 300;
                rt.Height = fontLabel.Height + 2;
                s = LocalizationFunctions.GetLocalizedText(1, Program.ModuleName, "ConnectionDatabase");
                e.Graphics.DrawString(s, fontLabel, b, rt, sfRight);
                rt.X = 304;
                rt.Width = rect.Width - 304;
                e.Graphics.DrawString(Program.DBName, fontValue, b, rt, sfLeft);

            }
            catch (Exception err)
            {
                string msg = Utilities.ExceptionToString(err);
                DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName, "Error"), msg, true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
            }
            finally
            {
                // All GDI objects are disposed in finally, each checked for null because an
                // exception may come before some are created.
                if (b != null)
                    b.Dispose();
                if (titleFont != null)
                    titleFont.Dispose();
                if (fontLabel != null)
                    fontLabel.Dispose();
                if (fontValue != null)
                    fontValue.Dispose();
                if (sfCenter != null)
                    sfCenter.Dispose();
                if (sfLeft != null)
                    sfLeft.Dispose();
                if (sfRight != null)
                    sfRight.Dispose();
            }

            // The whole report fits on one page, so printing always stops after this page.
            e.HasMorePages = false;
        }

        /// <summary>
        /// Creates the database, lets pending window messages run, then reads it and checks it for
        /// updates, in that order.
        /// </summary>
        private void uiCreateDatabase_Click(object sender, EventArgs e)
        {
            CreateDatabase();
            Application.DoEvents();
            ReadDatabase();
            CheckAndUpdateDatabase();
        }

        /// <summary>
        /// Attaching is done in a single call, with no reading or checking afterwards.
        /// </summary>
        private void uiAttachDatabase_Click(object sender, EventArgs e)
        {
            AttachDatabase();
        }
    }
}
