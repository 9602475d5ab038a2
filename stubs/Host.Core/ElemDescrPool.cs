// Stand-in for the host program's C API: a pool element descriptors are taken from, a native block managed code only points at.
public struct ElemDescrPool
{
}
