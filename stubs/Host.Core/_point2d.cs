// Stand-in for the host program: the native 2D integer point, a native block managed code only points at.
public struct _point2d
{
}
