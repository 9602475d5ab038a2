// Stand-in for the host program: the native cached element, a native block managed code only points at.
namespace Bentley
{
    public struct CacheElem
    {
    }
}
