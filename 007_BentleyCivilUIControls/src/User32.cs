using System;
using System.Runtime.InteropServices;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Waiting for window messages.
    /// </summary>
    internal static class User32
    {
        [DllImport("user32.dll")]
        internal static extern uint MsgWaitForMultipleObjects(uint nCount, IntPtr pHandles, bool bWaitAll, uint dwMilliseconds, uint dwWakeMask);
    }
}
