// Stand-in for DevExpress.XtraBars.Styles and .ViewInfo: the paint styles and colour constants that
// a custom bar style derives from; they hold their draw parameters and colours.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraBars.ViewInfo;

namespace DevExpress.XtraBars.Styles
{
	/// <summary>
	/// An empty collection in this stub; the library's collection holds the registered paint styles
	/// and finds one by name.
	/// </summary>
	public class BarManagerPaintStyleCollection : CollectionBase { }

	public abstract class BarManagerPaintStyle
	{
		protected BarDrawParameters fDrawParameters;
		readonly BarManagerPaintStyleCollection collection;

		protected BarManagerPaintStyle(BarManagerPaintStyleCollection collection)
		{
			this.collection = collection;
			CreatePainters();
		}

		public abstract string Name { get; }
		protected abstract void CreatePainters();
	}

	public class BarManagerOffice2003PaintStyle : BarManagerPaintStyle
	{
		public BarManagerOffice2003PaintStyle(BarManagerPaintStyleCollection collection) : base(collection) { }
		public override string Name { get { return "Office2003"; } }
		protected override void CreatePainters() { fDrawParameters = new BarOffice2003DrawParameters(this); }
	}
}

namespace DevExpress.XtraBars.ViewInfo
{
	using DevExpress.XtraBars.Styles;

	/// <summary>
	/// Only six colours exist here; the library's BarColor enumeration has many more.
	/// </summary>
	public enum BarColor { MenuBorder, MenuDisabledText, MenuImageArea, MenuContainerBackground, MenuBackground, ToolbarImageBackground }

	public abstract class BarColorConstants
	{
		protected readonly Dictionary<BarColor, Color> fColors = new Dictionary<BarColor, Color>();
		readonly BarManagerPaintStyle paintStyle;

		protected BarColorConstants(BarManagerPaintStyle paintStyle)
		{
			this.paintStyle = paintStyle;
			InitColors();
		}

		public BarManagerPaintStyle PaintStyle { get { return paintStyle; } }
		protected abstract void InitColors();
	}

	public class BarWindowsXPColorConstants : BarColorConstants
	{
		public BarWindowsXPColorConstants(BarManagerPaintStyle paintStyle) : base(paintStyle) { }

		protected override void InitColors()
		{
			fColors[BarColor.MenuBorder] = SystemColors.ControlDark;
			fColors[BarColor.MenuDisabledText] = SystemColors.GrayText;
			fColors[BarColor.MenuImageArea] = SystemColors.Control;
			fColors[BarColor.MenuContainerBackground] = SystemColors.Control;
			fColors[BarColor.MenuBackground] = SystemColors.Menu;
			fColors[BarColor.ToolbarImageBackground] = SystemColors.Control;
		}
	}

	public abstract class BarDrawParameters
	{
		readonly BarManagerPaintStyle paintStyle;
		readonly BarColorConstants colors;

		protected BarDrawParameters(BarManagerPaintStyle paintStyle)
		{
			this.paintStyle = paintStyle;
			colors = CreateColors();
		}

		public BarManagerPaintStyle PaintStyle { get { return paintStyle; } }
		protected abstract BarColorConstants CreateColors();
	}

	public class BarOffice2003DrawParameters : BarDrawParameters
	{
		public BarOffice2003DrawParameters(BarManagerPaintStyle paintStyle) : base(paintStyle) { }
		protected override BarColorConstants CreateColors() { return new BarWindowsXPColorConstants(PaintStyle); }
	}
}
