using System;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    /// <summary>
    /// The handler of terrain elements: an extended element (type 106) carrying the handler's XAttribute, whose
    /// data is the address of the element's DTMDataRef.
    /// </summary>
    internal static unsafe class DTMElementHandler
    {
        /// <summary>The handler id of the terrain element's XAttribute (major 22766, minor 1).</summary>
        internal const uint XAttributeHandlerId = (22766u << 16) | 1u;

        internal const int ExtendedElementType = 106;

        internal static bool IsApplicableElement (ElemHandle* elem)
        {
            return elem != null && IsDTMElement (Bentley.Internal.MicroStation.Elements.Element.FromElementId (elem->ElementId));
        }

        internal static bool IsDTMElement (Bentley.Internal.MicroStation.Elements.Element element)
        {
            return null != element && (int) element.Type == ExtendedElementType && null != element.GetXAttribute (0, (int) XAttributeHandlerId, 0);
        }

        /// <summary>The element's DTMDataRef; null when it is no terrain element.</summary>
        internal static DTMDataRef* GetDataRef (Bentley.Internal.MicroStation.Elements.Element element)
        {
            if (!IsDTMElement (element))
                return null;
            byte[] data = element.GetXAttribute (0, (int) XAttributeHandlerId, 0).ReadRawData ();
            return (DTMDataRef*) BitConverter.ToInt64 (data, 0);
        }

        internal static DTMDataRef* GetDataRef (ElemHandle* elem)
        {
            return elem == null ? null : GetDataRef (Bentley.Internal.MicroStation.Elements.Element.FromElementId (elem->ElementId));
        }

        /// <summary>A new terrain element in the model, holding the data through a new DTMDataRef.</summary>
        internal static Bentley.Internal.MicroStation.Elements.Element CreateElement (ModelReference model, DTMDataRefData data)
        {
            Bentley.Internal.MicroStation.Elements.Element element = new Bentley.Internal.MicroStation.Elements.Element (model, (Bentley.Internal.MicroStation.Elements.Element.ElementType) ExtendedElementType);
            data.ElementId = element.ElementId;
            DTMDataRef* dataRef = NativeMethods.NewDataRef (data);
            XAttribute xAttribute = new XAttribute (XAttributeHandlerId, 0, BitConverter.GetBytes ((long) dataRef));
            xAttribute.ElemRefPtr = element.ElemRef;
            element.XAttributes.Add (xAttribute);
            SetLocatePoints (element, data.Dtm);
            return element;
        }

        /// <summary>
        /// The host locates an element at its points: a terrain element's are its DTM's vertices (units of resolution),
        /// so a data point on one of them finds the terrain.
        /// </summary>
        internal static void SetLocatePoints (Bentley.Internal.MicroStation.Elements.Element element, Bentley.Civil.DTM.DTM dtm)
        {
            element.Points.Clear ();
            dtm.BrowsePoints (new Bentley.Civil.DTM.PointsBrowsingCriteria (), delegate (Bentley.Geometry.DPoint3d[] points, object arg)
                {
                foreach (Bentley.Geometry.DPoint3d point in points)
                    element.Points.Add (point);
                return true;
                }, null);
        }
    }
}
