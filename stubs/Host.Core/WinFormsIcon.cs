// Stand-in for the host program's WinForms icons: an icon of the host's icon resources, by id or by name. The
// resources are not here: the icon is a placeholder (a plain outlined square) of the asked size (16 x 16 when none is
// asked).
using System;
using System.Drawing;
using System.IO;

namespace Bentley.MicroStation.WinForms
{
    public class Icon : IDisposable
    {
        private readonly Size m_size;

        public Icon (IconType type, int id, string resourceFile, IconStyle style, ColorIndex background, ColorIndex foreground)
            : this (id.ToString (), type, style, background, new Size (16, 16))
        {
        }

        public Icon (IconType type, int id, string resourceFile, IconStyle style, ColorIndex background, ColorIndex foreground, ref Size size)
            : this (id.ToString (), type, style, background, size)
        {
        }

        /// <summary>The type, style and background of an icon named as the host's resources name it.</summary>
        public const IconType IconTypeFromMdlNameIcon = IconType.Icon;
        public const IconStyle IconTypeFromMdlNameStyle = IconStyle.Default;
        public const ColorIndex ColorIndexFromMdlNameIcon = ColorIndex.Default;

        public Icon (string name, IconType type, IconStyle style, ColorIndex background, ref Size size)
            : this (name, type, style, background, size)
        {
        }

        public Icon (string name, Bentley.Internal.MicroStation.IconType type, Bentley.Internal.MicroStation.IconStyle style, Bentley.Internal.MicroStation.ColorIndex background, ref Size size)
            : this (name, IconType.UI, IconStyle.Default, ColorIndex.Default, size)
        {
        }

        public Icon (string name, IconStyle style)
            : this (name, IconType.Icon, style, ColorIndex.Default, new Size (16, 16))
        {
        }

        private Icon (string name, IconType type, IconStyle style, ColorIndex background, Size size)
        {
            Name = name;
            m_size = size.IsEmpty ? new Size (16, 16) : size;
        }

        public string Name { get; private set; }

        /// <summary>A placeholder icon of the icon's size (a plain outlined square), read from a one-image icon file made in memory.</summary>
        public System.Drawing.Icon GetIcon ()
        {
            int w = m_size.Width, h = m_size.Height, bits = w * h * 4, mask = ((w + 31) / 32) * 4 * h;
            MemoryStream stream = new MemoryStream ();
            BinaryWriter writer = new BinaryWriter (stream);
            writer.Write ((short)0); writer.Write ((short)1); writer.Write ((short)1);
            writer.Write ((byte)w); writer.Write ((byte)h); writer.Write ((short)0); writer.Write ((short)1); writer.Write ((short)32);
            writer.Write (40 + bits + mask); writer.Write (22);
            writer.Write (40); writer.Write (w); writer.Write (h * 2); writer.Write ((short)1); writer.Write ((short)32);
            writer.Write (0); writer.Write (bits + mask); writer.Write (0); writer.Write (0); writer.Write (0); writer.Write (0);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    writer.Write (0 == x || 0 == y || w - 1 == x || h - 1 == y ? unchecked ((int)0xFF808080) : 0);
            writer.Write (new byte[mask]);
            stream.Position = 0;
            return new System.Drawing.Icon (stream);
        }

        /// <summary>A blank bitmap of the icon's size.</summary>
        public Bitmap GetBitmap ()
        {
            return new Bitmap (m_size.Width, m_size.Height);
        }

        public void Dispose ()
        {
        }
    }
}
