// Stand-in for the host program's C API: what a user may do with a document.
namespace Bentley.Internal.MicroStation
{
    [System.Flags]
    public enum MSDocumentPermissions
    {
        ReadDocument = 1,
        WriteDocument = 2,
        DocumentPermissionReadWrite = 3,
    }
}
