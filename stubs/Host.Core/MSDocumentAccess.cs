// Stand-in for the host program's C API: the access a user has to a document.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentAccess
    {
        Denied = 0,
        ReadOnly = 1,
        DenyChanges = 2,
        CheckIn = 3,
        Unknown = -1,
        Write = 4,
        None = 5,
        MSDOCACCESS_READONLY = ReadOnly,
        MSDOCACCESS_READWRITE = Write,
    }
}
