// Stand-in for the host program: a list of elements, such as the selected ones.
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation.Elements
{
    public class List
    {
        private readonly Element[] m_elements;

        public List (IEnumerable<Element> elements)
        {
            m_elements = new List<Element> (elements).ToArray ();
        }

        /// <summary>The selected elements; null when nothing is selected.</summary>
        public static List FromSelectionSet ()
        {
            IList<Element> selected = SelectionSet.Elements;
            return 0 == selected.Count ? null : new List (selected);
        }

        public int Count
        {
            get { return m_elements.Length; }
        }

        public IIterator GetIterator ()
        {
            return new Iterator (m_elements);
        }

        private class Iterator : IIterator
        {
            private readonly Element[] m_elements;
            private int m_index = -1;

            internal Iterator (Element[] elements)
            {
                m_elements = elements;
            }

            public bool MoveNextElement ()
            {
                return ++m_index < m_elements.Length;
            }

            public Element CurrentElement
            {
                get { return m_index >= 0 && m_index < m_elements.Length ? m_elements[m_index] : null; }
            }
        }
    }
}
