using System;

namespace Bentley.DTM.Element
{
    /// <summary>The display components of a terrain element.</summary>
    internal enum DTMSubElementKind
    {
        Feature = 1,
        Contour = 2,
        Triangles = 3,
        Spots = 4,
        FeatureSpots = 5,
        Regions = 6,
        RasterDraping = 7,
        FlowArrows = 8,
        LowPoints = 9,
        HighPoints = 10,
    }

    public partial class DTMSubElement
    {
        /// <summary>A component of the element, named by a new native id.</summary>
        internal static unsafe T Create<T> (DTMElement element, DTMSubElementKind kind, int index) where T : DTMSubElement, new()
        {
            T subElement = new T ();
            subElement.m_dtmElement = element;
            subElement.m_id = (DTMSubElementId*) NativeMethods.New ((uint) sizeof (DTMSubElementId));
            subElement.m_id->m_elementId = element.Element.ElementId;
            subElement.m_id->m_kind = (int) kind;
            subElement.m_id->m_index = index;
            return subElement;
        }

        ~DTMSubElement ()
        {
            Dispose (false);
        }

        internal unsafe DTMSubElementKind Kind
        {
            get { return (DTMSubElementKind) m_id->m_kind; }
        }

        internal unsafe int Index
        {
            get { return m_id->m_index; }
        }

        /// <summary>The key under which the element keeps this component's settings.</summary>
        internal string Key (object setting)
        {
            return Kind + "." + Index + "." + setting;
        }

        /// <summary>The component's display switch; a feature's is its element's Want*Features.</summary>
        public bool Visible
        {
            get
            {
                if (Kind == DTMSubElementKind.Feature)
                    return m_dtmElement.GetFeatureVisibility ((DTMElementFeaturesHandler.FeatureTypes) Index);
                object value;
                return m_dtmElement.Data.Values.TryGetValue (Key ("Visible"), out value) ? (bool) value : DefaultVisible;
            }
            set
            {
                if (Kind == DTMSubElementKind.Feature)
                    m_dtmElement.SetFeatureVisibility (value, (DTMElementFeaturesHandler.FeatureTypes) Index);
                else
                    m_dtmElement.Data.Values[Key ("Visible")] = value;
            }
        }

        /// <summary>The component's display colour; unset (null) until given.</summary>
        public Bentley.Internal.MicroStation.Elements.ElementColor ElementColor
        {
            get
            {
                object value;
                return m_dtmElement.Data.Values.TryGetValue (Key ("ElementColor"), out value) ? value as Bentley.Internal.MicroStation.Elements.ElementColor : null;
            }
            set { m_dtmElement.Data.Values[Key ("ElementColor")] = value; }
        }

        /// <summary>Triangles and the major contours show until switched off; the other calculated features do not.</summary>
        internal virtual bool DefaultVisible
        {
            get { return Kind == DTMSubElementKind.Triangles || (Kind == DTMSubElementKind.Contour && Index == 0); }
        }
    }

    public partial class DTMContourElement
    {
        /// <summary>Index 0 is the major contours, 1 the minor.</summary>
        public bool IsMajorContour
        {
            get { return Index == 0; }
        }

        /// <summary>The contour spacing (UORs), kept where the property pane keeps the major/minor interval.</summary>
        public double ContourInterval
        {
            get { return DTMPropertyEnabler.GetValue<double> (this, Selector); }
            set { DTMPropertyEnabler.SetValue (this, Selector, value); }
        }

        private DTMPropertySelector Selector
        {
            get { return IsMajorContour ? DTMPropertySelector.MajorContourInterval : DTMPropertySelector.MinorContourInterval; }
        }
    }

    public partial class DTMFeatureElement
    {
        internal DTMElementFeaturesHandler.FeatureTypes GetFeatureType
        {
            get { return FeatureType; }
        }
    }

    public class DTMTrianglesElement : DTMSubElement
    {
    }

    public class DTMSpotElement : DTMSubElement
    {
    }

    public class DTMFeatureSpotElement : DTMSubElement
    {
    }

    public class DTMRasterDrapingElement : DTMSubElement
    {
    }

    public class DTMFlowArrowElement : DTMSubElement
    {
    }

    public class DTMLowPointElement : DTMSubElement
    {
    }

    public class DTMHighPointElement : DTMSubElement
    {
    }
}
