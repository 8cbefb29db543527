using System;
using System.Xml;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// One value of a statistic for one period, dated at the end of that period. A null
	/// StatisticValue is a period without a value.
	/// </summary>
	public class Entry : IDatabaseConsumer
	{
		private long m_statisticID;
		private object m_statisticValue;
		private DateTime m_entryDate;
		private DateTime m_createDate;
		private Statistic.StatPeriodType m_period;
		private string m_note;
		private DateTime m_lastUpdateDate;
		private IDataProvider _dataProvider;

		public Entry()
		{
			m_note = "";
			m_createDate = DateTime.Now;
		}

		/// <summary>
		/// A value made by the program rather than typed in. The unit texts MultipleUnit and Unit that
		/// a regrouped value carries over are not kept: nothing reads them.
		/// </summary>
		public Entry(long StatisticID, object StatisticValue, DateTime EntryDate, Statistic.StatPeriodType Period, string MultipleUnit, string Unit)
			: this()
		{
			m_statisticID = StatisticID;
			m_statisticValue = StatisticValue;
			m_entryDate = EntryDate;
			m_period = Period;
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public long StatisticID { get { return m_statisticID; } set { m_statisticID = value; } }
		public object StatisticValue { get { return m_statisticValue; } set { m_statisticValue = value; } }
		public DateTime EntryDate { get { return m_entryDate; } set { m_entryDate = value; } }
		public Statistic.StatPeriodType Period { get { return m_period; } set { m_period = value; } }
		public DateTime CreateDate { get { return m_createDate; } set { m_createDate = value; } }
		public string Note { get { return m_note; } set { m_note = value; } }
		public DateTime LastUpdateDate { get { return m_lastUpdateDate; } set { m_lastUpdateDate = value; } }

		/// <summary>
		/// StatisticValue as a number; only for an entry that has a value.
		/// </summary>
		public decimal Value { get { return Convert.ToDecimal(m_statisticValue); } }

		public void Fill(dsEntry.EntryRow row)
		{
			m_statisticID = row.StatisticID;
			m_entryDate = row.EntryDate;
			m_createDate = row.CreateDate;
			m_period = (Statistic.StatPeriodType)row.Period;
			m_statisticValue = row.IsEntryValueNull() ? null : (object)row.EntryValue;
			m_note = row.IsNoteNull() ? "" : row.Note;
			m_lastUpdateDate = row.IsLastUpdateDateNull() ? DateTime.MinValue : row.LastUpdateDate;
		}

		private IDataProvider Provider(User RequestingUser)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			return this.myDataProvider;
		}

		/// <summary>
		/// Deletes the stored entry of the statistic with this entry's date and create date.
		/// </summary>
		public void Delete(User RequestingUser, Statistic stat)
		{
			Provider(RequestingUser).EntryDelete(RequestingUser.UserID, stat.StatisticID, m_entryDate, m_createDate);
		}

		/// <summary>
		/// Writes the entry for the statistic as the web copy has it, keeping its last update date.
		/// </summary>
		public void SaveForSync(User RequestingUser, Statistic stat)
		{
			Provider(RequestingUser).EntrySetForSync(RequestingUser.UserID, stat.StatisticID, m_entryDate, m_createDate, (int)m_period,
				m_statisticValue, m_note, m_lastUpdateDate);
		}

		public void SetIsSyncedFlag(User RequestingUser, bool issynced)
		{
			Provider(RequestingUser).SetEntryIsSyncedFlag(RequestingUser.UserID, m_statisticID, m_entryDate, (int)m_period, issynced);
		}

		/// <summary>
		/// Writes the entry as a Value row of the value-entry sheet: date as yyyyMMdd, value (empty
		/// when there is none) and note.
		/// </summary>
		public void ToXML(XmlTextWriter xmlTool)
		{
			xmlTool.WriteStartElement("Value");
			xmlTool.WriteAttributeString("x", m_entryDate.ToString("yyyyMMdd"));
			xmlTool.WriteAttributeString("y", m_statisticValue == null ? "" : m_statisticValue.ToString());
			xmlTool.WriteAttributeString("note", m_note);
			xmlTool.WriteEndElement();
		}
	}
}
