// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.GridEX.EditControls:
// the edit box is a TextBox; the numeric edit box is a TextBox that takes digits only.
using System.Windows.Forms;
using VisualStyleManager = Janus.Windows.Common.VisualStyleManager;

namespace Janus.Windows.GridEX.EditControls
{
	public class EditBox : TextBox
	{
		public bool HasImage { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }
	}

	public class NumericEditBox : TextBox
	{
		public int DecimalDigits { get; set; }
		public NumericEditFormatMask FormatMask { get; set; }
		public NumericEditNullBehavior NullBehavior { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public NumericEditValueType ValueType { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
			base.OnKeyPress(e);
		}
	}
}
