// Stand-in for the host program's C API: options of a put.
namespace Bentley.Internal.MicroStation
{
    [System.Flags]
    public enum MSDocumentPutOptions
    {
        Default = 0,
        CheckIn = 1,
        CheckOut = 2,
        Commit = 4,
        MSDocumentPutOptionsNone = 0,
        MSDocumentPutOptionsSuppressSave = 8,
        ModifyAndDelete = 16,
        FORCE_SAVE = 32,
    }
}
