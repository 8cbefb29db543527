using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A deletion the web copy has still to hear of. A value or quota deletion names its statistic
	/// in ItemID with the date and period; other items carry their web ID and no period (NoPeriod).
	/// </summary>
	public class DeletedItem
	{
		/// <summary>
		/// The ItemType the database records for each kind of deletion.
		/// </summary>
		public enum DeletedItemType
		{
			Statistic = 6,
			Quota = 8
		}

		private long m_itemID;
		private long m_webID;
		private DateTime m_entryDate;
		private Statistic.StatPeriodType m_period;
		private DateTime m_createDate;
		private DateTime m_lastUpdateDate;

		public DeletedItem() {}

		public long ItemID { get { return m_itemID; } }
		public long WebID { get { return m_webID; } }
		public DateTime EntryDate { get { return m_entryDate; } }
		public Statistic.StatPeriodType Period { get { return m_period; } }
		public DateTime CreateDate { get { return m_createDate; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }

		public void Fill(dsDeletedItem.DeletedItemRow row)
		{
			m_itemID = row.IsItemIDNull() ? 0 : row.ItemID;
			m_webID = row.IsWebIDNull() ? 0 : row.WebID;
			m_entryDate = row.IsEntryDateNull() ? DateTime.MinValue : row.EntryDate;
			m_period = row.IsPeriodNull() ? Statistic.StatPeriodType.NoPeriod : (Statistic.StatPeriodType)row.Period;
			m_createDate = row.IsCreateDateNull() ? DateTime.MinValue : row.CreateDate;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
		}

		/// <summary>
		/// Marks the deletions recorded before BeforeTime as sent to the web.
		/// </summary>
		public static void SetSynced(User RequestingUser, DateTime BeforeTime)
		{
			RequestingUser.myDataProvider.DeletedItemSetSynced(RequestingUser.UserID, BeforeTime);
		}

		/// <summary>
		/// Removes the deletions already sent to the web.
		/// </summary>
		public static void DeletedItemCleanUp(User RequestingUser)
		{
			RequestingUser.myDataProvider.DeletedItemCleanUp(RequestingUser.UserID);
		}
	}

	public class DeletedItems : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public DeletedItems() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads the deletions of the given ItemType not yet sent, recorded since SinceDate.
		/// </summary>
		public void GetItemsNotSynced(User RequestingUser, int ItemType, DateTime SinceDate)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsDeletedItem ds = myDataProvider.DeletedItemGetItemsNotSynced(RequestingUser.UserID, ItemType, SinceDate);
			foreach (dsDeletedItem.DeletedItemRow row in ds.DeletedItem)
			{
				DeletedItem item = new DeletedItem();
				item.Fill(row);
				this.InnerList.Add(item);
			}
		}
	}
}
