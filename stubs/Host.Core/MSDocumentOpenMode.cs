// Stand-in for the host program: how a document chosen in the host's open dialog is opened.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentOpenMode
    {
        Normal = 0,
        ReadOnly = 1,
        WRITE_NORMAL = 2,
        Open = 3,
        LocalReadOnly = 4,
        Reference = 5,
        Write = 6,
        Default = Normal,
        OPENMODE_READONLY = ReadOnly,
        OPENMODE_READWRITE = Write,
        OPENMODE_DISK = 7,
    }
}
