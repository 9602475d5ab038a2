// Stand-in for the host program's interop types: the auto-hide states of a docked dialog.
public enum tagAUTOHIDESTATE
{
    AUTOHIDESTATE_PINNED = 0,
    AUTOHIDESTATE_COLLAPSED = 1,
    AUTOHIDESTATE_EXPANDED = 2,
    AUTOHIDESTATE_AUTOEXPAND = 3,
}
