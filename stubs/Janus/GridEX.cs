// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.GridEX:
// the grid is a DataGridView bound to a list or a DataTable through the columns of its root table.
// A click on an editable check-box cell raises CellValueChanged while the bound item still holds
// the old value, then writes the new value into the item, unless the handler reset the list.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualStyleManager = Janus.Windows.Common.VisualStyleManager;

namespace Janus.Windows.GridEX
{
	public enum InheritableBoolean { Default, True, False }
	public enum ColumnType { Text, CheckBox }
	public enum EditType { NoEdit, CheckBox }
	// Values as System.Windows.Forms.DataGridViewAutoSizeColumnMode.
	public enum ColumnAutoSizeMode { Header = 2, DataWidth = 4, DisplayHeaderAndAllCells = 6 }
	public enum CheckBoxAlignment { Center }
	public enum HideSelection { HighlightInactive }
	public enum CellSelectionMode { MultipleCell }
	public enum FocusStyle { ItemFocus, Solid }
	public enum Office2007ColorScheme { Custom }
	public enum VisualStyle { Office2007 }
	public enum NumericEditFormatMask { General }
	public enum NumericEditNullBehavior { AllowDBNull }
	public enum NumericEditValueType { Int32 }
	public enum TextAlignment { Near }

	/// <summary>
	/// These arguments carry nothing, unlike Janus, whose arguments name the column or row acted
	/// on.
	/// </summary>
	public class ColumnActionEventArgs : EventArgs { }
	public class RowActionEventArgs : EventArgs { }
	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
	public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);

	public class GridEXColumn
	{
		public GridEXColumn(string key) { Key = key; }

		public GridEXColumn(string key, ColumnType columnType, EditType editType) : this(key)
		{
			ColumnType = columnType;
			EditType = editType;
		}

		public string Key { get; }
		public ColumnType ColumnType { get; }
		public EditType EditType { get; set; }
		public string Caption { get; set; }
		public bool Visible { get; set; } = true;
		public int Width { get; set; }
		public bool WordWrap { get; set; }
		public ColumnAutoSizeMode AutoSizeMode { get; set; } = ColumnAutoSizeMode.DisplayHeaderAndAllCells;
		/// <summary>
		/// Selectable, MinLines, MaxLines, CheckBoxAlignment and CheckBoxTriState are only held:
		/// nothing in this stub reads them, whereas Janus uses them to lay out and edit cells.
		/// </summary>
		public bool Selectable { get; set; }
		public int MinLines { get; set; }
		public int MaxLines { get; set; }
		public CheckBoxAlignment CheckBoxAlignment { get; set; }
		public bool CheckBoxTriState { get; set; }
		public object CheckBoxTrueValue { get; set; } = true;
		public object CheckBoxFalseValue { get; set; } = false;
	}

	public class GridEXTable
	{
		public List<GridEXColumn> Columns { get; } = new List<GridEXColumn>();
		public string Caption { get; set; }
		public InheritableBoolean AllowEdit { get; set; }
		public InheritableBoolean ColumnHeaders { get; set; }
		public InheritableBoolean RowHeaders { get; set; }
		public InheritableBoolean TableHeader { get; set; }
	}

	public class GridEXRow
	{
		internal GridEXRow(object dataRow) { DataRow = dataRow; }

		/// <summary>The bound item of the row (a DataRowView for a DataTable).</summary>
		public object DataRow { get; }
	}

	public class GridEX : DataGridView
	{
		private GridEXTable m_rootTable;
		private IBindingList m_boundList;
		private int m_listResets;

		public GridEX()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			ReadOnly = true;
			RowHeadersVisible = false;
			MultiSelect = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		public InheritableBoolean AllowEdit { get; set; }
		/// <summary>
		/// From here through VisualStyleManager the properties are only held and change nothing in
		/// this stub, whereas Janus applies them to the grid.
		/// </summary>
		public bool AllowCardSizing { get; set; }
		public bool AllowColumnDrag { get; set; }
		public bool AlternatingColors { get; set; }
		public CellSelectionMode CellSelectionMode { get; set; }
		public bool ColumnAutoResize { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public FocusStyle FocusStyle { get; set; }
		public bool GroupByBoxVisible { get; set; }
		public HideSelection HideSelection { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public InheritableBoolean TableHeaders { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		public new event ColumnActionEventHandler CellValueChanged;
		public event RowActionEventHandler RowDoubleClick;

		/// <summary>
		/// Setting the root table makes the grid's columns from its columns; each column shows
		/// the item property or DataTable column named by its key.
		/// </summary>
		public GridEXTable RootTable
		{
			get { return m_rootTable; }
			set
			{
				m_rootTable = value;
				Columns.Clear();
				if (value == null) return;
				ColumnHeadersVisible = value.ColumnHeaders != InheritableBoolean.False;
				RowHeadersVisible = value.RowHeaders == InheritableBoolean.True;
				// The grid's columns are copied once, here, unlike Janus, whose root table columns
				// stay live: a column added to the table later shows only when RootTable is set
				// again.
				foreach (GridEXColumn column in value.Columns)
				{
					DataGridViewColumn gridColumn = column.ColumnType == ColumnType.CheckBox ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
					gridColumn.Name = gridColumn.DataPropertyName = column.Key;
					gridColumn.HeaderText = column.Caption;
					gridColumn.Visible = column.Visible;
					if (column.Width > 0) gridColumn.Width = column.Width;
					if (column.WordWrap) gridColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
					Columns.Add(gridColumn);
				}
			}
		}

		public new GridEXRow CurrentRow => base.CurrentRow == null ? null : new GridEXRow(base.CurrentRow.DataBoundItem);

		/// <summary>The index of the current row; setting it makes that row current.</summary>
		public int Row
		{
			get { return CurrentCellAddress.Y; }
			set
			{
				foreach (DataGridViewCell cell in Rows[value].Cells)
					if (cell.Visible)
					{
						CurrentCell = cell;
						break;
					}
			}
		}

		public void MoveLast()
		{
			if (RowCount > 0) Row = RowCount - 1;
		}

		/// <summary>
		/// includePartial is ignored. The result is the last row that is not hidden, even one
		/// scrolled out of view, not the last row on screen as in Janus.
		/// </summary>
		public int LastVisibleRow(bool includePartial)
		{
			return Rows.GetLastRow(DataGridViewElementStates.Visible);
		}

		public void AutoSizeColumns()
		{
			for (int i = 0; i < Columns.Count; i++)
				if (Columns[i].Visible) AutoResizeColumn(i, (DataGridViewAutoSizeColumnMode)m_rootTable.Columns[i].AutoSizeMode);
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			if (m_boundList != null) m_boundList.ListChanged -= BoundListChanged;
			m_boundList = DataSource as IBindingList;
			if (m_boundList != null) m_boundList.ListChanged += BoundListChanged;
			base.OnDataSourceChanged(e);
		}

		private void BoundListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.Reset) m_listResets++;
		}

		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			base.OnCellClick(e);
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || m_rootTable == null) return;
			GridEXColumn column = m_rootTable.Columns[e.ColumnIndex];
			InheritableBoolean allowEdit = m_rootTable.AllowEdit == InheritableBoolean.Default ? AllowEdit : m_rootTable.AllowEdit;
			object item = Rows[e.RowIndex].DataBoundItem;
			if (column.EditType != EditType.CheckBox || allowEdit == InheritableBoolean.False || item == null) return;

			PropertyDescriptor property = TypeDescriptor.GetProperties(item)[column.Key];
			object value = Equals(property.GetValue(item), column.CheckBoxTrueValue) ? column.CheckBoxFalseValue : column.CheckBoxTrueValue;
			int resets = m_listResets;
			CellValueChanged?.Invoke(this, new ColumnActionEventArgs());
			if (resets == m_listResets) property.SetValue(item, value);
			Refresh();
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0) RowDoubleClick?.Invoke(this, new RowActionEventArgs());
		}
	}
}
