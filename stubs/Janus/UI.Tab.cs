// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.UI.Tab:
// the tab strip a panel group of Janus.Windows.UI.Dock shows its panels on.
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public class UITab : TabControl
	{
	}
}
