// Stand-in for the host program: the native handle of an element being edited, opaque to managed code.
namespace Bentley.Ustn.Element
{
    public struct EditElemHandle
    {
        public long ElementId;
        /// <summary>The handle of the element's model (DgnModelRef*), laid out as in ElemHandle.</summary>
        public System.IntPtr ModelRef;
    }
}
