using System;

using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties.APProperties
{
    /// <summary>
    /// This class defines a set of utility methods for working with selected elements.
    /// </summary>
    sealed class ElementUtil
    {
        /// <summary>
        /// Private default constructor in case of against instanitiation.
        /// </summary>
        private ElementUtil() { }

        /// <summary>
        /// Determines if an element is a circle.
        /// </summary>
        /// <param name="elmP">The pointer to an element.</param> 
        /// <returns>true if an element is a circle; false otherwise.</returns>
        public static unsafe bool IsCircle(msElementUnion *elmP)
        {
            // The first 16 bits of the element hold its type; anything other than an ellipse is
            // not a circle.
            if (null == elmP || *(ushort*)elmP != (UInt16)Bentley.Interop.MicroStationDGN.MsdElementType.msdElementTypeEllipse)
                return false;

            double primaryAxis, secondaryAxis;
            // Both branches of the bit test read the same offset, so the flag has no effect on the
            // axes read.
            if (0 != (((*(UInt16*)((IntPtr)elmP + 40)) & 2048) >> 11))
                primaryAxis = *(double*)((IntPtr)elmP + 104);
            else
                primaryAxis = *(double*)((IntPtr)elmP + 104);

            if (0 != (((*(UInt16*)((IntPtr)elmP + 40)) & 2048) >> 11))
                secondaryAxis = *(double*)((IntPtr)elmP + 112);
            else
                secondaryAxis = *(double*)((IntPtr)elmP + 112);
            // The primary-axis check guards the division; a degenerate ellipse with a near-zero
            // axis is not a circle. For example, axes 5.0 and 5.0 give a ratio difference of 0,
            // which counts as a circle.
            if (Math.Abs(primaryAxis) > *NativeMethods.fc_epsilonP && (Math.Abs((1 - secondaryAxis / primaryAxis)) < *NativeMethods.fc_epsilonP))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines if any selected element is a cell.
        /// </summary>
        /// <param name="eh">A managed selected element handle.</param>
        /// <returns>true if any selected element is a cell; false otherwise.</returns>
        public static unsafe bool IsCell(Bentley.Ustn.Element.ElemHandle* eh)
        {
            return NativeMethods.elemHandle_isCell(eh) ? true : false;
        }

        /// <summary>
        /// Determines if two selected elements are the same.
        /// </summary>
        /// <param name="eh1">The selected element handle one.</param>
        /// <param name="eh2">The selected element handle two.</param>
        /// <returns>true if both selected elements are the same one; false otherwise.</returns>
        public static unsafe bool IsSameElement(Bentley.Ustn.Element.ElemHandle* eh1, Bentley.Ustn.Element.ElemHandle* eh2)
        {
            // Only cells can match; two identical non-cell handles give false.
            if (IsCell(eh1) && IsCell(eh2))
            {
                if (null != NativeMethods.elemHandle_getElementRef(eh1) && null != NativeMethods.elemHandle_getElementRef(eh2))
                {
                    if (NativeMethods.elementRef_getElemID(NativeMethods.elemHandle_getElementRef(eh1)) != NativeMethods.elementRef_getElemID(NativeMethods.elemHandle_getElementRef(eh2)))
                        return false;
                    // When either model reference is null, equal ids alone decide the result, as
                    // in ElementEx.Equals.
                    if (null != NativeMethods.elemHandle_getModelRef(eh1) && null != NativeMethods.elemHandle_getModelRef(eh2))
                        return (NativeMethods.elemHandle_getModelRef(eh1) == NativeMethods.elemHandle_getModelRef(eh2)) ? true : false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Determines if an element is a subelement of the other one.
        /// </summary>
        /// <param name="host">A host that could be the element itself of its ascendants.</param>
        /// <param name="sub">A potential subelement of 'host'.</param>
        /// <returns>true if sub is an actual subelement of host; false otherwise.</returns>
        public static unsafe bool IsSubElement(IElementRef* host, IElementRef* sub)
        {
            // The search climbs from sub through its parents, so an element counts as its own
            // subelement and host must be sub or one of its ancestors.
            if (null == host)
                return false;

            if (null != sub)
            {
                do
                {
                    if (host == sub)
                        return true;

                    sub = NativeMethods.elementRef_getParent(sub);
                }
                while (null != sub);
            }

            return false;
        }

        /// <summary>
        /// Turns on or off the hidden state of an element in the view.
        /// </summary>
        /// <param name="eh">An element handle.</param>  
        /// <param name="hide">true to turn on the hidden state; false to turn off the hidden state</param> 
        public static unsafe void HideElement(Bentley.Ustn.Element.ElemHandle* eh, bool hide)
        {
            // Handles without both an element reference and a model reference are ignored
            // silently.
            if (null != NativeMethods.elemHandle_getElementRef(eh) && null != NativeMethods.elemHandle_getModelRef(eh))
            {
                // The native display flag is the inverse of hide: 0 hides the element and 1 shows
                // it.
                int display = hide ? 0 : 1;

                NativeMethods.mdlLocate_hideElement(NativeMethods.elemHandle_getElementRef(eh), NativeMethods.elemHandle_getModelRef(eh), 0, display);
            }
        }

        /// <summary>
        /// Gets the world coordinate system.
        /// </summary>
        /// <returns>A display id string of the world coordinate system.</returns>
        public static string GetWcsName()
        {
            return LocalizableStrings.Get("Wcs");
        }
    }
}
