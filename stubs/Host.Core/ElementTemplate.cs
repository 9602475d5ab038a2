// Stand-in for the host program's C API: an element template, a native block managed code only points at.
public struct ElementTemplate
{
}
