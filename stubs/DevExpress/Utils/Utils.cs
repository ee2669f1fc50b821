// Stand-in for DevExpress.Utils (appearance, formats, alignment, shortcuts, DX mouse args).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum VertAlignment { Default, Top, Center, Bottom }
	public enum WordWrap { Default, Wrap, NoWrap }

	public class AppearanceObject {
	}

	public class KeyShortcut {
	}

	public class DXMouseEventArgs : MouseEventArgs {
		public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
	}
}
