// Stand-in for the host program's C API: the locate callbacks a command can set.
public enum MDL_LOCATE_Callbacks
{
    LOCATE_POSTLOCATE = 0,
    LOCATE_HILITE = 1,
    LOCATE_UNHILITE = 2,
    LOCATE_SELECT = 3,
    LOCATE_GLOBAL_PRELOCATE = 5,
}
