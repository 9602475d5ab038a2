// Stand-in for the host program: the native file watch list, a native block managed code only points at.
public struct FileWatchList
{
}
