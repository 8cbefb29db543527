/*
 * Ties a post's local ID to its web ID and last update date. SyncPosts keeps these records in a
 * CollectionBase list, adding typed insertion, a null-returning indexer, and search and removal by
 * the local PostID only. Searches run front to back and return the first match.
 */
using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	public class SyncPost
	{	
		private long _PostID;
		private long _PostWebID;
		private DateTime _LastUpdateDate;

		public long PostID {get { return _PostID; }set { _PostID = value; }}
		public long PostWebID {get { return _PostWebID; }set { _PostWebID = value; }}
		public DateTime LastUpdateDate {get { return _LastUpdateDate; }set { _LastUpdateDate = value ; }}	
        
		/// <summary>
		/// Starts with IDs of 0 and a LastUpdateDate of DateTime.MinValue.
		/// </summary>
		public SyncPost()
		{
			PostID = 0;
			PostWebID = 0;
			LastUpdateDate = new DateTime();
		}
        
		public SyncPost(long postID, long postWebID, DateTime lastUpdateDate)
		{
			PostID = postID;
			PostWebID = postWebID;
			LastUpdateDate = lastUpdateDate;
		}
		
	}
	
	public class SyncPosts : CollectionBase
	{
		
		public SyncPosts() { }
		/// <summary>
		/// Gives back the index the item landed at; no check is made for a duplicate PostID.
		/// </summary>
		public int Add (SyncPost AddItem)
		{
            return InnerList.Add(AddItem);
		}
		public SyncPost this[int index]
        {
            get
            {
                SyncPost post = null;
                // A negative index, or one at or past Count, returns null instead of throwing.
                if (index >= 0 && index < InnerList.Count)
                {
                    post = (SyncPost)InnerList[index];
                }

                return post;
            }
		}



		/// <summary>
		/// Finds a syncPost object in the collcection
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncPost Find(long id)
		{
			SyncPost post = null;
			foreach (SyncPost syncpost in this.InnerList) {
				if (syncpost.PostID == id) {
					post = syncpost;
					break;
				}
			}
			return post;
		}

		/// <summary>
		/// Returns -1 if not found
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				// With PostIDs [1, 4], IndexOf(4) returns 1 and IndexOf(9) keeps the initial -1.
				if (this[i].PostID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncPost object from the collection
		/// </summary>
		public void Remove(SyncPost post)
		{
			// Removal goes by PostID, so the first post with that ID is removed even when it is a
			// different object; passing null throws.
			int nLoc = this.IndexOf(post.PostID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
