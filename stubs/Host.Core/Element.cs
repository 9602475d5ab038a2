// Stand-in for the host program: an element of a model, kept in memory: its type, level, symbology, linkages and
// XAttributes.
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation.Elements
{
    public class Element
    {
        public enum ElementType
        {
            LINE = 3,
            LINE_STRING = 4,
            SHAPE = 6,
            TEXT_NODE = 7,
            TEXT = 17,
            CellHeader = 2,
            Ellipse = 15,
            Arc = 16,
            Text = 17,
            Line_PointString = 22,
            SharedCell = 35,
            Tag = 37,
            SavedView = 66,
            Group = 67,
            ReferenceAttachment = 100,
            Raster = 94,
            PointCloud = 106,
            /// <summary>A point cloud display style's non-graphic element.</summary>
            PointCloudDisplayStyle = 107,
            /// <summary>A B-spline curve (098's spirals and splines).</summary>
            BSplineCurve = 27,
            /// <summary>A complex chain (098's converted curves).</summary>
            ComplexString = 12,
        }

        private List<Tag> m_tags;

        /// <summary>Writes the changes to the file: the stand-in's elements live in the file already.</summary>
        public void CommitDocumentChanges ()
        {
        }

        internal void AddTag (Tag tag)
        {
            if (null == m_tags)
                m_tags = new List<Tag> ();
            m_tags.Add (tag);
        }

        /// <summary>The tags attached to the element; null when it has none.</summary>
        public Tag[] GetTags ()
        {
            return null == m_tags ? null : m_tags.ToArray ();
        }

        /// <summary>The element a native element reference (IElementRef*: its id) names; the model is not needed.</summary>
        public static unsafe Element ElementFactory (IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            return FromElementId ((long) elementRef);
        }

        private readonly ModelReference m_model;
        private readonly List<Linkage> m_linkages = new List<Linkage> ();
        private readonly List<XAttribute> m_xAttributes = new List<XAttribute> ();
        private static readonly Dictionary<long, WeakReference> s_elements = new Dictionary<long, WeakReference> ();
        private static long s_lastElementId;

        public Element (ModelReference model, ElementType type)
        {
            m_model = model;
            Type = type;
            LevelID = model.ActiveLevel;
            Color = (ElementColor)model.ActiveColor.Clone ();
            Weight = model.ActiveWeight;
            LineStyle = model.ActiveLineStyle;
            lock (s_elements)
                s_elements[ElementId = ++s_lastElementId] = new WeakReference (this);
            model.Elements.Add (this);
        }

        /// <summary>The element's id, what an element handle names it by.</summary>
        public long ElementId { get; private set; }

        /// <summary>The element of that id; null when there is none.</summary>
        public static Element FromElementId (long elementId)
        {
            WeakReference reference;
            lock (s_elements)
                return s_elements.TryGetValue (elementId, out reference) ? reference.Target as Element : null;
        }

        /// <summary>The element of that id in the model of the native model reference; null when that model holds none.</summary>
        public static Element FromElementID (ulong elementId, IntPtr modelRef)
        {
            Element element = FromElementId ((long) elementId);
            return null != element && element.ModelRef == modelRef ? element : null;
        }

        public ElementType Type { get; private set; }

        /// <summary>The element's vertices (of a line or line string), in the model's units of resolution.</summary>
        public IList<Bentley.Geometry.DPoint3d> Points { get; } = new List<Bentley.Geometry.DPoint3d> ();

        public LevelID LevelID { get; set; }

        /// <summary>The string of a text element.</summary>
        public string Text { get; set; }

        public ElementColor Color { get; set; }

        public int Weight { get; set; }

        /// <summary>Of the construction class (not the primary class).</summary>
        public bool IsConstruction { get; set; }

        /// <summary>The number of a text element's text style; 0 for none.</summary>
        public int TextStyleId { get; set; }

        public LineStyleID LineStyle { get; set; }

        public Level Level
        {
            get { return new Level (m_model, LevelID); }
        }

        public IntPtr ModelRef
        {
            get { return m_model.Handle; }
        }

        /// <summary>The native element reference (IElementRef*) of the element: its id.</summary>
        public IntPtr ElemRef
        {
            get { return new IntPtr (ElementId); }
        }

        /// <summary>The native element reference (IElementRef*): the same as ElemRef.</summary>
        public IntPtr ElementRef
        {
            get { return ElemRef; }
        }

        public long ElementID
        {
            get { return ElementId; }
        }

        /// <summary>The native design file (DgnFile*) of the element's model.</summary>
        public IntPtr DgnFile
        {
            get { return m_model.MSDgnFileIntPtr; }
        }

        /// <summary>What the element is, in words: the name of its type.</summary>
        public string Description
        {
            get { return Type.ToString (); }
        }

        /// <summary>Locked itself or by its level.</summary>
        public bool IsEffectivelyLocked { get; set; }

        /// <summary>The element's own lock (IsEffectivelyLocked also counts its level's).</summary>
        public bool IsLocked { get; set; }

        /// <summary>A component of a complex element (cell, complex chain) rather than an element of its own.</summary>
        public bool IsComplexComponent { get; set; }

        /// <summary>Drawn in the views (not a data-only element).</summary>
        public bool IsGraphics
        {
            get { return true; }
        }

        public bool IsVisible { get; set; } = true;

        /// <summary>Drawn highlighted in the views.</summary>
        public bool IsHilited { get; set; }

        /// <summary>The native model reference (DgnModelRef*) of the element's model.</summary>
        public IntPtr DgnModelRefP
        {
            get { return m_model.Handle; }
        }

        public ModelReference GetModelReference ()
        {
            return m_model;
        }

        public IList<Linkage> Linkages
        {
            get { return m_linkages; }
        }

        public IList<XAttribute> XAttributes
        {
            get { return m_xAttributes; }
        }

        /// <summary>The index-th linkage of the type (-1: any type); null past the last.</summary>
        public Linkage GetLinkage (int index, int linkageType)
        {
            List<Linkage> matching = m_linkages.FindAll (l => -1 == linkageType || l.Type == linkageType);
            return index < matching.Count ? matching[index] : null;
        }

        /// <summary>The index-th XAttribute of the handler (-1: any handler); null past the last.</summary>
        public XAttribute GetXAttribute (int index, int handlerId, int id)
        {
            List<XAttribute> matching = m_xAttributes.FindAll (x => -1 == handlerId || x.HandlerId == (uint)handlerId);
            return index < matching.Count ? matching[index] : null;
        }
    }
}
