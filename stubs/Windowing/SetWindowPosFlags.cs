// Stand-in for the windowing framework's Win32 definitions: the flags of WINDOWPOS.
using System;

namespace Bentley.Windowing.Win32
{
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        NOSIZE = 0x0001,
        NOMOVE = 0x0002,
        SHOWWINDOW = 0x0040,
    }
}
