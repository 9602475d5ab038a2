// Stand-in for the host program's C API: the kind of change a change-track callback reports.
public enum CHANGE_TRACK_Action
{
    Delete = 1,
    Add = 2,
    Modify = 3,
}
