// Stand-in for DevExpress.XtraBars items (buttons, sub-menus, the MDI window list, links, shortcuts,
// click events), each shown as a Windows Forms ToolStrip item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		readonly BarItem item;
		public ItemClickEventArgs(BarItem item) { this.item = item; }
		public BarItem Item { get { return item; } }
	}

	public enum BarItemPaintStyle { Standard, CaptionGlyph }
	public enum BarButtonStyle { Default, Check }

	public class BarShortcut
	{
		readonly Keys key;
		public BarShortcut(Keys key) { this.key = key; }
		public Keys Key { get { return key; } }
	}

	public class LinkPersistInfo
	{
		readonly BarItem item;
		readonly bool beginGroup;
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { this.item = item; this.beginGroup = beginGroup; }
		public BarItem Item { get { return item; } }
		public bool BeginGroup { get { return beginGroup; } }
	}

	public class LinksInfo : CollectionBase
	{
		public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
		public int Add(LinkPersistInfo info) { return List.Add(info); }
	}

	/// <summary>An item of a bar or menu; every ToolStrip item made for it is kept so that state changes show.</summary>
	public class BarItem : Component
	{
		string caption = "";
		Image glyph;
		bool enabled = true, useOwnFont;
		Font ownFont;
		BarShortcut shortcut;
		internal readonly List<ToolStripItem> StripItems = new List<ToolStripItem>();
		readonly List<ToolStripItem> dropDownItems = new List<ToolStripItem>();

		public event ItemClickEventHandler ItemClick;

		public object Tag { get; set; }
		public BarItemPaintStyle PaintStyle { get; set; }
		public string Caption { get { return caption; } set { caption = value ?? ""; Update(); } }
		public Image Glyph { get { return glyph; } set { glyph = value; Update(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
		public BarShortcut ItemShortcut { get { return shortcut; } set { shortcut = value; Update(); } }
		public Font OwnFont { get { return ownFont; } set { ownFont = value; Update(); } }
		public bool UseOwnFont { get { return useOwnFont; } set { useOwnFont = value; Update(); } }
		public Font Font { get { return useOwnFont && ownFont != null ? ownFont : Control.DefaultFont; } }

		/// <summary>Raises ItemClick, as a click on any of the item's links does.</summary>
		internal void PerformClick()
		{
			if (!enabled) return;
			OnClick();
			if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
		}

		protected virtual void OnClick() { }

		internal string ShortcutText
		{
			get { return shortcut == null || shortcut.Key == Keys.None ? "" : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(shortcut.Key); }
		}

		internal void ClearStripItems() { StripItems.Clear(); dropDownItems.Clear(); }

		/// <summary>Makes the ToolStrip item that shows this item on a tool bar, on a menu bar or in a drop-down menu.</summary>
		internal virtual ToolStripItem CreateStripItem(bool onMenuBar, bool inDropDown, BarManager manager)
		{
			ToolStripItem ti = onMenuBar || inDropDown ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			ti.Click += delegate { PerformClick(); };
			return Register(ti, inDropDown);
		}

		protected ToolStripItem Register(ToolStripItem ti, bool inDropDown)
		{
			StripItems.Add(ti);
			if (inDropDown) dropDownItems.Add(ti);
			Apply(ti);
			return ti;
		}

		protected void Update()
		{
			foreach (ToolStripItem ti in StripItems) Apply(ti);
		}

		protected virtual void Apply(ToolStripItem ti)
		{
			ti.Text = caption;
			ti.Image = glyph;
			ti.Enabled = enabled;
			if (useOwnFont && ownFont != null) ti.Font = ownFont;
			ToolStripMenuItem mi = ti as ToolStripMenuItem;
			if (mi != null) mi.ShortcutKeyDisplayString = ShortcutText;
			if (dropDownItems.Contains(ti))
				ti.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			else
			{
				ti.DisplayStyle = glyph == null ? ToolStripItemDisplayStyle.Text
					: PaintStyle == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
				ti.AutoToolTip = false;
				// Hints come only from the caption and shortcut text, set as a ToolStrip tool tip;
				// the DevExpress Hint and SuperTip properties have no counterpart in this stub.
				ti.ToolTipText = ShortcutText.Length > 0 ? caption + " (" + ShortcutText + ")"
					: ti.DisplayStyle == ToolStripItemDisplayStyle.Image ? caption : "";
			}
		}
	}

	public class BarButtonItem : BarItem
	{
		bool down;
		public BarButtonStyle ButtonStyle { get; set; }
		public bool Down { get { return down; } set { down = value; Update(); } }

		protected override void OnClick()
		{
			if (ButtonStyle == BarButtonStyle.Check) Down = !down;
		}

		protected override void Apply(ToolStripItem ti)
		{
			base.Apply(ti);
			ToolStripButton b = ti as ToolStripButton;
			if (b != null) b.Checked = down;
			ToolStripMenuItem m = ti as ToolStripMenuItem;
			if (m != null) m.Checked = down;
		}
	}

	/// <summary>A menu that opens the items linked to it; with no items it acts as a button.</summary>
	public class BarSubItem : BarItem
	{
		readonly LinksInfo links = new LinksInfo();
		public LinksInfo LinksPersistInfo { get { return links; } }

		internal override ToolStripItem CreateStripItem(bool onMenuBar, bool inDropDown, BarManager manager)
		{
			ToolStripDropDownItem ti = onMenuBar || inDropDown ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			if (links.Count == 0)
				ti.Click += delegate { PerformClick(); };
			else
			{
				manager.FillMenu(ti.DropDownItems, links);
				// Opening the menu first rebuilds any window lists in it and then raises ItemClick
				// for the sub item; this stub has no Popup event, unlike DevExpress BarSubItem.
				ti.DropDownOpening += delegate { BarMdiChildrenListItem.RefreshLists(ti.DropDownItems); PerformClick(); };
			}
			return Register(ti, inDropDown);
		}
	}

	/// <summary>Lists the open MDI child windows of the manager's form in the menu that holds it; a pick activates the window.</summary>
	public class BarMdiChildrenListItem : BarItem
	{
		internal override ToolStripItem CreateStripItem(bool onMenuBar, bool inDropDown, BarManager manager)
		{
			// a hidden marker: the window entries are put after it each time its menu opens
			ToolStripMenuItem marker = new ToolStripMenuItem();
			marker.Visible = false;
			marker.Tag = new WindowList(this, manager);
			StripItems.Add(marker);
			return marker;
		}

		protected override void Apply(ToolStripItem ti) { }

		internal static void RefreshLists(ToolStripItemCollection items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				WindowList list = items[i].Tag as WindowList;
				if (list != null) i += list.Refresh(items, i);
			}
		}

		class WindowList
		{
			readonly BarMdiChildrenListItem item;
			readonly BarManager manager;
			readonly List<ToolStripItem> entries = new List<ToolStripItem>();
			internal WindowList(BarMdiChildrenListItem item, BarManager manager) { this.item = item; this.manager = manager; }

			internal int Refresh(ToolStripItemCollection items, int markerIndex)
			{
				foreach (ToolStripItem e in entries) items.Remove(e);
				entries.Clear();
				Form form = manager.Form == null ? null : manager.Form as Form ?? manager.Form.FindForm();
				if (form == null || !item.Enabled) return 0;
				foreach (Form child in form.MdiChildren)
				{
					if (!child.Visible) continue;
					Form target = child;
					// Only the first nine windows get numbered access keys, and hidden child
					// windows are left out of the list.
					ToolStripMenuItem mi = new ToolStripMenuItem((entries.Count < 9 ? "&" + (entries.Count + 1) + " " : "") + child.Text);
					mi.Checked = child == form.ActiveMdiChild;
					mi.Click += delegate { target.Activate(); };
					items.Insert(markerIndex + 1 + entries.Count, mi);
					entries.Add(mi);
				}
				return entries.Count;
			}
		}
	}
}
