// Stand-in for the host program's C API: the header of a dialog item's resource, a native block managed code only points at.
public struct rawitemhdr
{
}
