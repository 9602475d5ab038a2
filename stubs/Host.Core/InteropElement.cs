// Stand-in for the host program's COM-style object model: an element, made apart from any model (its type, points in
// master units, text), that becomes an element of the in-memory model (points in its units of resolution) when a model
// reference adds it.
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class Element
    {
        private Bentley.Internal.MicroStation.Elements.Element m_element;

        public Element (Bentley.Internal.MicroStation.Elements.Element.ElementType type)
        {
            InternalType = type;
        }

        /// <summary>The COM element of an element of a model.</summary>
        public Element (Bentley.Internal.MicroStation.Elements.Element element) : this (element.Type)
        {
            m_element = element;
            foreach (DPoint3d point in element.Points)
                Points.Add (Point3d.FromUors (point, element.GetModelReference ()).ToDPoint3d ());
            Text = element.Text;
            IsHidden = !element.IsVisible;
            // A selected element is drawn highlighted (read as it is: the setter's unselecting is for a caller's change).
            m_highlighted = element.IsHilited || Bentley.Internal.MicroStation.SelectionSet.Elements.Contains (element);
        }

        /// <summary>The COM element of a model's element, of the kind its type is (line, arc, shape, cell ...).</summary>
        public static Element FromInternal (Bentley.Internal.MicroStation.Elements.Element element)
        {
            if (null == element)
                return null;
            switch ((int)element.Type)
            {
                case (int)MsdElementType.msdElementTypeLine:
                case (int)MsdElementType.msdElementTypeLineString:
                    return new LineElement (element);
                case (int)MsdElementType.msdElementTypeShape:
                    return new ShapeElement (element);
                case (int)MsdElementType.msdElementTypeArc:
                    return new ArcElement (element);
                case (int)MsdElementType.msdElementTypeEllipse:
                    return new EllipseElement (element);
                case (int)MsdElementType.msdElementTypeComplexString:
                    return new ComplexStringElement (element);
                case (int)MsdElementType.msdElementTypeComplexShape:
                    return new ComplexShapeElement (element);
                case (int)MsdElementType.msdElementTypeBsplineCurve:
                    return new BsplineCurveElement (element);
                case (int)MsdElementType.msdElementTypeCurve:
                    return new CurveElement (element);
                case (int)MsdElementType.msdElementTypePointString:
                    return new PointStringElement (element);
                case (int)MsdElementType.msdElementTypeCellHeader:
                    return new CellElement (element);
                case (int)MsdElementType.msdElementTypeText:
                case (int)MsdElementType.msdElementTypeTextNode:
                    return new TextElement (element);
                default:
                    return new Element (element);
            }
        }

        /// <summary>The model's element the element is; null until a model holds it.</summary>
        internal Bentley.Internal.MicroStation.Elements.Element Internal
        {
            get { return m_element; }
        }

        // Symbology set on this object; unset, the model's element's, else the active model's settings.
        private int? m_color, m_lineWeight, m_lineStyle, m_level;

        private Bentley.Internal.MicroStation.ModelReference SymbologyModel
        {
            get { return Bentley.Internal.MicroStation.ModelReference.Active; }
        }

        public int Color
        {
            get { return m_color ?? (null != m_element && null != m_element.Color ? m_element.Color.Index : null == SymbologyModel.ActiveColor ? 0 : SymbologyModel.ActiveColor.Index); }
            set { m_color = value; }
        }

        public int LineWeight
        {
            get { return m_lineWeight ?? (null != m_element ? m_element.Weight : SymbologyModel.ActiveWeight); }
            set { m_lineWeight = value; }
        }

        private int LineStyleNumber
        {
            get { return m_lineStyle ?? (int)(null != m_element ? m_element.LineStyle : SymbologyModel.ActiveLineStyle); }
            set { m_lineStyle = value; }
        }

        private int LevelNumber
        {
            get { return m_level ?? (int)(null != m_element ? m_element.LevelID : SymbologyModel.ActiveLevel); }
            set { m_level = value; }
        }

        /// <summary>The element's line style: the file's style of its number; null for none.</summary>
        public LineStyle LineStyle
        {
            get { return LineStyle.FromNumber (LineStyleNumber); }
            set { LineStyleNumber = null == value ? 0 : value.Number; }
        }

        /// <summary>The element's level in the active model; null when it is on none the model knows.</summary>
        public Level Level
        {
            get
            {
                Bentley.Internal.MicroStation.Level level = Bentley.Internal.MicroStation.ModelReference.Active.FindLevel ((Bentley.Internal.MicroStation.LevelID)LevelNumber);
                return null == level ? null : new Level (level);
            }
            set { LevelNumber = null == value ? 0 : value.ID; }
        }

        public bool IsHidden { get; set; }

        /// <summary>Drawn highlighted; a model's element unhighlighted leaves the selection set.</summary>
        public bool IsHighlighted
        {
            get { return m_highlighted; }
            set
            {
                m_highlighted = value;
                if (!value && null != m_element)
                    Bentley.Internal.MicroStation.SelectionSet.Remove (m_element);
            }
        }

        private bool m_highlighted;

        /// <summary>All but the non-graphic kinds draw.</summary>
        public bool IsGraphical
        {
            get { return (int)Type < 60 || (int)Type > 70; }
        }

        public long ID64
        {
            get { return ID; }
        }

        /// <summary>The box of the element's points.</summary>
        public virtual Range3d Range
        {
            get { return Range3d.Of (Points); }
        }

        public bool IsLineElement () { return this is LineElement; }
        public bool IsArcElement () { return this is ArcElement; }
        public bool IsEllipseElement () { return this is EllipseElement; }
        public bool IsShapeElement () { return this is ShapeElement; }
        public bool IsComplexElement () { return this is ComplexElement; }
        public bool IsComplexShapeElement () { return this is ComplexShapeElement; }
        public bool IsComplexStringElement () { return this is ComplexStringElement; }
        public bool IsChainableElement () { return this is ChainableElement; }
        public bool IsCurveElement () { return this is CurveElement; }
        public bool IsBsplineCurveElement () { return this is BsplineCurveElement; }
        public bool IsPointStringElement () { return this is PointStringElement; }
        public bool IsTraversableElement () { return this is TraversableElement; }
        public bool IsClosedElement () { return this is ClosedElement; }
        public bool IsVertexList () { return this is VertexList; }
        public bool IsCellElement () { return this is CellElement; }

        public LineElement AsLineElement () { return (LineElement)this; }
        public ArcElement AsArcElement () { return (ArcElement)this; }
        public EllipseElement AsEllipseElement () { return (EllipseElement)this; }
        public ShapeElement AsShapeElement () { return (ShapeElement)this; }
        public ComplexElement AsComplexElement () { return (ComplexElement)this; }
        public ComplexShapeElement AsComplexShapeElement () { return (ComplexShapeElement)this; }
        public ComplexStringElement AsComplexStringElement () { return (ComplexStringElement)this; }
        public ChainableElement AsChainableElement () { return (ChainableElement)this; }
        public CurveElement AsCurveElement () { return (CurveElement)this; }
        public BsplineCurveElement AsBsplineCurveElement () { return (BsplineCurveElement)this; }
        public PointStringElement AsPointStringElement () { return (PointStringElement)this; }
        public TraversableElement AsTraversableElement () { return (TraversableElement)this; }
        public ClosedElement AsClosedElement () { return (ClosedElement)this; }
        public VertexList AsVertexList () { return (VertexList)this; }
        public CellElement AsCellElement () { return (CellElement)this; }

        /// <summary>No drawing engine: drawing shows nothing.</summary>
        public void Redraw (MsdDrawingMode drawMode = MsdDrawingMode.Normal)
        {
        }

        /// <summary>Writes the element's points, text and symbology back to its model's element.</summary>
        public virtual void Rewrite ()
        {
            if (null == m_element)
                return;
            m_element.Points.Clear ();
            foreach (DPoint3d point in Points)
                m_element.Points.Add (Point3d.FromDPoint3d (point).ToUors (m_element.GetModelReference ()));
            CopySymbology (m_element);
            // The add-ins hear of the changed element.
            Bentley.MicroStation.AddIn.RaiseElementChanged (Bentley.MicroStation.AddIn.ChangeTrackKind.Modify, m_element);
        }

        public virtual void Move (ref Point3d offset)
        {
            for (int i = 0; i < Points.Count; i++)
                Points[i] = new DPoint3d (Points[i].X + offset.X, Points[i].Y + offset.Y, Points[i].Z + offset.Z);
        }

        public void Move (Point3d offset)
        {
            Move (ref offset);
        }

        /// <summary>An unattached copy of the element.</summary>
        public Element Clone ()
        {
            Element copy = (Element)MemberwiseClone ();
            copy.m_element = null;
            copy.PointsCopy ();
            return copy;
        }

        private void PointsCopy ()
        {
            List<DPoint3d> points = new List<DPoint3d> (Points);
            PointsField = points;
        }

        /// <summary>The handle of the element's descriptor (Application.MdlCreateElementFromElementDescrP takes it back).</summary>
        public int MdlElementDescrP (bool detach = false)
        {
            lock (s_descriptors)
            {
                s_descriptors.Add (this);
                return s_descriptors.Count;
            }
        }

        internal static Element FromDescriptor (int handle)
        {
            lock (s_descriptors)
                return handle >= 1 && handle <= s_descriptors.Count ? s_descriptors[handle - 1].Clone () : null;
        }

        private static readonly List<Element> s_descriptors = new List<Element> ();

        /// <summary>Takes the template's symbology (null: none).</summary>
        internal void TakeSymbology (Element template)
        {
            if (null == template)
                return;
            m_color = template.m_color ?? template.Color;
            m_lineWeight = template.m_lineWeight ?? template.LineWeight;
            m_lineStyle = template.m_lineStyle ?? template.LineStyleNumber;
            m_level = template.m_level ?? template.LevelNumber;
        }

        private void CopySymbology (Bentley.Internal.MicroStation.Elements.Element element)
        {
            element.Text = Text;
            if (null != m_color)
                element.Color = new Bentley.Internal.MicroStation.Elements.ElementColor (m_color.Value);
            if (null != m_lineWeight)
                element.Weight = m_lineWeight.Value;
            if (null != m_lineStyle)
                element.LineStyle = (Bentley.Internal.MicroStation.LineStyleID)m_lineStyle.Value;
            if (null != m_level)
                element.LevelID = (Bentley.Internal.MicroStation.LevelID)m_level.Value;
            element.IsVisible = !IsHidden;
            element.IsHilited = IsHighlighted;
        }

        /// <summary>The element's type as the model keeps it.</summary>
        internal Bentley.Internal.MicroStation.Elements.Element.ElementType InternalType { get; private set; }

        public MsdElementType Type
        {
            get { return (MsdElementType)(int)InternalType; }
        }

        /// <summary>The element's points (master units).</summary>
        public IList<DPoint3d> Points
        {
            get { return PointsField; }
        }

        private IList<DPoint3d> PointsField { get; set; } = new List<DPoint3d> ();

        /// <summary>The element's stored points, in order.</summary>
        internal Point3d[] StoredVertices ()
        {
            Point3d[] vertices = new Point3d[Points.Count];
            for (int i = 0; i < vertices.Length; i++)
                vertices[i] = Point3d.FromDPoint3d (Points[i]);
            return vertices;
        }

        public string Text { get; set; }

        /// <summary>The text style id a text takes (0: the default); kept on the model's element once added.</summary>
        internal int TextStyleId
        {
            get { return null == m_element ? m_textStyleId : m_element.TextStyleId; }
            set
            {
                m_textStyleId = value;
                if (null != m_element)
                    m_element.TextStyleId = value;
            }
        }

        private int m_textStyleId;

        public bool IsTextElement ()
        {
            return Bentley.Internal.MicroStation.Elements.Element.ElementType.Text == InternalType || Bentley.Internal.MicroStation.Elements.Element.ElementType.TEXT_NODE == InternalType;
        }

        /// <summary>The element seen as a text element.</summary>
        public TextElement AsTextElement ()
        {
            return this as TextElement ?? new TextElement (this);
        }

        /// <summary>The element's id in its model; 0 until a model holds it.</summary>
        public long ID
        {
            get { return null == m_element ? 0 : m_element.ElementId; }
        }

        /// <summary>The model that holds the element; null until one does.</summary>
        public ModelReference ModelReference
        {
            get { return null == m_element ? null : new ModelReference (m_element.GetModelReference ()); }
        }

        /// <summary>Makes the element an element of the model; the model's element.</summary>
        internal virtual Bentley.Internal.MicroStation.Elements.Element AddToModel (Bentley.Internal.MicroStation.ModelReference model)
        {
            m_element = Bentley.Internal.MicroStation.Elements.Element.ElementType.CellHeader == InternalType
                ? new Bentley.Internal.MicroStation.Elements.Cell (model, Text)
                : Bentley.Internal.MicroStation.Elements.Element.ElementType.Text == InternalType
                ? new Bentley.Internal.MicroStation.Elements.Text (model)
                : new Bentley.Internal.MicroStation.Elements.Element (model, InternalType);
            m_element.Text = Text;
            m_element.TextStyleId = m_textStyleId;
            foreach (DPoint3d point in Points)
                m_element.Points.Add (Point3d.FromDPoint3d (point).ToUors (model));
            CopySymbology (m_element);
            return m_element;
        }
    }
}
