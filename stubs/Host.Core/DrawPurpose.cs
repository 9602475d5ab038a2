// Stand-in for the host program: why a view context visits the elements.
public enum DrawPurpose
{
    NotSpecified = 0,
    Highlight = 1,
    Unhighlight = 2,
    Hilite = 1,
    Unhilite = 2,
}
