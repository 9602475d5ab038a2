// Stand-in for the windowing framework's Win32 definitions: the WINDOWPOS block of WM_WINDOWPOSCHANGED.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Windowing.Win32
{
    [StructLayout (LayoutKind.Sequential)]
    public struct WINDOWPOS
    {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public uint flags;
    }
}
