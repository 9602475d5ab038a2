// Stand-in for the host program's C API: a native block managed code only points at.
public struct TransElemDescr
{
}
