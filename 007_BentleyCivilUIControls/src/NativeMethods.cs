using System.Runtime.InteropServices;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// The caret position of this thread's caret window.
    /// </summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            public int x;
            public int y;
        }

        [DllImport("user32.dll")]
        internal static extern bool GetCaretPos(ref POINT point);

        [DllImport("user32.dll")]
        internal static extern bool SetCaretPos(int x, int y);
    }
}
