// The add-in's native document moniker: the host's moniker (MSDocumentMoniker) of a library document.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPDocumentMoniker
{
    public int vtable;
    public int monikerRoot;
}
