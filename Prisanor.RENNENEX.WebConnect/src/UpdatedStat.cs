using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisanor.RENNENEX.WebConnect
{
    /// <summary>
    /// Holds at most one entry per statistic ID when filled through StatWithValueUpdated. Adding to
    /// List directly skips that merge.
    /// </summary>
    public class UpdatedStats
    {
        public List<UpdatedStat> List = new List<UpdatedStat>();

        public UpdatedStats()
        {
        }

        /// <summary>
        /// Keeps the earliest date per statistic. Values for day 10, then day 3, then day 8 leave
        /// one entry recalculating from day 3. An equal date changes nothing.
        /// </summary>
        public void StatWithValueUpdated(long statid, DateTime dateofvalue)
        {
            bool found = false;

            // Search to see if this stat already exists in the list
            foreach (UpdatedStat US in List)
            {
                if (US.statid == statid)
                {
                    if (US.recalcfrom > dateofvalue)
                    {
                        US.recalcfrom = dateofvalue;
                    }
                    found = true;
                    break;
                }
            }
            
            if (found == false)
            {
                UpdatedStat US = new UpdatedStat();
                US.statid = statid;
                US.recalcfrom = dateofvalue;

                List.Add(US);
            }
        }
    }

    /// <summary>
    /// Records a statistic changed by added entries and the date to recalculate it from.
    /// </summary>
    public class UpdatedStat
    {
        private long _statid;
        private DateTime _recalcfrom;

        public long statid { get { return _statid; } set { _statid = value; } }
        public DateTime recalcfrom { get { return _recalcfrom; } set { _recalcfrom = value; } }
    }
}
