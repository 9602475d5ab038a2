using System;
using System.Runtime.InteropServices;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// The window calls the editors make (redraw on/off while their lists are refilled).
    /// </summary>
    internal static class User32
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
    }
}
