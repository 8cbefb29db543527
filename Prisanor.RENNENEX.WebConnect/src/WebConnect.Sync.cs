/*
 * Reconciles local companies' statistics, groups and users with a server-side snapshot, and pushes
 * values, quotas, scale settings, condition writeups and battle plans to the web server. The
 * reconcile methods share one pattern. A first pass walks the snapshot (serverCompanies or
 * serverUsers), removes from the server any entry whose local item is missing or no longer
 * web-enabled, and prunes those entries after the loop. A second pass pushes enabled local items
 * through Update* calls and adds new entries to the snapshot. SyncStatistics fills
 * newlyEnabledStats, which the value, quota and scale uploads read, so those uploads treat a
 * statistic as newly enabled only if they run after it. Per-item failures in the reconcile methods
 * are counted in totalErrorCount and passed to ReportError while the loop goes on; the upload
 * methods let any exception escape to their caller.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;

using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.Platform;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.WebConnect
{
    public partial class WebConnect : IDisposable
    {
        //*********************************************
        //** Statistics
        //*********************************************
        private void SyncStatistics(Prisanor.RENNENEX.Platform.Company localcomp)
        {
            // Only a company that is web-enabled, active and already has a positive CompanyWebID
            // is reconciled; any other company is left untouched.
            if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
            {
                // The snapshot is keyed by the local CompanyID. A null result means the server
                // holds no entry for this company, and both passes are skipped, including the
                // reload at the end.
                SyncCompany servercomp = serverCompanies.Find(localcomp.CompanyID);
                if (servercomp != null)
                {
                    // Removed entries are gathered here and taken out of servercomp.syncStatistics
                    // only after the loop, so the collection being enumerated is not changed
                    // during the foreach.
                    SyncStatistics remstats = new SyncStatistics();
                    // First pass: each server entry is matched to a local statistic by its local
                    // StatisticID.
                    foreach (SyncStatistic syncstat in servercomp.syncStatistics)
                    {
                        Prisanor.RENNENEX.Platform.Statistic stat = localcomp.StatisticsAll.FindByID(syncstat.StatisticID);
                        // The server lists a statistic that no longer exists locally, so it is
                        // removed from the server by its web ID. If the removal fails, the entry
                        // stays in the snapshot.
                        if (stat == null)
                        {
                            try
                            {
                                RemoveStatistic(localcomp.CompanyWebID, syncstat.StatisticWebID);
                                remstats.Add(syncstat);
                            }
                            catch (System.Exception ex)
                            {
								totalErrorCount++;
								ReportError(new System.Exception(String.Format("Unable to remove statistic from web server which does not exist in local data. StatsiticWebID = '{0}'. TotalSyncErrorCount={1}", syncstat.StatisticWebID, totalErrorCount++), ex), "SyncStatistics(company)");
                            }
                        }
                        else
                        {
                            // The local statistic exists but is inactive or not web-enabled. The
                            // local record is cleared (web ID 0, web access off, marked synced)
                            // only after RemoveStatistic returns, so a failed removal leaves the
                            // record unchanged.
                            if ((!stat.IsActive || (!stat.EnableWebAccess)))
                            {
                                try{
                                    RemoveStatistic(localcomp.CompanyWebID, syncstat.StatisticWebID);
                                    remstats.Add(syncstat);
                                    stat.SetStatisticWebID(RequestingUser, 0);
                                    stat.SetStatisticEnableWebAccess(RequestingUser, false);
                                    stat.SetIsSyncedFlag(RequestingUser, true);
                                }
                                catch (System.Exception ex)
                                {
									totalErrorCount++;
									ReportError(new System.Exception(String.Format(" The statistic {0} (ID={1}) could not be removed from the web server. TotalSyncErrorCount={2}", stat.Name, stat.StatisticID, totalErrorCount++), ex), "SyncStatistics(company)");
                                }
                            }
                        }
                    }

                    // Pruning here means the second pass's Find calls no longer see statistics
                    // that were just removed from the server.
                    foreach (SyncStatistic syncstat in remstats)
                        servercomp.syncStatistics.Remove(syncstat);

                    // Second pass skips combination statistics, which SyncCombinationStatistics
                    // handles with an extra combo upload.
                    foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.StatisticsAll)
                    {
						if ((localstat.GraphType != Prisanor.RENNENEX.Platform.Statistic.StatGraphType.Combination))
						{
							if ((localstat.EnableWebAccess && localstat.IsActive))
							{
								// No snapshot entry means the statistic is new to the server.
								SyncStatistic syncstat = servercomp.syncStatistics.Find(localstat.StatisticID);
								if (syncstat == null)
								{
									try
									{
										// After UpdateStatistic succeeds, the statistic is
										// recorded as newly enabled. For example, a statistic
										// enabled since the last run gets a full value upload in
										// SyncValuesToServer even when its reset flag is off. The
										// snapshot entry takes localstat.StatisticWebID as it
										// stands after the upload call.
										UpdateStatistic(localstat, servercomp);
										newlyEnabledStats.Add(localstat);
										servercomp.syncStatistics.Add(new SyncStatistic(localstat.StatisticID, localstat.StatisticWebID, localstat.LastUpdateDate));
									}
									catch (System.Exception ex)
									{
										totalErrorCount++;
										// On failure the statistic is still marked synced, so the
										// IsSynced flag no longer marks it as pending. It is not
										// added to newlyEnabledStats or to the snapshot.
										localstat.SetIsSyncedFlag(RequestingUser, true);
										ReportError(new System.Exception(String.Format("Statistic '{0}' did not synchronize properly and was not added to web server. TotalSyncErrorCount={1}", localstat.Name, totalErrorCount++), ex), "SyncStatistics(company)");
									}
								}
								else
								{
									// When the IDs differ and the server's ID is positive, the
									// server's web ID replaces the local one. A server ID of zero
									// or less leaves the local ID as it is.
									if (localstat.StatisticWebID != syncstat.StatisticWebID && syncstat.StatisticWebID > 0)
									{
										ReportError(new System.Exception(String.Format("Statistic '{0}' has an incorrect StatisticWebID {1} while server shows {2}. Attempting to correct. TotalSyncErrorCount={3}", localstat.Name, localstat.StatisticWebID, syncstat.StatisticWebID, totalErrorCount++)), "SyncStatistics(company)");
										localstat.SetStatisticWebID(RequestingUser, syncstat.StatisticWebID);
									}
									// A push happens when the local copy changed after the
									// server's recorded date or is flagged unsynced. For example,
									// a local date later than the server's triggers an upload,
									// while equal dates with IsSynced true skip it.
									if (localstat.LastUpdateDate > syncstat.LastUpdateDate || !localstat.IsSynced)
									{
										try
										{
											UpdateStatistic(localstat, servercomp);
										}
										catch (System.Exception ex)
										{
											totalErrorCount++;
											localstat.SetIsSyncedFlag(RequestingUser, true);
											ReportError(new System.Exception(String.Format("Statistic '{0}' (id={1}) did not synchronize properly and was not updated on the web server. TotalSyncErrorCount={2}", localstat.Name, localstat.StatisticID, totalErrorCount++), ex), "SyncStatistics(company)");
										}
									}
								}
							}
							else
							{
								// A statistic that is web-enabled but inactive has web access
								// switched off and is marked synced.
								if ((localstat.EnableWebAccess && !localstat.IsActive))
								{
									localstat.SetStatisticEnableWebAccess(RequestingUser, false);
									localstat.SetIsSyncedFlag(RequestingUser, true);
								}

								// A disabled statistic that still holds a web ID loses its
								// snapshot entry and has its ID reset to 0. No server call is made
								// here, because the first pass already issued any removal.
								if (localstat.StatisticWebID > 0 && (!localstat.EnableWebAccess || !localstat.IsActive))
								{
									SyncStatistic testS = servercomp.syncStatistics.Find(localstat.StatisticID);
									if (testS != null)
									{
										servercomp.syncStatistics.Remove(testS);
									}
									localstat.SetStatisticWebID(RequestingUser, 0);
								}
							}
						}
					}
					// Runs once per company, after both passes have written their changes through
					// the Set* methods.
					localcomp.LoadStatistics(RequestingUser);
                }
            }
        }
		
		/// <summary>
		/// Same two-pass reconciliation as SyncStatistics, restricted in the second pass to
		/// combination statistics. UpdateStatisticCombo follows UpdateStatistic, and nothing is
		/// added to newlyEnabledStats. The first pass still checks every snapshot entry regardless
		/// of graph type.
		/// </summary>
		private void SyncCombinationStatistics(Prisanor.RENNENEX.Platform.Company localcomp)
		{
			if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
			{
				SyncCompany servercomp = serverCompanies.Find(localcomp.CompanyID);
				if (servercomp != null)
				{
					SyncStatistics remstats = new SyncStatistics();
					foreach (SyncStatistic syncstat in servercomp.syncStatistics)
					{
						Prisanor.RENNENEX.Platform.Statistic stat = localcomp.StatisticsAll.FindByID(syncstat.StatisticID);
						if (stat == null)
						{
							try
							{
								RemoveStatistic(localcomp.CompanyWebID, syncstat.StatisticWebID);
								remstats.Add(syncstat);
							}
							catch (System.Exception ex)
							{
								totalErrorCount++;
								ReportError(new System.Exception(String.Format("Unable to remove statistic from web server which does not exist in local data. StatsiticWebID = '{0}'. TotalSyncErrorCount={1}", syncstat.StatisticWebID, totalErrorCount++), ex), "SyncCombinationStatistics(company)");
							}
						}
						else
						{
							if ((!stat.IsActive || (!stat.EnableWebAccess)))
							{
								try{
									RemoveStatistic(localcomp.CompanyWebID, syncstat.StatisticWebID);
									remstats.Add(syncstat);
									stat.SetStatisticWebID(RequestingUser, 0);
									stat.SetStatisticEnableWebAccess(RequestingUser, false);
									stat.SetIsSyncedFlag(RequestingUser, true);
								}
								catch (System.Exception ex)
								{
									totalErrorCount++;
									ReportError(new System.Exception(String.Format(" The statistic {0} (ID={1}) could not be removed from the web server. TotalSyncErrorCount={2}", stat.Name, stat.StatisticID, totalErrorCount++), ex), "SyncCombinationStatistics(company)");
								}
							}
						}
					}

					foreach (SyncStatistic syncstat in remstats)
						servercomp.syncStatistics.Remove(syncstat);

					foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.StatisticsAll)
					{
						if ((localstat.GraphType == Prisanor.RENNENEX.Platform.Statistic.StatGraphType.Combination))
						{
							if ((localstat.EnableWebAccess && localstat.IsActive))
							{
								SyncStatistic syncstat = servercomp.syncStatistics.Find(localstat.StatisticID);
								if (syncstat == null)
								{
									try
									{
										// Both uploads share one try. If UpdateStatisticCombo
										// throws after UpdateStatistic succeeded, no snapshot
										// entry is added and the statistic is marked synced.
										UpdateStatistic(localstat, servercomp);
										UpdateStatisticCombo(localstat, servercomp);
										servercomp.syncStatistics.Add(new SyncStatistic(localstat.StatisticID, localstat.StatisticWebID, localstat.LastUpdateDate));
									}
									catch (System.Exception ex)
									{
										totalErrorCount++;
										localstat.SetIsSyncedFlag(RequestingUser, true);
										ReportError(new System.Exception(String.Format("Statistic '{0}' did not synchronize properly and was not added to web server. TotalSyncErrorCount={1}", localstat.Name, totalErrorCount++), ex), "SyncCombinationStatistics(company)");
									}
								}
								else
								{
									// The server's positive web ID wins over a differing local ID,
									// as in SyncStatistics.
									if (localstat.StatisticWebID != syncstat.StatisticWebID && syncstat.StatisticWebID > 0)
									{
										totalErrorCount++;
										ReportError(new System.Exception(String.Format("Statistic '{0}' has an incorrect StatisticWebID {1} while server shows {2}. Attempting to correct. TotalSyncErrorCount={3}", localstat.Name, localstat.StatisticWebID, syncstat.StatisticWebID, totalErrorCount++)), "SyncCombinationStatistics(company)");
										localstat.SetStatisticWebID(RequestingUser, syncstat.StatisticWebID);
									}
									// Both uploads run again whenever the local copy is newer or
									// unsynced.
									if (localstat.LastUpdateDate > syncstat.LastUpdateDate || !localstat.IsSynced)
									{
										try
										{
											UpdateStatistic(localstat, servercomp);
											UpdateStatisticCombo(localstat, servercomp);
										}
										catch (System.Exception ex)
										{
											totalErrorCount++;
											localstat.SetIsSyncedFlag(RequestingUser, true);
											ReportError(new System.Exception(String.Format("Statistic '{0}' (id={1}) did not synchronize properly and was not updated on the web server. TotalSyncErrorCount={2}", localstat.Name, localstat.StatisticID, totalErrorCount++), ex), "SyncCombinationStatistics(company)");
										}
									}
								}
							}
							else
							{
								if ((localstat.EnableWebAccess && !localstat.IsActive))
								{
									localstat.SetStatisticEnableWebAccess(RequestingUser, false);
									localstat.SetIsSyncedFlag(RequestingUser, true);
								}

								if (localstat.StatisticWebID > 0 && (!localstat.EnableWebAccess || !localstat.IsActive))
								{
									SyncStatistic testS = servercomp.syncStatistics.Find(localstat.StatisticID);
									if (testS != null)
									{
										servercomp.syncStatistics.Remove(testS);
									}
									localstat.SetStatisticWebID(RequestingUser, 0);
								}
							}
						}
					}
					localcomp.LoadStatistics(RequestingUser);
				}
			}
		}
		
        /// <summary>
        /// For each eligible company, a statistic that is web-enabled, active and has a positive
        /// web ID gets a full value upload when its stored reset flag is set or it was newly
        /// enabled this run. A single incremental upload since lastuploadtime then covers all
        /// companies.
        /// </summary>
        private void SyncValuesToServer()
        {
            showmessage("UploadingValues", "", "");
            try
            {
                foreach (Prisanor.RENNENEX.Platform.Company localcomp in localcompanies)
                {
                    if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
                    {
                        foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.Statistics)
                        {
                            if ((localstat.EnableWebAccess && localstat.IsActive) && localstat.StatisticWebID > 0)
                            {
								bool isnewlyenabled = false;
								// newlyEnabledStats holds only statistics that SyncStatistics
								// added to the server during this run.
								if (newlyEnabledStats.FindByID(localstat.StatisticID) != null) isnewlyenabled = true;
								if (RequestingUser.myDataProvider.StatValueResetGet(RequestingUser.UserID, localstat.StatisticID) || isnewlyenabled) {
									UpdateValuesAll(localstat);
									// The reset flag is cleared only after UpdateValuesAll
									// returns. If the upload throws, the flag stays set and the
									// exception leaves the method.
									RequestingUser.myDataProvider.StatValueResetSet(RequestingUser.UserID, localstat.StatisticID, false);
								}
                            }
                        }
                    }
                }
				// The time is captured before UpdateValuesSync starts, so the end time recorded
				// afterwards is no later than the start of that upload.
				DateTime newdate = DateTime.UtcNow;
                UpdateValuesSync(localcompanies, lastuploadtime);
				RequestingUser.myDataProvider.SyncEndEntrySync(RequestingUser.UserID, localaccount.AccountID, newdate);
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining uploads and goes to the caller; nothing is
                // counted in totalErrorCount here.
                throw ex;
            }
        }

        /// <summary>
        /// Replaces local quota data with the server's quotas for one eligible company that has a
        /// snapshot entry.
        /// </summary>
        private void SyncQuotasFromServer(Prisanor.RENNENEX.Platform.Company localcomp)
        {
            if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
            {
                SyncCompany servercomp = serverCompanies.Find(localcomp.CompanyID);
                if (servercomp != null)
                {
                    foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.StatisticsAll)
                    {
                        // Every statistic's Quotas collection is emptied before the null check, so
                        // it is emptied even when the server sends no quota list.
                        localstat.Quotas.Clear();
                    }
                    try
                    {
						if (servercomp.syncQuotas != null) {
	                        foreach (Prisanor.RENNENEX.Platform.Quota syncquota in servercomp.syncQuotas)
	                        {
	                            foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.StatisticsAll)
	                            {
	                                // Server quotas refer to statistics by web ID, so
	                                // syncquota.StatisticID is compared with StatisticWebID. The
	                                // inner loop does not break, so each local statistic sharing
	                                // that web ID gets its own quota.
	                                if (localstat.StatisticWebID == syncquota.StatisticID)
	                                {
	                                    // The new quota takes the local StatisticID together with
	                                    // the server's period, ending date and update date.
	                                    Prisanor.RENNENEX.Platform.Quota localquota = new Quota();
	                                    localquota.StatisticID = localstat.StatisticID;
	                                    localquota.Period = syncquota.Period;
	                                    localquota.EndingDate = syncquota.EndingDate;
	                                    localquota.LastUpdateDate = syncquota.LastUpdateDate;
                                        // A value of exactly -9999999m deletes the quota matching
                                        // these fields instead of saving it; any other value is
                                        // copied and saved.
                                        if (syncquota.Value == -9999999m) localquota.DeleteForSync(RequestingUser);
                                        else
                                        {
                                            localquota.Value = syncquota.Value;
                                            localquota.SaveForSync(RequestingUser);
                                        }
	                                }
	                            }
	                        }
						}
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Eligibility differs from the value upload: a statistic needs only web access and a
        /// non-combination graph type, with no IsActive or web ID check.
        /// </summary>
        private void SyncQuotasToServer()
        {
            showmessage("UploadingQuotas", "", "");
            try
            {
                foreach (Prisanor.RENNENEX.Platform.Company localcomp in localcompanies)
                {
                    if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
                    {
                        foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.Statistics)
                        {
                            if (localstat.EnableWebAccess && (localstat.GraphType != Statistic.StatGraphType.Combination))
                            {
								bool isnewlyenabled = false;
								if (newlyEnabledStats.FindByID(localstat.StatisticID) != null) isnewlyenabled = true;
								// A full quota upload happens when the stored quota reset flag is
								// set or the statistic is newly enabled this run; otherwise only
								// the incremental upload below covers it.
								if (RequestingUser.myDataProvider.StatQuotaResetGet(RequestingUser.UserID, localstat.StatisticID) || isnewlyenabled) {
	                                UpdateQuotasAll(localstat);
								}
                            }
                        }
                    }
                }
                UpdateQuotasSync(localcompanies, lastuploadtime);
				// The recorded end time is syncStartTime, not a time taken in this method.
				RequestingUser.myDataProvider.SyncEndQuotaSync(RequestingUser.UserID, localaccount.AccountID, syncStartTime);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies server scale settings into local statistics matched by StatisticWebID, keeping
        /// whichever copy has the later update date.
        /// </summary>
        private void SyncScalesFromServer(Prisanor.RENNENEX.Platform.Company localcomp)
        {
            if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
            {
                SyncCompany servercomp = serverCompanies.Find(localcomp.CompanyID);
                if (servercomp != null)
                {
                    try
                    {
						if (servercomp.syncScaleSettings != null) {
							foreach (Prisanor.RENNENEX.Platform.Statistic.GraphScaleSetting syncscale in servercomp.syncScaleSettings)
							{
								foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.StatisticsAll)
								{
									if (localstat.StatisticWebID == syncscale.StatisticID)
									{
										// A statistic with no settings object is skipped. Settings
										// that carry the SQL Server minimum date are treated as not
										// loaded and are read from the database before comparing.
										if (localstat.ScaleSetting == null) break;
										if (localstat.ScaleSetting.LastUpdateDate <= ProjectConstants.SQL_SERVER_MINIMUM_DATE)
											localstat.ScaleSetting.Load(RequestingUser, localstat);
										
										// Only a strictly newer server date overwrites. For
										// example, a local date earlier than the server's copies
										// all seven period settings, while an equal or later local
										// date keeps the local ones.
										if ((localstat.ScaleSetting.LastUpdateDate < syncscale.LastUpdateDate))
										{
											localstat.ScaleSetting.DailyScaleSetting = syncscale.DailyScaleSetting;
											localstat.ScaleSetting.WeeklyScaleSetting = syncscale.WeeklyScaleSetting;
											localstat.ScaleSetting.BiWeeklyScaleSetting = syncscale.BiWeeklyScaleSetting;
											localstat.ScaleSetting.SemiMonthlyScaleSetting = syncscale.SemiMonthlyScaleSetting;
											localstat.ScaleSetting.MonthlyScaleSetting = syncscale.MonthlyScaleSetting;
											localstat.ScaleSetting.QuarterlyScaleSetting = syncscale.QuarterlyScaleSetting;
											localstat.ScaleSetting.YearlyScaleSetting = syncscale.YearlyScaleSetting;
											// Copying the server's LastUpdateDate before saving
											// means the next comparison finds the dates equal and
											// does not copy again.
											localstat.ScaleSetting.ParentStatistic = localstat;
                                            localstat.ScaleSetting.LastUpdateDate = syncscale.LastUpdateDate;
											localstat.ScaleSetting.SaveScalesForSync(RequestingUser);
										}
										// Stops at the first matching statistic, so each server
										// setting updates at most one local statistic.
										break;
									}
								}
							}
						}
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes scale settings for web-enabled, active statistics with a positive web ID, then
        /// marks each uploaded setting synced.
        /// </summary>
        private void SyncScalesToServer()
        {
            showmessage("UploadingScales", "", "");
            try
            {
                foreach (Prisanor.RENNENEX.Platform.Company localcomp in localcompanies)
                {
                    if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
                    {
                        foreach (Prisanor.RENNENEX.Platform.Statistic localstat in localcomp.Statistics)
                        {
                            if ((localstat.EnableWebAccess && localstat.IsActive) && localstat.StatisticWebID > 0)
                            {
								bool isnewlyenabled = false;
								if (newlyEnabledStats.FindByID(localstat.StatisticID) != null) isnewlyenabled = true;
                                // An upload is due when the statistic is newly enabled, its
                                // setting is unsynced, or the setting's date is at or after
                                // lastuploadtime. For example, a setting saved exactly at
                                // lastuploadtime is uploaded because the test is >=.
                                if (isnewlyenabled || !localstat.ScaleSetting.IsSynced || (localstat.ScaleSetting.LastUpdateDate >= lastuploadtime))
                                {
									// A setting whose date is still the SQL Server minimum is not
									// uploaded and keeps its unsynced flag.
									if (localstat.ScaleSetting.LastUpdateDate > ProjectConstants.SQL_SERVER_MINIMUM_DATE)
                                    {
                                        UpdateGraphScale(localstat);
                                        localstat.ScaleSetting.SetIsSyncedFlag(RequestingUser, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //*********************************************
        //** Groups
        //*********************************************
        private void SyncGroups(Prisanor.RENNENEX.Platform.Company localcomp)
        {
            // Same two-pass reconciliation as statistics, applied to groups. Removal depends only
            // on EnableWebAccess, not on an active flag.
            if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
            {
                SyncCompany servercomp = serverCompanies.Find(localcomp.CompanyID);
                if (servercomp != null)
                {
                    // Entries removed from the server are pruned after the loop, as with
                    // statistics.
                    SyncGroups remgroups = new SyncGroups();
                    foreach (SyncGroup syncgp in servercomp.syncGroups)
                    {
                        // Groups are matched by local GroupID.
                        Prisanor.RENNENEX.Platform.Group localgp = localcomp.Groups.Find(syncgp.GroupID);
                        if (localgp == null)
                        {
                            try
                            {
                                RemoveGroup(localcomp.CompanyWebID, syncgp.GroupWebID);
                                remgroups.Add(syncgp);
                            }
                            catch (System.Exception ex)
                            {
								totalErrorCount++;
								ReportError(new System.Exception(String.Format("Unable to remove group from web server which no longer exists in local data. GroupWebID = '{0}'. TotalSyncErrorCount={1}", syncgp.GroupWebID, totalErrorCount++), ex), "SyncGroups(company)");
                            }
                        }
                        else
                        {
                            // A group with web access off is removed from the server. Its local
                            // web ID, access flag and synced flag are reset only after that
                            // removal succeeds.
                            if (!localgp.EnableWebAccess )
                            {
                                try
                                {
                                    RemoveGroup(localcomp.CompanyWebID, syncgp.GroupWebID);
                                    remgroups.Add(syncgp);
                                    localgp.SetGroupWebID(RequestingUser, 0);
                                    localgp.SetGroupEnableWebAccess(RequestingUser, false);
                                    localgp.SetIsSyncedFlag(RequestingUser, true);
                                }
                                catch (System.Exception ex)
                                {
									totalErrorCount++;
									ReportError(new System.Exception(String.Format(" The group {0} (ID={1}) could not be removed from the web server. TotalSyncErrorCount={2}", localgp.GroupName, localgp.GroupID, totalErrorCount++), ex), "SyncGroups(company)");
                                }
                            }
                        }
                    }
                    foreach (SyncGroup syncgp in remgroups)
                        servercomp.syncGroups.Remove(syncgp);
                    foreach (Prisanor.RENNENEX.Platform.Group localgp in localcomp.Groups)
                    {
                        if (localgp.EnableWebAccess)
                        {
                            SyncGroup syncgp = servercomp.syncGroups.Find(localgp.GroupID);
                            if (syncgp == null)
                            {
                                try
                                {
                                    // UpdateGroup receives the company's statistic snapshot as
                                    // pruned and extended by any statistic sync already run this
                                    // session, plus the owning user found in localusers.
                                    UpdateGroup(localgp, servercomp.syncStatistics, localusers.Find( localgp.OwningUserID));
                                    servercomp.syncGroups.Add(new SyncGroup(localgp.GroupID, localgp.GroupWebID, localgp.LastUpdateDate));
                                }
                                catch (System.Exception ex)
                                {
									totalErrorCount++;
                                    localgp.SetIsSyncedFlag(RequestingUser, true);
									ReportError(new System.Exception(String.Format("Group '{0}' did not synchronize properly and was not added to web server. TotalSyncErrorCount={1}", localgp.GroupName, totalErrorCount++), ex), "SyncGroups(company)");
                                }
                            }
                            else
                            {
                                // Unlike statistics, the web ID check sits inside the change test,
                                // so a mismatch is corrected only when the group is also due for
                                // upload. There is no positive-ID guard, so the server's ID is
                                // taken even if it is 0.
                                if (localgp.LastUpdateDate > syncgp.LastUpdateDate || !localgp.IsSynced)
                                {
                                    if (localgp.GroupWebID != syncgp.GroupWebID)
                                    {
										totalErrorCount++;
										localgp.SetGroupWebID(RequestingUser, syncgp.GroupWebID);
                                        ReportError(new System.Exception(String.Format("Group '{0}' has an incorrect GroupWebID {1}. Local db shows {2}. Attempting to fix. TotalSyncErrorCount={3}", localgp.GroupName, localgp.GroupWebID, syncgp.GroupWebID, totalErrorCount++)), "SyncGroups(company)");
                                    }
                                    try
                                    {
                                        UpdateGroup(localgp, servercomp.syncStatistics, localusers.Find(localgp.OwningUserID));
                                    }
                                    catch (System.Exception ex)
                                    {
										totalErrorCount++;
										localgp.SetIsSyncedFlag(RequestingUser, true);
									    ReportError(new System.Exception(String.Format("Group '{0}' (id={1}) did not synchronize properly and was not added to web server. TotalSyncErrorCount={2}", localgp.GroupName, localgp.GroupID, totalErrorCount++), ex), "SyncGroups(company)");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A disabled group still holding a web ID loses its snapshot entry and
                            // has its ID reset to 0, without a server call.
                            if (localgp.GroupWebID > 0 && !localgp.EnableWebAccess)
                            {
                                SyncGroup testgp = servercomp.syncGroups.Find(localgp.GroupID);
                                if (testgp != null)
                                {
                                    servercomp.syncGroups.Remove(testgp);
                                }
                                localgp.SetGroupWebID(RequestingUser, 0);
                            }
                        }
                    }
                }
            }
        }

        //*********************************************
        //** User
        //*********************************************
        private void SyncUsers()
        {
            // Reconciles users across all companies at once. The first pass removes from the
            // server only users that are missing locally, so inactive local users are not removed
            // here.
            SyncUsers usersToRem = new SyncUsers();
            showmessage("SyncingUsers", "", "");
            foreach (SyncUser syncu in serverUsers)
            {
                Prisanor.RENNENEX.Platform.User localu = localusers.Find(syncu.UserID);
                if (localu == null)
                {
                    try
                    {
                        RemoveUser(syncu.UserWebID);
                        usersToRem.Add(syncu);
                    }
                    catch (System.Exception ex)
                    {
						totalErrorCount++;
						ReportError(new System.Exception(String.Format(" User could not be removed from the web server which no longer exists in local data. UserWebID={0}. TotalSyncErrorCount={1}", syncu.UserWebID, totalErrorCount++), ex), "SyncUsers");
                    }
                }
            }
            // Pruning after the loop keeps serverUsers unchanged while it is being enumerated.
            foreach (SyncUser syncu in usersToRem)
                serverUsers.Remove(syncu);

            foreach (Prisanor.RENNENEX.Platform.User localu in localusers)
            {
                SyncUser syncu = serverUsers.Find(localu.UserID);
                if (syncu == null)
                {
                    // A user new to the server who is inactive or has an empty Email has web
                    // access turned off first. UpdateUser is still called for that user unless the
                    // UserName is blank.
                    if (!localu.IsActive || localu.Email == "")
                    {
						if (localu.EnableWebAccess) localu.SetUserEnableWebAccess(RequestingUser, false);
                    }
                    try
                    {
                        // A UserName that is blank after trimming, such as "  ", deletes the local
                        // user instead of uploading it.
                        if (localu.UserName.Trim() == "")
                        {
							localu.Delete(RequestingUser);
                        }
                        else
                        {
                            UpdateUser(localu, localcompanies);
                            serverUsers.Add(new SyncUser(localu.UserID, localu.UserWebID, localu.LastUpdateDate));
                        }
                    }
                    catch (System.Exception ex)
                    {
						totalErrorCount++;
						// If the first upload fails, the user is left with web access off and web
						// ID 0.
						localu.SetUserEnableWebAccess(RequestingUser, false);
						localu.SetUserWebID(RequestingUser, 0);
                        ReportError(new System.Exception(String.Format("User '{0}' could not be added to web server and has been disabled for web access. TotalSyncErrorCount={1}", localu.UserName, totalErrorCount++), ex), "SyncUsers()");
                    }
                }
                else
                {
                    // The server's UserWebID replaces a differing local one before the change
                    // test, with no positive-ID guard.
                    if (localu.UserWebID != syncu.UserWebID)
                    {
						totalErrorCount++;
						ReportError(new System.Exception(String.Format("User '{0}' has an incorrect UserWebID {1} while server shows {2}. Attempting to fix. TotalSyncErrorCount={3}", localu.Email, localu.UserWebID, syncu.UserWebID, totalErrorCount++)), "SyncUsers()");
						localu.SetUserWebID(RequestingUser, syncu.UserWebID);
                    }
                    
                    // A changed or unsynced user is pushed. A blank UserName removes the user from
                    // the server first and then deletes it locally, so a failed removal keeps the
                    // local user.
                    if (localu.LastUpdateDate > syncu.LastUpdateDate || !localu.IsSynced)
                    {
                        try
                        {
                            if (localu.UserName.Trim() == "")
                            {
                                RemoveUser(localu.UserWebID);
                                localu.Delete(RequestingUser);
                            }
                            else
                            {
                                UpdateUser(localu,localcompanies);
                            }

                        }
                        catch (System.Exception ex)
                        {
							// Unlike a failed first upload, a failed update leaves web access and
							// the web ID unchanged and only reports the error.
							totalErrorCount++;
                            ReportError(new System.Exception(String.Format("User '{0}' no longer synchronizing properly. TotalSyncErrorCount={1}", localu.UserName, totalErrorCount++), ex), "SyncUser()");
                        }
                    }
                }
            }
        }
        
        //*********************************************
        //** Condition and Condition Writeup
        //*********************************************
        private void SyncConditionsToServer()
        {
            // For each eligible company, condition writeups not yet synced are uploaded, then
            // deleted items are removed from the server by WebID.
            showmessage("UploadingConditions", "", "");
            try
            {
                foreach (Prisanor.RENNENEX.Platform.Company localcomp in localcompanies)
                {
                    if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
                    {
                        Prisanor.RENNENEX.Platform.ConditionWriteups condwriteups = new ConditionWriteups();
                        condwriteups.LoadNotSynced(RequestingUser, localcomp);
                        foreach (ConditionWriteup x in condwriteups)
                        {
                            // A writeup with no parent statistic is uploaded, as is one whose
                            // parent is web-enabled. One whose parent has web access off is
                            // skipped.
                            if (x.ParentStatistic == null || x.ParentStatistic.EnableWebAccess)
                            {
                                UpdateCondition(x);
                            }
                        }
                        DeletedItems remitems = new DeletedItems();
                        // The data provider comes from the requesting user and must be set before
                        // GetItemsNotSynced is called.
                        remitems.myDataProvider = RequestingUser.myDataProvider;
                        // Reads the deleted items returned for the argument 10 and lastuploadtime.
                        // Each one found is removed from the server by its WebID.
                        remitems.GetItemsNotSynced(RequestingUser,10,lastuploadtime);
                        foreach (Prisanor.RENNENEX.Platform.DeletedItem x in remitems)
                        {
                            RemoveCondition(x.WebID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining uploads and goes to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as the condition upload, applied to battle plans, with no parent-statistic
        /// filter.
        /// </summary>
        private void SyncBattlePlansToServer()
        {
            showmessage("UploadingBattlePlans", "", "");
            try
            {
                foreach (Prisanor.RENNENEX.Platform.Company localcomp in localcompanies)
                {
                    if ((localcomp.EnableWebAccess && localcomp.IsActive) && localcomp.CompanyWebID > 0)
                    {
                        Prisanor.RENNENEX.Platform.BattlePlans bps = new BattlePlans();
                        // Every battle plan loaded as not synced for this company is uploaded.
                        bps.LoadNotSynced(RequestingUser, localcomp);
                        foreach (BattlePlan x in bps)
                        {
                            UpdateBattlePlan(x);
                        }
                        DeletedItems remitems = new DeletedItems();
                        remitems.myDataProvider = RequestingUser.myDataProvider;
                        // Uses the argument 9 with lastuploadtime to read the deleted items whose
                        // WebIDs are removed from the server.
                        remitems.GetItemsNotSynced(RequestingUser, 9, lastuploadtime);
                        foreach (Prisanor.RENNENEX.Platform.DeletedItem x in remitems)
                        {
                            RemoveBattlePlan(x.WebID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the remaining uploads and goes to the caller.
                throw ex;
            }
        }
    }
}
