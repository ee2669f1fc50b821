// Stand-in for DevExpress.LookAndFeel (look-and-feel style settings, held only).
namespace DevExpress.LookAndFeel {
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin, Office = Office2003 }

	/// <summary>
	/// Settings are only held here, whereas DevExpress paints controls by them.
	/// </summary>
	public class UserLookAndFeel {
		LookAndFeelStyle style = LookAndFeelStyle.Flat;
		bool useDefaultLookAndFeel = true, useWindowsXPTheme;
		public LookAndFeelStyle Style { get { return style; } set { style = value; useDefaultLookAndFeel = false; } }
		public bool UseDefaultLookAndFeel { get { return useDefaultLookAndFeel; } set { useDefaultLookAndFeel = value; } }
		public bool UseWindowsXPTheme { get { return useWindowsXPTheme; } set { useWindowsXPTheme = value; } }
	}
}
