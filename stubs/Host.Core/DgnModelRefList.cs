// Stand-in for the host program: the native list of model references, opaque to managed code. A DgnModelRefList*
// is a block holding the count and then the DgnModelRef* handles, pointer-sized (see ModelReference.CreateModelRefList).
namespace Bentley.Ustn
{
    public struct DgnModelRefList
    {
    }
}
