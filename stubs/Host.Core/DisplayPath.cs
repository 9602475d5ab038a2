// Stand-in for the host program's C API: the path from a reference to a displayed element, a native block managed code only points at.
public struct DisplayPath
{
}
