// Stand-in for the host program: the native record of a reference attachment: its id, file name and flags.
public unsafe struct referenceFile
{
    public ulong referenceID;
    public fixed char fileName[260];
    public refFileFlags flags;
}
