// Stand-in for the host program: the native _bsiRect record, opaque to managed code.
public struct _bsiRect
{
}
