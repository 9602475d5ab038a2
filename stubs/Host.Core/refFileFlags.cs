// Stand-in for the host program: the flags of a reference attachment (MRFlags: the model-ref bits).
public struct refFileFlags
{
    public uint MRFlags;
}
