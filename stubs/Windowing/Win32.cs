// Stand-in for the windowing framework's Win32 definitions: window message numbers, by kind.
namespace Bentley.Windowing.Win32
{
    public static class Win32
    {
        public static class MouseMessage
        {
            public const int MOUSEACTIVATE = 0x0021;
        }

        public static class WM
        {
            public const int SETFOCUS = 0x0007;
            public const int KILLFOCUS = 0x0008;
            public const int WINDOWPOSCHANGED = 0x0047;
        }
    }
}
