// Stand-in for the host program: the native glyph map of a font and its iterator (stubs/native/ustation.c).
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public struct GlyphMapHandle
{
    [StructLayout (LayoutKind.Sequential)]
    public struct const_iterator
    {
    }
}
