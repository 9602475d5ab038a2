using System.Collections;

namespace Teigha.Geometry
{
    public abstract partial class Int32Collectionimp
    {
        /// <summary>
        /// Collection default size.
        /// </summary>
        public const int DefaultSize = 10;

        /// <summary>
        /// The store; slots from m_count up to its length are spare capacity.
        /// </summary>
        internal int[] m_imp;
        internal int m_count;
    }

    /// <summary>
    /// Starts before the first element, so MoveNext must be called before Current is read.
    /// </summary>
    public class Int32CollectionEnumerator : IEnumerator
    {
        private Int32Collectionimp m_col;
        private int m_i;

        protected internal Int32CollectionEnumerator(Int32Collectionimp collection)
        {
            m_col = collection;
            m_i = -1;
        }

        public virtual bool MoveNext()
        {
            m_i++;
            return m_i < m_col.Count;
        }

        public virtual void Reset()
        {
            m_i = -1;
        }

        public virtual int Current
        {
            get
            {
                if (m_i < 0 || m_i >= m_col.Count)
                    throw new System.InvalidOperationException();
                return m_col[m_i];
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }
    }
}
