using System;
using System.Runtime.InteropServices;

namespace Bentley.APModeling.Controls
{
    /// <summary>
    /// The user32 calls, messages and keys the in-place editor's message loop uses.
    /// </summary>
    internal static class Win32
    {
        public const uint GA_ROOT = 2;
        public const int GWL_HWNDPARENT = -8;
        public static readonly HandleRef NullHandleRef = new HandleRef (null, IntPtr.Zero);

        public enum WindowMessage
        {
            WM_CANCELMODE = 0x001F,
            WM_NCLBUTTONDOWN = 0x00A1,
            WM_NCMBUTTONDBLCLK = 0x00A9,
            WM_KEYDOWN = 0x0100,
            WM_LBUTTONDOWN = 0x0201,
            WM_MOUSEWHEEL = 0x020A,
            WM_XBUTTONDBLCLK = 0x020D,
        }

        public enum VirtualKeyStates
        {
            VK_RETURN = 0x0D,
            VK_ESCAPE = 0x1B,
        }

        [StructLayout (LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport ("user32.dll")]
        public static extern IntPtr GetCapture ();

        [DllImport ("user32.dll")]
        public static extern bool ReleaseCapture ();

        [DllImport ("user32.dll")]
        public static extern IntPtr SendMessage (HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport ("user32.dll")]
        public static extern IntPtr WindowFromPoint (int x, int y);

        [DllImport ("user32.dll")]
        public static extern IntPtr GetAncestor (HandleRef hWnd, uint flags);

        [DllImport ("user32.dll")]
        public static extern IntPtr GetWindowLong (HandleRef hWnd, int index);

        [DllImport ("user32.dll")]
        public static extern IntPtr SetWindowLong (HandleRef hWnd, int index, HandleRef newValue);

        [DllImport ("user32.dll")]
        public static extern bool IsDialogMessage (HandleRef hDlg, ref MSG msg);

        [DllImport ("user32.dll")]
        public static extern bool PeekMessage (ref MSG msg, HandleRef hWnd, int filterMin, int filterMax, int remove);

        [DllImport ("user32.dll")]
        public static extern bool IsWindowUnicode (HandleRef hWnd);

        [DllImport ("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetMessageW (ref MSG msg, HandleRef hWnd, int filterMin, int filterMax);

        [DllImport ("user32.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetMessageA (ref MSG msg, HandleRef hWnd, int filterMin, int filterMax);

        [DllImport ("user32.dll")]
        public static extern bool TranslateMessage (ref MSG msg);

        [DllImport ("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr DispatchMessageW (ref MSG msg);

        [DllImport ("user32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr DispatchMessageA (ref MSG msg);

        [DllImport ("user32.dll")]
        public static extern bool WaitMessage ();
    }
}
