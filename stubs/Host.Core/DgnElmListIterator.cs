// Stand-in for the host program: the native iterator over a cache's element list, a native block managed code only points at.
namespace Bentley
{
    public struct DgnElmListIterator
    {
    }
}
