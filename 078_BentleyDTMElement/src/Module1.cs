using System.Runtime.InteropServices;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// The host calls of the terrain element's glue: element references over the host's elements, capabilities
    /// through its C API.
    /// </summary>
    internal static unsafe class Module1
    {
        [DllImport ("ustation.dll")]
        internal static extern int mdlCapability_isEnabled (uint capability);

        [DllImport ("ustation.dll")]
        internal static extern void mdlCapability_set (uint capability, int enable);

        internal static void delete (void* block)
        {
            NativeMethods.Delete (block);
        }

        internal static IElementRef* elStruct_getElementRef (ElemHandle* elem)
        {
            return NativeMethods.GetElementRef (elem);
        }

        /// <summary>Nonzero when the element is gone or no longer in its model.</summary>
        internal static int elementRef_isElementDeleted (IElementRef* elemRef)
        {
            Bentley.Internal.MicroStation.Elements.Element element = Bentley.Internal.MicroStation.Elements.Element.FromElementId ((long) elemRef);
            return null == element || !element.GetModelReference ().Elements.Contains (element) ? 1 : 0;
        }

        internal static void elementRef_setElementHiliteStatus (IElementRef* elemRef, uint id, ElementHiliteState hiliteMode)
        {
            Bentley.Internal.MicroStation.Elements.Element element = Bentley.Internal.MicroStation.Elements.Element.FromElementId ((long) elemRef);
            if (null != element)
                element.IsHilited = ElementHiliteState.None != hiliteMode;
        }
    }
}
