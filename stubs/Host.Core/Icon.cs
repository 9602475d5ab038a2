// Stand-in for the host program: an icon of the host's icon resources, by id. The resources are not here: the icon
// is a blank 16 x 16 image.
using System;
using System.Drawing;

namespace Bentley.MicroStation
{
    public class Icon : IDisposable
    {
        private readonly IconId m_id;

        public Icon (IconType type, IconId id, string resourceFile, IconStyle style, ColorIndex background, ColorIndex foreground)
        {
            m_id = id;
        }

        public IconId Id
        {
            get { return m_id; }
        }

        public Bitmap GetBitmap ()
        {
            return new Bitmap (16, 16);
        }

        public System.Drawing.Icon GetIcon ()
        {
            return null;
        }

        public void Dispose ()
        {
        }
    }
}
