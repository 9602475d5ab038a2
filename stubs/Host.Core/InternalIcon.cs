// Stand-in for the host program: an icon of the host's icon resources, by name. The resources are not here: the
// icon is a blank image of the asked size.
using System;
using System.Drawing;

namespace Bentley.Internal.MicroStation
{
    public class Icon : IDisposable
    {
        private readonly string m_name;
        private readonly Size m_size;

        public Icon (string name, IconType type, IconStyle style, ColorIndex background, ref Size size)
        {
            m_name = name;
            m_size = size.IsEmpty ? new Size (16, 16) : size;
        }

        public string Name
        {
            get { return m_name; }
        }

        public Bitmap GetBitmap ()
        {
            return new Bitmap (m_size.Width, m_size.Height);
        }

        /// <summary>A blank icon of the asked size.</summary>
        public System.Drawing.Icon GetIcon ()
        {
            using (Bitmap bitmap = GetBitmap ())
                return System.Drawing.Icon.FromHandle (bitmap.GetHicon ());
        }

        public void Dispose ()
        {
        }
    }
}
