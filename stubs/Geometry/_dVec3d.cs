// Stand-in for the geometry library: the native (C) 3D vector the host's C API passes by pointer.
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public struct _dVec3d
{
    public double x;
    public double y;
    public double z;
}
