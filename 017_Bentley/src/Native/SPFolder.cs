// The add-in's native folder record: the host's folder block of a library folder.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPFolder
{
    public int vtable;
    public int monikerRoot;
}
