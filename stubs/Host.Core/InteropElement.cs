// Stand-in for the host program's COM-style object model: an element, made apart from any model (its type, points in
// units of resolution, text), that becomes an element of the in-memory model when a model reference adds it.
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class Element
    {
        private Bentley.Internal.MicroStation.Elements.Element m_element;

        public Element (Bentley.Internal.MicroStation.Elements.Element.ElementType type)
        {
            Type = type;
        }

        /// <summary>The COM element of an element of a model.</summary>
        public Element (Bentley.Internal.MicroStation.Elements.Element element) : this (element.Type)
        {
            m_element = element;
        }

        public Bentley.Internal.MicroStation.Elements.Element.ElementType Type { get; private set; }

        public IList<DPoint3d> Points { get; } = new List<DPoint3d> ();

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
            return Bentley.Internal.MicroStation.Elements.Element.ElementType.Text == Type || Bentley.Internal.MicroStation.Elements.Element.ElementType.TEXT_NODE == Type;
        }

        /// <summary>The element seen as a text element.</summary>
        public TextElement AsTextElement ()
        {
            return new TextElement (this);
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
            m_element = new Bentley.Internal.MicroStation.Elements.Element (model, Type);
            m_element.Text = Text;
            m_element.TextStyleId = m_textStyleId;
            foreach (DPoint3d point in Points)
                m_element.Points.Add (point);
            return m_element;
        }
    }
}
