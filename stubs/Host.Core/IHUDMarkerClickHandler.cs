// Stand-in for the host program's C API: the handler of a click on a view marker, a native block managed code only points at.
public struct IHUDMarkerClickHandler
{
}
