namespace FontUtilities
	{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media.Imaging;

	using Bentley.Internal.MicroStation;
	using Bentley.Internal.MicroStation.XML;
	using Bentley.Internal.MicroStation.Elements;
	using Bentley.Ustn.Text;

	/// <summary>
	/// Class is an image converter. It retrieves glyph data from the code provided.
	/// </summary>
	public partial class RscGlyphImage
		{
		/// <summary>
		/// Glyph container.
		/// </summary>
		unsafe FontGlyphViewPort* m_converter = null;

		/// <summary>
		/// Rsc native font.
		/// </summary>
		unsafe Bentley.Ustn.Text.RscFont* m_nativeFont = null;

		/// <summary>
		/// Char code of the glyph.
		/// </summary>
		uint m_charCode = 0;

		/// <summary>
		/// Scaled glyph container.
		/// </summary>
		unsafe FontGlyphViewPort* m_scaledConverter = null;

		/// <summary>
		/// The pointers are stored, not copied. Image and ZoomedImage pass them on every get, so
		/// the viewports and the font must stay valid for this object's lifetime.
		/// </summary>
		public unsafe RscGlyphImage (FontGlyphViewPort* converter, FontGlyphViewPort* m_scaledConverter, UInt16 charcode, Bentley.Ustn.Text.RscFont* font)
			{
			m_converter = converter;
			m_nativeFont = font;
			m_charCode = charcode;
			this.m_scaledConverter = m_scaledConverter;
			}

		/// <summary>
		/// Glyph image.
		/// </summary>
		public unsafe System.Windows.Media.Imaging.BitmapSource Image
			{
			// Each get requests a new image; nothing is cached here.
			get { return GetImageFromVP (m_converter); }
			}

		/// <summary>
		/// Zoomed image.
		/// </summary>
		public unsafe System.Windows.Media.Imaging.BitmapSource ZoomedImage
			{
			get { return GetImageFromVP (this.m_scaledConverter); }
			}

		/// <summary>
		/// Char code in the string format.
		/// </summary>
		public string CharCode
			{
			// Hex without padding, so 65 gives "0x41" and 10 gives "0xA".
			get { return String.Format ("0x{0:X}", this.m_charCode); }
			}
		}
	}
