// Stand-in for the host program: the native model reference, opaque to managed code. A DgnModelRef* is the handle
// of a ModelReference (ModelReference.FromHandle finds it).
namespace Bentley.Ustn
{
    public struct DgnModelRef
    {
    }
}
