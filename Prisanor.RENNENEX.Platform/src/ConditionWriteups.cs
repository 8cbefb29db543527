using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The condition write-ups of a statistic (its condition history).
	/// </summary>
	public class ConditionWriteups : CollectionBase, IDatabaseConsumer
	{
		private Statistic m_parentStatistic;
		private IDataProvider _dataProvider;

		public ConditionWriteups() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public Statistic ParentStatistic { get { return m_parentStatistic; } set { m_parentStatistic = value; } }

		public void Add(ConditionWriteup cond)
		{
			this.InnerList.Add(cond);
		}

		/// <summary>
		/// Loads the company's write-ups not yet sent to the web.
		/// </summary>
		public void LoadNotSynced(User RequestingUser, Company parentCompany)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCondition ds = myDataProvider.ConditionsLoadForSyncByCompany(RequestingUser.UserID, parentCompany.CompanyID);
			foreach (dsCondition.ConditionWriteupRow row in ds.ConditionWriteup)
			{
				ConditionWriteup cond = new ConditionWriteup();
				cond.myDataProvider = this.myDataProvider;
				cond.Fill(row, parentCompany);
				this.Add(cond);
			}
		}

		/// <summary>
		/// Reads the parent statistic's write-ups, open and closed, and writes them as one
		/// ConditionWriteupHistory element with a ConditionWriteup child each. Dates are yyyyMMdd.
		/// </summary>
		public void ToXML(XmlTextWriter xmlTool, User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsCondition ds = myDataProvider.ConditionWriteupGetListByStatisticID(RequestingUser.UserID, m_parentStatistic.StatisticID, false);
			xmlTool.WriteStartElement("ConditionWriteupHistory");
			foreach (dsCondition.ConditionWriteupRow row in ds.ConditionWriteup)
			{
				xmlTool.WriteStartElement("ConditionWriteup");
				xmlTool.WriteAttributeString("Name", row.Name);
				xmlTool.WriteAttributeString("StartDate", row.StartDate.ToString("yyyyMMdd"));
				xmlTool.WriteAttributeString("ConditionType", row.ConditionType.ToString());
				xmlTool.WriteAttributeString("Status", row.Status.ToString());
				xmlTool.WriteAttributeString("Information", row.IsInformationNull() ? "" : row.Information);
				xmlTool.WriteAttributeString("Steps", row.IsStepsNull() ? "" : row.Steps);
				xmlTool.WriteEndElement();
			}
			xmlTool.WriteEndElement();
		}
	}
}
