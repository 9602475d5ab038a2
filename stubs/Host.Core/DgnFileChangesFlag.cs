// Stand-in for the host program's C API: which changes a save writes.
[System.Flags]
public enum DgnFileChangesFlag
{
    None = 0,
    Elements = 1,
    Settings = 2,
}
