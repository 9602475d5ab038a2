// Stand-in for the host program: the native scoped string, a native block managed code only points at.
namespace Bentley.Interop
{
    public struct ScopedString
    {
    }
}
