// Stand-in for the host program: a list of document monikers, opaque to managed code (only pointers to it are passed).
namespace Bentley.Internal.MicroStation
{
    public class MSDocumentMonikerList
    {
    }
}
