// The add-in's native document manager: the host's document manager (MSDocumentManager) that the add-in registers; its
// first word is its table of functions, which the host calls on open and save.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPDocumentManager
{
    public IntPtr vtable;
    public int taskId;
}
