/*
 * Loads a company's statistic groups through the data provider and keeps their web-sync settings
 * in step with it. Groups.LoadAllGroups clears the list, fetches the company's group rows and
 * makes one Group per row, each sharing the collection's provider. Group.Fill copies the row,
 * turning null flags into false, null IDs into 0 and a null last update into DateTime.MinValue. It
 * then runs a further query for that group's statistics, so loading n groups makes n + 1 provider
 * calls. The three Set methods on Group change the field in memory first, then write it through
 * the provider.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A named group of a company's statistics; a user-customized group belongs to its owning user.
	/// </summary>
	public class Group : IDatabaseConsumer
	{
		private long m_groupID;
		private string m_groupName = "";
		private string m_description = "";
		private bool m_isUserCustomized;
		private long m_owningUserID;
		private bool m_enableWebAccess;
		private long m_groupWebID;
		private bool m_isSynced;
		private DateTime m_lastUpdateDate;
		private Company m_parentCompany;
		/// <summary>
		/// Created with the group and cleared at the start of Fill, so filling the same group again
		/// replaces its statistics rather than appending to them.
		/// </summary>
		private Statistics m_statistics = new Statistics();
		private IDataProvider _dataProvider;

		public Group() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long GroupID { get { return m_groupID; } }
		public string GroupName { get { return m_groupName; } }
		public string Description { get { return m_description; } }
		public bool IsUserCustomized { get { return m_isUserCustomized; } }
		public long OwningUserID { get { return m_owningUserID; } }
		public bool EnableWebAccess { get { return m_enableWebAccess; } }
		public long GroupWebID { get { return m_groupWebID; } }
		public bool IsSynced { get { return m_isSynced; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } }
		public Company ParentCompany { get { return m_parentCompany; } }

		/// <summary>
		/// The statistics in the group (ID, name and type only).
		/// </summary>
		public Statistics Statistics { get { return m_statistics; } }

		/// <summary>
		/// Fills the group from its row and loads the statistics in it.
		/// </summary>
		public void Fill(User RequestingUser, dsGroup.GroupRow row, Company parentCompany)
		{
			m_groupID = row.GroupID;
			m_groupName = Account.Text(row, "GroupName");
			m_description = Account.Text(row, "GroupDescription");
			m_isUserCustomized = !row.IsIsUserCustomGroupNull() && row.IsUserCustomGroup;
			m_owningUserID = row.IsOwningUserIDNull() ? 0 : row.OwningUserID;
			m_enableWebAccess = !row.IsEnableWebAccessNull() && row.EnableWebAccess;
			m_groupWebID = row.IsGroupWebIDNull() ? 0 : row.GroupWebID;
			m_isSynced = !row.IsIsSyncedNull() && row.IsSynced;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
			m_parentCompany = parentCompany;
			m_statistics.Clear();
			// Going through Provider lets a Group that was made without a provider fall back to
			// the requesting user's. The query is scoped by both group ID and company ID.
			dsStatistic ds = Provider(RequestingUser).StatisticGetListByGroupID(RequestingUser.UserID, m_groupID, parentCompany.CompanyID);
			foreach (dsStatistic.StatisticRow statRow in ds.Statistic)
			{
				Statistic stat = new Statistic();
				stat.FillForList(RequestingUser, statRow, parentCompany);
				m_statistics.Add(stat);
			}
		}

		/// <summary>
		/// The requesting user's provider is taken only when none is set yet, and then kept. Later
		/// calls from a different user go on using this first provider.
		/// </summary>
		private IDataProvider Provider(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			return this.myDataProvider;
		}

		public int SetGroupEnableWebAccess(User RequestingUser, bool EnableWebAccess)
		{
			// The field is assigned before the write, so the object holds the new value whatever
			// the provider call returns. The provider's int result is passed back unchanged.
			m_enableWebAccess = EnableWebAccess;
			return Provider(RequestingUser).SetGroupEnableWebAccess(RequestingUser.UserID, m_groupID, EnableWebAccess);
		}

		public int SetGroupWebID(User RequestingUser, long WebID)
		{
			m_groupWebID = WebID;
			return Provider(RequestingUser).SetGroupWebID(RequestingUser.UserID, m_groupID, WebID);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			m_isSynced = issynced;
			Provider(RequestingUser).SetGroupIsSyncedFlag(RequestingUser.UserID, m_groupID, issynced);
		}
	}

	public class Groups : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Groups() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads every group of the company, public and user-customized, with their statistics.
		/// </summary>
		public void LoadAllGroups(User RequestingUser, Company parentCompany)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsGroup ds = myDataProvider.GroupGetListAllByCompany(RequestingUser.UserID, parentCompany.CompanyID);
			foreach (dsGroup.GroupRow row in ds.Group)
			{
				Group group = new Group();
				group.myDataProvider = this.myDataProvider;
				group.Fill(RequestingUser, row, parentCompany);
				this.InnerList.Add(group);
			}
		}

		/// <summary>
		/// The group with the given ID, or null.
		/// </summary>
		public Group Find(long GroupID)
		{
			// This is a linear scan; if two groups share an ID, the first loaded wins.
			foreach (Group curr in this.InnerList)
			{
				if (curr.GroupID == GroupID)
					return curr;
			}
			return null;
		}
	}
}
