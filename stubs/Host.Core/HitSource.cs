// Stand-in for the host program: the native hit source, a native block managed code only points at.
public struct HitSource
{
}
