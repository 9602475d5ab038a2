// Stand-in for the host program: the native element cache of a model, opaque to managed code.
namespace Bentley
{
    public struct DgnCache
    {
    }
}
