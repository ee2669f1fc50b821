using System;
using System.Drawing;

namespace AlteRix.PTMUtils.PTMUtilsGUI
{
	/// <summary>
	/// The colours of the program's forms, editors, buttons and grids. COLOR_FORM_FORE is the
	/// light tone of read-only fields and of caption text on COLOR_PANEL_BORDER.
	/// </summary>
	public sealed class PTMGUIColors
	{
		private PTMGUIColors()
		{
		}

		public static readonly Color COLOR_FORM_BACK					= Color.FromArgb( 240, 240, 240 );
		public static readonly Color COLOR_FORM_FORE					= Color.FromArgb( 236, 240, 245 );
		public static readonly Color COLOR_EDITBOX_BACK					= Color.FromArgb( 255, 255, 255 );
		public static readonly Color COLOR_CONTROL_REQUIRED_BACK		= Color.FromArgb( 255, 255, 210 );
		public static readonly Color COLOR_BUTTON_BACK					= Color.FromArgb( 225, 232, 242 );
		public static readonly Color COLOR_BUTTON_BORDER				= Color.FromArgb( 120, 140, 170 );
		public static readonly Color COLOR_PANEL_BORDER					= Color.FromArgb( 96, 112, 140 );
		public static readonly Color COLOR_GRID_CARD_LEFT_PANE			= Color.FromArgb( 230, 236, 245 );
		public static readonly Color COLOR_GRID_CARD_HEADER_IDLE		= Color.FromArgb( 200, 210, 225 );
		public static readonly Color COLOR_GRID_CARD_HEADER_SELECTED	= Color.FromArgb( 255, 200, 110 );
	}
}
