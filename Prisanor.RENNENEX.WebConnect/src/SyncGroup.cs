/*
 * Links a group's local ID to its web ID and last update date. SyncGroups wraps a CollectionBase
 * list of these links with typed adding, bounds-checked reading, and lookup and removal keyed on
 * the local GroupID. Each search walks the list from the start and stops at the first hit.
 */
using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	public class SyncGroup
	{
		private long _GroupID;
		private long _GroupWebID;
		private DateTime _LastUpdateDate;

		public long GroupID {get { return _GroupID; }set { _GroupID = value; }}
		public long GroupWebID {get { return _GroupWebID; }set { _GroupWebID = value; }}
		public DateTime LastUpdateDate {get { return _LastUpdateDate; }set { _LastUpdateDate = value ; }}	
        
		/// <summary>
		/// Both IDs start at 0 and the date at DateTime.MinValue.
		/// </summary>
		public SyncGroup()
		{
			GroupID = 0;
			GroupWebID = 0;
			LastUpdateDate = new DateTime();
		}
        
		public SyncGroup(long groupID, long groupWebID, DateTime lastUpdateDate)
		{
			GroupID = groupID;
			GroupWebID = groupWebID;
			LastUpdateDate = lastUpdateDate;
		}
		
	}
	
	public class SyncGroups : CollectionBase
	{

		public SyncGroups() { }
		/// <summary>
		/// Returns the new item's position; repeated GroupIDs are accepted without complaint.
		/// </summary>
		public int Add (SyncGroup AddItem)
		{
            return InnerList.Add(AddItem);
		}
		public SyncGroup this[int index]
        {
            get
            {
                SyncGroup group = null;
                // Out-of-range indexes yield null, so callers must check the result rather than
                // catch an exception.
                if (index >= 0 && index < InnerList.Count)
                {
                    group = (SyncGroup)InnerList[index];
                }

                return group;
            }
		}

		/// <summary>
		/// Finds a syncGroup object in the collcection
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncGroup Find(long id)
		{
			SyncGroup group = null;
			foreach (SyncGroup syncgroup in this.InnerList) {
				if (syncgroup.GroupID == id) {
					group = syncgroup;
					break;
				}
			}
			return group;
		}

		/// <summary>
		/// Returns -1 when absent; for GroupIDs [2, 6, 2], IndexOf(2) is 0.
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				if (this[i].GroupID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncGroup object from the collection
		/// </summary>
		public void Remove(SyncGroup group)
		{
			// Looks the group up by GroupID, so the entry removed is the first one sharing that
			// ID, not necessarily the argument itself.
			int nLoc = this.IndexOf(group.GroupID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
