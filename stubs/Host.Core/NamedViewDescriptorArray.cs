// Stand-in for the host program: the native array of saved-view descriptors, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct NamedViewDescriptorArray
    {
    }
}
