// Stand-in for the host program: a native font read from a .rsc resource file, with its glyph map (stubs/native/ustation.c).
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public struct RscFont
    {
    }
}
