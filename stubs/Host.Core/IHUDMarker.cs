// Stand-in for the host program's C API: a marker drawn over a view, a native block managed code only points at.
public struct IHUDMarker
{
}
