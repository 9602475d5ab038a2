// Stand-in for the host program's C API: a dialog item, a native block managed code only points at.
public struct dialogitem
{
}
