// Stand-in for the host program's COM-style object model: an enumerator of elements (a cell's sub-elements).
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class ElementEnumerator
    {
        private readonly IList<Element> m_elements;
        private int m_index = -1;

        public ElementEnumerator (IList<Element> elements)
        {
            m_elements = elements;
        }

        public bool MoveNext ()
        {
            return ++m_index < m_elements.Count;
        }

        public Element Current
        {
            get { return m_elements[m_index]; }
        }

        /// <summary>The elements not yet enumerated.</summary>
        public Element[] BuildArrayFromContents ()
        {
            List<Element> rest = new List<Element> ();
            for (int i = m_index + 1; i < m_elements.Count; i++)
                rest.Add (m_elements[i]);
            return rest.ToArray ();
        }

        public void Reset ()
        {
            m_index = -1;
        }
    }
}
