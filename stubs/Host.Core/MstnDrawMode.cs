// Stand-in for the host program's C API: how elements are drawn.
public enum MstnDrawMode
{
    Normal = 0,
    Erase = 1,
    Hilite = 2,
}
