// Stand-in for the host program's C API: an element of the input queue, a native block managed code only points at.
public struct inputq_element
{
}
