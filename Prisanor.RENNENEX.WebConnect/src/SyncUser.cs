/*
 * Maps a user's local ID to its web ID and last update date. SyncUsers holds these mappings in a
 * CollectionBase list, with typed adding, safe indexing, and lookup and removal by the local
 * UserID. Only the first entry with a given ID is ever reached.
 */
using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	public class SyncUser
	{	
		private long _UserID;
		private long _UserWebID;
		private DateTime _LastUpdateDate;

		public long UserID {get { return _UserID; }set { _UserID = value; }}
		public long UserWebID {get { return _UserWebID; }set { _UserWebID = value; }}
		public DateTime LastUpdateDate {get { return _LastUpdateDate; }set { _LastUpdateDate = value ; }}	
        
		/// <summary>
		/// IDs default to 0 and the date to DateTime.MinValue.
		/// </summary>
		public SyncUser()
		{
			UserID = 0;
			UserWebID = 0;
			LastUpdateDate = new DateTime();
		}
        
		public SyncUser(long userID, long userWebID, DateTime lastUpdateDate)
		{
			UserID = userID;
			UserWebID = userWebID;
			LastUpdateDate = lastUpdateDate;
		}
		
	}
	
	public class SyncUsers : CollectionBase
	{

		public SyncUsers() { }
		/// <summary>
		/// Returns the stored position; repeated UserIDs are not rejected.
		/// </summary>
		public int Add (SyncUser AddItem)
		{
            return InnerList.Add(AddItem);
		}
		public SyncUser this[int index]
        {
            get
            {
                SyncUser User = null;
                // Indexes outside 0..Count-1 give null rather than an exception.
                if (index >= 0 && index < InnerList.Count)
                {
                    User = (SyncUser)InnerList[index];
                }

                return User;
            }
		}



		/// <summary>
		/// Finds a syncUser object in the collcection
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncUser Find(long id)
		{
			SyncUser User = null;
			foreach (SyncUser post in this.InnerList) {
				if (post.UserID == id) {
					User = post;
					break;
				}
			}
			return User;
		}

		/// <summary>
		/// Returns -1 if not found
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				// For UserIDs [7, 7], IndexOf(7) is 0, and a missing ID leaves -1.
				if (this[i].UserID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncUser object from the collection
		/// </summary>
		public void Remove(SyncUser user)
		{
			// Matches on UserID rather than on identity, so the earliest user with that ID is
			// dropped; a null user throws when its ID is read.
			int nLoc = this.IndexOf(user.UserID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
