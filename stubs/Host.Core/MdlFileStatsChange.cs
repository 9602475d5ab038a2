// Stand-in for the host program: the native file-status change record, a native block managed code only points at.
public struct MdlFileStatsChange
{
}
