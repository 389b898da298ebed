// Stand-in for the commercial UI library's toolbars manager (Infragistics.Win.UltraWinToolbars), built on
// Windows Forms MenuStrip/ToolStrip/ContextMenuStrip. A tool in the manager's Tools is the root of its key;
// instances of that key on toolbars and menus share its SharedProps and its Checked state.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }
	public enum GrabHandleStyle { Default, None, Hidden, Standard }
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003 }
	public enum StateButtonMenuDisplayStyle { Default, DisplayToolImage, DisplayCheckmark }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void ToolbarModifiedEventHandler(object sender, ToolbarModifiedEventArgs e);
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
	public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

	public class ToolClickEventArgs : EventArgs
	{
		private readonly ToolBase tool;
		public ToolClickEventArgs(ToolBase tool) { this.tool = tool; }
		public ToolBase Tool { get { return tool; } }
	}

	public class BeforeToolDropdownEventArgs : CancelEventArgs
	{
		private readonly ToolBase tool;
		public BeforeToolDropdownEventArgs(ToolBase tool) { this.tool = tool; }
		public ToolBase Tool { get { return tool; } }
	}

	public class ToolbarModifiedEventArgs : EventArgs { }
	public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs { }

	public class OptionSet : KeyedSubObjectBase
	{
		public OptionSet(string key) { Key = key; }
		public bool AllowAllUp { get; set; } = true;
	}

	public class OptionSetsCollection : KeyedSubObjectsCollectionBase<OptionSet>
	{
		public void Add(OptionSet optionSet) { List.Add(optionSet); }
	}

	public class ToolAppearances
	{
		internal ToolBase Owner;
		private Appearance appearance, appearanceOnMenu;
		public Appearance Appearance { get { return appearance; } set { appearance = value; Owner.Changed(); } }
		public Appearance AppearanceOnMenu { get { return appearanceOnMenu; } set { appearanceOnMenu = value; Owner.Changed(); } }
	}

	/// <summary>Properties shared by every instance of a tool key.</summary>
	public class SharedProps
	{
		private readonly ToolBase owner;
		private string caption = "";
		private bool enabled = true, visible = true;
		private Shortcut shortcut;
		private readonly ToolAppearances appearancesSmall = new ToolAppearances();
		internal SharedProps(ToolBase owner) { this.owner = owner; appearancesSmall.Owner = owner; }
		public string Caption { get { return caption; } set { caption = value ?? ""; owner.Changed(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; owner.Changed(); } }
		public bool Visible { get { return visible; } set { visible = value; owner.Changed(); } }
		public Shortcut Shortcut { get { return shortcut; } set { shortcut = value; owner.Changed(); } }
		public ToolAppearances AppearancesSmall { get { return appearancesSmall; } }
	}

	/// <summary>Properties of one instance of a tool on a toolbar or menu.</summary>
	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public DefaultableBoolean Visible { get; set; }
	}

	public abstract class ToolBase : KeyedSubObjectBase
	{
		internal ToolsCollection Collection;
		private readonly SharedProps sharedProps;
		private readonly InstanceProps instanceProps = new InstanceProps();

		protected ToolBase(string key) { Key = key; sharedProps = new SharedProps(this); }

		internal UltraToolbarsManager Manager { get { return Collection == null ? null : Collection.Manager; } }

		/// <summary>The tool of the same key in the manager's Tools (this tool when there is none).</summary>
		internal ToolBase Root
		{
			get
			{
				UltraToolbarsManager m = Manager;
				ToolBase root = m == null ? null : m.Tools.Find(Key);
				return root == null || root.GetType() != GetType() ? this : root;
			}
		}

		public SharedProps SharedProps { get { return Root.sharedProps; } }
		public InstanceProps InstanceProps { get { return instanceProps; } }

		internal void Changed()
		{
			UltraToolbarsManager m = Manager;
			if (m != null)
				m.Sync();
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	public class StateButtonTool : ToolBase
	{
		private bool isChecked;

		public StateButtonTool(string key, string optionSetKey) : base(key) { OptionSetKey = optionSetKey; }

		public string OptionSetKey { get; set; }
		/// <summary>
		/// MenuDisplayStyle is stored but never read in this stub: a checked tool on a menu always
		/// shows a check mark, whereas the library can show the tool's image instead when
		/// DisplayToolImage is chosen.
		/// </summary>
		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

		/// <summary>Shared by every instance of the key; checking one of an option set unchecks the others.</summary>
		public bool Checked
		{
			get { return ((StateButtonTool)Root).isChecked; }
			set
			{
				StateButtonTool root = (StateButtonTool)Root;
				bool raise = value && !root.isChecked;
				root.isChecked = value;
				UltraToolbarsManager m = Manager;
				if (value && m != null && !string.IsNullOrEmpty(OptionSetKey))
				{
					foreach (ToolBase t in m.AllRoots())
					{
						StateButtonTool other = t as StateButtonTool;
						if (other != null && other != root && other.OptionSetKey == OptionSetKey)
							other.isChecked = false;
					}
				}
				Changed();
				// Checking a tool, by a click or by code, raises its ToolClick.
				if (raise && m != null)
					m.RaiseToolClick(this);
			}
		}

		/// <summary>True when the click checked the tool (its ToolClick is raised then).</summary>
		internal bool Click()
		{
			UltraToolbarsManager m = Manager;
			OptionSet set = m == null || string.IsNullOrEmpty(OptionSetKey) ? null : m.OptionSets.Find(OptionSetKey);
			bool was = Checked;
			if (!was || set == null || set.AllowAllUp)
				Checked = !was;
			return !was && m != null;
		}
	}

	public class PopupMenuTool : ToolBase
	{
		private readonly ToolsCollection tools;

		public PopupMenuTool(string key) : base(key) { tools = new ToolsCollection(this); }

		/// <summary>The tools of the menu (those of the root of this key).</summary>
		public ToolsCollection Tools { get { return ((PopupMenuTool)Root).tools; } }

		public void ShowPopup(Point location, Control owner)
		{
			UltraToolbarsManager m = Manager;
			if (m != null)
				m.ShowPopup(this, location);
		}
	}

	public class ToolsCollection : KeyedSubObjectsCollectionBase<ToolBase>
	{
		private readonly object owner;
		internal ToolsCollection(object owner) { this.owner = owner; }

		internal UltraToolbarsManager Manager
		{
			get
			{
				if (owner is UltraToolbarsManager)
					return (UltraToolbarsManager)owner;
				if (owner is UltraToolbar)
					return ((UltraToolbar)owner).Manager;
				return ((ToolBase)owner).Manager;
			}
		}

		public ToolBase Add(ToolBase tool)
		{
			if (owner is UltraToolbarsManager && Exists(tool.Key))
				throw new ArgumentException("A tool with this key already exists: " + tool.Key);
			tool.Collection = this;
			List.Add(tool);
			if (Manager != null)
				Manager.Sync();
			return tool;
		}

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase t in tools)
				Add(t);
		}
	}

	public class ToolbarSettings
	{
		/// <summary>
		/// The stub reads only two of these settings: GrabHandleStyle, where only Hidden hides the
		/// grip, and DockedAppearance's back colour. The Allow values and FillEntireRow change
		/// nothing here, while the library applies them to customizing, docking, floating and
		/// hiding the toolbar.
		/// </summary>
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public GrabHandleStyle GrabHandleStyle { get; set; }
		public Appearance DockedAppearance { get; set; }
	}

	public class UltraToolbar : KeyedSubObjectBase
	{
		internal UltraToolbarsManager Manager;
		private readonly ToolsCollection tools;
		private readonly ToolbarSettings settings = new ToolbarSettings();

		public UltraToolbar(string key) { Key = key; tools = new ToolsCollection(this); }

		public ToolsCollection Tools { get { return tools; } }
		public ToolbarSettings Settings { get { return settings; } }
		public DockedPosition DockedPosition { get; set; }
		/// <summary>
		/// DockedRow and DockedColumn are never read in this stub: the strips of a dock area are
		/// laid out in the order of the manager's Toolbars, whereas the library places each toolbar
		/// by its row and column.
		/// </summary>
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public bool IsMainMenuBar { get; set; }
		public bool ShowInToolbarList { get; set; }
		public string Text { get; set; }
	}

	public class ToolbarsCollection : KeyedSubObjectsCollectionBase<UltraToolbar>
	{
		private readonly UltraToolbarsManager manager;
		internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar t in toolbars)
			{
				t.Manager = manager;
				List.Add(t);
			}
		}
	}

	/// <summary>The area at one side of the form (or of any container) that shows the toolbars docked there.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition dockedPosition;
		private UltraToolbarsManager manager;

		public UltraToolbarsDockArea()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set
			{
				dockedPosition = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
					: value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return manager; }
			set
			{
				manager = value;
				manager.DockAreas.Add(this);
				if (manager.Initialized)
					Build();
			}
		}

		/// <summary>One strip per toolbar docked here: a MenuStrip for the main menu bar, else a ToolStrip.</summary>
		internal void Build()
		{
			Controls.Clear();
			int size = 0;
			foreach (UltraToolbar bar in manager.Toolbars)
			{
				if (bar.DockedPosition != dockedPosition)
					continue;
				ToolStrip strip = bar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				if (bar.Settings.GrabHandleStyle == GrabHandleStyle.Hidden)
					strip.GripStyle = ToolStripGripStyle.Hidden;
				if (bar.Settings.DockedAppearance != null && !bar.Settings.DockedAppearance.BackColor.IsEmpty)
				{
					// Mono paints a transparent ToolStrip black: the strip shows the dock area's parent colour instead.
					strip.RenderMode = ToolStripRenderMode.System;
					strip.BackColor = bar.Settings.DockedAppearance.BackColor.A < 255 ? SystemColors.Control : bar.Settings.DockedAppearance.BackColor;
					BackColor = Color.Transparent;
				}
				strip.Dock = dockedPosition == DockedPosition.Left || dockedPosition == DockedPosition.Right ? DockStyle.Left : DockStyle.Top;
				manager.Fill(strip.Items, bar.Tools, bar.IsMainMenuBar);
				Controls.Add(strip);
				strip.BringToFront();
				size += Dock == DockStyle.Top || Dock == DockStyle.Bottom ? strip.Height : strip.Width;
			}
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
				Height = size;
			else
				Width = size;
		}
	}

	/// <summary>
	/// Holds the tools, shows the toolbars in its dock areas, opens popup menus, and raises ToolClick for a click on
	/// a tool or for a tool's shortcut pressed in the form.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly ToolsCollection tools;
		private readonly ToolbarsCollection toolbars;
		private readonly OptionSetsCollection optionSets = new OptionSetsCollection();
		internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();
		internal bool Initialized;
		private ContextMenuStrip popup;
		private Control dockWithinContainer;
		private bool syncing;

		public event ToolClickEventHandler ToolClick;
		/// <summary>
		/// ToolbarModified, PropertyChanged and BeforeDisplayCustomizeDialog are never raised in
		/// this stub, which has no toolbar customizing. The library raises ToolbarModified when the
		/// user changes a toolbar and BeforeDisplayCustomizeDialog before it shows its customize
		/// dialog.
		/// </summary>
		public event ToolbarModifiedEventHandler ToolbarModified;
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;
		public event PropertyChangedEventHandler PropertyChanged;
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;

		public UltraToolbarsManager(IContainer container)
		{
			container.Add(this);
			tools = new ToolsCollection(this);
			toolbars = new ToolbarsCollection(this);
		}

		public ToolsCollection Tools { get { return tools; } }
		public ToolbarsCollection Toolbars { get { return toolbars; } }
		public OptionSetsCollection OptionSets { get { return optionSets; } }
		public ImageList ImageListSmall { get; set; }
		/// <summary>
		/// ShowFullMenusDelay and Style are stored but never read here, and the strips are painted
		/// by the Windows Forms renderers. The library draws toolbars in the chosen Style and
		/// applies the delay to showing full menus.
		/// </summary>
		public int ShowFullMenusDelay { get; set; }
		public ToolbarStyle Style { get; set; }

		/// <summary>The form whose keys are checked for tool shortcuts (with KeyPreview they reach it first).</summary>
		public Control DockWithinContainer
		{
			get { return dockWithinContainer; }
			set
			{
				if (dockWithinContainer != null)
					dockWithinContainer.KeyDown -= new KeyEventHandler(ContainerKeyDown);
				dockWithinContainer = value;
				if (value != null)
					value.KeyDown += new KeyEventHandler(ContainerKeyDown);
			}
		}

		public void BeginInit() { }

		public void EndInit()
		{
			Initialized = true;
			foreach (UltraToolbarsDockArea area in DockAreas)
				area.Build();
		}

		/// <summary>A right click on the control shows the popup menu of the key.</summary>
		public void SetContextMenuUltra(Control control, string key)
		{
			control.MouseUp += delegate(object sender, MouseEventArgs e)
			{
				if (e.Button == MouseButtons.Right)
					((PopupMenuTool)Tools[key]).ShowPopup(control.PointToScreen(e.Location), control);
			};
		}

		internal void ShowPopup(PopupMenuTool tool, Point location)
		{
			if (!RaiseBeforeToolDropdown(tool))
				return;
			if (popup == null)
				popup = new ContextMenuStrip();
			Fill(popup.Items, tool.Tools, true);
			popup.Show(location);
		}

		/// <summary>Every root tool: those of the manager's Tools and of the menus below them.</summary>
		internal List<ToolBase> AllRoots()
		{
			List<ToolBase> all = new List<ToolBase>();
			AddRoots(all, tools);
			return all;
		}

		private void AddRoots(List<ToolBase> all, ToolsCollection list)
		{
			foreach (ToolBase t in list)
			{
				ToolBase root = t.Root;
				if (all.Contains(root))
					continue;
				all.Add(root);
				if (root is PopupMenuTool)
					AddRoots(all, ((PopupMenuTool)root).Tools);
			}
		}

		/// <summary>Keys that a focused text box uses itself (an in-place rename): they reach it, not the tools.</summary>
		private static readonly Keys[] TextBoxKeys = { Keys.Delete, Keys.Control | Keys.A, Keys.Control | Keys.C, Keys.Control | Keys.V,
			Keys.Control | Keys.X, Keys.Control | Keys.Z };

		private void ContainerKeyDown(object sender, KeyEventArgs e)
		{
			Control focused = dockWithinContainer;
			while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
				focused = ((ContainerControl)focused).ActiveControl;
			if (focused is TextBoxBase && focused.Focused && Array.IndexOf(TextBoxKeys, e.KeyData) >= 0)
				return;
			foreach (ToolBase t in AllRoots())
			{
				if (t.SharedProps.Shortcut != Shortcut.None && (Keys)t.SharedProps.Shortcut == e.KeyData && t.SharedProps.Enabled && t.SharedProps.Visible)
				{
					e.Handled = true;
					Click(t);
					return;
				}
			}
		}

		private void Click(ToolBase tool)
		{
			if (tool is StateButtonTool && ((StateButtonTool)tool).Click())
				return;
			RaiseToolClick(tool);
		}

		internal void RaiseToolClick(ToolBase tool)
		{
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool));
		}

		private bool RaiseBeforeToolDropdown(ToolBase tool)
		{
			BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(tool);
			if (BeforeToolDropdown != null)
				BeforeToolDropdown(this, e);
			return !e.Cancel;
		}

		/// <summary>Puts one item per tool into the strip's items, a separator before each first of a group.</summary>
		internal void Fill(ToolStripItemCollection items, ToolsCollection list, bool onMenu)
		{
			items.Clear();
			foreach (ToolBase t in list)
			{
				if (t.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				items.Add(MakeItem(t, onMenu));
			}
		}

		private ToolStripItem MakeItem(ToolBase tool, bool onMenu)
		{
			ToolStripItem item;
			PopupMenuTool menu = tool as PopupMenuTool;
			if (menu != null)
			{
				ToolStripDropDownItem dropDown = onMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				Fill(dropDown.DropDownItems, menu.Tools, true);
				dropDown.DropDownOpening += delegate
				{
					if (RaiseBeforeToolDropdown(menu))
						Fill(dropDown.DropDownItems, menu.Tools, true);
					else
						dropDown.DropDownItems.Clear();
				};
				item = dropDown;
			}
			else
			{
				item = onMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate { Click(tool); };
			}
			item.Tag = tool;
			Update(item);
			return item;
		}

		/// <summary>Shows the current shared state of every tool in every strip and in the open popup menu.</summary>
		internal void Sync()
		{
			if (!Initialized || syncing)
				return;
			syncing = true;
			try
			{
				foreach (UltraToolbarsDockArea area in DockAreas)
					foreach (Control c in area.Controls)
						if (c is ToolStrip)
							Sync(((ToolStrip)c).Items);
				if (popup != null)
					Sync(popup.Items);
			}
			finally
			{
				syncing = false;
			}
		}

		private void Sync(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				if (item.Tag is ToolBase)
					Update(item);
				if (item is ToolStripDropDownItem)
					Sync(((ToolStripDropDownItem)item).DropDownItems);
			}
		}

		private void Update(ToolStripItem item)
		{
			ToolBase tool = (ToolBase)item.Tag;
			SharedProps props = tool.SharedProps;
			item.Text = props.Caption;
			item.Enabled = props.Enabled;
			item.Available = props.Visible && tool.InstanceProps.Visible != DefaultableBoolean.False;
			Appearance a = props.AppearancesSmall.Appearance;
			if (item is ToolStripMenuItem && props.AppearancesSmall.AppearanceOnMenu != null)
				a = props.AppearancesSmall.AppearanceOnMenu;
			item.Image = a == null ? null : a.GetImage(ImageListSmall);
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			StateButtonTool state = tool as StateButtonTool;
			if (menuItem != null)
			{
				if (state != null)
					menuItem.Checked = state.Checked;
				menuItem.ShortcutKeyDisplayString = props.Shortcut == Shortcut.None ? null
					: TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)props.Shortcut);
				menuItem.ShowShortcutKeys = props.Shortcut != Shortcut.None;
			}
			else if (item is ToolStripButton || item is ToolStripDropDownButton)
			{
				if (state != null)
					((ToolStripButton)item).Checked = state.Checked;
				item.DisplayStyle = item.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
				item.ToolTipText = props.Caption.Replace("&", "");
			}
		}
	}
}
