// Stand-in for the host program: the native read-only handle of an element, opaque to managed code.
namespace Bentley.Ustn.Element
{
    public struct ElemHandle
    {
        public long ElementId;
        /// <summary>The handle of the element's model (DgnModelRef*).</summary>
        public System.IntPtr ModelRef;

        /// <summary>The handle of the element a reference (its id) names in the model.</summary>
        public unsafe ElemHandle (IElementRef* elemRef, DgnModelRef* modelRef)
        {
            ElementId = (long)elemRef;
            ModelRef = (System.IntPtr)modelRef;
        }

        /// <summary>The handle of the element a managed element object is made from.</summary>
        public ElemHandle (Bentley.Internal.MicroStation.Elements.Element element)
        {
            ElementId = element.ElementId;
            ModelRef = element.ModelRef;
        }

        /// <summary>The element the handle names.</summary>
        public Bentley.Internal.MicroStation.Elements.Element MslElementHandle
        {
            get { return Bentley.Internal.MicroStation.Elements.Element.FromElementId (ElementId); }
        }
    }
}
