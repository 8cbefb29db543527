using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	public class Statistics : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Statistics() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public void Add(Statistic stat)
		{
			this.InnerList.Add(stat);
		}

		public bool Contains(Statistic stat)
		{
			return this.InnerList.Contains(stat);
		}

		/// <summary>
		/// The statistic with the given ID, or null.
		/// </summary>
		public Statistic FindByID(long StatisticID)
		{
			foreach (Statistic curr in this.InnerList)
			{
				if (curr.StatisticID == StatisticID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// The statistic with the given web ID, or null.
		/// </summary>
		public Statistic FindByWebID(long StatisticWebID)
		{
			foreach (Statistic curr in this.InnerList)
			{
				if (curr.StatisticWebID == StatisticWebID)
					return curr;
			}
			return null;
		}

		/// <summary>
		/// Loads the statistics of the company that belong to the category, the ones a SumByCategory
		/// statistic adds up.
		/// </summary>
		public void LoadSumByCategorySubStatistics(User RequestingUser, Company parentCompany, string Category)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsStatistic ds = myDataProvider.StatisticGetListByCompanyIDCategory(RequestingUser.UserID, parentCompany.CompanyID, Category);
			foreach (dsStatistic.StatisticRow row in ds.Statistic)
			{
				Statistic stat = new Statistic();
				stat.myDataProvider = this.myDataProvider;
				stat.FillPropertiesRaw(RequestingUser, row, parentCompany);
				this.Add(stat);
			}
		}
	}
}
