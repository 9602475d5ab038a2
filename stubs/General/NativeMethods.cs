// Stand-in for the general library: its native helpers (the mouse cursor position).
using System.Drawing;

namespace Bentley.General
{
    public static class NativeMethods
    {
        /// <summary>The mouse cursor's position on the screen.</summary>
        public static Point GetCursorPos ()
        {
            return System.Windows.Forms.Cursor.Position;
        }
    }
}
