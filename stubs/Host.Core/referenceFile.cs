// Stand-in for the host program: the native record of a reference attachment, opaque to managed code.
public struct referenceFile
{
}
