// Stand-in for the host program's C API: the base of the interactive tools, a native block managed code only points at.
public struct MstnTool
{
}
