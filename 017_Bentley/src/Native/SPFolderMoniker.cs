// The add-in's native folder moniker: the host's folder moniker (MSFolderMoniker) of a library folder.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPFolderMoniker
{
    public int vtable;
    public int monikerRoot;
}
