// A scoped string of the add-in's native glue: a flag at 4 (non-zero: no string), the handle of the managed string
// at 8, its ANSI copy at 12 and its UTF-16 copy at 16.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct ScopedString
{
    [FieldOffset(4)] public byte isNull;
    [FieldOffset(8)] public StringRoot root;
    [FieldOffset(12)] public int ansi;
    [FieldOffset(16)] public int unicode;
}
