// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.CalendarCombo:
// the calendar combo is a DateTimePicker; its drop-down calendar and colours are plain properties.
using System;
using System.Drawing;
using System.Windows.Forms;
using VisualStyleManager = Janus.Windows.Common.VisualStyleManager;

namespace Janus.Windows.CalendarCombo
{
	public enum Office2007ColorScheme { Custom }
	public enum VisualStyle { Office2007 }

	public class DropDownCalendar
	{
		public DateTime FirstMonth { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public VisualStyle VisualStyle { get; set; }
	}

	public class CalendarCombo : DateTimePicker
	{
		public DropDownCalendar DropDownCalendar { get; } = new DropDownCalendar();
		public string TodayButtonText { get; set; }
		public bool ShowTodayButton { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public VisualStyle VisualStyle { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }
	}
}
