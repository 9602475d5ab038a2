// Stand-in for the host program's C API: a growable array of points, a native block managed code only points at.
public struct EmbeddedDPoint3dArray
{
}
