// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.Ribbon:
// the form adorner holds plain properties; the status bar is a flow panel that lays out its label
// and the container that hosts a control (the progress bar).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.Ribbon
{
	public enum Office2007ColorScheme { Custom }

	public class OfficeFormAdorner : Component, ISupportInitialize
	{
		public OfficeFormAdorner(IContainer container) { container.Add(this); }

		public Form Form { get; set; }
		public string DocumentName { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class RibbonStatusBar : FlowLayoutPanel
	{
		public RibbonStatusBar() { Dock = DockStyle.Bottom; Height = 23; }
	}

	public class LabelCommand : Label
	{
		public LabelCommand() { AutoSize = true; }
	}

	public class ContainerControlCommand : Panel
	{
	}
}
