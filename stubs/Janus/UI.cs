// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.UI:
// the enums the controls in Janus.Windows.EditControls and Janus.Windows.UI.Dock take.
namespace Janus.Windows.UI
{
	public enum Office2007ColorScheme { Custom }
	public enum InheritableBoolean { False }
}
