// A small working replacement for the Janus WinForms controls, namespace Janus.Windows.UI.Dock:
// the panel manager docks its panels on the form, a panel group shows its panels as tabs, a closed
// panel leaves its group's tabs, and activating a panel raises PanelActivated.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.Common;
using Janus.Windows.UI.Tab;

namespace Janus.Windows.UI.Dock
{
	// Values as System.Windows.Forms.DockStyle.
	public enum PanelDockStyle { Top = 1, Bottom = 2, Fill = 5 }
	public enum PanelGroupStyle { Tab }
	public enum PanelInnerAreaStyle { Flat, Complex, ContainerPanel, UseFormatStyle }
	public enum TabAlignment { Top }

	public class PanelActionEventArgs : EventArgs
	{
		public PanelActionEventArgs(UIPanelBase panel) { Panel = panel; }

		public UIPanelBase Panel { get; }
	}

	public delegate void PanelActionEventHandler(object sender, PanelActionEventArgs e);

	public class UIPanelManager : Component, ISupportInitialize
	{
		public UIPanelManager(IContainer container)
		{
			container.Add(this);
			Panels = new JanusCollection<UIPanelBase>(panel => panel.m_manager = this);
		}

		public JanusCollection<UIPanelBase> Panels { get; }
		public UIPanelBase ActivePanel { get; internal set; }
		public ContainerControl ContainerControl { get; set; }
		public bool AllowPanelDrag { get; set; }
		public bool AllowPanelDrop { get; set; }
		public bool AllowPanelResize { get; set; }
		public Office2007ColorScheme Office2007ColorScheme { get; set; }
		public VisualStyleManager VisualStyleManager { get; set; }

		public event PanelActionEventHandler PanelActivated;

		internal void OnPanelActivated(UIPanelBase panel)
		{
			ActivePanel = panel;
			PanelActivated?.Invoke(this, new PanelActionEventArgs(panel));
		}

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginPanelInfo() { }
		public void EndPanelInfo() { }

		/// <summary>
		/// Docks a panel of the manager on its container.
		/// </summary>
		public void AddDockPanelInfo(Guid id, PanelDockStyle dockStyle, Size size, bool visible)
		{
			foreach (UIPanelBase panel in Panels)
				if (panel.Id == id)
				{
					panel.Size = size;
					panel.Dock = (DockStyle)dockStyle;
				}
		}

		public void AddDockPanelInfo(Guid id, PanelGroupStyle groupStyle, PanelDockStyle dockStyle, bool visible, Size size, bool selected)
		{
			AddDockPanelInfo(id, dockStyle, size, visible);
		}

		// A panel's group is already given by UIPanelGroup.Panels; panels never float here.
		public void AddDockPanelInfo(Guid id, Guid groupId, int index, bool visible) { }
		public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool visible) { }
		public void AddFloatingPanelInfo(Guid id, PanelGroupStyle groupStyle, bool visible, Point location, Size size, bool selected) { }
	}

	public class UIPanelBase : Control, ISupportInitialize
	{
		internal UIPanelManager m_manager;
		internal UIPanelGroup m_group;
		internal TabPage m_page;
		private bool m_closed;

		public Guid Id { get; set; }
		public InheritableBoolean AutoHideButtonVisible { get; set; }
		public InheritableBoolean CaptionVisible { get; set; }
		public InheritableBoolean CloseButtonVisible { get; set; }

		internal UIPanelManager Manager => m_manager ?? m_group?.Manager;

		public bool IsActive => Manager != null && Manager.ActivePanel == this;

		public bool Closed
		{
			get { return m_closed; }
			set
			{
				m_closed = value;
				if (m_group != null) m_group.ShowTab(this);
				else Visible = !value;
			}
		}

		/// <summary>
		/// Brings the panel to the front of its group and makes it the manager's active panel.
		/// </summary>
		public void Activate()
		{
			if (m_group != null) m_group.SelectedPanel = this;
			if (Manager != null && Manager.ActivePanel != this) Manager.OnPanelActivated(this);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (m_page != null) m_page.Text = Text;
			base.OnTextChanged(e);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UIPanel : UIPanelBase
	{
		private UIPanelInnerContainer m_innerContainer;

		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		public UIPanelInnerContainer InnerContainer
		{
			get { return m_innerContainer; }
			set
			{
				m_innerContainer = value;
				value.Dock = DockStyle.Fill;
				Controls.Add(value);
			}
		}
	}

	public class UIPanelInnerContainer : Panel
	{
	}

	public class UIPanelGroup : UIPanelBase
	{
		private readonly UITab m_tabs = new UITab { Dock = DockStyle.Fill };

		public UIPanelGroup()
		{
			Controls.Add(m_tabs);
			m_tabs.SelectedIndexChanged += delegate { SelectedPanel?.Activate(); };
			Panels = new JanusCollection<UIPanelBase>(panel =>
			{
				panel.m_group = this;
				panel.m_page = new TabPage(panel.Text);
				panel.Dock = DockStyle.Fill;
				panel.m_page.Controls.Add(panel);
				ShowTab(panel);
			});
		}

		public JanusCollection<UIPanelBase> Panels { get; }
		public bool StaticGroup { get; set; }
		public PanelGroupStyle GroupStyle { get; set; }
		public TabAlignment TabAlignment { get; set; }

		public UIPanelBase SelectedPanel
		{
			get { return m_tabs.SelectedTab == null ? null : (UIPanelBase)m_tabs.SelectedTab.Controls[0]; }
			set { if (m_tabs.TabPages.Contains(value.m_page)) m_tabs.SelectedTab = value.m_page; }
		}

		/// <summary>
		/// An open panel gets its tab back at its place among the open panels and is brought to
		/// the front; a closed one loses its tab.
		/// </summary>
		internal void ShowTab(UIPanelBase panel)
		{
			if (panel.Closed)
			{
				m_tabs.TabPages.Remove(panel.m_page);
				return;
			}
			if (m_tabs.TabPages.Contains(panel.m_page)) return;
			int index = 0;
			foreach (UIPanelBase other in Panels)
			{
				if (other == panel) break;
				if (!other.Closed) index++;
			}
			m_tabs.TabPages.Insert(index, panel.m_page);
			m_tabs.SelectedTab = panel.m_page;
		}
	}
}
