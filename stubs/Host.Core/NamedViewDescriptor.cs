// Stand-in for the host program: the native saved-view descriptor, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct NamedViewDescriptor
    {
    }
}
