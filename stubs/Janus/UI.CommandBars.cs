// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.UI.CommandBars:
// a context menu whose commands are menu items that raise CommandClick; the command manager and
// rebars are empty holders.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.CommandBars
{
	public enum CommandType { Command }

	public class UICommand
	{
		public UICommand(string key, string text, CommandType commandType)
		{
			Key = key;
			Text = text;
		}

		public string Key { get; }
		public string Text { get; }
	}

	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(UICommand command) { Command = command; }

		public UICommand Command { get; }
	}

	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	public class UIContextMenu : ContextMenuStrip
	{
		public UIContextMenu()
		{
			Commands = new JanusCollection<UICommand>(command => Items.Add(command.Text, null, delegate { CommandClick?.Invoke(this, new CommandEventArgs(command)); }));
		}

		public JanusCollection<UICommand> Commands { get; }

		public event CommandEventHandler CommandClick;
	}

	public class UICommandManager : Component
	{
		public UICommandManager(IContainer container) { container.Add(this); }
	}

	public class UIRebar : Panel
	{
	}
}
