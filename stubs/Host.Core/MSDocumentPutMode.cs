// Stand-in for the host program's C API: how a document is put back.
namespace Bentley.Internal.MicroStation
{
    public enum MSDocumentPutMode
    {
        Free = 0,
        Put = 1,
        CheckIn = 2,
        Commit = 3,
        Discard = 4,
        UpdateServerCopy = 5,
        UpdateTemp = 6,
        PUT_MODE_SERVER = Commit,
        PUT_MODE_CHECKIN = 8,
        CHECKIN = 9,
        DONTCHECKIN_CHECKEDIN = 10,
        DONTCHECKIN_CHECKEDINORFROZEN = 11,
    }
}
