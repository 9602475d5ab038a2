// Stand-in for the host program's C API: an element descriptor, a native block managed code only points at.
public struct msElementDescr
{
}
