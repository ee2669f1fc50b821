// Stand-in for DevExpress.XtraBars (bar manager, menus and tool bars): type names first.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
	public class ItemClickEventArgs : EventArgs { }
	public enum BarDockStyle { None, Top }
	public enum BarCanDockStyle { None, Top }
	public enum BarItemPaintStyle { Standard, CaptionGlyph }
	public enum BarButtonStyle { Default, Check }
	public class BarItem : Component { }
	public class BarButtonItem : BarItem { }
	public class BarSubItem : BarItem { }
	public class BarMdiChildrenListItem : BarItem { }
	public class LinkPersistInfo { }
	public class BarShortcut { }
	public class Bar { }
	public class BarDockControl : Control { }
	public class BarManager : Component { }
	public class BarAndDockingController : Component { }
}

namespace DevExpress.XtraBars.Styles
{
	public class BarManagerPaintStyleCollection : CollectionBase { }
	public class BarManagerPaintStyle { }
	public class BarManagerOffice2003PaintStyle : BarManagerPaintStyle
	{
		public BarManagerOffice2003PaintStyle(BarManagerPaintStyleCollection collection) { }
	}
}

namespace DevExpress.XtraBars.ViewInfo
{
	public enum BarColor { MenuBorder, MenuDisabledText, MenuImageArea, MenuContainerBackground, MenuBackground, ToolbarImageBackground }
	public class BarColorConstants { }
	public class BarWindowsXPColorConstants : BarColorConstants { }
	public class BarOffice2003DrawParameters { }
}
