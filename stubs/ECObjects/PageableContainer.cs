// Stand-in for the EC object framework: items handed to an operation (read in pages by the real framework).
using System.Collections;
using System.Collections.Generic;

namespace Bentley.ECSystem
{
    public class PageableContainer<T> : IEnumerable<T>, System.IDisposable
    {
        private readonly List<T> m_items;

        public PageableContainer (IEnumerable<T> items)
        {
            m_items = new List<T> (items);
        }

        /// <summary>The supplier's items (count and page size: the stand-in reads them all at once).</summary>
        public PageableContainer (Bentley.ECSystem.Repository.RepositoryConnection connection, int count, int pageSize, IPageableContainerDataSupplier<T> supplier)
            : this (supplier.Items)
        {
        }

        public IEnumerable<T> ElementsInAllPages
        {
            get { return m_items; }
        }

        /// <summary>The container holds nothing to release.</summary>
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
