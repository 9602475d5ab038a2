// Stand-in for the host program's C API: the raw element data (type in the first 16 bits), a native block managed
// code only points at.
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential, Size = 256)]
public struct msElementUnion
{
}
