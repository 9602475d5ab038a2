// Stand-in for the host program: the native array of model descriptors, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct ModelDescriptorArray
    {
    }
}
