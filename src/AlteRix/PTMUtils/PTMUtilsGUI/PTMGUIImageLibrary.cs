using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AlteRix.PTMUtils.PTMUtilsGUI
{
	/// <summary>
	/// The program's images: captions and buttons by resource image index and size, 16 pixel
	/// glyphs for menus and tool bars, the empty portfolio logo and the miscellaneous picture.
	/// The art is not shipped, so every image is a blank placeholder drawn here: a framed square
	/// of the asked size, one per index and size.
	/// </summary>
	public class PTMGUIImageLibrary
	{
		private const int GLYPH_SIZE		= 16;
		private Hashtable m_htImages		= new Hashtable();

		public PTMGUIImageLibrary()
		{
		}

		/// <summary>
		/// The image of a resource definition: index resourceImageIndex at resourceImageSize
		/// pixels; null when the definition has no image (negative index or size 0).
		/// </summary>
		public Image GetImage( PTMGUIControl def )
		{
			if ( def.resourceImageIndex < 0 || def.resourceImageSize == 0 )
				return null;
			return GetPlaceholder( def.resourceImageIndex, def.resourceImageSize );
		}

		public Image GetImage16( int resourceImageIndex )
		{
			if ( resourceImageIndex < 0 )
				return null;
			return GetPlaceholder( resourceImageIndex, GLYPH_SIZE );
		}

		/// <summary>
		/// The empty portfolio logo: a blank white picture, a new one on each call. Its PNG bytes
		/// are the same on every call, which the report header relies on.
		/// </summary>
		public Image GetEmptyImage()
		{
			Bitmap bmp = new Bitmap( 100, 60 );
			using ( Graphics g = Graphics.FromImage( bmp ) )
				g.Clear( Color.White );
			return bmp;
		}

		/// <summary>
		/// The default picture of a picture box (the sample portfolio logo): a framed grey
		/// placeholder, a new one on each call.
		/// </summary>
		public Image GetMiscResource()
		{
			Bitmap bmp = new Bitmap( 200, 120 );
			using ( Graphics g = Graphics.FromImage( bmp ) )
			{
				g.Clear( Color.Gainsboro );
				g.DrawRectangle( Pens.Gray, 0, 0, bmp.Width - 1, bmp.Height - 1 );
			}
			return bmp;
		}

		private Image GetPlaceholder( int index, int size )
		{
			string key	= index.ToString() + "_" + size.ToString();
			Image img	= m_htImages[ key ] as Image;
			if ( img == null )
			{
				Bitmap bmp	= new Bitmap( size, size );
				using ( Graphics g = Graphics.FromImage( bmp ) )
				{
					g.Clear( Color.Transparent );
					g.DrawRectangle( Pens.DarkGray, 1, 1, size - 3, size - 3 );
				}
				img				= bmp;
				m_htImages[ key ]	= img;
			}
			return img;
		}
	}
}
