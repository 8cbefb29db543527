/*
 * Lets the user pick a backup file, reads its header through SMO on the given server, and shows a
 * summary before allowing a restore. The constructor disables the options and the Restore button,
 * and only a successful header read in uiFileBrowse_Click enables them. uiRestore_Click performs
 * no restore: it sets DialogResult to OK and hides the form, so the caller reads FileName,
 * BackupType and BackupHasCheckSum afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

namespace Prisanor.SQLDatabaseManager
{
    public partial class frmRestore : Form
    {
        private Server sqlServer;
        private ServerConnection serverConnection;

        /// <summary>
        /// Set from the header's BackupTypeDescription column; empty until a file has been read,
        /// and reset after a failed read.
        /// </summary>
        private string backupType = "";
        private bool backupHasCheckSum = false;

        public frmRestore(Server SQLServer, ServerConnection Connection)
        {
            InitializeComponent();

            sqlServer = SQLServer;
            serverConnection = Connection;
            // The controls stay disabled until a backup header has been read, so Restore cannot be
            // pressed without a readable file.
            uiRadioRestoreDatabaseBackup.Enabled = false;
            uiRadioRestoreTransactionLogBackup.Enabled = false;
            uiCheckRecovery.Enabled = false;
            uiRestore.Enabled = false;
        }

        /// <summary>
        /// Setting this only fills the text box; it does not read a header or enable Restore.
        /// </summary>
        public string FileName
        {
            get { return editBoxRestoreFile.Text; }
            set { editBoxRestoreFile.Text = value; }
        }
                
        public string BackupType
        {
            get { return backupType; }
        }

        public bool BackupHasCheckSum
        {
            get { return backupHasCheckSum; }
        }

        private void uiRestore_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends a ShowDialog call, and hiding keeps the form so its
            // properties can still be read.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void uiFileBrowse_Click(object sender, EventArgs e)
        {
            string fileInfo = "";

            openFileDialog1.FileName = editBoxRestoreFile.Text;
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            
            editBoxRestoreFile.Text = openFileDialog1.FileName;
                        
            Restore dbRestore = new Restore();
            // Only the chosen file is added as a device, and ReadBackupHeader returns one row per
            // backup set in it.
            dbRestore.Devices.AddDevice(editBoxRestoreFile.Text, DeviceType.File);

            DataTable dataTable;
            try
            {
                dataTable = dbRestore.ReadBackupHeader(sqlServer);
            }
            catch (Exception ex)
            {
                // Returns all state and controls to the constructor's disabled state, so details
                // from an earlier file are not kept.
                backupType = "";
                backupHasCheckSum = false;
                lblFileInfo.Text = "";
                uiRadioRestoreDatabaseBackup.Enabled = false;
                uiRadioRestoreTransactionLogBackup.Enabled = false;
                uiCheckRecovery.Enabled = false;
                uiRestore.Enabled = false;
                MessageBox.Show(ex.Message);
                return;
            }


            // Every backup set is appended to one summary, while backupType and backupHasCheckSum
            // keep the last row's values. With no rows, both keep their earlier values.
            foreach (DataRow row in dataTable.Rows)
            {
                object[] cells = row.ItemArray;
                for (int i = 0; i < cells.Length; i++)
                {
                    // Columns are matched by name, so their order in the header does not matter.
                    if (row.Table.Columns[i].ToString() == "BackupName")
                    {
                        fileInfo += "[BackupName: '" + cells[i].ToString() + "']";
                    }
                    else if (row.Table.Columns[i].ToString() == "DatabaseName")
                    {
                        fileInfo += "[DatabaseName: '" + cells[i].ToString() + "']";
                    }
                    else if (row.Table.Columns[i].ToString() == "BackupTypeDescription")
                    {
                        fileInfo += "[BackupType: '" + cells[i].ToString() + "']";
                        backupType = cells[i].ToString();
                    }
                    else if (row.Table.Columns[i].ToString() == "RecoveryModel")
                    { 
                        fileInfo += "[RecoveryModel: '" + cells[i].ToString() + "']";
                    }
                    else if (row.Table.Columns[i].ToString() == "HasBackupChecksums")
                    {
                        // The column may arrive as an integer or a boolean: 1 gives "1" and true
                        // gives "True", and both count as having checksums.
                        if (cells[i].ToString() == "1" || cells[i].ToString() == "True")
                            backupHasCheckSum = true;
                        else
                            backupHasCheckSum = false;
                    }
                }
            }

            lblFileInfo.Text = fileInfo;
            // Any other description, including an empty one, enables only the transaction log
            // option.
            if (backupType == "Database")
            {
                uiRadioRestoreDatabaseBackup.Enabled = true;
                uiRadioRestoreTransactionLogBackup.Enabled = false;
            }
            else
            {
                uiRadioRestoreDatabaseBackup.Enabled = false;
                uiRadioRestoreTransactionLogBackup.Enabled = true;
            }
            uiCheckRecovery.Enabled = true;
            uiRestore.Enabled = true;
        }
    }
}
