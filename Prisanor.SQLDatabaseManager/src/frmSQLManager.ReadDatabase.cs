/*
 * Refreshes the SQL manager form from the live state of the database named by Program.DBName. It
 * first connects to master with Windows authentication to learn whether that database exists,
 * whether it is ONLINE and its user-access mode. If it is online, it opens a second connection to
 * the database itself to load the ClientServerAccount record, read the version and documents
 * folder, and make sure the backup configuration has an entry for the database. The database's
 * state and Program.IsComputerAdmin then decide which controls are enabled, and the form is locked
 * with a wait cursor until the finally block releases it.
 */
#region Using directives

using System;
using Microsoft.SqlServer.Management.Smo;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.ServiceProcess;
using Prisanor.BackupObjects;
using Prisanor.RENNENEX.Localization;



#endregion


namespace Prisanor.SQLDatabaseManager
{
	public partial class frmSQLManager : System.Windows.Forms.Form
	{
		// Get the connection from the database
		// Return true if it is going to work
		bool ReadDatabase() 
		{
			// Becomes the return value; it stays false if anything before the sys.databases query
			// throws, because the outer catch swallows the exception.
			bool databaseExists = false;
			string cmdText = "";
			// Holds state_desc first, but once the database exists it is overwritten by the
			// UserAccess query, and the switch further down reads that second value.
			Object scalarResult = null;

			try 
			{
				// Disabling the whole form blocks clicks while queries run; the finally block
				// re-enables it on every path, including failures.
				this.Enabled = false;
				this.Cursor = Cursors.WaitCursor;

				// The localized text is a format string whose placeholder receives the server
				// name.
				lblServerName.Text = string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
					lblServerName.Name), Program.ServerName);
 
				// Connects to master because the target database may be missing or not online;
				// Pooling=False means disposing this connection closes it rather than returning it
				// to a pool.
				using(SqlConnection	oConnection = new SqlConnection("Persist Security Info=False;" +
					"Pooling=False;Integrated Security=SSPI;database=master;" + "server=" + Program.ServerName)) 
				{
					oConnection.Open();

					// sys.databases returns no row for an unknown name, so ExecuteScalar yields
					// null, which the code below treats as "does not exist".
					cmdText = "SELECT state_desc FROM sys.databases WHERE Name=@dbName";
					using(SqlCommand getValueNumber = new SqlCommand(cmdText, oConnection)) 
					{
						getValueNumber.Parameters.AddWithValue("@dbName", Program.DBName);
						// Return null if the database doesn't exist
						scalarResult = getValueNumber.ExecuteScalar();
						if (scalarResult == null) 
						{
							databaseExists = false;
							mDBIsOnline = false;
						} 
						else 
						{
							databaseExists = true;
							// Only the exact text ONLINE counts; any other state, such as OFFLINE,
							// leaves mDBIsOnline false while databaseExists stays true.
							if (scalarResult.ToString() == "ONLINE") 
								mDBIsOnline = true;
							else
								mDBIsOnline = false;
						}
					}

					// The user-access query runs only for an existing database, so scalarResult is
					// still null when the database is missing.
					if (databaseExists == true) 
					{
						// Output is "MULTI_USER", "SINGLE_USER" or "RESTRICTED_USER"
						cmdText = "SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')";
						using(SqlCommand getValueNumber = new SqlCommand(cmdText, oConnection)) 
						{
							getValueNumber.Parameters.AddWithValue("@dbName", Program.DBName);
							scalarResult = getValueNumber.ExecuteScalar();
						}
					}
				}

				// Get the display values
				if (databaseExists == true && mDBIsOnline == true) 
				{
					// This connection names the database itself, so it is attempted only when the
					// database is online.
					using(SqlConnection	oConnection = new SqlConnection("Persist Security Info=False;Pooling=False;Integrated Security=SSPI;" +
						"database=" + Program.DBName + ";" + "server=" + Program.ServerName))
					{
						oConnection.Open();

						// This inner catch reports errors from loading account, version or backup
						// settings, then lets the method go on to set status labels and control
						// states.
						try 
						{
							// Get the account records
							cmdText = "SELECT * FROM Account WHERE AccountName=N'ClientServerAccount'";
							using(SqlCommand oCommand = new SqlCommand(cmdText, oConnection))
							{
							
								using(SqlDataReader	myReader = oCommand.ExecuteReader())
								{
									if (myReader != null)
									{
										// The result of Read is ignored; HasRows decides whether
										// the current row is valid.
										myReader.Read();
										if (myReader.HasRows) 
										{
											// Every column follows the same pattern: a NULL
											// becomes an empty string, and the label and its
											// backing field receive the same value; GetOrdinal
											// throws for a missing column, and the inner catch
											// handles that.
											int oColumnPosition;
											// Activation Key
											oColumnPosition = myReader.GetOrdinal("ActivationCode");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblCurrentKey.Text = myReader.GetString(oColumnPosition);
											else
												lblCurrentKey.Text = "";
											mActivationKey = lblCurrentKey.Text;
											// User Limit
											oColumnPosition = myReader.GetOrdinal("UserLimit");
											if (myReader.IsDBNull(oColumnPosition) == false)
											{
												// GetInt32 needs an int column; a stored 25 gives
												// mUserLimit 25 and the label "25".
												mUserLimit = myReader.GetInt32(oColumnPosition);
												lblMaxUsers.Text = mUserLimit.ToString();
											}
											else
											{
												// A NULL limit is kept as 0 in the field but shown
												// as a blank label.
												mUserLimit = 0;
												lblMaxUsers.Text = "";
											}

											// Business Name
											oColumnPosition = myReader.GetOrdinal("BusinessName");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblCompany.Text = myReader.GetString(oColumnPosition);
											else
												lblCompany.Text = "";
											mBusinessName = lblCompany.Text;
											// Contact Name
											oColumnPosition = myReader.GetOrdinal("Salutation");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mSalutation = myReader.GetString(oColumnPosition);
											else
												mSalutation = "";
											oColumnPosition = myReader.GetOrdinal("ContactFirstName");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mFirstName = myReader.GetString(oColumnPosition);
											else
												mFirstName = "";
											oColumnPosition = myReader.GetOrdinal("ContactMiddleName");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mMiddleName = myReader.GetString(oColumnPosition);
											else
												mMiddleName = "";
											oColumnPosition = myReader.GetOrdinal("ContactLastName");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mLastName = myReader.GetString(oColumnPosition);
											else
												mLastName = "";
											oColumnPosition = myReader.GetOrdinal("Title");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mTitle = myReader.GetString(oColumnPosition);
											else
												mTitle = "";
											// Only non-empty parts are joined with a space; for
											// example Salutation "Dr", first name "X", empty
											// middle name, last name "Y" and empty title give "Dr
											// X Y " before trimming.
											lblContact.Text = "";
											if (mSalutation.Length > 0) lblContact.Text += mSalutation + " ";
											if (mFirstName.Length > 0) lblContact.Text += mFirstName + " ";
											if (mMiddleName.Length > 0) lblContact.Text += mMiddleName + " ";
											if (mLastName.Length > 0) lblContact.Text += mLastName + " ";
											if (mTitle.Length > 0) lblContact.Text += mTitle;
											// Trim removes the trailing space left when the title,
											// or the last non-empty part, ends the string.
											lblContact.Text = lblContact.Text.Trim();

											// Address1
											oColumnPosition = myReader.GetOrdinal("Address1");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblAddress1.Text = myReader.GetString(oColumnPosition);
											else
												lblAddress1.Text = "";
											mAddress1 = lblAddress1.Text;
											// Address2
											oColumnPosition = myReader.GetOrdinal("Address2");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblAddress2.Text = myReader.GetString(oColumnPosition);
											else
												lblAddress2.Text = "";
											mAddress2 = lblAddress2.Text;
											// Address3
											oColumnPosition = myReader.GetOrdinal("Address3");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblAddress3.Text = myReader.GetString(oColumnPosition);
											else
												lblAddress3.Text = "";
											mAddress3 = lblAddress3.Text;
											// Country
											oColumnPosition = myReader.GetOrdinal("Country");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblCountry.Text = myReader.GetString(oColumnPosition);
											else
												lblCountry.Text = "";
											mCountry = lblCountry.Text;
											// Address3
											oColumnPosition = myReader.GetOrdinal("Address3");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblAddress3.Text = myReader.GetString(oColumnPosition);
											else
												lblAddress3.Text = "";
											mAddress3 = lblAddress3.Text;
											// City
											oColumnPosition = myReader.GetOrdinal("City");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblCity.Text = myReader.GetString(oColumnPosition);
											else
												lblCity.Text = "";
											mCity = lblCity.Text;
											// State
											oColumnPosition = myReader.GetOrdinal("State");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblState.Text = myReader.GetString(oColumnPosition);
											else
												lblState.Text = "";
											mState = lblState.Text;
											// Postal Code
											oColumnPosition = myReader.GetOrdinal("PostalCode");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblPostalCode.Text = myReader.GetString(oColumnPosition);
											else
												lblPostalCode.Text = "";
											mPostalCode = lblPostalCode.Text;
											// Phone
											oColumnPosition = myReader.GetOrdinal("Phone");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblPhone.Text = myReader.GetString(oColumnPosition);
											else
												lblPhone.Text = "";
											mPhone = lblPhone.Text;
											// Phone2
											oColumnPosition = myReader.GetOrdinal("Phone2");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblPhone2.Text = myReader.GetString(oColumnPosition);
											else
												lblPhone2.Text = "";
											mPhone2 = lblPhone2.Text;
											// Fax
											oColumnPosition = myReader.GetOrdinal("Fax");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblFax.Text = myReader.GetString(oColumnPosition);
											else
												lblFax.Text = "";
											mFax = lblFax.Text;
											// Email
											oColumnPosition = myReader.GetOrdinal("Email");
											if (myReader.IsDBNull(oColumnPosition) == false)
												lblEmail.Text = myReader.GetString(oColumnPosition);
											else
												lblEmail.Text = "";
											mEmail = lblEmail.Text;
											// Type of Business
											oColumnPosition = myReader.GetOrdinal("TypeOfBusiness");
											// TypeOfBusiness and PurchasedFrom are kept only in
											// fields and have no label.
											if (myReader.IsDBNull(oColumnPosition) == false)
												mTypeOfBusiness = myReader.GetString(oColumnPosition);
											else
												mTypeOfBusiness = "";
											// Purchased From
											oColumnPosition = myReader.GetOrdinal("PurchasedFrom");
											if (myReader.IsDBNull(oColumnPosition) == false)
												mPurchasedFrom = myReader.GetString(oColumnPosition);
											else
												mPurchasedFrom = "";
										}
										else 
										{
											// With no account row, every account field and label
											// is blanked, so values from an earlier call do not
											// remain on screen.
											mUserLimit = 0;
											lblMaxUsers.Text = "";
											lblCurrentKey.Text = "";
											mActivationKey = "";
											mSalutation = "";
											mFirstName = "";
											mMiddleName = "";
											mLastName = "";
											mTitle = "";
											lblContact.Text = "";
											lblAddress1.Text = "";
											mAddress1 = "";
											lblAddress2.Text = "";
											mAddress2 = "";
											lblAddress3.Text = "";
											mAddress3 = "";
											lblCity.Text = "";
											mCity = "";
											lblState.Text = "";
											mState = "";
											lblPostalCode.Text = "";
											mPostalCode = "";
											lblPhone.Text = "";
											mPhone = "";
											lblPhone2.Text = "";
											mPhone2 = "";
											lblFax.Text = "";
											mFax = "";
											lblEmail.Text = "";
											mEmail = "";
											mTypeOfBusiness = "";
											mPurchasedFrom = "";
										}
										// The user list is refreshed after the account data in
										// both the row and no-row cases.
										FillTheUserList();
									}
									else 
									{
										// This branch applies the same blanking as the no-row
										// case, followed by the same user-list refresh.
										mUserLimit = 0;
										lblMaxUsers.Text = "";
										lblCurrentKey.Text = "";
										mActivationKey = "";
										mSalutation = "";
										mFirstName = "";
										mMiddleName = "";
										mLastName = "";
										mTitle = "";
										lblContact.Text = "";
										lblAddress1.Text = "";
										mAddress1 = "";
										lblAddress2.Text = "";
										mAddress2 = "";
										lblAddress3.Text = "";
										mAddress3 = "";
										lblCity.Text = "";
										mCity = "";
										lblState.Text = "";
										mState = "";
										lblPostalCode.Text = "";
										mPostalCode = "";
										lblPhone.Text = "";
										mPhone = "";
										lblPhone2.Text = "";
										mPhone2 = "";
										lblFax.Text = "";
										mFax = "";
										lblEmail.Text = "";
										mEmail = "";
										mTypeOfBusiness = "";
										mPurchasedFrom = "";
										FillTheUserList();
									}
								}
							}

							// The new folder is written only after this reader is disposed,
							// because a second command cannot run on the connection while a reader
							// is open on it.
							bool updateDocumentsFolder = false;
							// As with the account, only the first row of this table is read.
							cmdText = "SELECT * FROM MBSDBVersion";
							using(SqlCommand oCommand = new SqlCommand(cmdText, oConnection))
							{
								using(SqlDataReader myReader = oCommand.ExecuteReader())
								{
									if (myReader != null)
									{
										// just in case there is a problem, lets be sure the doc folder is blank so we don't
										// read the wrong one
										mDocFolder = "";
										// Display version
										myReader.Read();
										if (myReader.HasRows)
										{
											int oColumnPosition;
											oColumnPosition = myReader.GetOrdinal("Version");
											if (myReader.IsDBNull(oColumnPosition) == false)
											{
												string aString;
												int aInteger;

												// The label shows the raw text, while
												// settingsDBVersion keeps only a whole number: "12"
												// gives 12, and "1.2" gives 0 but still displays
												// "1.2".
												aString = myReader.GetString(oColumnPosition);
												if (Int32.TryParse(aString, out aInteger) == true)
													settingsDBVersion = aInteger;
												else
													settingsDBVersion = 0;
												lblDatabaseVersion.Text = aString;
											}
											else
												lblDatabaseVersion.Text = "";

											// Get the Documents Folder
											oColumnPosition = myReader.GetOrdinal("DocumentsFolder");
											// A NULL DocumentsFolder leaves mDocFolder empty,
											// which triggers the default-folder logic below.
											if (myReader.IsDBNull(oColumnPosition) == false)
											{
												mDocFolder = myReader.GetString(oColumnPosition);
											}

											// If creating the folder throws, updateDocumentsFolder
											// is still false, so nothing is written back,
											// lblDocumentFolder keeps its old text and only a
											// message is shown.
											try 
											{
												if (mDocFolder == "")
												{
													// The default path depends on the instance: the
													// default instance gives
													// C:\MBSDocuments\MSSQLSERVER, and an instance named
													// SQLEXPRESS gives C:\MBSDocuments\SQLEXPRESS.
													if (mSQLServer.InstanceName == "")
														mDocFolder = "C:\\MBSDocuments\\MSSQLSERVER";
													else
														mDocFolder = "C:\\MBSDocuments\\" + mSQLServer.InstanceName;
													if (Directory.Exists("C:\\MBSDocuments") == false)
														Directory.CreateDirectory("C:\\MBSDocuments");
													if (Directory.Exists(mDocFolder) == false)
														Directory.CreateDirectory(mDocFolder);
													// Marking the change here makes the chosen default
													// path get stored in the database after the reader
													// closes.
													updateDocumentsFolder = true;
												}
												lblDocumentFolder.Text = mDocFolder;
											} 
											catch(Exception exp)
											{
												DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Error"), 
													LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Error", "CouldNotSetDocumentFolder") + "\r\n" +
													Utilities.ExceptionToString(exp), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
												string error = Utilities.ExceptionToString(exp);
											}

										}

									}
								}
							}
							// The UPDATE has no WHERE clause, so every row of MBSDBVersion
							// receives the folder.
							if (updateDocumentsFolder == true) 
							{
								// we need to set the info for this new feature
								using(SqlCommand oCommand = new SqlCommand("UPDATE MBSDBVersion SET DocumentsFolder = @docFolder", oConnection))
								{
									oCommand.Parameters.AddWithValue("@docFolder", mDocFolder);
									oCommand.ExecuteNonQuery();
								}
							}

							// Fill the configuration information and set the values if necessary
							Prisanor.BackupObjects.UIServerItem oServer = mUIServerList.Find(Program.ServerName);
							if (oServer != null) 
							{
								Prisanor.BackupObjects.UIDatabaseItem oDatabase = oServer.DatabaseList.Find(Program.DBName);
								if (oDatabase == null) 
								{
									// A database with no configuration entry gets a weekly Sunday
									// backup at 2:00 with a value of 28 for KeepBackupsFor; the
									// combo indexes below must match these settings in the combos'
									// item order, and the file is saved right away.
									oServer.DatabaseList.AddNew(Program.DBName, "", "", 
										Prisanor.BackupObjects.Static.BackupScheduleType.WeeklyBackup,
										DayOfWeek.Sunday, new TimeSpan(2, 0, 0), 28);
									uiComboBackupSchedule.SelectedIndex = 2;	// every week
									uiComboBackupDay.SelectedIndex = 0;			// Sunday
									uiComboBackupTime.SelectedIndex = 2;		// 2:00
									uiComboKeepBKFor.SelectedIndex = 3;
									SaveConfigurationFile();
								}
								else 
								{
									// An existing entry is shown by selecting the combo items
									// whose values equal the stored settings.
									uiComboBackupSchedule.SelectedValue = oDatabase.BackupSchedule;
									// A daily schedule does not use a weekday, so the day combo
									// is reset to its first item.
									if (oDatabase.BackupSchedule == Prisanor.BackupObjects.Static.BackupScheduleType.DailyBackup)
										uiComboBackupDay.SelectedIndex = 0;
									else
										uiComboBackupDay.SelectedValue = oDatabase.DayOfWeek;
									uiComboBackupTime.SelectedValue = oDatabase.TimeOfDay;
									uiComboKeepBKFor.SelectedValue = oDatabase.KeepBackupsFor;

								}
							}

						} 
						catch(Exception exp)
						{
							// Errors reported here do not change databaseExists or mDBIsOnline, so
							// the controls below are still set as if loading had worked.
							DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Error"), 
								Utilities.ExceptionToString(exp), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
						}
				
					}
				}

				// From here on, only databaseExists, mDBIsOnline, the access mode and the admin
				// flag decide labels and enabled controls.
				if (databaseExists == true) 
				{
					if (mDBIsOnline == true) 
					{
						lblDBStatus.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
							lblDBStatus.Name + ".Online");
						lblDatabaseStatus.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
							lblDBStatus.Name + ".Online");
						// For an existing database, scalarResult holds the UserAccess result, one
						// of MULTI_USER, SINGLE_USER or RESTRICTED_USER per the comment above that
						// query.
						if (scalarResult != null)
						{
							// Any value not listed leaves the access-mode label and buttons as
							// they were.
							switch (scalarResult.ToString()) 
							{
								// In multi-user mode the controls for switching to multi-user are
								// disabled and the restricted ones are enabled; mDBIsOnline is
								// true inside this branch, so each enabled flag reduces to
								// IsComputerAdmin.
								case "MULTI_USER": 
								{
									lblUserAccessMode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
										"uiMultiUserMode");
									uiMultiUserMode.Enabled = false;
									uiRestrictedMode.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestrictedUser.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiMultiUser.Enabled = false;
									uiRemoveOldBackupFiles.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestoreToPoint.Enabled = false;
									break;
								}
								// Single-user mode is the one case where all four access-mode
								// controls can be enabled together for an admin.
								case "SINGLE_USER":
								{
									lblUserAccessMode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
										"uiSingleUserMode");
									uiMultiUserMode.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestrictedMode.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestrictedUser.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiMultiUser.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRemoveOldBackupFiles.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestoreToPoint.Enabled = false;
									break;
								}
								// Restricted mode is the only mode that enables uiRestoreToPoint,
								// and it disables both restricted-mode controls.
								case "RESTRICTED_USER":
								{
									lblUserAccessMode.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
										"uiRestrictedMode");
									uiMultiUserMode.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestrictedMode.Enabled = false;
									uiRestrictedUser.Enabled = false;
									uiMultiUser.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRemoveOldBackupFiles.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									uiRestoreToPoint.Enabled = Program.IsComputerAdmin && mDBIsOnline;
									break;
								}
							}
						}

						// The data and backup folder labels come from the mSQLServer object, not
						// from the database connection.
						lblDataFolder.Text = mSQLServer.MasterDBPath;
						lblBackupFolder.Text = mSQLServer.BackupDirectory;
						lblDataFileName.Text = Program.DBName;

						uiActivationWizard.Enabled = Program.IsComputerAdmin;
						uiResetPassword.Enabled = Program.IsComputerAdmin;
						uiConnectionWizard.Enabled = Program.IsComputerAdmin;
						uiPrintConnectionSettings.Enabled = Program.IsComputerAdmin;
						uiResetDatabasePassword.Enabled = Program.IsComputerAdmin;
						uiChangeDocumentsFolder.Enabled = Program.IsComputerAdmin;

						uiDetachDatabase.Enabled = Program.IsComputerAdmin;
						uiAttachDatabase.Enabled = false;
						uiCreateDatabase.Enabled = false;
						// Inside the online branch, uiBringOnline is always false and
						// uiBringOffline equals IsComputerAdmin.
						uiBringOnline.Enabled = Program.IsComputerAdmin & (mDBIsOnline == false);
						uiBringOffline.Enabled = Program.IsComputerAdmin & (mDBIsOnline == true);

						gridBackupsToRestore.Enabled = Program.IsComputerAdmin & (mDBIsOnline == true);
						editBoxBackupFolder.Enabled = Program.IsComputerAdmin;
						uiFolderBrowse.Enabled = Program.IsComputerAdmin;
						uiComboBackupSchedule.Enabled = Program.IsComputerAdmin;
						uiComboBackupDay.Enabled = Program.IsComputerAdmin;
						uiComboBackupTime.Enabled = Program.IsComputerAdmin;
		
						// BuildBackupProperties is called only when the database exists and is
						// online.
						BuildBackupProperties();

						uiUnlockQuery.Enabled = Program.IsComputerAdmin & mDBIsOnline;
					}
					else 
					{
						// For an offline database, the account labels are blanked, the backup
						// increments list is cleared and most actions are disabled, while admins
						// can still detach it or bring it online.
						lblDBStatus.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
							lblDBStatus.Name + ".Offline");
						lblDatabaseStatus.Text = LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
							lblDBStatus.Name + ".Offline");
						lblUserAccessMode.Text = "";
						lblDataFolder.Text = mSQLServer.MasterDBPath;
						lblBackupFolder.Text = mSQLServer.BackupDirectory;
						lblDataFileName.Text = Program.DBName;
						lblDataFileSize.Text = "";
						lblDataLogFileSize.Text = "";
						uiActivationWizard.Enabled = false;
						uiResetPassword.Enabled = false;
						uiConnectionWizard.Enabled = false;
						uiResetDatabasePassword.Enabled = false;
						uiChangeDocumentsFolder.Enabled = false;

						uiDetachDatabase.Enabled = Program.IsComputerAdmin;
						uiAttachDatabase.Enabled = false;
						uiCreateDatabase.Enabled = false;
						// Here mDBIsOnline is false, so uiBringOnline follows IsComputerAdmin and
						// uiBringOffline is always false.
						uiBringOnline.Enabled = Program.IsComputerAdmin & (mDBIsOnline == false);
						uiBringOffline.Enabled = Program.IsComputerAdmin & (mDBIsOnline == true);

						uiMultiUserMode.Enabled = false;
						uiRestrictedMode.Enabled = false;
						uiRestrictedUser.Enabled = false;
						uiMultiUser.Enabled = false;
						gridBackupsToRestore.Enabled = false;
						uiRestoreToPoint.Enabled = false;
						uiRemoveOldBackupFiles.Enabled = false;

						mUIBackupIncrementsList.ClearList();

						uiUnlockQuery.Enabled = false;

						lblMaxUsers.Text = "";
						lblCompany.Text = "";
						lblContact.Text = "";
						lblAddress1.Text = "";
						lblAddress2.Text = "";
						lblAddress3.Text = "";
						lblCity.Text = "";
						lblState.Text = "";
						lblPostalCode.Text = "";
						lblCountry.Text = "";
						lblPhone.Text = "";
						lblPhone2.Text = "";
						lblFax.Text = "";
						lblEmail.Text = "";

					}
				}
				else 
				{
					// The localized text is a format string that receives the database name, and
					// the same text fills both status labels.
					lblDBStatus.Text = string.Format(LocalizationFunctions.GetLocalizedText(Program.LanguageID, Program.ModuleName,
						"NoMBSDatabase"), Program.DBName);
					lblDatabaseStatus.Text = lblDBStatus.Text;
					lblMaxUsers.Text = "";
					lblCompany.Text = "";
					lblContact.Text = "";
					lblAddress1.Text = "";
					lblAddress2.Text = "";
					lblAddress3.Text = "";
					lblCity.Text = "";
					lblState.Text = "";
					lblPostalCode.Text = "";
					lblCountry.Text = "";
					lblPhone.Text = "";
					lblPhone2.Text = "";
					lblFax.Text = "";
					lblEmail.Text = "";

					uiActivationWizard.Enabled = false;
					uiResetPassword.Enabled = false;
					uiConnectionWizard.Enabled = false;
					uiResetDatabasePassword.Enabled = false;

					lblUserAccessMode.Text = "";
					lblDataFolder.Text = mSQLServer.MasterDBPath;
					lblBackupFolder.Text = mSQLServer.BackupDirectory;
					lblDataFileName.Text = "";
					lblDataFileSize.Text = "";
					lblDataLogFileSize.Text = "";
					lblDatabaseVersion.Text = "";
					uiDetachDatabase.Enabled = false;
					// Attach and create are enabled here without checking IsComputerAdmin, and
					// this is the only branch that enables them.
					uiAttachDatabase.Enabled = true;
					uiCreateDatabase.Enabled = true;
					uiBringOnline.Enabled = false;
					uiBringOffline.Enabled = false;
			
					uiMultiUserMode.Enabled = false;
					uiRestrictedMode.Enabled = false;
					uiRestrictedUser.Enabled = false;
					uiMultiUser.Enabled = false;
					uiRemoveOldBackupFiles.Enabled = false;
			
					mUIBackupIncrementsList.ClearList();
				}
			}
			catch(Exception exp)
			{
				// Failures before or outside the inner try, such as failing to open the master
				// connection, end up here, and the method still returns whatever databaseExists
				// held at that point.
				DisplayMessageBox(LocalizationFunctions.GetLocalizedText(Program.LanguageID, "Common", "Error"), 
					Utilities.ExceptionToString(exp), true, false, false, false, false, false, frmMessageBox.DefaultButtonType.Ok);
			}
			finally
			{
				this.Enabled = true;
				this.Cursor = Cursors.Arrow;
			}
			// True means the database exists, even if it is offline or its details failed to load.
			return databaseExists;
		}

		private void uiActivationWizard_Click(object sender, System.EventArgs e)
		{
			// The click only hands off to RunActivationWizard.
			RunActivationWizard();
		}
	}
}
