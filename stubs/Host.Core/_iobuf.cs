// Stand-in for the C runtime's FILE, as native code hands it to managed code (only ever used through a pointer).
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public struct _iobuf
{
}
