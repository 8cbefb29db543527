using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;
using Prisanor.RENNENEX.Platform;
using St = Prisanor.RENNENEX.Platform.Statistic;

namespace Prisanor.Tests.Platform
{
	//-----------------------------------------------------------------------------------------
	// In-memory stand-in for the database: an IDataProvider (a RealProxy over the interface) that
	// answers the provider calls from typed DataSet rows held here and records every call. A call
	// with no answer throws NotImplementedException, unless it returns nothing.
	// Company 1 has one calendar: weeks end on Sunday, bi-weeks on the Sunday 2000-01-09 and every
	// 14 days after, half-months on the 15th and the month end, years on 31 December.
	//-----------------------------------------------------------------------------------------
	public class PlatformWorld : RealProxy
	{
		public static readonly TimeSpan EOD = new TimeSpan(0, 23, 59, 59, 997);
		public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
		public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();
		public readonly dsStatistic Stats = new dsStatistic();
		public readonly dsEntry Entries = new dsEntry();
		public readonly User User = new User();
		public readonly Company Company = new Company();

		public PlatformWorld() : base(typeof(IDataProvider))
		{
			Stats.EnforceConstraints = false;
			dsCompany company = new dsCompany();
			Row(company.Company, "CompanyID", 1, "AccountID", 9, "CompanyName", "North");
			DsCalendar calendar = new DsCalendar();
			Row(calendar.Calendar, "CalendarID", 1, "CalendarStart", new DateTime(2000, 1, 1), "BiWeeklyFirstEndingDate", new DateTime(2000, 1, 9),
				"SemiMonthlyDay1", 15, "SemiMonthlyDay2", 31, "MonthEndingDay", 31, "YearEndingDay", 31, "YearEndingMonth", 12);
			Answers["CompanyGet"] = a => company;
			Answers["CalendarGetListByCompanyID"] = a => calendar;
			Answers["StatisticGet"] = a => Copy(Stats.Statistic, new dsStatistic(), "StatisticID = " + a[1]);
			Answers["GraphScaleSettingGet"] = a => Copy(Stats.GraphScaleSetting, new dsStatistic(), "StatisticID = " + a[1]);
			Answers["EquationGetListByStatisticID"] = a => Copy(Stats.Equation, new dsStatistic(), "StatisticID = " + a[1]);
			Answers["EquationElementGetListByEquationID"] = a => Copy(Stats.EquationElement, new dsStatistic(), "EquationID = " + a[1]);
			Answers["EntryGetListByStatisticIDDateRange"] = a => EntriesOf(a, null);
			Answers["EntryGetListByStatisticIDDateRangeByPeriod"] = a => EntriesOf(a, a[4]);
			dsUser user = new dsUser();
			User.Fill((dsUser.UserRow)Row(user.User, "UserID", 7, "LanguageID", 1));
			User.myDataProvider = Provider;
			Company.LoadWithCalendar(User, 1);
		}

		public IDataProvider Provider { get { return (IDataProvider)GetTransparentProxy(); } }

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			Calls.Add(new KeyValuePair<string, object[]>(call.MethodName, call.Args));
			Func<object[], object> answer;
			if (!Answers.TryGetValue(call.MethodName, out answer) && ((System.Reflection.MethodInfo)call.MethodBase).ReturnType != typeof(void))
				return new ReturnMessage(new NotImplementedException(call.MethodName), call);
			return new ReturnMessage(answer == null ? null : answer(call.Args), null, 0, call.LogicalCallContext, call);
		}

		/// <summary>The arguments of each call of the named provider method, in order.</summary>
		public List<object[]> CallsOf(string method)
		{
			return Calls.FindAll(c => c.Key == method).ConvertAll(c => c.Value);
		}

		/// <summary>Adds a row: every column zero, empty or 2000-01-01, then the named values.</summary>
		public static DataRow Row(DataTable table, params object[] columnValues)
		{
			DataRow row = table.NewRow();
			foreach (DataColumn c in table.Columns)
				row[c] = c.DataType == typeof(string) ? "" : c.DataType == typeof(DateTime) ? (object)new DateTime(2000, 1, 1) : Convert.ChangeType(0, c.DataType);
			for (int i = 0; i < columnValues.Length; i += 2)
				row[(string)columnValues[i]] = columnValues[i + 1] ?? DBNull.Value;
			table.Rows.Add(row);
			return row;
		}

		public void Stat(int id, St.StatGraphType graphType, St.StatPeriodType period, bool addsValues, params object[] more)
		{
			List<object> values = new List<object> { "StatisticID", id, "CompanyID", 1, "PostID", null, "Abbreviation", "S" + id, "Name", "Stat " + id,
				"GraphType", (int)graphType, "Period", (byte)period, "AddsValues", addsValues, "EntryClosedDate", null };
			values.AddRange(more);
			Row(Stats.Statistic, values.ToArray());
		}

		public void Entry(int statID, DateTime day, St.StatPeriodType period, decimal value)
		{
			Row(Entries.Entry, "StatisticID", statID, "EntryDate", day + EOD, "Period", (byte)period, "EntryValue", value);
		}

		/// <summary>
		/// An equation of the statistic from 2000-01-01 (or the date given first). Elements: an int is a
		/// statistic ID, int[] a statistic ID and its periods prior, a string an operator or number.
		/// </summary>
		public void Equation(int statID, int equationID, params object[] elements)
		{
			int first = elements[0] is DateTime ? 1 : 0;
			Row(Stats.Equation, "EquationID", equationID, "StatisticID", statID, "StartDate", first == 1 ? elements[0] : new DateTime(2000, 1, 1));
			for (int i = first; i < elements.Length; i++)
			{
				int[] stat = elements[i] as int[] ?? (elements[i] is int ? new[] { (int)elements[i], 0 } : null);
				Row(Stats.EquationElement, "EquationID", equationID, "Sequence", (short)i, "StatisticID", stat == null ? null : (object)stat[0],
					"PeriodsPrior", stat == null ? 0 : stat[1], "Operator", elements[i] as string);
			}
		}

		public Statistic Load(long statID)
		{
			Statistic stat = new Statistic();
			stat.Load(User, statID, Company);
			return stat;
		}

		private static T Copy<T>(DataTable from, T to, string filter) where T : DataSet
		{
			to.EnforceConstraints = false;
			foreach (DataRow row in from.Select(filter))
				to.Tables[from.TableName].ImportRow(row);
			return to;
		}

		private dsEntry EntriesOf(object[] a, object period)
		{
			dsEntry result = new dsEntry();
			foreach (dsEntry.EntryRow row in Entries.Entry)
				if (row.StatisticID == (long)a[1] && row.EntryDate >= (DateTime)a[2] && row.EntryDate <= (DateTime)a[3] && (period == null || row.Period == (int)period))
					result.Entry.ImportRow(row);
			return result;
		}
	}
}
