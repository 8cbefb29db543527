/*
 * Holds an ordered, serializable list of BattlePlan objects tied to one data provider. Setting the
 * provider pushes it to every plan already in the list, and Add hands it to each plan added later
 * once one is set. Each Load method clears the list first, fetches a dataset from the provider,
 * and builds one BattlePlan per row by giving it the provider and then calling Fill. Delete and
 * Save walk the plans and pass the requesting user to each plan's own method.
 */
namespace Prisanor.RENNENEX.Platform
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;

	using Prisanor.RENNENEX.DataAccess;
	using Prisanor.RENNENEX.Common;

	[Serializable()]
	public class BattlePlans : CollectionBase, IDatabaseConsumer
	{
		public BattlePlans() {}

		/// <summary>
		/// XmlSerializer skips the provider, so after deserialization it must be set again, which
		/// also reaches the plans that were read back.
		/// </summary>
		[XmlIgnore]
		public IDataProvider myDataProvider
		{
            get
            {
                return _dataProvider;
            }
            set
            {
                _dataProvider = value;
                // Only plans present now get the provider here; plans added later get it through
                // Add.
                SetChildDataProviders(_dataProvider);
            }
        }

        private void SetChildDataProviders(Prisanor.RENNENEX.DataAccess.IDataProvider dp)
        {
            foreach (BattlePlan curr in this.InnerList)
                curr.myDataProvider = dp;
        }


        //*************************** PROPERTIES  *************************

        public BattlePlan this[int Index]
        {
            get
            {
                // Only the getter checks the range; the setter leaves bounds to InnerList. For
                // three plans, index 3 fails and the message reads "between 0 and 3."
                if ((Index >= 0) && (Index < this.Count))
                    return (BattlePlan)this.InnerList[Index];
                else
                    throw new IndexOutOfRangeException("Index must be between 0 and " + this.Count + ".");
            }
            set
            {
                this.InnerList[Index] = value;
            }
        }

        public void Add(BattlePlan bp)
        {
            // A null collection provider leaves the plan's own provider as it was rather than
            // clearing it.
            if (this.myDataProvider != null)
            {
                bp.myDataProvider = this.myDataProvider;
            }

            this.InnerList.Add(bp);
        }


		public void Delete(User RequestingUser)
		{

			// Runs from the last plan to the first, passing the user to each plan's Delete; this
			// loop removes nothing from the list itself.
			for (int i = Count -1; i >= 0; i--)
			{
                this[i].Delete(RequestingUser);
			}
		}



        /// <summary>
        /// locate a battle plan by its written date
        /// </summary>
        /// <param name="TargetDate">date</param>
        /// <returns>Battle plan if found, null if not found</returns>
        public BattlePlan Find(DateTime TargetDate)
        {
            BattlePlan bp = null;

            foreach (BattlePlan curr in this.InnerList)
            {
                // DateTime.CompareTo returns 0 only for equal ticks, so a plan written at
                // 10:00:00.5 is not found by 10:00:00; the first match in list order wins.
                if (curr.WrittenDate.CompareTo(TargetDate) == 0)
                {
                    bp = curr;
                    break;
                }
            }

            return bp;
        }

        public BattlePlan Find(string Name, DateTime TargetDate)
        {
            BattlePlan bp = null;

            if (this.InnerList != null)
            {
                foreach (BattlePlan curr in this.InnerList)
                {
                    // Both the name and the exact written date must match; the first such plan in
                    // list order is returned, otherwise null.
                    if ((curr.Name == Name) && (curr.WrittenDate.CompareTo(TargetDate) == 0))
                    {
                        bp = curr;
                        break;
                    }
                }
            }

            return bp;
        }

        //************************** DATABASE ************************

        public void Load(User RequestingUser, Post ParentPost, bool GetOnlyOpen)
        {
            // Clears before the argument check, so a null ParentPost still leaves the list empty.
            // Unlike the other loaders, this one does not skip a null RequestingUser, so it must
            // already be set; a missing provider falls back to the user's.
            this.Clear();
            if (ParentPost == null)
                throw new ArgumentNullException("BattlePlans.Load: ParentPost was null");

            if (this.myDataProvider == null)
                this.myDataProvider = RequestingUser.myDataProvider;

            // Filtering to open plans is left to the provider query; nothing here checks a plan's
            // state.
            dsBattlePlan ds = myDataProvider.BattlePlanGetListByPostID(RequestingUser.UserID, ParentPost.PostID, GetOnlyOpen);

            BattlePlan bp;

            foreach (dsBattlePlan.BattlePlanRow curr in ds.BattlePlan)
            {
                bp = new BattlePlan();
                // The plan gets the provider before Fill, and Add then assigns the same provider
                // again.
                bp.myDataProvider = this.myDataProvider;
                // Each plan takes its company from ParentPost.ParentCompany.
                bp.Fill(RequestingUser, curr, ParentPost.ParentCompany);
                this.Add(bp);
            }
        }



        public void Load(User RequestingUser, Post ParentPost, DateTime BeginDate, DateTime EndDate)
        {
            this.Clear();
            // A null user returns with the list already emptied instead of throwing, while a null
            // post throws.
            if (RequestingUser == null)
                return;

            if (ParentPost == null)
                throw new ArgumentNullException("BattlePlans.Load: ParentPost was null");

            if (this.myDataProvider == null)
                this.myDataProvider = RequestingUser.myDataProvider;

            // Whether BeginDate and EndDate are inclusive is decided by the provider query, not
            // here.
            dsBattlePlan ds = myDataProvider.BattlePlanGetListByPostIDDateRange(RequestingUser.UserID, ParentPost.PostID, BeginDate, EndDate);

            BattlePlan bp;

            foreach (dsBattlePlan.BattlePlanRow curr in ds.BattlePlan)
            {
                bp = new BattlePlan();
                bp.myDataProvider = this.myDataProvider;
                bp.Fill(RequestingUser, curr, ParentPost.ParentCompany);
                this.Add(bp);
            }
        }

        public void Load(User RequestingUser, Post ParentPost, string Name, DateTime StartDate)
        {
            this.Clear();
            if (RequestingUser == null)
                return;

            if (ParentPost == null)
                throw new ArgumentNullException("BattlePlans.Load: ParentPost was null");

            if (this.myDataProvider == null)
                this.myDataProvider = RequestingUser.myDataProvider;

            // Name and StartDate go to the provider as given, with no null or empty check here.
            dsBattlePlan ds = myDataProvider.BattlePlanGetListByPostIDNameDate(RequestingUser.UserID, ParentPost.PostID, Name, StartDate);

            BattlePlan bp;

            foreach (dsBattlePlan.BattlePlanRow curr in ds.BattlePlan)
            {
                bp = new BattlePlan();
                bp.myDataProvider = this.myDataProvider;
                bp.Fill(RequestingUser, curr, ParentPost.ParentCompany);
                this.Add(bp);
            }

        }


        public void LoadMostRecentJuniorBPs(User RequestingUser, Company parentCompany, Post parentPost)
        {
            this.Clear();
            if (RequestingUser == null)
                return;

            if (parentPost == null)
                throw new ArgumentNullException("BattlePlans.LoadMostRecentJuniorBPs: ParentPost was null");

            if (this.myDataProvider == null)
                this.myDataProvider = RequestingUser.myDataProvider;

            // The provider decides which junior plans count as most recent; this method only wraps
            // each returned row.
            dsBattlePlan ds = myDataProvider.BattlePlanGetListMostRecentJunior(RequestingUser.UserID, parentPost.PostID);

            BattlePlan bp;

            foreach (dsBattlePlan.BattlePlanRow curr in ds.BattlePlan)
            {
                bp = new BattlePlan();
                bp.myDataProvider = this.myDataProvider;
                bp.Fill(RequestingUser, curr, parentPost.ParentCompany);
                this.Add(bp);
            }

        }


        /// <summary>
        /// loads all batle plans for a company that are not marked as synced
        /// </summary>
        /// <param name="RequestingUser">user requesting the plans</param>
        /// <param name="company">company whose plans are loaded</param>
        public void LoadNotSynced (User RequestingUser, Company company)
        {
            this.Clear();

            if (RequestingUser == null)
                return;

            if (myDataProvider == null)
                myDataProvider = RequestingUser.myDataProvider;

            dsBattlePlan ds = myDataProvider.BattlePlansLoadForSyncByCompany(RequestingUser.UserID, company.CompanyID);


            BattlePlan bp;

            foreach (dsBattlePlan.BattlePlanRow curr in ds.BattlePlan)
            {
                bp = new BattlePlan();
                bp.myDataProvider = this.myDataProvider;
                // Here the company argument itself, not a post's company, is given to each plan's
                // Fill.
                bp.Fill(RequestingUser, curr, company);
                this.Add(bp);
            }
        }


        public void Save(User RequestingUser)
        {
            // Saves in list order; if one plan's Save throws, the plans after it are not saved
            // while those before stay saved.
            foreach (BattlePlan curr in this.InnerList)
            {
                curr.Save(RequestingUser);
            }
        }


		    /// <summary>
		    /// Backing field for myDataProvider; null until set directly or copied from a
		    /// requesting user by a Load method.
		    /// </summary>
		    private IDataProvider _dataProvider;
	}
}
