// Stand-in for the EC object framework: hands out the items of a list once, in order.
using System.Collections;
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public class ForwardCursorDataSupplier<T> : IPageableContainerDataSupplier<T>
    {
        private readonly List<T> m_items;
        private int m_index = -1;

        public ForwardCursorDataSupplier (IEnumerable<T> items)
        {
            m_items = new List<T> (items);
        }

        public int Count { get { return m_items.Count; } }

        public IEnumerable<T> Items { get { return m_items; } }

        public T Current { get { return m_items[m_index]; } }

        object IEnumerator.Current { get { return Current; } }

        public bool MoveNext ()
        {
            return ++m_index < m_items.Count;
        }

        public void Reset ()
        {
            m_index = -1;
        }

        public void Dispose ()
        {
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
