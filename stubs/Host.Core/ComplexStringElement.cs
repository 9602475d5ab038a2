// Stand-in for the host program's COM-style object model: a chain of open elements. In a model it keeps the chain's vertices; taken back
// from a model its parts are the segments between them.
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
    public class ComplexStringElement : ChainableElement, ComplexElement
    {
        private readonly List<Element> m_parts = new List<Element> ();

        internal ComplexStringElement (ChainableElement[] parts) : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.ComplexString)
        {
            m_parts.AddRange (parts);
            Store ();
        }

        internal ComplexStringElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
            for (int i = 1; i < Points.Count; i++)
                m_parts.Add (new LineElement (new[] { Point3d.FromDPoint3d (Points[i - 1]), Point3d.FromDPoint3d (Points[i]) }));
        }

        private void Store ()
        {
            Points.Clear ();
            foreach (Point3d vertex in ChainVertices (m_parts))
                Points.Add (vertex.ToDPoint3d ());
        }

        /// <summary>The vertices of the parts in turn, a point shared by two parts once.</summary>
        internal static List<Point3d> ChainVertices (IEnumerable<Element> parts)
        {
            List<Point3d> vertices = new List<Point3d> ();
            foreach (TraversableElement part in parts.OfType<TraversableElement> ())
                foreach (Point3d vertex in part.GetVertices ())
                    if (0 == vertices.Count || vertex.DistanceTo (vertices[vertices.Count - 1]) > 1e-9)
                        vertices.Add (vertex);
            return vertices;
        }

        public ElementEnumerator GetSubElements ()
        {
            return new ElementEnumerator (m_parts);
        }

        public override void Reverse ()
        {
            m_parts.Reverse ();
            foreach (ChainableElement part in m_parts.OfType<ChainableElement> ())
                part.Reverse ();
            Store ();
        }
    }
}
