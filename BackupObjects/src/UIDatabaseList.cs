using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using Prisanor.BackupObjects.Static;

namespace Prisanor.BackupObjects
{
	#region UIDatabaseItem

	/// <summary>
	/// One database's backup settings (schedule, weekday, hour, days to keep) and, in the backup
	/// service's status, when its next full, differential and log backups fall due.
	/// </summary>
	public class UIDatabaseItem
	{
		private string             m_name;
		private string             m_size;
		private BackupScheduleType m_backupSchedule;
		private DayOfWeek          m_dayOfWeek;
		private TimeSpan           m_timeOfDay;
		private short              m_keepBackupsFor;
		private DateTime           m_nextBackupDate = DateTime.MinValue;
		private DateTime           m_nextDifferentialBackupDate = DateTime.MinValue;
		private DateTime           m_nextLogBackupDate = DateTime.MinValue;
		private string             m_currentBackupFile = "";

		internal UIDatabaseItem(string Name, string Size, BackupScheduleType BackupSchedule,
			DayOfWeek DayOfWeek, TimeSpan TimeOfDay, short KeepBackupsFor)
		{
			m_name           = Name;
			m_size           = Size;
			m_backupSchedule = BackupSchedule;
			m_dayOfWeek      = DayOfWeek;
			m_timeOfDay      = TimeOfDay;
			m_keepBackupsFor = KeepBackupsFor;
		}

		#region Properties
		public string Name
		{
			get { return m_name; }
		}

		public string Size
		{
			get { return m_size; }
		}

		public BackupScheduleType BackupSchedule
		{
			get { return m_backupSchedule; }
			set { m_backupSchedule = value; }
		}

		/// <summary>The weekday of a weekly full backup.</summary>
		public DayOfWeek DayOfWeek
		{
			get { return m_dayOfWeek; }
			set { m_dayOfWeek = value; }
		}

		/// <summary>The hour of the full backup; the files keep whole hours only.</summary>
		public TimeSpan TimeOfDay
		{
			get { return m_timeOfDay; }
			set { m_timeOfDay = value; }
		}

		/// <summary>Days to keep backups; 9999 keeps them for ever.</summary>
		public short KeepBackupsFor
		{
			get { return m_keepBackupsFor; }
			set { m_keepBackupsFor = value; }
		}

		/// <summary>Nothing records the last full backup, so this stays DateTime.MinValue.</summary>
		public DateTime LastBackupDate
		{
			get { return DateTime.MinValue; }
		}

		public DateTime NextBackupDate
		{
			get { return m_nextBackupDate; }
			set { m_nextBackupDate = value; }
		}

		public DateTime NextDifferentialBackupDate
		{
			get { return m_nextDifferentialBackupDate; }
			set { m_nextDifferentialBackupDate = value; }
		}

		public DateTime NextLogBackupDate
		{
			get { return m_nextLogBackupDate; }
			set { m_nextLogBackupDate = value; }
		}

		/// <summary>The file of the latest full or differential backup, which log backups go into.</summary>
		public string CurrentBackupFile
		{
			get { return m_currentBackupFile; }
			set { m_currentBackupFile = value; }
		}
		#endregion

		/// <summary>
		/// The configuration keeps the settings; the status keeps the schedule and its dates.
		/// DayOfWeek is written as its number, TimeOfDay as the hour, dates in the sortable form,
		/// which DateTime.Parse reads under any culture.
		/// </summary>
		internal void ToXML(XmlTextWriter w, bool status)
		{
			w.WriteStartElement("Database");
			w.WriteAttributeString("Name", m_name);
			w.WriteAttributeString("BackupSchedule", m_backupSchedule.ToString());
			w.WriteAttributeString("DayOfWeek", ((int)m_dayOfWeek).ToString(CultureInfo.InvariantCulture));
			w.WriteAttributeString("TimeOfDay", m_timeOfDay.Hours.ToString(CultureInfo.InvariantCulture));
			if (status)
			{
				w.WriteAttributeString("NextBackupDate", m_nextBackupDate.ToString("s", CultureInfo.InvariantCulture));
				w.WriteAttributeString("NextDifferentialBackupDate", m_nextDifferentialBackupDate.ToString("s", CultureInfo.InvariantCulture));
				w.WriteAttributeString("NextLogBackupDate", m_nextLogBackupDate.ToString("s", CultureInfo.InvariantCulture));
				w.WriteAttributeString("CurrentBackupFile", m_currentBackupFile);
			}
			else
				w.WriteAttributeString("KeepBackupFor", m_keepBackupsFor.ToString(CultureInfo.InvariantCulture));
			w.WriteEndElement();
		}
	}

	#endregion


	#region UIDatabaseList

	public class UIDatabaseList : CollectionBase
	{
		/// <summary>
		/// Database names compare without regard to case, as SQL Server's do. Returns null when
		/// absent.
		/// </summary>
		public UIDatabaseItem Find(string Name)
		{
			foreach (UIDatabaseItem aDB in List)
			{
				if (string.Equals(aDB.Name, Name, StringComparison.OrdinalIgnoreCase))
					return aDB;
			}
			return null;
		}

		/// <summary>
		/// Status is taken for the call form only: no caller gives it a value and nothing reads it.
		/// </summary>
		public UIDatabaseItem AddNew(string Name, string Size, string Status, BackupScheduleType BackupSchedule,
			DayOfWeek DayOfWeek, TimeSpan TimeOfDay, short KeepBackupsFor)
		{
			UIDatabaseItem aDB = new UIDatabaseItem(Name, Size, BackupSchedule, DayOfWeek, TimeOfDay, KeepBackupsFor);
			List.Add(aDB);
			return aDB;
		}

		/// <summary>
		/// Get is Find. Set puts the item in place of the database of that name, or adds it.
		/// </summary>
		public UIDatabaseItem this[string Name]
		{
			get
			{
				return Find(Name);
			}
			set
			{
				UIDatabaseItem aDB = Find(Name);
				if (aDB == null)
					List.Add(value);
				else
					List[List.IndexOf(aDB)] = value;
			}
		}
	}

	#endregion
}
