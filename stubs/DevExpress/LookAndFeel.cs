// Stand-in for DevExpress.LookAndFeel (look-and-feel style settings, held only).
namespace DevExpress.LookAndFeel {
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin, Office = Office2003 }

	public class UserLookAndFeel {
	}
}
