using System.Collections;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// Graph scale settings received from the web server, each keyed by the statistic's web ID in
	/// its StatisticID.
	/// </summary>
	public class SyncScaleSettings : CollectionBase
	{
		public SyncScaleSettings() {}

		public void Add(Statistic.GraphScaleSetting setting)
		{
			this.InnerList.Add(setting);
		}
	}
}
