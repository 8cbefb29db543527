// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.Common:
// the visual style manager and its colour schemes, kept as plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Janus.Windows.Common
{
	public enum Office2007ColorScheme { Custom, Black }
	public enum VisualStyle { Office2007, Office2003 }

	public class JanusColorScheme
	{
		public string Name { get; set; }
		public Color HighlightTextColor { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public Color Office2007CustomColor { get; set; }
		public VisualStyle VisualStyle { get; set; }
	}

	public class VisualStyleManager : Component
	{
		public VisualStyleManager(IContainer container) { container.Add(this); }

		public List<JanusColorScheme> ColorSchemes { get; } = new List<JanusColorScheme>();
		public string DefaultColorScheme { get; set; }
	}

	/// <summary>
	/// A collection that tells its owner of every item added, so the owner can show it.
	/// </summary>
	public class JanusCollection<T> : Collection<T>
	{
		private readonly Action<T> m_added;

		public JanusCollection(Action<T> added) { m_added = added; }

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			m_added(item);
		}
	}
}
