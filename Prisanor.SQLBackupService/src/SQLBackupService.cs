/*
 * Runs as a Windows service that, on a timer, takes full, differential and transaction-log backups
 * of SQL Server databases and then removes old backup files and msdb history. Each tick fills one
 * in-memory server list from BackupServiceConfig.xml and another from BackupServiceStatus.xml. It
 * then merges the configuration into the status list, so that schedule changes reset the next-due
 * dates. The tick runs at most one due backup per database, saves the list back to the status
 * file, and prunes old files if a full or differential backup succeeded. The SMO connection fields
 * are shared by the merge step and the tick's final cleanup.
 */
namespace Prisanor.SQLBackupService
{
	using System;
	using System.Threading;
	using System.ServiceProcess;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.ComponentModel;
	using Prisanor.BackupObjects;
	using Microsoft.SqlServer.Management.Smo;
	using Microsoft.SqlServer.Management.Common;
    using System.Data.SqlClient;
	using BackupScheduleType = Prisanor.BackupObjects.Static.BackupScheduleType;

	///////////////////////////////////////////////////////////////////////
	// These are the Windows Service methods and privates
	///////////////////////////////////////////////////////////////////////
	class SQLBackupService : ServiceBase
	{
        /// <summary>
        /// Schedule intervals. A daily schedule takes a full backup every day, a differential every
        /// 6 hours and a log backup every hour. A weekly schedule takes a full every 7 days, a
        /// differential every 24 hours and a log every 4 hours. The reader, the merge and the tick
        /// all compute next-due dates from these values.
        /// </summary>
        private const int DAILYBACKUPFULLEVERYXDAYS = 1;
        private const int DAILYBACKUPDIFFEVERYXHOURS = 6;
        private const int DAILYBACKUPLOGEVERYXHOURS = 1;
        private const int WEEKLYBACKUPFULLEVERYXDAYS = 7;
        private const int WEEKLYBACKUPDIFFEVERYXHOURS = 24;
        private const int WEEKLYBACKUPLOGEVERYXHOURS = 4;
		/// <summary>
		/// Holds the databases and settings read fresh from BackupServiceConfig.xml on each tick.
		/// It is used only as the source that MergeConfigurationChanges copies into the backup
		/// list.
		/// </summary>
		private UIServerList mUIServerConfigurationList;
		/// <summary>
		/// The working list the tick backs up from. It is loaded from BackupServiceStatus.xml,
		/// merged with the configuration, updated with new due dates and saved back to the status
		/// file.
		/// </summary>
		private UIServerList mUIServerBackupList;
		/// <summary>
		/// Set while a tick is running, so that an overlapping timer callback returns at once
		/// instead of starting a second backup pass.
		/// </summary>
		private bool mMidBackup = false;
		/// <summary>
		/// Each of these two flags limits the message about a missing or unreadable file to one
		/// event log entry per service run; nothing resets them.
		/// </summary>
		private bool bNoConfigFileWarningIssued = false;
		private bool bNoStatusFileWarningIssued = false;

 		public SQLBackupService()
		{
			InitializeComponent();
		}

		protected override void OnStart(string[] args)
		{
			// Creates both lists before the timer so that the first callback finds them. Any
			// exception here is swallowed without logging, because myEventLog is not yet set at
			// that point.
			try
			{
				mUIServerConfigurationList = new UIServerList();
				mUIServerBackupList = new UIServerList();

				// Set up a timer event to trigger every 10 minutes
				// Start timer event 2 minute after the service is started
				timer = new System.Threading.Timer(new TimerCallback(timerEvent),"Backup",120000,600000);

				// Every later log write checks myEventLog for null, so the service keeps running
				// without logging if this assignment never happens.
				myEventLog = this.EventLog;
			}
			catch(Exception)
			{
			}
		}

		protected override void OnStop()
		{
			// Stops the timer first so that no new ticks start, then closes the event log and
			// drops both lists. Each step swallows its own exceptions, so a failure in one does
			// not skip the others.
			try
			{
				if(timer != null)
				{
					timer.Dispose();
					timer = null;
				}
			}
			catch(Exception)
			{
			}

			try
			{
				if(myEventLog != null)
				{
					myEventLog.Close();
					myEventLog.Dispose();
				}
			}
			catch(Exception)
			{
			}
		
			mUIServerBackupList = null;
			mUIServerConfigurationList = null;
		}


		/// The main entry point for the process
		public static void Main()
		{
			try
			{
				// Blocks until the service stops. Any exception escaping it is swallowed, so the
				// process simply exits.
				ServiceBase.Run(new SQLBackupService());
			}
			catch(Exception)
			{
			}
		}


		/// <summary>
		/// Performs one backup pass: load and merge the settings, run whatever backup is due for
		/// each database, save the status file, then prune old files if anything new was written.
		/// Failures for a single database are logged and the loop moves on. Any other failure is
		/// wrapped, logged by the outer catch, and ends the pass early.
		/// </summary>
		private void timerEvent(object state)
		{
			bool bBackupFilesChanged = false;

			// Checking and setting mMidBackup are two separate plain-bool steps. The flag is
			// cleared only in the finally block at the end of the method.
			if(mMidBackup)
				return;

			try
			{
				try
				{
				mMidBackup = true;

				// Both lists are rebuilt from disk on every tick, so edits to either XML file take
				// effect on the next tick. The order config, then status, then merge matters,
				// because the merge copies configuration values over what the status file
				// supplied.
				mUIServerConfigurationList.ClearList();
				mUIServerBackupList.ClearList();

				ReadBackupServiceConfigFile();
				ReadBackupStatusFile();

				MergeConfigurationChanges();

				// Skips a server entirely for this tick when its SQL Server service is not
				// reported as running. Its due dates stay as they were and are checked again on
				// later ticks.
				foreach(UIServerItem aServer in mUIServerBackupList)
				{
					if(IsSQLServerRunning(aServer.ServerName) == false)
						continue;

					// Connects with Windows authentication under the service account.
					// DATABASEPROPERTYEX and BACKUP take the database by name, so no database
					// needs to be selected on the connection.
					string connectionString = @"Server=" + aServer.ServerName + ";Trusted_Connection=True;";

					UIDatabaseList aDBList = aServer.DatabaseList;
					foreach(UIDatabaseItem aDB in aDBList)
					{
						if(aDB != null)
						{
							// The full, differential and log checks form one else-if chain, so
							// each database gets at most one backup per tick, and the full backup
							// has priority. For example, if both the full and the log backup are
							// due, only the full runs, and it also reschedules the log.
							if(aDB.BackupSchedule != BackupScheduleType.NoBackup)
							{
								#region FULL DB Backup

								// A backup counts as due when its scheduled time is less than 30
								// seconds away. A 01:00:00 schedule therefore fires on a tick at
								// 00:59:45 instead of waiting another ten minutes.
								if(aDB.NextBackupDate < System.DateTime.Now.AddSeconds(30.0))
								{
									// The leading space separates the timestamp from the bracketed
									// type in both the file name and the backup set name.
									// Including seconds keeps names from different ticks distinct.
									string timeSuffix = System.DateTime.Now.ToString(" yyyyMMdd-HHmmss");

									try
									{
										using(SqlConnection cnn = new SqlConnection(connectionString))
										{
											cnn.Open();
											{
												object result = null;

												// Only a database in MULTI_USER access is backed up.
												// For SINGLE_USER, RESTRICTED_USER or a null result
												// nothing is written and the due dates stay
												// unchanged, so the same backup is tried again on
												// the next tick.
												using(SqlCommand cmd =
												  new SqlCommand("SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')", cnn))
												{
												    cmd.Parameters.AddWithValue("@dbName", aDB.Name);
												    result = cmd.ExecuteScalar();
												}

												if (result != null)
												{
													if (result.ToString() == "MULTI_USER")
													{
                                                        // Each full backup gets its own file, for example
                                                        // folder\Db1[Full] plus the timestamp and .bak. The
                                                        // path is stored on the item and is used as the
                                                        // target of log backups until the next full or
                                                        // differential replaces it.
                                                        aDB.CurrentBackupFile = aServer.BackupFolder + @"\" +
															aDB.Name + @"[Full]" + timeSuffix + @".bak";

                                                        string fullBackupName = aServer.ServerName + " [" + aDB.Name + @"][Full]" +
															timeSuffix;

														// INIT overwrites the target file rather than
														// appending to it; the timestamped name makes the
														// file new anyway. CHECKSUM makes SQL Server verify
														// page checksums while writing. RETAINDAYS marks the
														// backup set as not to be overwritten for
														// KeepBackupsFor days.
														string strSqlCmd = @"BACKUP DATABASE @dbName TO DISK = @diskFile WITH RETAINDAYS = @retainDays, CHECKSUM, INIT, NAME = @backupName";
														using(SqlCommand cmd =
                                                        new SqlCommand(strSqlCmd, cnn))
														{
                                                            cmd.Parameters.AddWithValue("@dbName", aDB.Name);
                                                            cmd.Parameters.AddWithValue("@diskFile", aDB.CurrentBackupFile);
                                                            cmd.Parameters.AddWithValue("@backupName", fullBackupName);
                                                            cmd.Parameters.AddWithValue("@retainDays", aDB.KeepBackupsFor);
                                                            cmd.ExecuteNonQuery();
														}

                                                        // A full backup also moves the differential and log
                                                        // dates forward from now. Daily example: a full
                                                        // finishing at 01:05 with TimeOfDay 01:00 sets the
                                                        // next full to tomorrow at 01:00, the differential
                                                        // to 07:05 and the log to 02:05. The time of day
                                                        // comes from the same item, looked up again by name
                                                        // in this server's list.
                                                        if (aDB.BackupSchedule == BackupScheduleType.DailyBackup)
                                                        {
                                                            aDB.NextBackupDate = DateTime.Today.AddDays(DAILYBACKUPFULLEVERYXDAYS) +
                                                                aServer.DatabaseList.Find(aDB.Name).TimeOfDay;
                                                            aDB.NextDifferentialBackupDate = DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS);
                                                            aDB.NextLogBackupDate = DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
                                                        }
                                                        else
                                                        {
                                                            // Starts from tomorrow at the set time and steps
                                                            // forward one day at a time until the weekday
                                                            // matches. A full taken on the scheduled Sunday
                                                            // therefore lands on the following Sunday, seven
                                                            // days later, and never on the same day.
                                                            DateTime TomorrowAtSetTime = DateTime.Today.AddDays(DAILYBACKUPFULLEVERYXDAYS) + aDB.TimeOfDay;
                                                            while (TomorrowAtSetTime.DayOfWeek != aDB.DayOfWeek)
                                                                TomorrowAtSetTime = TomorrowAtSetTime.AddDays(1);
                                                            aDB.NextBackupDate = TomorrowAtSetTime;
                                                            // The weekly differential becomes due tomorrow at
                                                            // the set time, that is today plus 24 hours plus
                                                            // TimeOfDay.
                                                            aDB.NextDifferentialBackupDate = DateTime.Today.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS) + aDB.TimeOfDay;
                                                            aDB.NextLogBackupDate = DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS);
                                                        }

														if(myEventLog != null)
															myEventLog.WriteEntry(@"Full backup of '" + aServer.ServerName + @"\" + aDB.Name +
																@"' completed. Next scheduled Full backup is " + aDB.NextBackupDate + ".",
																EventLogEntryType.Information);

														// Only successful full and differential backups
														// trigger the cleanup pass after the loop; log
														// backups do not set this flag.
														bBackupFilesChanged = true;
													}
												}
											}
										}
									}
									catch(Exception ex)
									{
										// Logs any failure in opening the connection or running
										// the full backup. No dates are changed, so the full
										// backup is tried again on the next tick.
										if(myEventLog != null)
											myEventLog.WriteEntry(@"Scheduled full backup of '"
												+ aServer.ServerName + @"\" + aDB.Name + "' failed.\r\n" + ExceptionToString(ex), EventLogEntryType.Error);
									}
								}

								#endregion
								#region Differential DB backup

								else if(aDB.NextDifferentialBackupDate < System.DateTime.Now.AddSeconds(30.0))
								{
									string timeSuffix = System.DateTime.Now.ToString(" yyyyMMdd-HHmmss");

									try
									{
										using(SqlConnection cnn = new SqlConnection(connectionString))
										{
											cnn.Open();
											// This inner try catches failures that happen after
											// the connection opens, then logs them and
											// reschedules. A failure to open the connection falls
											// through to the outer catch, which leaves the dates
											// alone.
											try
											{
												object result = null;

												using(SqlCommand cmd =
												  new SqlCommand("SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')", cnn))
												{
												    cmd.Parameters.AddWithValue("@dbName", aDB.Name);
												    result = cmd.ExecuteScalar();
												}

												if (result != null)
												{
													if (result.ToString() == "MULTI_USER")
													{
                                                        string diffBackupName = aServer.ServerName + " [" + aDB.Name + @"][Differential]" + timeSuffix;

                                                        aDB.CurrentBackupFile = aServer.BackupFolder + @"\" +
															aDB.Name + @"[Differential]" + timeSuffix + @".bak";

														// Uses the same options as the full backup, but
														// DIFFERENTIAL captures only the changes since the
														// last full. Without INIT the set is appended if the
														// file already exists.
														string strSqlCmd = @"BACKUP DATABASE @dbName TO DISK = @diskFile WITH RETAINDAYS = @retainDays, DIFFERENTIAL, CHECKSUM, NAME = @backupName";
														using(SqlCommand cmd =
															new SqlCommand(strSqlCmd, cnn))
														{
															cmd.Parameters.AddWithValue("@dbName", aDB.Name);
															cmd.Parameters.AddWithValue("@diskFile", aDB.CurrentBackupFile);
															cmd.Parameters.AddWithValue("@backupName", diffBackupName);
															cmd.Parameters.AddWithValue("@retainDays", aDB.KeepBackupsFor);
															cmd.ExecuteNonQuery();
														}

                                                        // A differential leaves the full date alone and
                                                        // moves only the differential and log dates. Daily:
                                                        // a differential at 13:00 sets the next differential
                                                        // to 19:00 and the log to 14:00. Weekly: the
                                                        // differential moves to tomorrow at TimeOfDay and
                                                        // the log to 17:00.
                                                        if (aDB.BackupSchedule == BackupScheduleType.DailyBackup)
                                                        {
                                                            aDB.NextDifferentialBackupDate = DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS);
                                                            aDB.NextLogBackupDate = DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
                                                        }
                                                        else
                                                        {
                                                            aDB.NextDifferentialBackupDate = DateTime.Today.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS) + aDB.TimeOfDay;
                                                            aDB.NextLogBackupDate = DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS);
                                                        }

														if(myEventLog != null)
															myEventLog.WriteEntry(@"Differential backup of '" + aServer.ServerName + @"\" + aDB.Name +
																@"' completed. Next scheduled differential backup is " + aDB.NextDifferentialBackupDate + ".",
																EventLogEntryType.Information);

														bBackupFilesChanged = true;
													}
												}
											}
											catch(Exception ex2)
											{
												if(myEventLog != null)
													myEventLog.WriteEntry(@"Scheduled differential backup of '"
														+ aServer.ServerName + @"\" + aDB.Name + "' failed.\r\n" + ExceptionToString(ex2), EventLogEntryType.Error);

												// After a failed differential, the next full backup
												// is made due five minutes from now, so the first
												// tick after that runs a full backup instead. The
												// differential is pushed out by its normal interval.
												aDB.NextBackupDate = DateTime.Now.AddMinutes(5);

                                                if (aDB.BackupSchedule == BackupScheduleType.DailyBackup)
                                                    aDB.NextDifferentialBackupDate = DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS);
                                                else
                                                    aDB.NextDifferentialBackupDate = DateTime.Now.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS);
											}
										}
									}
									catch(Exception ex)
									{
										// Reached when the connection itself cannot be opened. No
										// dates change, so the differential is tried again on the
										// next tick.
										if(myEventLog != null)
											myEventLog.WriteEntry(@"Scheduled differential backup of '"
												+ aServer.ServerName + @"\" + aDB.Name + "' failed.\r\n" + ExceptionToString(ex), EventLogEntryType.Error);
									}
								}

								#endregion
								#region TransLog DB Backup

								else if(aDB.NextLogBackupDate < System.DateTime.Now.AddSeconds(30.0))
								{
									string timeSuffix = System.DateTime.Now.ToString(" yyyyMMdd-HHmmss");

									// Uses the same connection string as the full and differential
									// branches. The recovery model is read from sys.databases,
									// which can be queried from any database.
									string masterConnectionString =
										@"Server=" + aServer.ServerName + ";Trusted_Connection=True;";

									try
									{
										using(SqlConnection masterCnn = new SqlConnection(masterConnectionString))
										{
											masterCnn.Open();
											{
												// Log backups run only for databases in the FULL
												// recovery model. For other models nothing happens
												// and NextLogBackupDate is not advanced, so this
												// check repeats on every tick where no full or
												// differential is due.
												bool bUseTransactionLog = false;

												using(SqlCommand cmd =
													new SqlCommand("SELECT recovery_model_desc FROM sys.databases WHERE name = @dbName;", masterCnn))
												{

													cmd.Parameters.AddWithValue("@dbName", aDB.Name);
													object result = cmd.ExecuteScalar();
													if(result != null && result.ToString().ToLower() == "full")
													{
														bUseTransactionLog = true;
													}
												}

												if(bUseTransactionLog)
												{
													try
													{
														object result = null;

														using(SqlCommand cmd =
														  new SqlCommand("SELECT DATABASEPROPERTYEX(@dbName,'UserAccess')", masterCnn))
														{
															cmd.Parameters.AddWithValue("@dbName", aDB.Name);
															result = cmd.ExecuteScalar();
														}

														if (result != null)
														{
															if (result.ToString() == "MULTI_USER")
															{
																string transLogBackupName = aServer.ServerName + " [" + aDB.Name + @"][Log]" + timeSuffix;

																// The log backup is written to CurrentBackupFile,
																// the file of the most recent full or differential
																// backup. Because INIT is not given, it is appended
																// there and no file of its own is created.
																string strSqlCmd = @"BACKUP LOG @dbName TO DISK = @diskFile WITH RETAINDAYS = @retainDays, CHECKSUM, NAME = @backupName";
																using(SqlCommand cmd =
																  new SqlCommand(strSqlCmd, masterCnn))
																{
																	cmd.Parameters.AddWithValue("@dbName", aDB.Name);
																	cmd.Parameters.AddWithValue("@diskFile", aDB.CurrentBackupFile);
																	cmd.Parameters.AddWithValue("@backupName", transLogBackupName);
																	cmd.Parameters.AddWithValue("@retainDays", aDB.KeepBackupsFor);
																	cmd.ExecuteNonQuery();
																}
                                                                // A successful log backup moves only the log date
                                                                // forward: 1 hour for daily schedules and 4 hours
                                                                // for weekly ones. A database not in MULTI_USER
                                                                // access, or a failure, leaves the date unchanged.
                                                                if (aDB.BackupSchedule == BackupScheduleType.DailyBackup)
                                                                    aDB.NextLogBackupDate = DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
                                                                else
                                                                    aDB.NextLogBackupDate = DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS);
																if(myEventLog != null)
																	myEventLog.WriteEntry(@"Log backup of '" + aServer.ServerName + @"\" + aDB.Name +
																		@"' completed. Next scheduled log backup is " + aDB.NextLogBackupDate + ".",
																		EventLogEntryType.Information);
															}
														}
													}
													catch(Exception ex2)
													{
														if(myEventLog != null)
															myEventLog.WriteEntry(@"Scheduled log backup of '"
																+ aServer.ServerName + @"\" + aDB.Name + "' failed.\r\n" + ExceptionToString(ex2), EventLogEntryType.Error);
													}
												}
											}
										}
									}
									catch(Exception ex1)
									{
										if(myEventLog != null)
											myEventLog.WriteEntry(@"Scheduled log backup of '"
												+ aServer.ServerName + @"\" + aDB.Name + "' failed.\r\n" + ExceptionToString(ex1), EventLogEntryType.Error);
									}
								}

								#endregion
							}
						}
					}
				}

				// Runs only when the whole loop finishes. Because failures for single databases
				// are caught inside the loop, this normally runs on every tick and records the new
				// due dates and file paths.
				SaveBackupServiceStatusFile();
				}
				catch(Exception exTimer)
				{
					// Wrapping the error in ApplicationException sends it to the outer catch,
					// which logs it and skips the cleanup and the clearing of the lists below.
					throw new ApplicationException("Error in timerEvent()\r\n" + ExceptionToString(exTimer));
				}

				#region Cleanup the sqlbackup files

				// Prunes every database on every running server, not only the ones backed up this
				// tick. Pooling=False gives each prune its own physical connection, which is
				// closed when it is disposed.
				if(bBackupFilesChanged)
				{
					foreach(UIServerItem aServer in mUIServerBackupList)
					{
						if(IsSQLServerRunning(aServer.ServerName) == false)
							continue;

						UIDatabaseList aDBList = aServer.DatabaseList;
						foreach(UIDatabaseItem aDB in aDBList)
						{
                            string connectionstring = "Persist Security Info=False;Pooling=False;Integrated Security=SSPI;database=master;server=" + aServer.ServerName;
							RemoveOldBackupFiles(connectionstring, aDB, aServer.BackupFolder);
						}
					}
				}

				#endregion

				// Empties the lists after the pass; the next tick rebuilds them from the two XML
				// files.
				mUIServerConfigurationList.ClearList();
				mUIServerBackupList.ClearList();
			}
			catch(Exception exOuter)
			{
				if(myEventLog != null)
					myEventLog.WriteEntry(ExceptionToString(exOuter), EventLogEntryType.Error);
			}
			finally
			{
				// Closes any SMO connection that MergeConfigurationChanges left open, and clears
				// mMidBackup whether or not the pass failed, so a failed tick does not block later
				// ones.
				if(serverConnection != null && serverConnection.IsOpen == true)
				{
					serverConnection.Disconnect();
				}
				serverConnection = null;

				if(sqlServer != null)
				{
					sqlServer = null;
				}
				mMidBackup = false;
			}
		}


        /// <summary>
        /// Finds a cutoff time from the msdb backup history and deletes msdb backup and job history
        /// older than it. It then deletes this database's .bak files in backupFolder that were last
        /// written before the cutoff. The cutoff falls just before the newest full backup that is
        /// already older than the retention window, so that full backup and everything after it are
        /// kept.
        /// </summary>
        private void RemoveOldBackupFiles(string connectionstring, UIDatabaseItem theDatabase, string backupFolder)
		{
			// Dont do this if they want to keep all their backup files forever
			if(theDatabase.KeepBackupsFor >= 9999)
				return;

			// Worked example, with today as day T and KeepBackupsFor set to 14, so delete_before
			// is T-14. Full backups finished at T-20, T-13 and T-6. The T-20 row is older than
			// T-14 and later than T-35, so minuend becomes T-20. The T-13 row is not older, so the
			// cutoff becomes T-20 minus ten minutes and the scan stops.
			DateTime delete_before = DateTime.Today.AddDays(- theDatabase.KeepBackupsFor);
			// Stays at DateTime.MinValue unless a full backup inside the retention window is
			// found. With that value neither the history procedures nor the file loop remove
			// anything.
			DateTime delete_backups_and_jobs_before = new DateTime();;
			// Sets the lower bound for the cutoff. A full backup older than 35 days is never
			// chosen, so if every old full backup is older than that, the cutoff becomes 35 days
			// ago minus ten minutes.
			DateTime minuend = DateTime.Today.AddDays(- 35); // Can't remove the most recent backup

			try
			{
                string sqlquery;
				using(SqlConnection cnn = new SqlConnection(connectionstring))
				{
					cnn.Open();

			        // Rows arrive in ascending order of finish time, one per media family of each
			        // backup set. A set striped over several files therefore appears several times
			        // with the same date, which does not change the result.
			        sqlquery = "SELECT * FROM msdb.dbo.backupset b, msdb.dbo.backupmediafamily mf WHERE b.database_name = @dbName AND b.media_set_id = mf.media_set_id ORDER BY b.backup_finish_date";
					using(SqlCommand cmd = new SqlCommand(sqlquery, cnn))
					{
						cmd.Parameters.AddWithValue("@dbName", theDatabase.Name);
						using(SqlDataReader dr = cmd.ExecuteReader())
						{
							if(dr.HasRows)
							{
								while(dr.Read())
								{
									int colordinal;
									colordinal = dr.GetOrdinal("type");
									string aBackupType = dr.GetString(colordinal);
									colordinal = dr.GetOrdinal("backup_finish_date");
									DateTime aBackupDate = dr.GetDateTime(colordinal);
									// Type D marks a full database backup in msdb.dbo.backupset.
									// Rows for other backup types are read but ignored.
									if(aBackupType.ToUpper() == "D")
									{
										if(aBackupDate < delete_before)
										{
											if(minuend < aBackupDate)
												minuend = aBackupDate;
										}
										else
										{
											// The first full backup inside the window ends the
											// scan. Setting the cutoff ten minutes before minuend
											// leaves a margin, so the boundary full backup's own
											// file is not older than the cutoff.
											delete_backups_and_jobs_before = minuend.AddMinutes(-10);
											break;	// Don't count anything before the first "protected" full backup
										}
									}
								}
							}
						}
					}

					try
					{
						// Both history procedures share one transaction. If either fails, both are
						// rolled back and the failure is not logged. Only an error in starting the
						// transaction reaches the log entry below.
						using(SqlTransaction trn = cnn.BeginTransaction())
						{
							try
							{
	                            string aSqlCommand;
								// Formats the cutoff as an ISO 8601 timestamp.
								// sp_delete_backuphistory removes msdb backup and restore history
								// older than that time for all databases, not only this one.
								aSqlCommand = string.Format("EXEC msdb.dbo.sp_delete_backuphistory N'{0}'", delete_backups_and_jobs_before.ToString("yyyy-MM-ddTHH:mm:ss"));
								using(SqlCommand cmd = new SqlCommand(aSqlCommand, cnn, trn))
								{
									cmd.ExecuteNonQuery();
								}

								// Called with only @oldest_date, sp_purge_jobhistory purges SQL
								// Server Agent job history older than the cutoff for every job.
								aSqlCommand = string.Format("EXEC msdb.dbo.sp_purge_jobhistory @oldest_date=N'{0}'", delete_backups_and_jobs_before.ToString("yyyy-MM-ddTHH:mm:ss"));
								using(SqlCommand cmd = new SqlCommand(aSqlCommand, cnn, trn))
								{
									cmd.ExecuteNonQuery();
								}
								trn.Commit();
							}
							catch(Exception)
							{
								trn.Rollback();
							}
						} // end using(SqlTransaction trn = cnn.BeginTransaction()) trn
					}
					catch(Exception exTrn)
					{
						if(myEventLog != null)
							myEventLog.WriteEntry("Attempting to remove old backup history.\r\nTransaction rolled back.\r\n" + ExceptionToString(exTrn), EventLogEntryType.Error);
					}
				}
			}
			catch(Exception ex)
			{
				if(myEventLog != null)
					myEventLog.WriteEntry("RemoveOldBackupFiles:\r\n" + ExceptionToString(ex), EventLogEntryType.Error);
			}

            // File deletion runs even if the msdb steps failed, using whatever cutoff was reached.
            // If the history query failed before setting the cutoff, it is still MinValue and no
            // file is deleted.
            string[] files;

            try
            {
                files = Directory.GetFiles(backupFolder);
                foreach (string file in files)
                {
                    // The '[' after the name limits matches to this database's own files. Pruning
                    // Db1 touches Db1[Full] and Db1[Differential] files but not Db10[Full] files.
                    // The name test ignores case.
                    if (Path.GetFileName(file).StartsWith(theDatabase.Name + "[", StringComparison.OrdinalIgnoreCase) && file.EndsWith("bak"))
                    {
                        // Age is judged by the file's last write time, not by the timestamp in its
                        // name. A file that a later log backup appended to therefore counts from
                        // that later write.
                        DateTime lastWriteDate = File.GetLastWriteTime(file);
                        if (lastWriteDate < delete_backups_and_jobs_before)
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (myEventLog != null)
                    myEventLog.WriteEntry("Problem attempting to delete old back files." +
                        "\r\n" + ExceptionToString(ex), EventLogEntryType.Error);
            }
		}


		/// <summary>
		/// Fills mUIServerConfigurationList from BackupServiceConfig.xml in the program folder,
		/// then clamps each database's due dates against the current time. The expected layout is
		/// SQLBackup/Servers/server elements with ServerName, a BackupSettings child with
		/// BackupFolder, and a Databases child. Any error, including a missing file or a bad
		/// attribute, is logged once as a warning, and the list keeps whatever was filled before
		/// the error.
		/// </summary>
		private void ReadBackupServiceConfigFile()
		{
			int currentNode = 0;
			XmlDocument doc = null;
			UIServerItem aServerItemItem = null;

			try
			{
				using(StreamReader sr = new StreamReader(Application.StartupPath + "\\BackupServiceConfig.xml", Encoding.UTF8))
				{
					#region

					try
					{
						#region

						doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.Load(sr);

						// Skips the XML declaration node if there is one. The next child must be
						// the SQLBackup root; otherwise nothing is read and no error is raised.
						if (doc.ChildNodes[currentNode].Name == @"xml")
						{
							currentNode++;
						}

						if (doc.ChildNodes[currentNode].Name == @"SQLBackup")
						{
							foreach (XmlNode childNode in doc.ChildNodes[currentNode].ChildNodes)
							{
								if (childNode.Name == "Servers")
								{
									foreach (XmlNode aServerNode in childNode.ChildNodes)
									{
										// Servers are keyed by ServerName, so a second node with
										// the same name adds to the first entry. A missing
										// ServerName attribute throws and ends parsing.
										aServerItemItem = mUIServerConfigurationList.Find(aServerNode.Attributes["ServerName"].Value);
										if (aServerItemItem == null)
											aServerItemItem = mUIServerConfigurationList.AddNew(aServerNode.Attributes["ServerName"].Value);

										foreach (XmlNode childOfServerNode in aServerNode.ChildNodes)
										{
											if (childOfServerNode.Name == "BackupSettings")
											{
												aServerItemItem.BackupFolder = childOfServerNode.Attributes["BackupFolder"].Value;
											}

											if (childOfServerNode.Name == "Databases")
											{
												#region

												foreach (XmlNode aDatabaseNode in childOfServerNode.ChildNodes)
												{
													string dbName = aDatabaseNode.Attributes["Name"].Value;

													// Any BackupSchedule value other than NoBackup or
													// DailyBackup, including a misspelling, is treated
													// as WeeklyBackup. A missing attribute throws.
													string szBSched = aDatabaseNode.Attributes["BackupSchedule"].Value;
													BackupScheduleType bSched;
													if (szBSched == "NoBackup")
														bSched = BackupScheduleType.NoBackup;
													else
														if (szBSched == "DailyBackup")
															bSched = BackupScheduleType.DailyBackup;
														else
															bSched = BackupScheduleType.WeeklyBackup;

													// DayOfWeek holds the numeric System.DayOfWeek
													// value, from 0 for Sunday to 6 for Saturday, and
													// defaults to Sunday.
													DayOfWeek dOW;
													if (aDatabaseNode.Attributes["DayOfWeek"] == null)
														dOW = System.DayOfWeek.Sunday; else
														dOW = (DayOfWeek)int.Parse(aDatabaseNode.Attributes["DayOfWeek"].Value);

													// TimeOfDay holds whole hours only: a value of 2
													// gives 02:00. The default is 01:00.
													TimeSpan ToD;
													if (aDatabaseNode.Attributes["TimeOfDay"] == null)
														ToD = new TimeSpan(1, 0, 0); else
														ToD = new TimeSpan(int.Parse(aDatabaseNode.Attributes["TimeOfDay"].Value), 0, 0);

													// Sets the retention in days, defaulting to 14.
													// Int16.Parse throws above 32767, and values of 9999
													// or more turn off pruning in RemoveOldBackupFiles.
													Int16 KeepBF = 14;
													if (aDatabaseNode.Attributes["KeepBackupFor"] == null)
														KeepBF = 14; else
														KeepBF = Int16.Parse(aDatabaseNode.Attributes["KeepBackupFor"].Value);

													DateTime LastBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["LastBackupDate"] != null)
														LastBD = DateTime.Parse(aDatabaseNode.Attributes["LastBackupDate"].Value);

													DateTime LastDBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["LastDifferentialBackupDate"] != null)
														LastDBD = DateTime.Parse(aDatabaseNode.Attributes["LastDifferentialBackupDate"].Value);

													DateTime LastLBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["LastLogBackupDate"] != null)
														LastLBD = DateTime.Parse(aDatabaseNode.Attributes["LastLogBackupDate"].Value);

													// A missing due date stays at DateTime.MinValue,
													// which the tick treats as overdue.
													DateTime NextBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextBackupDate"] != null)
														NextBD = DateTime.Parse(aDatabaseNode.Attributes["NextBackupDate"].Value);
													DateTime NextDBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextDifferentialBackupDate"] != null)
														NextDBD = DateTime.Parse(aDatabaseNode.Attributes["NextDifferentialBackupDate"].Value);
													DateTime NextLBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextLogBackupDate"] != null)
														NextLBD = DateTime.Parse(aDatabaseNode.Attributes["NextLogBackupDate"].Value);

													string cbf = "";
													if (aDatabaseNode.Attributes["CurrentBackupFile"] != null)
														cbf = aDatabaseNode.Attributes["CurrentBackupFile"].Value;

													// A database listed twice under one server updates
													// the first entry's schedule, day and time instead
													// of adding a second entry.
													UIDatabaseItem aDB = aServerItemItem.DatabaseList.Find(dbName);

													if (aDB == null)
													{
														aDB = aServerItemItem.DatabaseList.AddNew(aDatabaseNode.Attributes["Name"].Value,
															"", "",	bSched, dOW, ToD, KeepBF);
													}
													else
													{
														aDB.BackupSchedule	= bSched;
														aDB.DayOfWeek		= dOW;
														aDB.TimeOfDay		= ToD;
													}

                                                    aDB.NextBackupDate = NextBD;
                                                    aDB.NextDifferentialBackupDate = NextDBD;
                                                    aDB.NextLogBackupDate = NextLBD;
													
													aDB.NextBackupDate				= NextBD;
													aDB.NextDifferentialBackupDate	= NextDBD;
													aDB.NextLogBackupDate			= NextLBD;
													aDB.CurrentBackupFile			= cbf;
													aDB.KeepBackupsFor				= KeepBF;

													// Clamps the dates read from the file to the current
													// schedule. NoBackup pushes all three dates to
													// DateTime.MaxValue, so they never become due.
													// Daily: a full more than a day away moves to
													// tomorrow at TimeOfDay, a missing full becomes due
													// a minute ago, and the differential and log dates
													// are capped at now plus 6 hours and now plus 1
													// hour.
													switch(aDB.BackupSchedule)
													{
														case BackupScheduleType.NoBackup:
															aDB.NextBackupDate              = DateTime.MaxValue;
															aDB.NextDifferentialBackupDate  = DateTime.MaxValue;
															aDB.NextLogBackupDate           = DateTime.MaxValue;
															break;
														case BackupScheduleType.DailyBackup:
                                                            if (aDB.NextBackupDate > DateTime.Now.AddDays(DAILYBACKUPFULLEVERYXDAYS))
																aDB.NextBackupDate = DateTime.Today.AddDays(DAILYBACKUPFULLEVERYXDAYS) + aDB.TimeOfDay;
															if(aDB.NextBackupDate <= DateTime.MinValue)
															{
                                                                if ((aDB.LastBackupDate < DateTime.Now.AddDays(-DAILYBACKUPFULLEVERYXDAYS)) || (aDB.NextBackupDate <= DateTime.MinValue))
																	aDB.NextBackupDate = DateTime.Now.AddMinutes(-1);
															}
                                                            if (aDB.NextDifferentialBackupDate > DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS))
                                                                aDB.NextDifferentialBackupDate = DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS);
                                                            if (aDB.NextLogBackupDate > DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS))
                                                                aDB.NextLogBackupDate = DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
															break;
														// A weekly full more than seven days away moves to
														// the next matching weekday at TimeOfDay, counting
														// today. It can therefore land on a time already
														// past and run at once. Example: on a Wednesday with
														// DayOfWeek 5, the full moves to Friday at
														// TimeOfDay.
														case BackupScheduleType.WeeklyBackup:
                                                            if (aDB.NextBackupDate > DateTime.Now.AddDays(WEEKLYBACKUPFULLEVERYXDAYS))
															{
																DateTime TomorrowAtSetTime = DateTime.Today;
																while(TomorrowAtSetTime.DayOfWeek != aDB.DayOfWeek)
                                                                    TomorrowAtSetTime = TomorrowAtSetTime.AddDays(1);
																aDB.NextBackupDate = TomorrowAtSetTime + aDB.TimeOfDay;
															}
                                                            // A last full backup older than seven days, or a
                                                            // missing due date, makes the full due a minute ago.
                                                            if ((aDB.LastBackupDate < DateTime.Now.AddDays(-WEEKLYBACKUPFULLEVERYXDAYS)) || (aDB.NextBackupDate <= DateTime.MinValue))
																aDB.NextBackupDate = DateTime.Now.AddMinutes(-1);
                                                            if (aDB.NextDifferentialBackupDate > DateTime.Now.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS))
																aDB.NextDifferentialBackupDate	= DateTime.Today.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS) + aDB.TimeOfDay;
                                                            if (aDB.NextLogBackupDate > DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS))
                                                                aDB.NextLogBackupDate = DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS);
															break;
                                                    }
													// Writes the item back into the server's list under
													// its name.
													aServerItemItem.DatabaseList[aDB.Name] = aDB;
												}
												#endregion
											}
										}

									}
								}
							}
						}

						#endregion
					}
					catch (Exception ex)
					{
						// Wraps a parse error with the method name and rethrows it. This sends it
						// to the outer catch and its one-time warning.
						throw new ApplicationException("Parsing ReadBackupServiceConfigFile().\r\n" + ExceptionToString(ex));
					}

					#endregion
				} // end using(StreamReader sr = new ...
			}
			catch(Exception ex)
			{
				#region Deal with a situation where the file is not found

				// Logs only the first failure in a service run. Later ticks with the same problem
				// stay silent until the service restarts.
				if(bNoConfigFileWarningIssued == false)
				{
					string aError = "Warning ReadBackupServiceConfigFile().\r\n" + ExceptionToString(ex) +
						"\r\nIf this is a the first time start-up and there is no database created yet this is a normal warning." +
						"\r\nIf this warning is issued after the database has been created then the database is not accessible for some reason.";

					if(myEventLog != null)
						myEventLog.WriteEntry(aError, EventLogEntryType.Warning);
					bNoConfigFileWarningIssued = true;
				}
				#endregion

			} // end catch
		}


		/// <summary>
		/// Fills mUIServerBackupList from BackupServiceStatus.xml, the file
		/// SaveBackupServiceStatusFile writes after each tick, using the same element layout as the
		/// configuration file. Only the schedule, day, time, the three next-due dates and
		/// CurrentBackupFile are read; retention comes later from the merge. If the file is
		/// missing, the merge later adds each configured server with a full backup due now.
		/// </summary>
		private void ReadBackupStatusFile()
		{
			int currentNode = 0;
			XmlDocument doc = null;
			UIServerItem aServerItemItem = null;

			try
			{
				using(StreamReader sr = new StreamReader(Application.StartupPath + "\\BackupServiceStatus.xml", Encoding.UTF8))
				{
					#region Optional file - we'll use the default configuration if it doesnt exist

					try
					{
						doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.Load(sr);

						// If this is an empty file, just go back to calling function.
						if(doc.ChildNodes.Count <= 0)
						{
							return;
						}

						if(doc.ChildNodes[currentNode].Name == @"xml")
						{
							currentNode++;
						}

						if(doc.ChildNodes[currentNode].Name == @"SQLBackup")
						{
							foreach(XmlNode childNode in doc.ChildNodes[currentNode].ChildNodes)
							{
								#region Parse the nodes structure

								if(childNode.Name == "Servers")
								{
									foreach(XmlNode aServerNode in childNode.ChildNodes)
									{
										aServerItemItem = mUIServerBackupList.Find(aServerNode.Attributes["ServerName"].Value);
										if(aServerItemItem == null)
											aServerItemItem = mUIServerBackupList.AddNew(aServerNode.Attributes["ServerName"].Value);

										foreach(XmlNode childOfServerNode in aServerNode.ChildNodes)
										{
											if(childOfServerNode.Name == "BackupSettings")
											{
												aServerItemItem.BackupFolder = childOfServerNode.Attributes["BackupFolder"].Value;
											}

											if(childOfServerNode.Name == "Databases")
											{
												foreach(XmlNode aDatabaseNode in childOfServerNode.ChildNodes)
												{
													string dbName = (aDatabaseNode.Attributes["Name"].Value);
													
													string szBSched = aDatabaseNode.Attributes["BackupSchedule"].Value;
													BackupScheduleType bSched;
													if(szBSched == "NoBackup") bSched = BackupScheduleType.NoBackup;
													else if(szBSched == "DailyBackup") bSched = BackupScheduleType.DailyBackup;
													else bSched = BackupScheduleType.WeeklyBackup;

													DayOfWeek dOW;
													if(aDatabaseNode.Attributes["DayOfWeek"] == null) dOW = System.DayOfWeek.Sunday;
													else dOW = (DayOfWeek)int.Parse(aDatabaseNode.Attributes["DayOfWeek"].Value);

													TimeSpan ToD;
													if (aDatabaseNode.Attributes["TimeOfDay"] == null) ToD = new TimeSpan(1, 0, 0);
													else ToD = new TimeSpan(int.Parse(aDatabaseNode.Attributes["TimeOfDay"].Value), 0, 0);

													DateTime NextBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextBackupDate"] != null)
														NextBD = DateTime.Parse(aDatabaseNode.Attributes["NextBackupDate"].Value);
													DateTime NextDBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextDifferentialBackupDate"] != null)
														NextDBD = DateTime.Parse(aDatabaseNode.Attributes["NextDifferentialBackupDate"].Value);
													DateTime NextLBD = DateTime.MinValue;
													if (aDatabaseNode.Attributes["NextLogBackupDate"] != null)
														NextLBD = DateTime.Parse(aDatabaseNode.Attributes["NextLogBackupDate"].Value);

													string cbf = "";
													if (aDatabaseNode.Attributes["CurrentBackupFile"] != null)
														cbf = aDatabaseNode.Attributes["CurrentBackupFile"].Value;

													UIDatabaseItem aDB = aServerItemItem.DatabaseList.Find(dbName);

													if(aDB == null)
													{
														// A new entry gets a retention of 28 days.
														// MergeConfigurationChanges replaces this with the
														// configured value for every database that is also
														// named in the configuration file.
														aDB = aServerItemItem.DatabaseList.AddNew(aDatabaseNode.Attributes["Name"].Value,
															"", "", bSched, dOW, ToD, 28);
													}
													else
													{
														aDB.BackupSchedule	= bSched;
														aDB.DayOfWeek		= dOW;
														aDB.TimeOfDay		= ToD;
													}

													// Dates are taken as stored, without the clamping
													// applied to the configuration file. Missing dates
													// stay at MinValue and are therefore overdue.
													aDB.NextBackupDate				= NextBD;
													aDB.NextDifferentialBackupDate	= NextDBD;
													aDB.NextLogBackupDate			= NextLBD;
													aDB.CurrentBackupFile			= cbf;
												}
											}
										}
									}
								}

								#endregion
							}
						}
					}
					catch (Exception ex)
					{
						throw new ApplicationException("Parsing ReadBackupStatusFile().\r\n" + ExceptionToString(ex));
					}

					#endregion
				} // end using(StreamReader sr = new ...
			}
			catch(Exception ex)
			{
				if(bNoStatusFileWarningIssued == false)
				{
					if(myEventLog != null)
							myEventLog.WriteEntry("Error attempting to open file '" +
						Application.StartupPath + "\\BackupServiceStatus.xml'\r\n" + ExceptionToString(ex) +
						"\r\nThis warning is only significant is it persists.", EventLogEntryType.Error);
					bNoStatusFileWarningIssued = true;
				}
			}
		}


		/// <summary>
		/// Merge the two UIDatabaseLists
		/// </summary>
		/// <returns></returns>
		private void MergeConfigurationChanges()
		{
			// For each configured server, makes sure the backup list has a matching server and
			// databases, copies retention, fills an empty backup folder from SMO, and recomputes
			// due dates when the folder or a schedule changed. Databases that appear only in the
			// status file stay in the backup list and are still backed up from their stored dates.
			try
			{
				foreach(UIServerItem aServerConfigurationItem in mUIServerConfigurationList)
				{
					UIServerItem aBackupServerItem = mUIServerBackupList.Find(aServerConfigurationItem.ServerName);

					// A server new to the status list gets every configured database, with a full
					// backup due now. Daily example at 14:20: the differential is set for today at
					// 20:00 (hour 14 plus 6) and the log for 15:20. Weekly: the differential is
					// set for tomorrow at TimeOfDay and the log for today at 05:00, which is
					// already past if the tick runs later than that.
					if(aBackupServerItem == null)
					{
						aBackupServerItem = mUIServerBackupList.AddNew(aServerConfigurationItem.ServerName);
						aBackupServerItem.BackupFolder = aServerConfigurationItem.BackupFolder;

						foreach(UIDatabaseItem aDBConfigurationItem in aServerConfigurationItem.DatabaseList)
						{
							UIDatabaseItem aDB = aBackupServerItem.DatabaseList.AddNew(aDBConfigurationItem.Name, aDBConfigurationItem.Size, "",
								aDBConfigurationItem.BackupSchedule, aDBConfigurationItem.DayOfWeek, aDBConfigurationItem.TimeOfDay,
								aDBConfigurationItem.KeepBackupsFor);

							switch(aDB.BackupSchedule)
							{
								case BackupScheduleType.DailyBackup:
									aDB.NextBackupDate = System.DateTime.Now;
									aDB.NextDifferentialBackupDate = System.DateTime.Today.AddHours(aDB.NextBackupDate.Hour + DAILYBACKUPDIFFEVERYXHOURS);
									aDB.NextLogBackupDate = System.DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
									break;
								case BackupScheduleType.WeeklyBackup:
									aDB.NextBackupDate = System.DateTime.Now;
									aDB.NextDifferentialBackupDate = System.DateTime.Today.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS) + aDB.TimeOfDay;
									aDB.NextLogBackupDate = System.DateTime.Today.AddHours(5);
									break;
								case BackupScheduleType.NoBackup:
									aDB.NextBackupDate = System.DateTime.MaxValue;
									aDB.NextDifferentialBackupDate = System.DateTime.MaxValue;
									aDB.NextLogBackupDate = System.DateTime.MaxValue;
									break;
							}
						}
					}

					// Retention follows the configuration for each database whose name matches
					// exactly; the comparison is case-sensitive.
					foreach(UIDatabaseItem aDBConfigurationItem in aServerConfigurationItem.DatabaseList)
					{
						foreach(UIDatabaseItem aDBBackupItem in aBackupServerItem.DatabaseList)
						{
							if(aDBBackupItem.Name == aDBConfigurationItem.Name)
							{
								if(aDBBackupItem.KeepBackupsFor != aDBConfigurationItem.KeepBackupsFor)
									aDBBackupItem.KeepBackupsFor = aDBConfigurationItem.KeepBackupsFor;
							}
						}
					}

					#region If no backup directory is set then connect to the server with SMO, get the default install directory and use that

					// An empty folder in the configuration is filled with the server's default
					// backup directory through SMO. If that fails, the folder stays empty and the
					// block below is skipped, so nothing else is merged for this server on this
					// tick.
					if(aServerConfigurationItem.BackupFolder == "")
					{
						if(serverConnection != null)
							serverConnection.Disconnect();

						try
						{
                            serverConnection = new ServerConnection(aBackupServerItem.ServerName);
                            sqlServer = new Microsoft.SqlServer.Management.Smo.Server(serverConnection);
                            aBackupServerItem.BackupFolder = sqlServer.BackupDirectory;
                            aServerConfigurationItem.BackupFolder = sqlServer.BackupDirectory;
						}
						catch(Exception )
						{
							// Dont do anything - we just wont be backing up..
						}
						finally
						{
							serverConnection.Disconnect();
							serverConnection = null;
							this.sqlServer = null;
						}
					}

					#endregion

					if(aServerConfigurationItem.BackupFolder != "")
					{
						// The backup folder has changed, so configure the backup server databaselist based on the config file
						if(aBackupServerItem.BackupFolder != aServerConfigurationItem.BackupFolder)
						{
							// Resets every configured database: the full backup is due now and the
							// differential is set as for a new server. The log is due in 15
							// minutes for daily schedules, or at the top of the next hour for
							// weekly ones, for example 15:00 when the tick runs at 14:20.
							aBackupServerItem.BackupFolder = aServerConfigurationItem.BackupFolder;
							foreach(UIDatabaseItem aDBConfigurationItem in aServerConfigurationItem.DatabaseList)
							{
								UIDatabaseItem aBackupDatabaseItem = aBackupServerItem.DatabaseList.Find(aDBConfigurationItem.Name);
								if(aBackupDatabaseItem == null)
								{
									aBackupDatabaseItem = aBackupServerItem.DatabaseList.AddNew(aDBConfigurationItem.Name, aDBConfigurationItem.Size, "",
										aDBConfigurationItem.BackupSchedule, aDBConfigurationItem.DayOfWeek, aDBConfigurationItem.TimeOfDay,
										aDBConfigurationItem.KeepBackupsFor);
								}

								switch(aBackupDatabaseItem.BackupSchedule)
								{
									case BackupScheduleType.DailyBackup:
										aBackupDatabaseItem.NextBackupDate = System.DateTime.Now;
										aBackupDatabaseItem.NextDifferentialBackupDate = System.DateTime.Today.AddHours(aBackupDatabaseItem.NextBackupDate.Hour + DAILYBACKUPDIFFEVERYXHOURS);
										aBackupDatabaseItem.NextLogBackupDate = System.DateTime.Now.AddMinutes(15);
										break;
									case BackupScheduleType.WeeklyBackup:
										aBackupDatabaseItem.NextBackupDate = System.DateTime.Now;
										aBackupDatabaseItem.NextDifferentialBackupDate = System.DateTime.Today.AddDays(1) + aBackupDatabaseItem.TimeOfDay;
										aBackupDatabaseItem.NextLogBackupDate = System.DateTime.Today.AddHours(System.DateTime.Now.Hour + 1);
										break;
									case BackupScheduleType.NoBackup:
										aBackupDatabaseItem.NextBackupDate = System.DateTime.MaxValue;
										aBackupDatabaseItem.NextDifferentialBackupDate = System.DateTime.MaxValue;
										aBackupDatabaseItem.NextLogBackupDate = System.DateTime.MaxValue;
										break;
								}
							}
						} // end if(aBackupServerItem.BackupFolder != aServerConfigurationItem.BackupFolder)

						#region

						else // This code path is taken if BackupFolder's match and will make any adjustments to schedules etc
						{
							foreach(UIDatabaseItem aDBConfigurationItem in aServerConfigurationItem.DatabaseList)
							{
								UIDatabaseItem aBackupDatabaseItem = aBackupServerItem.DatabaseList.Find(aDBConfigurationItem.Name);
								if(aBackupDatabaseItem == null)
								{
									aBackupDatabaseItem = aBackupServerItem.DatabaseList.AddNew(aDBConfigurationItem.Name, aDBConfigurationItem.Size, "",
										aDBConfigurationItem.BackupSchedule, aDBConfigurationItem.DayOfWeek, aDBConfigurationItem.TimeOfDay,
										aDBConfigurationItem.KeepBackupsFor);
								}

								// Recomputes dates only when the schedule type or the hour
								// changed, or, for weekly schedules, the weekday. A database with
								// unchanged settings keeps its stored dates.
								if(!(aBackupDatabaseItem.BackupSchedule == aDBConfigurationItem.BackupSchedule
									&& aBackupDatabaseItem.TimeOfDay == aDBConfigurationItem.TimeOfDay
									&& (aBackupDatabaseItem.BackupSchedule != (BackupScheduleType.WeeklyBackup)
									|| aBackupDatabaseItem.DayOfWeek == aDBConfigurationItem.DayOfWeek)))
								{
									aBackupDatabaseItem.BackupSchedule = aDBConfigurationItem.BackupSchedule;
									aBackupDatabaseItem.DayOfWeek = aDBConfigurationItem.DayOfWeek;
									aBackupDatabaseItem.TimeOfDay = aDBConfigurationItem.TimeOfDay;

									// Adjust the backup and differential dates to match the new schedules
									switch(aBackupDatabaseItem.BackupSchedule)
									{
										case BackupScheduleType.NoBackup:
											aBackupDatabaseItem.NextBackupDate = System.DateTime.MaxValue;
											aBackupDatabaseItem.NextDifferentialBackupDate = System.DateTime.MaxValue;
											aBackupDatabaseItem.NextLogBackupDate = System.DateTime.MaxValue;
											break;
										case BackupScheduleType.DailyBackup:
											// For daily schedules, a full more than 6 hours away
											// moves to tomorrow at TimeOfDay, so switching from
											// weekly to daily does not wait for the old weekly
											// date. The remaining steps match the configuration
											// reader.
											if(aBackupDatabaseItem.NextBackupDate > System.DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS))
												aBackupDatabaseItem.NextBackupDate = System.DateTime.Today.AddDays(DAILYBACKUPFULLEVERYXDAYS) + aBackupDatabaseItem.TimeOfDay;

											if(aBackupDatabaseItem.NextBackupDate <= DateTime.MinValue)
											{
												if((aBackupDatabaseItem.LastBackupDate < System.DateTime.Now.AddDays(-DAILYBACKUPFULLEVERYXDAYS)) || (aBackupDatabaseItem.NextBackupDate <= DateTime.MinValue))
													aBackupDatabaseItem.NextBackupDate = System.DateTime.Now.AddMinutes(-1);
											}

											if(aBackupDatabaseItem.NextDifferentialBackupDate > System.DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS))
												aBackupDatabaseItem.NextDifferentialBackupDate = System.DateTime.Now.AddHours(DAILYBACKUPDIFFEVERYXHOURS);

											if(aBackupDatabaseItem.NextLogBackupDate > System.DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS))
												aBackupDatabaseItem.NextLogBackupDate = System.DateTime.Now.AddHours(DAILYBACKUPLOGEVERYXHOURS);
											break;
										case BackupScheduleType.WeeklyBackup:
											// Weekly handling matches the configuration reader.
											// The full moves to the next matching weekday,
											// counting today, if it is more than seven days away,
											// and becomes due at once if the last full is over
											// seven days old or the due date is missing.
											if(aBackupDatabaseItem.NextBackupDate > System.DateTime.Now.AddDays(WEEKLYBACKUPFULLEVERYXDAYS))
											{
												DateTime TomorrowAtSetTime = System.DateTime.Today;
												while(TomorrowAtSetTime.DayOfWeek != aBackupDatabaseItem.DayOfWeek)
													TomorrowAtSetTime = TomorrowAtSetTime.AddDays(1);
												aBackupDatabaseItem.NextBackupDate = TomorrowAtSetTime + aBackupDatabaseItem.TimeOfDay;
											}
											if((aBackupDatabaseItem.LastBackupDate < System.DateTime.Now.AddDays(-WEEKLYBACKUPFULLEVERYXDAYS)) || (aBackupDatabaseItem.NextBackupDate <= DateTime.MinValue))
												aBackupDatabaseItem.NextBackupDate = System.DateTime.Now.AddMinutes(-1);

											if(aBackupDatabaseItem.NextDifferentialBackupDate > System.DateTime.Now.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS))
												aBackupDatabaseItem.NextDifferentialBackupDate	= System.DateTime.Today.AddHours(WEEKLYBACKUPDIFFEVERYXHOURS) + aBackupDatabaseItem.TimeOfDay;

											if(aBackupDatabaseItem.NextLogBackupDate > System.DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS))
												aBackupDatabaseItem.NextLogBackupDate = System.DateTime.Now.AddHours(WEEKLYBACKUPLOGEVERYXHOURS);
											break;
									}
								}
							}
						} // end else
						#endregion
					} // end if (aConfigurationList.BackupFolder != "")

				} // end foreach(UIServerItem aServerConfigurationItem in mUIServerConfigurationList)
			}
			catch(Exception ex)
			{
				if(myEventLog != null)
					myEventLog.WriteEntry("MergeConfigurationChanges()\r\n" +
						ExceptionToString(ex), EventLogEntryType.Error);
			}
		}



		private void SaveBackupServiceStatusFile()
		{
			try
			{
				// Overwrites BackupServiceStatus.xml with a SQLBackup root whose content comes
				// from the list's ToXMLStatus. With an empty list the file holds only the empty
				// root, which ReadBackupStatusFile reads as no servers.
				using(XmlTextWriter wrtr = new XmlTextWriter(Application.StartupPath + "\\BackupServiceStatus.xml", Encoding.UTF8))
				{
					wrtr.WriteStartDocument();
					wrtr.WriteStartElement("SQLBackup");
					if(mUIServerBackupList != null && mUIServerBackupList.Count > 0)
						mUIServerBackupList.ToXMLStatus(wrtr);
					wrtr.WriteEndElement();
					wrtr.WriteEndDocument();
					wrtr.Flush();
				}
			}
			catch(Exception ex)
			{
				if(myEventLog != null)
					myEventLog.WriteEntry("SaveBackupServiceStatusFile()\r\n" +
						"Error attempting to save file '" +Application.StartupPath + "\\BackupServiceStatus.xml'\r\n" +
						ExceptionToString(ex), EventLogEntryType.Error);
			}
		}

        public static string ExceptionToString(Exception ex)
		{
			// Joins the messages of the exception and of each inner exception, outermost first,
			// separated by CRLF. Stack traces are not included.
			string errmsg = "";
			errmsg = ex.Message;
			if(ex.InnerException != null)
			{
				errmsg += "\r\n" + ExceptionToString(ex.InnerException);
			}
			return errmsg;
		}


		/// <summary>
		/// This function finds out if SQL Server is running.
		/// ServerName: Server name of the instance you are interested in\instance name
		/// returns False if MSSQLSERVER is stopped OR if ANY PROBLEM OCCURS (e.g. Service is not installed)
		/// ... er if there is any problem, it is assumed that MSSQLSERVER is not running
		/// </summary>
		public bool IsSQLServerRunning(string ServerName)
		{
			bool bSQLServerStatus = false;
			string Instance = "";
			string ServiceName = "";

			// Maps the server name to a service name: 'HOST\SQLEXPRESS' gives 'SQL Server
			// (SQLEXPRESS)' and a plain 'HOST' gives 'SQL Server (MSSQLSERVER)'. The host part is
			// ignored, and ServiceController looks the service up on the local computer.
			if (ServerName.Contains(@"\"))
			{
				Instance = ServerName.Substring(ServerName.IndexOf(@"\") + 1);
				ServiceName = "SQL Server (" + Instance + ")";
			}
			else
			{
				Instance = "MSSQLSERVER";
				ServiceName = "SQL Server (" + Instance + ")";
			}

			try
			{
				using(System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(ServiceName))
				{
					if(sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
					{
						bSQLServerStatus = true;
					}
				}
			}
			catch(Exception )
			{
			}

			return bSQLServerStatus;
		}

		#region Component Designer generated code

		/// <summary>
		/// Set from ServiceBase.EventLog in OnStart. Every log write in the class checks it for
		/// null first.
		/// </summary>
		private System.Diagnostics.EventLog myEventLog = null;
		private System.Threading.Timer timer = null;
        /// <summary>
        /// Set and cleared in MergeConfigurationChanges while a server's default backup directory
        /// is read. The finally block of timerEvent disconnects and clears them again at the end of
        /// each tick.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Server sqlServer = null;
        private Microsoft.SqlServer.Management.Common.ServerConnection serverConnection = null;

		/// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components before the base service releases its own resources.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        private void InitializeComponent()
		{
		    CanPauseAndContinue = true;
        	ServiceName = "Prisanor.SQLBackupService";
		}

		#endregion
	}
}
