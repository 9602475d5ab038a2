// Stand-in for the host program's C API: what a change-tracking callback is told about a change, a native block managed code only points at.
public struct changeTrackInfo
{
}
