// Stand-in for the host program: the native record of a reference attachment's state, as the parts read it: the
// display flags (selected, dirty) and the boundary flags.
public struct ReferenceInformationInternal
{
    public struct Level2
    {
        public int flags;
    }

    public struct Level1_5
    {
        public uint afn_reference1;
    }

    public Level1_5 level1_5;
    public Level2 level2;
}
