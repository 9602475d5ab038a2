// Stand-in for the host program's C API: the handler called for each element of a saved view, a native block managed code only points at.
public struct INamedViewElementTraverseHandler
{
}
