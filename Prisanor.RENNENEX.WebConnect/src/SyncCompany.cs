/*
 * Keeps the link between a company's local ID and its web ID, together with the date of its last
 * update and the per-company collections of statistics, posts, employees, groups and platform
 * objects that travel with it. SyncCompanies stores these records in the untyped list inherited
 * from CollectionBase and adds typed access to it. That access covers lookups by local or web ID,
 * a bounds-checked indexer and removal by local ID. Lookups scan the list in order and stop at the
 * first match, so when IDs repeat only the earliest entry is ever found or removed.
 */
using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	public class SyncCompany
	{
		private long _CompanyID;
		private long _CompanyWebID;
		private DateTime _LastUpdateDate;

		private SyncStatistics _syncStatistics; 
		private SyncPosts _syncPosts; 
		private SyncEmployees _syncEmployees;
		private SyncGroups _syncGroups;

		private Prisanor.RENNENEX.Platform.PostedEmployees _syncPostedEmployees;
		private Prisanor.RENNENEX.Platform.Entries _syncEntries;
		private string _syncBlankValues;

		private Prisanor.RENNENEX.Platform.Quotas _syncQuotas;

		private Prisanor.RENNENEX.Platform.SyncScaleSettings _syncScaleSettings;

		public long CompanyID { get { return _CompanyID; } set { _CompanyID = value; } }
		public long CompanyWebID { get { return _CompanyWebID; } set { _CompanyWebID = value; } }
		public DateTime LastUpdateDate { get { return _LastUpdateDate; } set { _LastUpdateDate = value; } }

        
		public SyncStatistics syncStatistics { get { return _syncStatistics; } set { _syncStatistics = value; } }
		public SyncPosts syncPosts { get { return _syncPosts; } set { _syncPosts = value; } }
		public SyncEmployees syncEmployees { get { return _syncEmployees; } set { _syncEmployees = value; } }
		public SyncGroups syncGroups { get { return _syncGroups; } set { _syncGroups = value; } }

		public Prisanor.RENNENEX.Platform.PostedEmployees syncPostedEmployees { get { return _syncPostedEmployees; } set { _syncPostedEmployees = value; } }
		public Prisanor.RENNENEX.Platform.Entries syncEntries { get { return _syncEntries; } set { _syncEntries = value; } }
		public string syncBlankValues { get { return _syncBlankValues; } set { _syncBlankValues = value; } }

		public Prisanor.RENNENEX.Platform.Quotas syncQuotas { get { return _syncQuotas; } set { _syncQuotas = value; } }
		public Prisanor.RENNENEX.Platform.SyncScaleSettings syncScaleSettings { get { return _syncScaleSettings; } set { _syncScaleSettings = value; } }
        
		/// <summary>
		/// Leaves both IDs at 0 and LastUpdateDate at DateTime.MinValue, which is what new
		/// DateTime() gives. It creates the child collections empty so callers can add to them
		/// straight away without a null check.
		/// </summary>
		public SyncCompany()
		{
			CompanyID = 0; 
			CompanyWebID = 0; 
			LastUpdateDate = new DateTime(); 
			syncStatistics = new SyncStatistics();
			syncPosts = new SyncPosts();
			syncEmployees = new SyncEmployees();
			syncGroups = new SyncGroups();
			syncPostedEmployees = new Prisanor.RENNENEX.Platform.PostedEmployees();
			syncBlankValues = "";
			syncQuotas = new Prisanor.RENNENEX.Platform.Quotas();
			syncScaleSettings = new Prisanor.RENNENEX.Platform.SyncScaleSettings();
		}


		/// <summary>
		/// Does the same setup as the parameterless constructor but takes the IDs and date from the
		/// arguments; the child collections still start empty.
		/// </summary>
		public SyncCompany(long companyID, long companyWebID, DateTime lastUpdateDate) 
		{ 
			CompanyID = companyID; 
			CompanyWebID = companyWebID; 
			LastUpdateDate = lastUpdateDate; 
			syncStatistics = new SyncStatistics(); 
			syncPosts = new SyncPosts();
			syncEmployees = new SyncEmployees();
			syncGroups = new SyncGroups();
			syncPostedEmployees = new Prisanor.RENNENEX.Platform.PostedEmployees();
			syncBlankValues = "";
			syncQuotas = new Prisanor.RENNENEX.Platform.Quotas();
			syncScaleSettings = new Prisanor.RENNENEX.Platform.SyncScaleSettings();
		}
		
	}
	public class SyncCompanies : CollectionBase
	{

		public SyncCompanies() { }
		/// <summary>
		/// Returns the position the item was stored at, as reported by the underlying ArrayList; no
		/// check is made for a CompanyID that is already in the list.
		/// </summary>
		public int Add (SyncCompany AddItem)
		{
            return InnerList.Add(AddItem);
		}
		/// <summary>
		/// An index outside 0..Count-1, negatives included, gives null instead of an exception; for
		/// a list of 3 items, this[3] and this[-1] both return null.
		/// </summary>
		public SyncCompany this[int index]
        {
            get
            {
                SyncCompany company = null;
                if (index >= 0 && index < InnerList.Count)
                {
                    company = (SyncCompany)InnerList[index];
                }

                return company;
            }
		}

		/// <summary>
        /// Finds a syncCompany object in the collcection by webid
        /// </summary>
        /// <returns>returns null if not found</returns>
		public SyncCompany FindByWebID(long webid)
		{
			SyncCompany company = null;
			// Compares CompanyWebID only, so a company whose web ID is still the default 0 matches
			// a search for webid 0.
			foreach (SyncCompany comp in this.InnerList) {
				if (comp.CompanyWebID == webid) {
					company = comp;
					break;
				}
			}
			return company;
		}

		/// <summary>
		/// Finds a syncCompany object in the collcection by id
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncCompany Find(long id)
		{
			SyncCompany company = null;
			foreach (SyncCompany comp in this.InnerList) {
				if (comp.CompanyID == id) {
					company = comp;
					break;
				}
			}
			return company;
		}

		/// <summary>
		/// Returns -1 if not found
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				// Reads through the bounds-checked indexer while i stays below Count; for IDs [4,
				// 9, 4], IndexOf(4) gives 0 and IndexOf(8) gives -1.
				if (this[i].CompanyID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncCompany object from the collection
		/// </summary>
		public void Remove(SyncCompany comp)
		{
			// Matches by CompanyID rather than by reference. With IDs [5, 7, 5], passing the
			// object at index 2 removes index 0. comp must not be null, since its ID is read
			// first.
			int nLoc = this.IndexOf(comp.CompanyID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
