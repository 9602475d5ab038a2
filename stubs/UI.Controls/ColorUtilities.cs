// Stand-in for the UI control library: colour helpers (brightness, brighter/darker colours, gradient brushes).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Bentley.UI.Drawing
{
    public static class ColorUtilities
    {
        /// <summary>The colour's brightness, 0 (black) to 1 (white).</summary>
        public static double BrightnessOf (Color color)
        {
            return color.GetBrightness ();
        }

        /// <summary>The colour with each of red, green and blue moved by amount (negative: darker), kept in 0..255.</summary>
        public static Color MutateBrighter (Color color, int amount)
        {
            return Color.FromArgb (color.A, Clamp (color.R + amount), Clamp (color.G + amount), Clamp (color.B + amount));
        }

        /// <summary>The colour moved by that fraction of the way to white (negative: to black).</summary>
        public static Color MutateBrighter (Color color, double fraction)
        {
            int target = fraction < 0 ? 0 : 255;
            double f = Math.Abs (fraction);
            return Color.FromArgb (color.A, Clamp ((int)(color.R + (target - color.R) * f)), Clamp ((int)(color.G + (target - color.G) * f)), Clamp ((int)(color.B + (target - color.B) * f)));
        }

        /// <summary>A brush over the area running the blend from top to bottom.</summary>
        public static Brush CreateVerticalLinearGradientBrushFromBlend (Rectangle area, ColorBlend blend)
        {
            return CreateBrush (area, blend, LinearGradientMode.Vertical);
        }

        /// <summary>A brush over the area running the blend from left to right.</summary>
        public static Brush CreateHorizontalLinearGradientBrushFromBlend (Rectangle area, ColorBlend blend)
        {
            return CreateBrush (area, blend, LinearGradientMode.Horizontal);
        }

        private static Brush CreateBrush (Rectangle area, ColorBlend blend, LinearGradientMode mode)
        {
            Rectangle rect = new Rectangle (area.X, area.Y, Math.Max (1, area.Width), Math.Max (1, area.Height));
            LinearGradientBrush brush = new LinearGradientBrush (rect, blend.Colors[0], blend.Colors[blend.Colors.Length - 1], mode);
            brush.InterpolationColors = blend;
            return brush;
        }

        private static int Clamp (int value)
        {
            return Math.Max (0, Math.Min (255, value));
        }
    }
}
