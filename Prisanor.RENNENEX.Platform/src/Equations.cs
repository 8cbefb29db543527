using System;
using System.Collections;
using System.Xml.Serialization;
using Prisanor.RENNENEX.Common;
using Prisanor.RENNENEX.DataAccess;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The formulas of an Equation statistic, each in force from its StartDate until the next one
	/// starts.
	/// </summary>
	public class Equations : CollectionBase, IDatabaseConsumer
	{
		private IDataProvider _dataProvider;

		public Equations() {}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public void Add(Equation eq)
		{
			this.InnerList.Add(eq);
		}

		/// <summary>
		/// Loads the statistic's equations in start-date order with their elements. An equation ends
		/// 3 ms before the next one starts; the last has no end. Each statistic named in the elements
		/// is loaded once, raw (without its own equations), so a circular formula does not recurse.
		/// </summary>
		public void Load(User RequestingUser, Statistic ParentStatistic)
		{
			this.Clear();
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			dsStatistic ds = myDataProvider.EquationGetListByStatisticID(RequestingUser.UserID, ParentStatistic.StatisticID);
			Hashtable elementStatistics = new Hashtable();
			Equation previous = null;
			foreach (dsStatistic.EquationRow row in ds.Equation.Select("", "StartDate"))
			{
				Equation eq = new Equation();
				eq.myDataProvider = this.myDataProvider;
				eq.Fill(RequestingUser, row, ParentStatistic, elementStatistics);
				if (previous != null)
					previous.EndDate = eq.StartDate.AddMilliseconds(-3);
				this.Add(eq);
				previous = eq;
			}
		}

		/// <summary>
		/// The equations in force at some time between StartDate and EndDate.
		/// </summary>
		public Equations GetEquationsInDateRange(DateTime StartDate, DateTime EndDate)
		{
			Equations result = new Equations();
			result.myDataProvider = this.myDataProvider;
			foreach (Equation eq in this.InnerList)
			{
				if (eq.StartDate <= EndDate && eq.EndDate >= StartDate)
					result.Add(eq);
			}
			return result;
		}

		public void Save(User RequestingUser, Statistic ParentStatistic)
		{
			if (this.myDataProvider == null)
				this.myDataProvider = RequestingUser.myDataProvider;
			foreach (Equation eq in this.InnerList)
			{
				eq.myDataProvider = this.myDataProvider;
				eq.Save(RequestingUser, ParentStatistic);
			}
		}
	}

	public class Equation : IDatabaseConsumer
	{
		private long m_equationID;
		private DateTime m_startDate;
		private DateTime m_endDate;
		private Statistic m_parentStatistic;
		private EquationElements m_elements;
		private IDataProvider _dataProvider;

		public Equation()
		{
			m_startDate = ProjectConstants.SQL_SERVER_MINIMUM_DATE;
			m_endDate = ProjectConstants.SQL_SERVER_MAXIMUM_DATE;
			m_elements = new EquationElements();
		}

		[XmlIgnore]
		public IDataProvider myDataProvider { get { return _dataProvider; } set { _dataProvider = value; } }

		public DateTime StartDate { get { return m_startDate; } }
		public DateTime EndDate { get { return m_endDate; } set { m_endDate = value; } }
		public Statistic ParentStatistic { get { return m_parentStatistic; } }

		/// <summary>
		/// The formula in infix order, as entered.
		/// </summary>
		public EquationElements Elements { get { return m_elements; } }

		/// <summary>
		/// Fills the equation from its row and loads its elements in sequence order. Statistics
		/// already in elementStatistics (by ID) are reused; new ones are added to it.
		/// </summary>
		public void Fill(User RequestingUser, dsStatistic.EquationRow row, Statistic parentStatistic, Hashtable elementStatistics)
		{
			m_equationID = row.EquationID;
			m_startDate = row.StartDate;
			m_parentStatistic = parentStatistic;
			m_elements.Clear();
			dsStatistic ds = myDataProvider.EquationElementGetListByEquationID(RequestingUser.UserID, m_equationID);
			foreach (dsStatistic.EquationElementRow elementRow in ds.EquationElement.Select("", "Sequence"))
			{
				EquationElement el = new EquationElement();
				el.PeriodsPrior = elementRow.IsPeriodsPriorNull() ? 0 : elementRow.PeriodsPrior;
				el.Operator = elementRow.IsOperatorNull() ? "" : elementRow.Operator;
				if (!elementRow.IsStatisticIDNull() && elementRow.StatisticID > 0)
				{
					Statistic stat = (Statistic)elementStatistics[elementRow.StatisticID];
					if (stat == null)
					{
						stat = new Statistic();
						stat.myDataProvider = this.myDataProvider;
						stat.LoadRaw(RequestingUser, elementRow.StatisticID, parentStatistic.ParentCompany);
						elementStatistics[elementRow.StatisticID] = stat;
					}
					el.Statistic = stat;
				}
				m_elements.Add(el);
			}
		}

		/// <summary>
		/// Writes the equation and then its elements, numbered from 1 in list order, in place of
		/// the stored ones.
		/// </summary>
		public void Save(User RequestingUser, Statistic parentStatistic)
		{
			m_equationID = myDataProvider.EquationSet(RequestingUser.UserID, m_equationID, parentStatistic.StatisticID, m_startDate);
			myDataProvider.EquationElementClear(RequestingUser.UserID, m_equationID);
			int sequence = 1;
			foreach (EquationElement el in m_elements)
			{
				myDataProvider.EquationElementSet(RequestingUser.UserID, m_equationID, sequence++,
					el.IsStatistic() ? el.Statistic.StatisticID : 0, el.PeriodsPrior, el.Operator);
			}
		}

		/// <summary>
		/// One token of a formula: a statistic (looked up PeriodsPrior periods back), or in Operator
		/// a number, an operator + - * / or a parenthesis.
		/// </summary>
		public class EquationElement
		{
			private Statistic m_statistic;
			private int m_periodsPrior;
			private string m_operator;

			public EquationElement()
			{
				m_operator = "";
			}

			public Statistic Statistic { get { return m_statistic; } set { m_statistic = value; } }
			public int PeriodsPrior { get { return m_periodsPrior; } set { m_periodsPrior = value; } }
			public string Operator { get { return m_operator; } set { m_operator = value; } }

			public bool IsStatistic()
			{
				return m_statistic != null;
			}
		}
	}

	/// <summary>
	/// The elements of a formula in infix order.
	/// </summary>
	public class EquationElements : CollectionBase
	{
		public EquationElements() {}

		public void Add(Equation.EquationElement el)
		{
			this.InnerList.Add(el);
		}

		private static bool IsOperand(Equation.EquationElement el)
		{
			return el.IsStatistic() || Utilities.IsNumeric(el.Operator);
		}

		private static int Precedence(string op)
		{
			if (op == "*" || op == "/")
				return 2;
			if (op == "+" || op == "-")
				return 1;
			return 0;
		}

		/// <summary>
		/// True when the elements form a complete formula: operands and operators alternate,
		/// starting and ending with an operand, and parentheses match.
		/// </summary>
		public bool Validate()
		{
			bool expectOperand = true;
			int depth = 0;
			foreach (Equation.EquationElement el in this.InnerList)
			{
				if (expectOperand)
				{
					if (el.Operator == "(" && !el.IsStatistic())
						depth++;
					else if (IsOperand(el))
						expectOperand = false;
					else
						return false;
				}
				else if (el.Operator == ")" && depth > 0)
					depth--;
				else if (!el.IsStatistic() && Utilities.IsOperator(el.Operator))
					expectOperand = true;
				else
					return false;
			}
			return !expectOperand && depth == 0;
		}

		/// <summary>
		/// The formula in postfix order (operators after their operands, * and / before + and -,
		/// left to right otherwise), pushed onto the stack first element first.
		/// </summary>
		public EquationElementStack ToPostFix()
		{
			EquationElementStack output = new EquationElementStack();
			Stack operators = new Stack();
			foreach (Equation.EquationElement el in this.InnerList)
			{
				if (IsOperand(el))
					output.Push(el);
				else if (el.Operator == "(")
					operators.Push(el);
				else if (el.Operator == ")")
				{
					while (((Equation.EquationElement)operators.Peek()).Operator != "(")
						output.Push(operators.Pop());
					operators.Pop();
				}
				else
				{
					while (operators.Count > 0 && Precedence(((Equation.EquationElement)operators.Peek()).Operator) >= Precedence(el.Operator))
						output.Push(operators.Pop());
					operators.Push(el);
				}
			}
			while (operators.Count > 0)
				output.Push(operators.Pop());
			return output;
		}
	}

	/// <summary>
	/// A formula in postfix order, the first element at the bottom.
	/// </summary>
	public class EquationElementStack : Stack
	{
		public EquationElementStack() {}

		/// <summary>
		/// The elements in the order they were pushed, for evaluation from first to last.
		/// </summary>
		public Equation.EquationElement[] ToPostFixArray()
		{
			object[] items = this.ToArray();
			Equation.EquationElement[] result = new Equation.EquationElement[items.Length];
			for (int i = 0; i < items.Length; i++)
				result[items.Length - 1 - i] = (Equation.EquationElement)items[i];
			return result;
		}
	}
}
