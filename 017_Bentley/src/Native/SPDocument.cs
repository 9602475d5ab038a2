// The add-in's native document record: the host's document block (MSDocument: its table of functions at 0, the local
// file it is open from at 8) extended by the add-in. Offset 56 holds the handle of its managed SPManagedDocument; the
// bytes at 68 and 69 flag pending save-as work.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 72)]
public struct SPDocument
{
    [FieldOffset(52)] public byte usedAsRef;
    [FieldOffset(56)] public int managedDocumentRoot;
    [FieldOffset(68)] public byte saveAsPending;
    [FieldOffset(69)] public byte saveAsCheckIn;
}
