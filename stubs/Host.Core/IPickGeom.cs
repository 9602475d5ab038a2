// Stand-in for the host program's C API: the geometry a pick tests against, a native block managed code only points at.
public struct IPickGeom
{
}
