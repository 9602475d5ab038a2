// Stand-in for the host program's C API: the handler of a view marker's events, a native block managed code only points at.
public struct IHUDMarkerEventHandler
{
}
