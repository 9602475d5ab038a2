// Stand-in for the host program: the native element reference, opaque to managed code.
public struct IElementRef
{
    public long ElementId;
}
