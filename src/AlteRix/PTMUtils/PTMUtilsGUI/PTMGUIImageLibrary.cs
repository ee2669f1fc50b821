using System;
using System.Drawing;

namespace AlteRix.PTMUtils.PTMUtilsGUI
{
	/// <summary>
	/// The program's images: captions and buttons by resource image index and size, 16 pixel
	/// glyphs for menus and tool bars, the empty portfolio logo and the miscellaneous picture.
	/// </summary>
	public class PTMGUIImageLibrary
	{
		public PTMGUIImageLibrary()
		{
		}

		public Image GetImage( PTMGUIControl def )
		{
			return null;
		}

		public Image GetImage16( int resourceImageIndex )
		{
			return null;
		}

		public Image GetEmptyImage()
		{
			return null;
		}

		public Image GetMiscResource()
		{
			return null;
		}
	}
}
