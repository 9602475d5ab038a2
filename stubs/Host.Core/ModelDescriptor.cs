// Stand-in for the host program: the native model descriptor, a native block managed code only points at.
namespace Bentley.Ustn
{
    public struct ModelDescriptor
    {
    }
}
