// Stand-in for the host program's C API: the base of the tools that work on a located element set, a native block managed code only points at.
public struct MstnElementSetTool
{
}
