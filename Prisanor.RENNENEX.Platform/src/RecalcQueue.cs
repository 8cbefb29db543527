using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The recalculation requests waiting in the database's calculation queue.
	/// </summary>
	public class RecalcQueue : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public RecalcQueue() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Reloads the list with the queue items not yet calculated, oldest first.
		/// </summary>
		public void GetPendingItems(User RequestingUser)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCalculationQueue ds = myDataProvider.CalculationQueueGetPendingList(RequestingUser.UserID);
			foreach (dsCalculationQueue.CalculationQueueRow row in ds.CalculationQueue)
			{
				RecalcQueueItem item = new RecalcQueueItem();
				item.myDataProvider = this.myDataProvider;
				item.Fill(row);
				this.InnerList.Add(item);
			}
		}
	}
}
