// Stand-in for the host program: the native file name record, a native block managed code only points at.
namespace Bentley
{
    public struct MSFileNameW
    {
    }
}
