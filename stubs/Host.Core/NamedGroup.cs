// Stand-in for the host program's C API: a named group of elements, a native block managed code only points at.
public struct NamedGroup
{
}
