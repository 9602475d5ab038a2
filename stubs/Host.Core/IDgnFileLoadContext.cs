// Stand-in for the host program: the native file-load context, a native block managed code only points at.
public struct IDgnFileLoadContext
{
}
