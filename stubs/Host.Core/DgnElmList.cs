// Stand-in for the host program: the native list of a cache's elements, a native block managed code only points at.
namespace Bentley
{
    public struct DgnElmList
    {
    }
}
