// Stand-in for the host program: a list of documents watched for changes, opaque to managed code (only pointers to it are passed).
namespace Bentley.Internal.MicroStation
{
    public class MSDocumentWatchList
    {
    }
}
