// Stand-in for the host program: an element colour: an index of the colour table, "by level", "by cell", or unset.
using System;
using System.Drawing;
using System.Globalization;

namespace Bentley.Internal.MicroStation.Elements
{
    public class ElementColor : ICloneable
    {
        private int m_index;
        private ColorSource m_source;
        private ColorType m_type;

        public ElementColor (int index)
        {
            m_index = index;
            m_source = ColorSource.Element;
            m_type = ColorType.Indexed;
        }

        public ElementColor (ColorSource source)
        {
            m_source = source;
            m_type = ColorType.Indexed;
        }

        /// <summary>A true colour: it takes the index of the table colour nearest to it.</summary>
        public ElementColor (int red, int green, int blue)
        {
            Color wanted = Color.FromArgb (red, green, blue);
            int best = 0;
            double bestDistance = double.MaxValue;
            for (int index = 0; index < 256; index++)
            {
                Color c = new ElementColor (index).RGB;
                double d = Math.Pow (c.R - wanted.R, 2) + Math.Pow (c.G - wanted.G, 2) + Math.Pow (c.B - wanted.B, 2);
                if (d < bestDistance)
                {
                    bestDistance = d;
                    best = index;
                }
            }
            m_index = best;
            m_source = ColorSource.Element;
            m_type = ColorType.Indexed;
        }

        public int Index
        {
            get { return m_index; }
        }

        public ColorSource Source
        {
            get { return m_source; }
        }

        public ColorType Type
        {
            get { return m_type; }
        }

        /// <summary>The colour of the index in a plain 256-entry table (index 0 white, then a spread of hues).</summary>
        public Color RGB
        {
            get
            {
                if (0 == m_index)
                    return Color.White;
                int hue = (m_index * 37) % 360;
                return HueToColor (hue);
            }
        }

        private static Color HueToColor (int hue)
        {
            double h = hue / 60.0;
            int sector = (int)h;
            int f = (int)((h - sector) * 255);
            switch (sector)
            {
                case 0: return Color.FromArgb (255, f, 0);
                case 1: return Color.FromArgb (255 - f, 255, 0);
                case 2: return Color.FromArgb (0, 255, f);
                case 3: return Color.FromArgb (0, 255 - f, 255);
                case 4: return Color.FromArgb (f, 0, 255);
                default: return Color.FromArgb (255, 0, 255 - f);
            }
        }

        /// <summary>Reads "ByLevel", "ByCell" or a colour index 0 to 255; other text leaves the colour invalid.</summary>
        public void Parse (string text, ModelReference model)
        {
            string trimmed = (text ?? "").Trim ();
            int index;
            if (trimmed.Equals (LineStyle.ByLevelString, StringComparison.OrdinalIgnoreCase))
                m_source = ColorSource.Level;
            else if (trimmed.Equals (LineStyle.ByCellString, StringComparison.OrdinalIgnoreCase))
                m_source = ColorSource.Cell;
            else if (int.TryParse (trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 0 && index <= 255)
            {
                m_source = ColorSource.Element;
                m_type = ColorType.Indexed;
                m_index = index;
            }
            else
                m_type = ColorType.Invalid;
        }

        /// <summary>Takes the active colour of the active model: its index, source and type.</summary>
        public void MatchActiveSettings ()
        {
            ElementColor active = ModelReference.Active.ActiveColor;
            m_index = active.m_index;
            m_source = active.m_source;
            m_type = active.m_type;
        }

        /// <summary>The colour as the element stores it: the index, or the by-level or by-cell code.</summary>
        public int GetRawColorIndex (Element element)
        {
            if (ColorSource.Level == m_source)
                return unchecked ((int)0xFFFFFFFF);
            if (ColorSource.Cell == m_source)
                return 0;
            return m_index;
        }

        public object Clone ()
        {
            return MemberwiseClone ();
        }

        public override string ToString ()
        {
            if (ColorSource.Level == m_source)
                return LineStyle.ByLevelString;
            if (ColorSource.Cell == m_source)
                return LineStyle.ByCellString;
            return m_index.ToString (CultureInfo.InvariantCulture);
        }
    }
}
