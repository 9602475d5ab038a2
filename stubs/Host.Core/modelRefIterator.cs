// Stand-in for the host program: the native model-reference iterator, a native block managed code only points at.
public struct modelRefIterator
{
}
