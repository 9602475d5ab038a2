// Stand-in for the host program's view-attributes plug-in interface: the native editing context a view-attributes
// dialog works in (the view it edits and the view that is active).
public struct VADEditingContext
{
    public int ViewIndex;
    public int ActiveViewIndex;
}
