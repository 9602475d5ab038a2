// Stand-in for the host program's C API: the base of the tools that work in a view, a native block managed code only points at.
public struct MstnViewTool
{
}
