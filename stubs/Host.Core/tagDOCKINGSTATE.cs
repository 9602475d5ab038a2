// Stand-in for the host program's interop types: the docking-state messages a docked dialog sends the host.
public enum tagDOCKINGSTATE
{
    DOCKINGACTION_STARTED = 0,
    DOCKINGACTION_FINISHED = 1,
    UNDOCKINGACTION_STARED = 2,
    UNDOCKINGACTION_FINISHED = 3,
}
