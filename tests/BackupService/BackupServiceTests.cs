/*
 * Drives the backup service's private methods by reflection against the real config and status
 * files, with the service's two server lists swapped for lists the tests keep. The swap happens in
 * the constructor before any Call, so whatever the reads and merges put into those lists is what
 * the asserts inspect. Dispose removes both files afterwards, so one test's XML cannot feed the
 * next. The first test follows data from ToXMLConfig through a full timer tick and back out of the
 * status file. The second calls MergeConfigurationChanges directly on lists built in memory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Prisanor.BackupObjects;
using Prisanor.BackupObjects.Static;
using Xunit;

namespace Prisanor.Tests.BackupService
{
    //-----------------------------------------------------------------------------------------
    // 006's tick, its file readers and MergeConfigurationChanges, over files written by
    // BackupObjects. The service class is internal and these methods private, so they are
    // reached by reflection. The files sit where the service looks: StartupPath + "\\name".
    //-----------------------------------------------------------------------------------------
    public class BackupServiceTests : IDisposable
    {
        /// <summary>
        /// With throwOnError set to true, a missing or renamed service assembly fails the whole
        /// class when its statics initialize, rather than leaving a null type.
        /// </summary>
        private static readonly Type ServiceType = Type.GetType("Prisanor.SQLBackupService.SQLBackupService, Prisanor.SQLBackupService", true);
        private static readonly string ConfigFile = Application.StartupPath + "\\BackupServiceConfig.xml";
        private static readonly string StatusFile = Application.StartupPath + "\\BackupServiceStatus.xml";

        /// <summary>
        /// A fresh service for each test, since xUnit builds a new instance of the class for every
        /// fact.
        /// </summary>
        private readonly object m_service = Activator.CreateInstance(ServiceType);
        private readonly UIServerList m_config = new UIServerList();
        private readonly UIServerList m_status = new UIServerList();

        public BackupServiceTests()
        {
            // A misspelt field name makes Field return null, and SetValue then throws before any
            // test body runs.
            Field("mUIServerConfigurationList").SetValue(m_service, m_config);
            Field("mUIServerBackupList").SetValue(m_service, m_status);
        }

        public void Dispose()
        {
            // File.Delete does nothing for an absent file, so cleanup also passes for tests that
            // never write one.
            File.Delete(ConfigFile);
            File.Delete(StatusFile);
        }

        private static FieldInfo Field(string name)
        {
            return ServiceType.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private void Call(string method, params object[] args)
        {
            // Exceptions thrown by the service arrive wrapped in TargetInvocationException, and
            // args must match the method's parameters, such as the single string the tick takes.
            ServiceType.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_service, args);
        }

        [Fact]
        public void Tick_ReadsConfigurationFromToXMLConfig_AndWritesStatusWithFullBackupsDue()
        {
            UIServerList manager = new UIServerList();
            UIServerItem server = manager.AddNew(@"HOST\INST");
            server.BackupFolder = @"D:\Backups";
            // A daily schedule at 03:00 that keeps 21. Archive uses unlike values on every field,
            // so the asserts below show that each one survives the round trip.
            server.DatabaseList.AddNew("MBSData", "", "", BackupScheduleType.DailyBackup, DayOfWeek.Sunday, new TimeSpan(3, 0, 0), 21);
            server.DatabaseList.AddNew("Archive", "", "", BackupScheduleType.NoBackup, DayOfWeek.Tuesday, new TimeSpan(22, 0, 0), 9999);
            using (XmlTextWriter w = new XmlTextWriter(ConfigFile, Encoding.UTF8))
            {
                w.WriteStartDocument();
                w.WriteStartElement("SQLBackup");
                manager.ToXMLConfig(w);
                w.WriteEndElement();
            }

            Call("ReadBackupServiceConfigFile");
            Assert.Equal(@"D:\Backups", m_config.Find(@"HOST\INST").BackupFolder);
            UIDatabaseItem archive = m_config.FindDatabase(@"HOST\INST", "Archive");
            Assert.Equal(BackupScheduleType.NoBackup, archive.BackupSchedule);
            Assert.Equal(DayOfWeek.Tuesday, archive.DayOfWeek);
            Assert.Equal(new TimeSpan(22, 0, 0), archive.TimeOfDay);
            Assert.Equal(9999, archive.KeepBackupsFor);

            // The tick: read both files, merge, back up (no SQL Server runs here), save the status.
            DateTime before = DateTime.Now;
            Call("timerEvent", "Backup");
            Call("ReadBackupStatusFile");
            UIDatabaseItem data = m_status.FindDatabase(@"HOST\INST", "MBSData");
            Assert.Equal(@"D:\Backups", m_status.Find(@"HOST\INST").BackupFolder);
            Assert.Equal(BackupScheduleType.DailyBackup, data.BackupSchedule);
            Assert.Equal(new TimeSpan(3, 0, 0), data.TimeOfDay);
            // The stored date lies between one second before the tick and the moment of the
            // assert, so the first full backup is already due.
            Assert.True(data.NextBackupDate <= DateTime.Now && data.NextBackupDate > before.AddSeconds(-1));
            // The log backup, by contrast, lands at least 59 minutes after the tick.
            Assert.True(data.NextLogBackupDate > before.AddMinutes(59));
            // The NoBackup database's next date is parked in year 9999.
            Assert.Equal(9999, m_status.FindDatabase(@"HOST\INST", "Archive").NextBackupDate.Year);
        }

        [Fact]
        public void Merge_KeepsDatesWhenSettingsAgree_AndRestartsScheduleWhenFolderChanges()
        {
            UIServerItem configured = m_config.AddNew("HOST");
            configured.BackupFolder = @"D:\Backups";
            configured.DatabaseList.AddNew("MBSData", "", "", BackupScheduleType.DailyBackup, DayOfWeek.Sunday, new TimeSpan(1, 0, 0), 28);
            UIServerItem saved = m_status.AddNew("HOST");
            saved.BackupFolder = @"D:\Backups";
            UIDatabaseItem db = saved.DatabaseList.AddNew("MBSData", "", "", BackupScheduleType.DailyBackup, DayOfWeek.Sunday, new TimeSpan(1, 0, 0), 14);
            DateTime tomorrow = DateTime.Today.AddDays(1).AddHours(1);
            db.NextBackupDate = tomorrow;
            db.NextDifferentialBackupDate = tomorrow;
            db.NextLogBackupDate = tomorrow;

            // Only the keep count differs, so the saved dates stay and KeepBackupsFor takes the
            // configured 28 over the saved 14.
            Call("MergeConfigurationChanges");
            Assert.Equal(tomorrow, db.NextBackupDate);
            Assert.Equal(tomorrow, db.NextLogBackupDate);
            Assert.Equal(28, db.KeepBackupsFor);

            // Changing only the folder is enough to restart the saved schedule.
            configured.BackupFolder = @"E:\Backups";
            Call("MergeConfigurationChanges");
            Assert.Equal(@"E:\Backups", saved.BackupFolder);
            Assert.True(db.NextBackupDate <= DateTime.Now);
            // Now is read after the merge, so a log date set 15 minutes after the merge still
            // falls in this window if the check runs within a minute of it.
            Assert.InRange(db.NextLogBackupDate, DateTime.Now.AddMinutes(14), DateTime.Now.AddMinutes(15));
        }
    }
}
