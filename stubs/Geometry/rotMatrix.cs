// Stand-in for the geometry library: the native (C) 3x3 rotation matrix the host's C API passes by pointer.
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public unsafe struct rotMatrix
{
    public fixed double form3d[9];
}
