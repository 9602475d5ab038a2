namespace FontUtilities
	{
	using System.Windows.Media;
	using System.Windows.Media.Imaging;

	using Bentley.Ustn.Text;

	public partial class RscGlyphImage
		{
		/// <summary>
		/// Draws the glyph in the view port and returns it as a grey image; null when the font lacks it.
		/// </summary>
		unsafe BitmapSource GetImageFromVP (FontGlyphViewPort* viewPort)
			{
			if (null == viewPort || null == m_nativeFont)
				return null;

			byte[] pixels = new byte[viewPort->Width * viewPort->Height];
			fixed (byte* pPixels = pixels)
				{
				if (0 != FontGlyphViewPort.Render (viewPort, m_nativeFont, m_charCode, pPixels))
					return null;
				}

			BitmapSource image = BitmapSource.Create (viewPort->Width, viewPort->Height, 96, 96, PixelFormats.Gray8, null, pixels, viewPort->Width);
			image.Freeze ();
			return image;
			}
		}
	}
