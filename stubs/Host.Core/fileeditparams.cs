// Stand-in for the host program's C API: the file edit dialog's parameter block (four 512-byte text slots, then
// the attributes, the dialog id and a pointer to the open parameters).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 2064)]
public struct fileeditparams
{
    [FieldOffset(2048)] public int dialogattr;
    [FieldOffset(2052)] public int Flags;
    [FieldOffset(2056)] public int dialogid;
}
