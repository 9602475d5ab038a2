// Stand-in for the EC object framework: items handed to an operation (read in pages by the real framework).
using System.Collections;
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public class PageableContainer<T> : IEnumerable<T>
    {
        private readonly List<T> m_items;

        public PageableContainer (IEnumerable<T> items)
        {
            m_items = new List<T> (items);
        }

        public IEnumerator<T> GetEnumerator ()
        {
            return m_items.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
