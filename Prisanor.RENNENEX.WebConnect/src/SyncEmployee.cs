/*
 * Pairs an employee's local ID with its web ID and last update date. SyncEmployees gives typed
 * access to a list of these pairs on top of CollectionBase. Lookup and removal use only the local
 * EmployeeID, and the web ID is never searched.
 */
using System;
using System.Collections;
namespace Prisanor.RENNENEX.WebConnect
{
	public class SyncEmployee
	{	
		private long _EmployeeID;
		private long _EmployeeWebID;
		private DateTime _LastUpdateDate;

		public long EmployeeID {get { return _EmployeeID; }set { _EmployeeID = value; }}
		public long EmployeeWebID {get { return _EmployeeWebID; }set { _EmployeeWebID = value; }}
		public DateTime LastUpdateDate {get { return _LastUpdateDate; }set { _LastUpdateDate = value ; }}	
        
		/// <summary>
		/// IDs start at 0 and the date at DateTime.MinValue until a caller sets them.
		/// </summary>
		public SyncEmployee()
		{
			EmployeeID = 0;
			EmployeeWebID = 0;
			LastUpdateDate = new DateTime();
		}
        
		public SyncEmployee(long employeeID, long employeeWebID, DateTime lastUpdateDate)
		{
			EmployeeID = employeeID;
			EmployeeWebID = employeeWebID;
			LastUpdateDate = lastUpdateDate;
		}
		
	}
	
	
	public class SyncEmployees : CollectionBase
	{
		
		public SyncEmployees() { }
		public int Add (SyncEmployee AddItem)
		{
            return InnerList.Add(AddItem);
		}
		public SyncEmployee this[int index]
        {
            get
            {
                SyncEmployee empl = null;
                // An index outside 0..Count-1 returns null rather than throwing.
                if (index >= 0 && index < InnerList.Count)
                {
                    empl = (SyncEmployee)InnerList[index];
                }

                return empl;
            }
		}

		/// <summary>
		/// Finds a syncEmployee object in the collcection
		/// </summary>
		/// <returns>returns null if not found</returns>
		public SyncEmployee Find(long id)
		{
			SyncEmployee empl = null;
			// Stops at the first matching EmployeeID, so a repeated ID always resolves to the
			// earliest entry.
			foreach (SyncEmployee syncempl in this.InnerList) {
				if (syncempl.EmployeeID == id) {
					empl = syncempl;
					break;
				}
			}
			return empl;
		}

		/// <summary>
		/// Returns -1 when no EmployeeID matches; with IDs [3, 8], IndexOf(8) is 1.
		/// </summary>
		public int IndexOf(long id)
		{
			int nLoc = -1;
			int i = 0;
			while (i < Count) {
				if (this[i].EmployeeID == id) {
					nLoc = i;
					break;
				}
				i++;
			}
			return nLoc;
		}

		/// <summary>
		/// Removes a syncEmployee object from the collection
		/// </summary>
		public void Remove(SyncEmployee empl)
		{
			// Removes the first entry with the same EmployeeID, which need not be this very
			// object; a null argument throws when its ID is read.
			int nLoc = this.IndexOf(empl.EmployeeID);
			if (nLoc >= 0) {
				this.RemoveAt(nLoc);
			}
		}
	}
}
