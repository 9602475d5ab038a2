// Stand-in for the host program: the native extra file-open information, a native block managed code only points at.
public struct fileopenextrainfo
{
}
