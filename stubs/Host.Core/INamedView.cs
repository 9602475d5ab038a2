// Stand-in for the host program's C API: a saved view, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct INamedView
    {
    }
}
