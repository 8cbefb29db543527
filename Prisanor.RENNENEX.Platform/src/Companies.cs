using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// A list of companies, with lookups across them by ID, by a post's or statistic's web ID and
	/// of a statistic by ID.
	/// </summary>
	public class Companies : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Companies() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		/// <summary>
		/// Loads the companies of the account that the filter lets through.
		/// </summary>
		public void Load(User RequestingUser, long AccountID, ProjectConstants.ShowFilterType ShowFilter)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCompany ds = myDataProvider.CompanyGetListByAccountID(RequestingUser.UserID, AccountID, ShowFilter);
			foreach (dsCompany.CompanyRow row in ds.Company)
			{
				Company comp = new Company();
				comp.myDataProvider = this.myDataProvider;
				comp.Fill(row);
				this.InnerList.Add(comp);
			}
		}

		/// <summary>
		/// Loads, with their calendars, the active companies of the account that a queue item of
		/// the calculation queue recalculates (all of them, or those holding a statistic it lists).
		/// </summary>
		public void LoadForSystemUser(User RequestingUser, long AccountID, long QueueID)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCompany ds = myDataProvider.CompanyGetListForSystemUser(RequestingUser.UserID, AccountID, QueueID);
			foreach (dsCompany.CompanyRow row in ds.Company)
			{
				Company comp = new Company();
				comp.myDataProvider = this.myDataProvider;
				comp.Fill(row);
				comp.Calendars.Load(RequestingUser, comp);
				this.InnerList.Add(comp);
			}
		}

		/// <summary>
		/// The company with the given ID, or null.
		/// </summary>
		public Company Find(long CompanyID)
		{
			foreach (Company curr in this.InnerList)
			{
				if (curr.CompanyID == CompanyID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The company one of whose posts has the given web ID, or null.
		/// </summary>
		public Company FindByPostWebID(long PostWebID)
		{
			foreach (Company curr in this.InnerList)
			{
				if (curr.PostsAll.FindByWebID(PostWebID) != null)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The company one of whose statistics has the given web ID, or null.
		/// </summary>
		public Company FindByStatisticWebID(long StatisticWebID)
		{
			foreach (Company curr in this.InnerList)
			{
				if (curr.StatisticsAll.FindByWebID(StatisticWebID) != null)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The statistic with the given ID in any of the companies, or null.
		/// </summary>
		public Statistic FindStatByID(long StatisticID)
		{
			foreach (Company curr in this.InnerList)
			{
				Statistic stat = curr.StatisticsAll.FindByID(StatisticID);
				if (stat != null)
					return stat;
			}
			return null;
		}

		/// <summary>
		/// As FindStatByID, looking only in the companies enabled for the web.
		/// </summary>
		public Statistic FindStatByIDForWebEnabledCompanies(long StatisticID)
		{
			foreach (Company curr in this.InnerList)
			{
				if (!curr.EnableWebAccess)
					continue;
				Statistic stat = curr.StatisticsAll.FindByID(StatisticID);
				if (stat != null)
					return stat;
			}
			return null;
		}
	}
}
