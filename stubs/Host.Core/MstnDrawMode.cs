// Stand-in for the host program's C API: how elements are drawn.
public enum MstnDrawMode
{
    Normal = 0,
    Erase = 1,
    Hilite = 2,
    DRAW_MODE_Normal = 0,
    DRAW_MODE_Erase = 1,
    DRAW_MODE_Highlight = 2,
}
