// Stand-in for the host program's C API: a view's viewport, a native block managed code only points at.
public struct Viewport
{
}
