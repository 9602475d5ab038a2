using System;
using System.Collections.Generic;
using Bentley.Geometry;
using Bentley.Ustn.Element;

namespace Bentley.DTM.Element
{
    public partial class DTMElement
    {
        public static bool IsDTMElement (Bentley.Internal.MicroStation.Elements.Element element)
        {
            return DTMElementHandler.IsDTMElement (element);
        }

        /// <summary>The terrain element of a host element; null when it is none.</summary>
        public static unsafe DTMElement FromElement (Bentley.Internal.MicroStation.Elements.Element element)
        {
            if (!IsDTMElement (element))
                return null;
            ElemHandle handle = new ElemHandle (element);
            return FromElemHandle (&handle);
        }

        /// <summary>The element's DTMDataRef, looked up once.</summary>
        internal unsafe DTMDataRef* DataRef
        {
            get
            {
                if (m_ref == null)
                    m_ref = DTMElementHandler.GetDataRef (GetElemHandle ());
                return m_ref;
            }
        }

        /// <summary>What the element holds; ObjectDisposedException once disposed, InvalidOperationException when the element is gone.</summary>
        internal unsafe DTMDataRefData Data
        {
            get
            {
                if (GetElemHandle () == null)
                    throw new ObjectDisposedException ("DTMElement");
                DTMDataRefData data = NativeMethods.GetData (DataRef);
                if (null == data)
                    throw new InvalidOperationException ("The element holds no terrain model.");
                return data;
            }
        }

        /// <summary>The id of the host element; 0 once the element is gone.</summary>
        public unsafe int ID
        {
            get
            {
                ElemHandle* elem = GetElemHandle ();
                return elem == null ? 0 : (int) elem->ElementId;
            }
        }

        /// <summary>The display components: triangles, major (index 0) and minor (index 1) contours.</summary>
        public DTMTrianglesElement TrianglesElement
        {
            get { return DTMSubElement.Create<DTMTrianglesElement> (this, DTMSubElementKind.Triangles, 0); }
        }

        public DTMContourElement MajorContourElement
        {
            get { return DTMSubElement.Create<DTMContourElement> (this, DTMSubElementKind.Contour, 0); }
        }

        public DTMContourElement MinorContourElement
        {
            get { return DTMSubElement.Create<DTMContourElement> (this, DTMSubElementKind.Contour, 1); }
        }

        /// <summary>The host element.</summary>
        public unsafe Bentley.Internal.MicroStation.Elements.Element Element
        {
            get
            {
                ElemHandle* elem = GetElemHandle ();
                return elem == null ? null : Bentley.Internal.MicroStation.Elements.Element.FromElementId (elem->ElementId);
            }
        }

        /// <summary>The working copy this object handed out.</summary>
        private EDTM m_dtm;

        /// <summary>
        /// A working copy of the element's DTM, the same one for each call on this object: edits stay in it until
        /// Commit (its own or this object's) writes it back to the element.
        /// </summary>
        public unsafe Bentley.Civil.DTM.DTM DTM
        {
            get
            {
                if (null == m_dtm || null == m_dtm.m_copy)
                {
                    Bentley.Civil.DTM.DTM copy = Data.Dtm.Clone ();
                    m_dtm = (EDTM) EDTM.FromHandle (copy.ExternalHandle, DataRef);
                    m_dtm.m_copy = copy;
                }
                return m_dtm;
            }
        }

        /// <summary>Writes the working copy (DTM) back to the element; without one there is nothing to write.</summary>
        public void Commit ()
        {
            if (null != m_dtm && null != m_dtm.m_copy)
                m_dtm.Commit ();
        }

        public string Name
        {
            get { return Data.Name; }
            set { Data.Name = value ?? String.Empty; }
        }

        public string Description
        {
            get { return Data.Description; }
            set { Data.Description = value ?? String.Empty; }
        }

        /// <summary>The range of the DTM's points; an empty range (low above high) when it has none.</summary>
        public DRange3d Range
        {
            get
            {
                List<DPoint3d> all = new List<DPoint3d> ();
                Data.Dtm.BrowsePoints (new Bentley.Civil.DTM.PointsBrowsingCriteria (), delegate (DPoint3d[] points, object arg)
                    {
                    all.AddRange (points);
                    return true;
                    }, null);
                return DRange3d.FromPoints (all.ToArray ());
            }
        }

        private static string FeatureKey (DTMElementFeaturesHandler.FeatureTypes featureType)
        {
            return "Feature." + (int) featureType;
        }

        /// <summary>Source features are displayed until switched off.</summary>
        internal bool GetFeatureVisibility (DTMElementFeaturesHandler.FeatureTypes featureType)
        {
            object value;
            return !Data.Values.TryGetValue (FeatureKey (featureType), out value) || (bool) value;
        }

        internal void SetFeatureVisibility (bool visible, DTMElementFeaturesHandler.FeatureTypes featureType)
        {
            Data.Values[FeatureKey (featureType)] = visible;
        }

        internal DTMFeatureElement GetFeatureElement (DTMElementFeaturesHandler.FeatureTypes featureType)
        {
            DTMFeatureElement featureElement = DTMSubElement.Create<DTMFeatureElement> (this, DTMSubElementKind.Feature, (int) featureType);
            featureElement.FeatureType = featureType;
            return featureElement;
        }

        /// <summary>Frees the handle copy; the element keeps its DTMDataRef.</summary>
        private unsafe void DoDispose ()
        {
            if (m_elem != null && (ElemHandle*) m_editElem != m_elem)
                NativeMethods.Delete (m_elem);
            m_elem = null;
            m_editElem = null;
            m_ref = null;
        }

        ~DTMElement ()
        {
            Dispose (false);
        }
    }

    public partial class DTMElementManager
    {
        public static DTMElement FromElement (Bentley.Internal.MicroStation.Elements.Element element)
        {
            return DTMElement.FromElement (element);
        }
    }

    public partial class DTMElementIterator
    {
        public virtual unsafe DTMElement Current
        {
            get
            {
                ElemHandle handle = NativeMethods.GetCurrentElement (m_iterator);
                return new DTMElement (&handle);
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        ~DTMElementIterator ()
        {
            Dispose (false);
        }
    }
}
