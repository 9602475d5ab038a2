// Stand-in for the host program's C API: a growable array of points (the C name), a native block managed code only points at.
public struct _embeddedDPoint3dArray
{
}
