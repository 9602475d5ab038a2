// The add-in's native document list: the host's document list (MSDocumentList) of library documents.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public struct SPDocumentList
{
    public int vtable;
    public int count;
}
