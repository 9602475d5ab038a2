// Stand-in for the host program's C API: the file open dialog's parameter block (32-bit layout: the title pointer,
// the dialog id, the attributes, then the string pointers and ids).
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 64)]
public struct fileopenparams
{
    [FieldOffset(0)] public int DialogTitle;
    [FieldOffset(4)] public int DialogId;
    [FieldOffset(8)] public int Attributes;
    [FieldOffset(28)] public int DefaultFileId;
}
