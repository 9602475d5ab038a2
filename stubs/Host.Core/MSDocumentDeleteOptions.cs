// Stand-in for the host program's C API: options of a delete.
namespace Bentley.Internal.MicroStation
{
    [System.Flags]
    public enum MSDocumentDeleteOptions
    {
        Default = 0,
        PutBeforeDelete = 1,
        None = Default,
    }
}
