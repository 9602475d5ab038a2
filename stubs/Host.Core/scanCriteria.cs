// Stand-in for the host program: the native element scan criteria, opaque to managed code.
public struct scanCriteria
{
    public int ScanType;
}
