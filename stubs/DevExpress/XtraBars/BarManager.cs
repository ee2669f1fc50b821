// Stand-in for DevExpress.XtraBars.BarManager, Bar, BarDockControl and BarAndDockingController:
// each bar is shown as a Windows Forms MenuStrip (the main menu) or ToolStrip on the manager's form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
	/// <summary>
	/// Only None and Top exist in this stub; the library's BarDockStyle also has Left, Right,
	/// Bottom and Standalone.
	/// </summary>
	public enum BarDockStyle { None, Top }
	/// <summary>
	/// The library's BarCanDockStyle is a set of flags that also holds Floating, Left, Right,
	/// Bottom, Standalone and All; this stub has only None and Top.
	/// </summary>
	public enum BarCanDockStyle { None, Top }

	/// <summary>
	/// These options are only stored in this stub, which never reads them; in the library they
	/// change the bar, for example UseWholeRow stretches it across its dock row.
	/// </summary>
	public class BarOptions
	{
		public bool UseWholeRow { get; set; }
		public bool DrawDragBorder { get; set; }
		public bool DisableClose { get; set; }
		public bool AllowQuickCustomization { get; set; }
	}

	public class Bar
	{
		readonly LinksInfo links = new LinksInfo();
		readonly BarOptions options = new BarOptions();
		readonly AppearanceObject appearance = new AppearanceObject();
		BarManager manager;
		ToolStrip strip;

		public Bar() { DockStyle = BarDockStyle.Top; CanDockStyle = BarCanDockStyle.Top; }

		public LinksInfo LinksPersistInfo { get { return links; } }
		public BarOptions OptionsBar { get { return options; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public BarDockStyle DockStyle { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }

		internal void Attach(BarManager manager)
		{
			this.manager = manager;
			appearance.Changed += delegate { if (strip != null) ApplyColors(); };
		}

		/// <summary>Builds (again) the strip that shows this bar and puts it where the bar docks.</summary>
		internal void Build()
		{
			bool isMenu = manager.MainMenu == this;
			if (strip != null && (strip is MenuStrip) != isMenu)
			{
				strip.Dispose();
				strip = null;
			}
			if (strip == null)
			{
				strip = isMenu ? new MenuStrip() : new ToolStrip();
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.AllowMerge = false;
				strip.ShowItemToolTips = true;
				strip.CanOverflow = true;
				strip.ImageScalingSize = new Size(16, 16);
			}
			strip.SuspendLayout();
			strip.Items.Clear();
			manager.FillBar(strip.Items, links, isMenu);
			// Every strip docks at the top here, whatever DockStyle, DockRow and DockCol say; the
			// library places each bar by its dock side, row and column.
			strip.Dock = System.Windows.Forms.DockStyle.Top;
			strip.Renderer = new BarRenderer(new BarColorTable(this, manager.Controller));
			ShareRenderer(strip.Items, strip.Renderer);
			ApplyColors();
			strip.ResumeLayout();

			Control host = manager.DockHost(strip.Dock);
			if (host != null && strip.Parent != host)
			{
				host.Controls.Add(strip);
				Form form = host as Form;
				if (isMenu && form != null && !form.IsMdiChild && form.MainMenuStrip == null) form.MainMenuStrip = (MenuStrip)strip;
			}
		}

		static void ShareRenderer(ToolStripItemCollection items, ToolStripRenderer renderer)
		{
			foreach (ToolStripItem i in items)
			{
				ToolStripDropDownItem dd = i as ToolStripDropDownItem;
				if (dd == null || !dd.HasDropDownItems) continue;
				dd.DropDown.Renderer = renderer;
				ShareRenderer(dd.DropDownItems, renderer);
			}
		}

		void ApplyColors()
		{
			AppearanceObject common = manager.Controller.AppearancesBar.Bar;
			AppearanceObject use = appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty ? appearance
				: common.Options.UseBackColor && !common.BackColor.IsEmpty ? common : null;
			if (use != null) strip.BackColor = use.BackColor;
			use = appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty ? appearance
				: common.Options.UseForeColor && !common.ForeColor.IsEmpty ? common : null;
			if (use != null) strip.ForeColor = use.ForeColor;
			strip.Invalidate();
		}

	}

	public class Bars : CollectionBase
	{
		readonly BarManager manager;
		internal Bars(BarManager manager) { this.manager = manager; }
		public Bar this[int index] { get { return (Bar)List[index]; } }
		public int Add(Bar bar) { bar.Attach(manager); return List.Add(bar); }
		public void AddRange(Bar[] bars) { foreach (Bar b in bars) Add(b); }
	}

	public class BarManagerItems : CollectionBase
	{
		public BarItem this[int index] { get { return (BarItem)List[index]; } }
		public int Add(BarItem item) { return List.Add(item); }
	}

	public class BarDockControls : CollectionBase
	{
		public int Add(BarDockControl control) { return List.Add(control); }
	}

	/// <summary>The area at a side of the form that the bars dock in; it takes the height of its bars.</summary>
	public class BarDockControl : Panel
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		public BarDockControl()
		{
			Dock = System.Windows.Forms.DockStyle.Top;
			appearance.Changed += delegate { appearance.ApplyTo(this); };
		}
		public AppearanceObject Appearance { get { return appearance; } }

		bool Vertical { get { return Dock == System.Windows.Forms.DockStyle.Left || Dock == System.Windows.Forms.DockStyle.Right; } }

		int BarsSize()
		{
			int size = 0;
			foreach (Control c in Controls) size += Vertical ? c.Width : c.Height;
			return size;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.SizeChanged += delegate { FitBars(); };
			FitBars();
		}

		internal void FitBars() { if (Vertical) Width = BarsSize(); else Height = BarsSize(); }

		// the size across the dock side always follows the bars docked in it
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (Controls.Count > 0) { if (Vertical) width = BarsSize(); else height = BarsSize(); }
			base.SetBoundsCore(x, y, width, height, specified);
		}
	}

	/// <summary>Holds the bars and items of a form, builds them into strips at EndInit and runs their shortcuts.</summary>
	public class BarManager : Component, ISupportInitialize
	{
		readonly Bars bars;
		readonly BarManagerItems items = new BarManagerItems();
		readonly BarDockControls dockControls = new BarDockControls();
		BarAndDockingController controller;
		Control form;
		int initCount;

		public BarManager() { bars = new Bars(this); }

		public Bars Bars { get { return bars; } }
		public BarManagerItems Items { get { return items; } }
		public BarDockControls DockControls { get { return dockControls; } }
		public Bar MainMenu { get; set; }
		/// <summary>
		/// These flags are only stored in this stub; in the library AllowCustomization lets the
		/// user open the customization window and AllowQuickCustomization shows the quick
		/// customization button on bars.
		/// </summary>
		public bool AllowCustomization { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }

		public BarAndDockingController Controller
		{
			get { return controller ?? BarAndDockingController.Default; }
			set { controller = value; }
		}

		public Control Form
		{
			get { return form; }
			set
			{
				if (form == value) return;
				if (form != null) ShortcutFilter.Remove(this);
				form = value;
				if (form != null) { ShortcutFilter.Add(this); form.Disposed += delegate { ShortcutFilter.Remove(this); }; }
				Rebuild();
			}
		}

		public void BeginInit() { initCount++; }

		public void EndInit()
		{
			if (initCount > 0) initCount--;
			Rebuild();
		}

		void Rebuild()
		{
			if (initCount > 0 || form == null) return;
			foreach (Bar bar in bars) ForEachItem(bar.LinksPersistInfo, delegate(BarItem i) { i.ClearStripItems(); });
			foreach (Bar bar in bars) bar.Build();
			foreach (BarDockControl dc in dockControls) dc.FitBars();
		}

		static void ForEachItem(LinksInfo links, Action<BarItem> action)
		{
			foreach (LinkPersistInfo link in links)
			{
				action(link.Item);
				BarSubItem sub = link.Item as BarSubItem;
				if (sub != null) ForEachItem(sub.LinksPersistInfo, action);
			}
		}

		/// <summary>The control that a strip docked at this side goes in: a dock control of the manager, or its form.</summary>
		internal Control DockHost(DockStyle dock)
		{
			foreach (BarDockControl dc in dockControls)
				if (dc.Dock == dock) return dc;
			return form;
		}

		internal void FillBar(ToolStripItemCollection target, LinksInfo links, bool isMenu)
		{
			foreach (LinkPersistInfo link in links)
			{
				if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(link.Item.CreateStripItem(isMenu, false, this));
			}
		}

		internal void FillMenu(ToolStripItemCollection target, LinksInfo links)
		{
			foreach (LinkPersistInfo link in links)
			{
				if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(link.Item.CreateStripItem(false, true, this));
			}
		}

		/// <summary>Runs the item whose shortcut is this key, when the key is pressed in the manager's form.</summary>
		internal bool ProcessShortcut(Keys keyData, Control target)
		{
			if (form == null || !form.Visible || target == null) return false;
			if (target != form && !form.Contains(target)) return false;
			foreach (BarItem item in items)
			{
				if (item.ItemShortcut == null || item.ItemShortcut.Key != keyData || !item.Enabled) continue;
				item.PerformClick();
				return true;
			}
			return false;
		}

		class ShortcutFilter : IMessageFilter
		{
			const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
			static readonly List<BarManager> managers = new List<BarManager>();
			static ShortcutFilter filter;

			internal static void Add(BarManager m)
			{
				if (filter == null) { filter = new ShortcutFilter(); Application.AddMessageFilter(filter); }
				if (!managers.Contains(m)) managers.Add(m);
			}

			internal static void Remove(BarManager m) { managers.Remove(m); }

			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) return false;
				Keys key = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
				Control target = Control.FromChildHandle(m.HWnd);
				foreach (BarManager bm in managers.ToArray())
					if (bm.ProcessShortcut(key, target)) return true;
				return false;
			}
		}
	}

	public class BarAppearances
	{
		readonly AppearanceObject bar = new AppearanceObject();
		readonly SubMenuAppearances subMenu = new SubMenuAppearances();
		public AppearanceObject Bar { get { return bar; } }
		public SubMenuAppearances SubMenu { get { return subMenu; } }
	}

	public class SubMenuAppearances
	{
		readonly AppearanceObject menu = new AppearanceObject(), sideStrip = new AppearanceObject();
		public AppearanceObject Menu { get { return menu; } }
		public AppearanceObject SideStrip { get { return sideStrip; } }
	}

	public class BarProperties
	{
		public bool SubmenuHasShadow { get; set; }
	}

	/// <summary>Look, paint style and colours shared by the bar managers that use it.</summary>
	public class BarAndDockingController : Component
	{
		static BarAndDockingController defaultController;
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		readonly BarAppearances appearancesBar = new BarAppearances();
		readonly BarProperties propertiesBar = new BarProperties();

		public BarAndDockingController() { PaintStyleName = "Default"; propertiesBar.SubmenuHasShadow = true; }

		public static BarAndDockingController Default
		{
			get { return defaultController ?? (defaultController = new BarAndDockingController()); }
		}

		/// <summary>
		/// PaintStyleName and LookAndFeel are only stored in this stub: strips are always drawn by
		/// BarRenderer with colours from AppearancesBar, while the library picks the bar paint
		/// style by this name.
		/// </summary>
		public string PaintStyleName { get; set; }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		public BarAppearances AppearancesBar { get { return appearancesBar; } }
		public BarProperties PropertiesBar { get { return propertiesBar; } }
	}

	class BarRenderer : ToolStripProfessionalRenderer
	{
		internal BarRenderer(ProfessionalColorTable colors) : base(colors) { }

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
			using (SolidBrush b = new SolidBrush(ColorTable.ImageMarginGradientMiddle)) e.Graphics.FillRectangle(b, e.AffectedBounds);
		}
	}

	/// <summary>Strip colours taken from a controller: bar background, drop-down menu and its side strip.</summary>
	class BarColorTable : ProfessionalColorTable
	{
		readonly Bar bar;
		readonly BarAndDockingController c;
		internal BarColorTable(Bar bar, BarAndDockingController c) { this.bar = bar; this.c = c; UseSystemColors = false; }

		static Color Pick(AppearanceObject a, Color fallback) { return a.Options.UseBackColor && !a.BackColor.IsEmpty ? a.BackColor : fallback; }
		Color BarBack { get { return Pick(bar.Appearance, Pick(c.AppearancesBar.Bar, base.ToolStripGradientMiddle)); } }
		Color MenuBack { get { return Pick(c.AppearancesBar.SubMenu.Menu, base.ToolStripDropDownBackground); } }
		Color Side { get { return Pick(c.AppearancesBar.SubMenu.SideStrip, base.ImageMarginGradientMiddle); } }

		public override Color ToolStripGradientBegin { get { return BarBack; } }
		public override Color ToolStripGradientMiddle { get { return BarBack; } }
		public override Color ToolStripGradientEnd { get { return BarBack; } }
		public override Color MenuStripGradientBegin { get { return BarBack; } }
		public override Color MenuStripGradientEnd { get { return BarBack; } }
		public override Color ToolStripDropDownBackground { get { return MenuBack; } }
		public override Color ImageMarginGradientBegin { get { return Side; } }
		public override Color ImageMarginGradientMiddle { get { return Side; } }
		public override Color ImageMarginGradientEnd { get { return Side; } }
	}
}
