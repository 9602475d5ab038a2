// Stand-in for the host program's C API: a 3x4 transform (rotation rows with the translation in the last column).
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public unsafe struct transform
{
    public fixed double form3d[12];
}
