using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	/// <summary>
	/// Maps one local statistic ID to its web server ID, with the time of its last sync.
	/// </summary>
	public class SyncStatistic
	{
		private long _StatisticID;
		private long _StatisticWebID;
		private DateTime _LastUpdateDate;

		public long StatisticID {get { return _StatisticID; }set { _StatisticID = value; }}
		public long StatisticWebID {get { return _StatisticWebID; }set { _StatisticWebID = value; }}
		public DateTime LastUpdateDate {get { return _LastUpdateDate; }set { _LastUpdateDate = value ; }}	

		public SyncStatistic()
		{
			StatisticID = 0;
			StatisticWebID = 0;
			LastUpdateDate = new DateTime();
		}

		public SyncStatistic(long statisticID, long statisticWebID, DateTime lastUpdateDate)
		{
			StatisticID = statisticID;
			StatisticWebID = statisticWebID;
			LastUpdateDate = lastUpdateDate;
		}

	}
	/// <summary>
	/// Unkeyed list that can be searched by either ID. Add accepts duplicates of both IDs, and each
	/// search returns the first match.
	/// </summary>
	public class SyncStatistics : CollectionBase
	{

		public SyncStatistics() { }
		public int Add (SyncStatistic AddItem)
		{
            return InnerList.Add(AddItem);
		}
		/// <summary>
		/// Returns null for an out-of-range index instead of throwing.
		/// </summary>
		public SyncStatistic this[int index]
        {
            get
            {
                SyncStatistic stat = null;
                if (index >= 0 && index < InnerList.Count)
                {
                    stat = (SyncStatistic)InnerList[index];
                }

                return stat;
            }
		}

		/// <summary>
		/// Finds a syncStat object in the collcection by webid
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncStatistic FindWebID(long webid)
		{
			SyncStatistic stat = null;
			foreach (SyncStatistic syncstat in this.InnerList) {
				if (syncstat.StatisticWebID == webid) {
					stat = syncstat;
					break;
				}
			}
			return stat;
		}

		/// <summary>
		/// Finds a syncStat object in the collcection by local id
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncStatistic Find(long id)
		{
			SyncStatistic stat = null;
			foreach (SyncStatistic syncstat in this.InnerList) {
				if (syncstat.StatisticID == id) {
					stat = syncstat;
					break;
				}
			}
			return stat;
		}

		/// <summary>
		/// Returns -1 if not found
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				if (this[i].StatisticID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncStatistic object from the collection
		/// </summary>
		public void Remove(SyncStatistic stat)
		{
			// Removes the first entry with stat's StatisticID, which may be a different instance
			// from stat.
			int nLoc = this.IndexOf(stat.StatisticID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
