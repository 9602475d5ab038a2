// Stand-in for the UI control library: bitmaps derived from an icon (grayed, disabled).
using System.Drawing;

namespace Bentley.UI.Drawing
{
    public static class DrawingUtilities
    {
        /// <summary>A copy of the size with the given dimensions replaced (null keeps one).</summary>
        [System.Obsolete ("Build the Size directly.")]
        public static Size MutateSize (this Size size, int? width, int? height)
        {
            return new Size (width ?? size.Width, height ?? size.Height);
        }

        /// <summary>A copy of the bitmap in dark gray tones (each pixel's brightness, darkened), alpha kept.</summary>
        public static Bitmap GenerateDarkGrayBitmap (Bitmap source)
        {
            if (null == source)
                return null;
            Bitmap result = new Bitmap (source.Width, source.Height);
            for (int y = 0; y < source.Height; y++)
                for (int x = 0; x < source.Width; x++)
                {
                    Color c = source.GetPixel (x, y);
                    int gray = (int)(c.GetBrightness () * 128);
                    result.SetPixel (x, y, Color.FromArgb (c.A, gray, gray, gray));
                }
            return result;
        }

        /// <summary>A copy of the bitmap as a disabled control shows it on the background colour.</summary>
        public static Bitmap GenerateDisabledBitmap (Bitmap source, Color background)
        {
            if (null == source)
                return null;
            Bitmap result = new Bitmap (source.Width, source.Height);
            using (Graphics g = Graphics.FromImage (result))
                System.Windows.Forms.ControlPaint.DrawImageDisabled (g, source, 0, 0, background);
            return result;
        }
    }
}
