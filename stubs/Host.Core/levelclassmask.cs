// Stand-in for the host program's C API: a view's level and class mask, a native block managed code only points at.
public struct levelclassmask
{
}
