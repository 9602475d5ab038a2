// Stand-in for the host program's C API: an element handler's id (major and minor packed in one int), a native block managed code only points at.
public struct ElemHandlerId
{
}
