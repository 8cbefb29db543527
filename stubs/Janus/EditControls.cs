// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.EditControls:
// each control is the plain WinForms one; the button can drop down its context menu of commands and
// the combo box's items carry a text and a value.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using VisualStyleManager = Janus.Windows.Common.VisualStyleManager;

namespace Janus.Windows.EditControls
{
	public enum BackgroundStyle { Panel }
	public enum ButtonStyle { Button }
	// Values as System.Windows.Forms.ComboBoxStyle.
	public enum ComboStyle { DropDownList = 2 }
	public enum FrameStyle { None }

	public class UIButton : Button
	{
		public ButtonStyle ButtonStyle { get; set; }
		public UIContextMenu DropDownContextMenu { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		/// <summary>
		/// Shows the drop-down context menu, if the button has one, under the button.
		/// </summary>
		public void DropDown()
		{
			if (DropDownContextMenu != null) DropDownContextMenu.Show(this, 0, Height);
		}

		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick(e);
			DropDown();
		}
	}

	public class UIComboBoxItem
	{
		public string Text { get; set; }
		public object Value { get; set; }

		public override string ToString() => Text;
	}

	public class UIComboBoxItemCollection : IEnumerable
	{
		private readonly ComboBox.ObjectCollection m_items;

		internal UIComboBoxItemCollection(ComboBox.ObjectCollection items) { m_items = items; }

		public int Count => m_items.Count;

		public UIComboBoxItem Add(string text, object value)
		{
			UIComboBoxItem item = new UIComboBoxItem { Text = text, Value = value };
			m_items.Add(item);
			return item;
		}

		public void Clear() { m_items.Clear(); }

		public IEnumerator GetEnumerator() => m_items.GetEnumerator();
	}

	public class UIComboBox : ComboBox
	{
		public UIComboBox() { Items = new UIComboBoxItemCollection(base.Items); }

		public new UIComboBoxItemCollection Items { get; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		public ComboStyle ComboStyle
		{
			get { return (ComboStyle)DropDownStyle; }
			set { DropDownStyle = (ComboBoxStyle)value; }
		}

		/// <summary>
		/// The value of the selected item; setting it selects the first item with that value, or
		/// none.
		/// </summary>
		public new object SelectedValue
		{
			get { return (SelectedItem as UIComboBoxItem)?.Value; }
			set
			{
				int index = -1;
				for (int i = base.Items.Count - 1; i >= 0; i--)
					if (Equals(((UIComboBoxItem)base.Items[i]).Value, value)) index = i;
				SelectedIndex = index;
			}
		}
	}

	public class UIGroupBox : GroupBox, ISupportInitialize
	{
		public BackgroundStyle BackgroundStyle { get; set; }
		public FrameStyle FrameStyle { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UIRadioButton : RadioButton
	{
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }
	}

	public class UICheckBox : CheckBox
	{
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }
	}

	public class UIProgressBar : ProgressBar
	{
	}
}
