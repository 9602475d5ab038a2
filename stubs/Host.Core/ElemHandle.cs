// Stand-in for the host program: the native read-only handle of an element, opaque to managed code.
namespace Bentley.Ustn.Element
{
    public struct ElemHandle
    {
        public long ElementId;
    }
}
