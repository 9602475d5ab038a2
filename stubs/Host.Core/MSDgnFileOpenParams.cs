// Stand-in for the host program: the native file-open parameters, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct MSDgnFileOpenParams
    {
    }
}
