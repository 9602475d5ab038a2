// Stand-in for the host program's C API: an element that clips a view, a native block managed code only points at.
public struct IViewClipElement
{
}
