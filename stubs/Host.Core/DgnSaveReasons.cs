// Stand-in for the host program's C API: why a design file is saved.
public enum DgnSaveReasons
{
    None = 0,
    UserInitiated = 1,
    AutoSave = 2,
    FileClose = 3,
    ApplInitiated = 4,
    Compress = 5,
    SAVE_REASON_INTERNAL_AUTOSAVE_BEFORE_CALLBACK_ISSUED = 6,
}
