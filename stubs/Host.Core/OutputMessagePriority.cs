// Stand-in for the host program's C API: the priority of a message center message.
public enum OutputMessagePriority
{
    None = 0,
    Error = 10,
    Warning = 11,
    Info = 12,
    Debug = 13,
    OldStyle = 14,
    TempRight = 15,
    TempLeft = 16,
    Fatal = 17,
}
