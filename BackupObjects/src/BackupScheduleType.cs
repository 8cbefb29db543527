namespace Prisanor.BackupObjects.Static
{
	/// <summary>
	/// How the backup service backs a database up. The names are also the BackupSchedule text in
	/// BackupServiceConfig.xml and BackupServiceStatus.xml.
	/// </summary>
	public enum BackupScheduleType
	{
		NoBackup,
		DailyBackup,
		WeeklyBackup
	}
}
