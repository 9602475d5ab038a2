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
    }
}
