// Stand-in for the host program: how a document manager search for a file or folder ended.
namespace Bentley.Internal.MicroStation
{
    public enum SearchStatus
    {
        Found = 0,
        NotFound = 1,
        Failed = 2,
    }
}
