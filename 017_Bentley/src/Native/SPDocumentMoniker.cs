// The add-in's native document moniker: the host's moniker (MSDocumentMoniker) of a library document; monikerRoot holds
// the handle of its name, which stays empty when the name is no library document.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPDocumentMoniker
{
    public IntPtr vtable;
    public int monikerRoot;
}
