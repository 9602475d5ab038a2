/*
 * Maps an ARGB integer to the nearest System.Drawing known colour. The constructor fills a table
 * with every KnownColor value, and FromArgb returns the entry with the smallest squared ARGB
 * distance.
 */
using System;

namespace CPGraphic.Document
{
    public class CPColorTranslator
    {
        public CPColorTranslator()
        {
            int i = 0;
            foreach (System.Drawing.KnownColor known in
                Enum.GetValues(typeof(System.Drawing.KnownColor)))
            {
                KnownColors[i++] = System.Drawing.Color.FromKnownColor(known);
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor, so the array is sized to the enum's
        /// value count before it is filled.
        /// </summary>
        private System.Drawing.Color[] KnownColors =
            new System.Drawing.Color[
                Enum.GetValues(typeof(System.Drawing.KnownColor)).GetLength(0)];

        public System.Drawing.Color FromArgb(int argcolor)
        {
            System.Drawing.Color c = System.Drawing.Color.FromArgb(argcolor);
            return System.Drawing.Color.FromKnownColor(GetColorName(c));
        }

        private System.Drawing.KnownColor GetColorName(
                System.Drawing.Color inColour)
        {
            int smallestDistance = int.MaxValue;
            System.Drawing.Color nearestColour = System.Drawing.Color.Black;
            foreach (System.Drawing.Color knowColour in KnownColors)
            {
                int distance = ColorDistance(knowColour, inColour);
                // With <=, a tie goes to the later table entry.
                if (distance <= smallestDistance &&
                    nearestColour != System.Drawing.Color.White)
                {
                    nearestColour = knowColour;
                    smallestDistance = distance;
                }
            }

            return nearestColour.ToKnownColor();
        }

        private int ColorDistance(System.Drawing.Color c1, System.Drawing.Color c2)
        {
            int a = c1.A - c2.A,
                r = c1.R - c2.R,
                g = c1.G - c2.G,
                b = c1.B - c2.B;
            // The sum of squared channel differences, alpha included, is at most 4 × 255² =
            // 260100, so it fits in an int.
            return a * a + r * r + g * g + b * b;
        }
    }
}
