// Stand-in for the host program's C API: when a file's changes are processed (before or after).
public enum ProcessChangesWhen
{
    Before = 0,
    After = 1,
}
