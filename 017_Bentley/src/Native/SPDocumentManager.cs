// The add-in's native document manager: the host's document manager (MSDocumentManager) that the add-in registers.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPDocumentManager
{
    public int vtable;
    public int taskId;
}
