// Stand-in for the host program's C API: the context an element is drawn or picked in, a native block managed code only points at.
public struct ViewContext
{
}
