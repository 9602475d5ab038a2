using System;
using System.Collections;
using Teigha.Runtime;

namespace Teigha.Geometry
{
    // <summary>
    // Dynamically sizable arrays of int implementation class.
    // </summary>
    public abstract partial class Int32Collectionimp : System.Collections.IList
    {
        /// <summary>
        /// The array is used as is and becomes the backing store, so later writes through either
        /// reference are seen by both; count must not exceed values.Length.
        /// </summary>
        internal Int32Collectionimp(int[] values, int count)
        {
            this.m_imp = values;
            this.m_count = count;
        }
        internal Int32Collectionimp(int capacity)
        {
            m_imp = new int[capacity];
        }
        /// <summary>
        /// Copies the input, so the caller's array stays independent of this collection.
        /// </summary>
        internal Int32Collectionimp(int[] values)
        {
            int[] tmpImp;
            int count = values.Length;
            tmpImp = new int[count];
            m_imp = tmpImp;
            m_count = count;
            values.CopyTo(tmpImp, 0);
        }
        internal Int32Collectionimp()
        {
            m_imp = new int[Int32Collectionimp.DefaultSize];
        }
        /// <summary>
        /// Returns the index the value was stored at, which is the count before the call.
        /// </summary>
        public virtual int Add(int value)
        {
            // When full, Grow(1) doubles the capacity; a zero-length store doubles to zero, so the
            // hint of one is what makes room.
            if (m_count == m_imp.Length)
            {
                Grow(1);
            }
            m_imp[m_count] = value;
            return m_count++;
        }
        /// <summary>
        /// Throws on null; an empty range leaves the collection unchanged.
        /// </summary>
        public virtual void AddRange(int[] range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range");
            }
            // Total slots required after the append, for example 3 stored plus 4 given makes 7.
            int needed = range.Length + m_count;
            if (m_imp.Length < needed)
            {
                // The needed total is passed as the hint, so the new store is at least that size
                // even when doubling is too small.
                Grow(needed);
            }
            range.CopyTo(m_imp, m_count);
            m_count = needed;
        }
        /// <summary>
        /// Only the count is reset; the old values stay in the store and the capacity is kept.
        /// </summary>
        public virtual void Clear()
        {
            m_count = 0;
        }
        public virtual bool Contains(int value)
        {
            bool result = this.IndexOf(value) < 0 ? false : true;
            return result;
        }
        public virtual void CopyTo(int[] array, int index)
        {
            Array.Copy(m_imp, 0, array, index, m_count);
        }
        /// <summary>
        /// New capacity is twice the current length or the hint, whichever is larger: a length of 4
        /// with hint 1 gives 8, with hint 10 gives 10.
        /// </summary>
        private void Grow(int hint)
        {
            int[] tmpImp;
            int capacity = m_imp.Length << 1;
            tmpImp = new int[capacity <= hint ? hint : capacity];
            // Only the first m_count elements are copied into the new store.
            this.CopyTo(tmpImp, 0);
            this.m_imp = tmpImp;
        }
        /// <summary>
        /// This copies only the first Count elements, like the typed CopyTo.
        /// </summary>
        void System.Collections.ICollection.CopyTo(System.Array array, int index)
        {
            Array.Copy(m_imp, 0, array, index, m_count);
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }
        /// <summary>
        /// A value that is not an int is treated as 0 here and in the other object-typed members
        /// below.
        /// </summary>
        int System.Collections.IList.Add(System.Object value)
        {
            return Add((value is int) ? (int)value : 0);
        }
        bool System.Collections.IList.Contains(System.Object value)
        {
            return Contains((value is int) ? (int)value : 0);
        }
        int System.Collections.IList.IndexOf(System.Object value)
        {
            return this.IndexOf((value is int) ? (int)value : 0);
        }
        void System.Collections.IList.Insert(int index, System.Object value)
        {
            Insert(index, (value is int) ? (int)value : 0);
        }
        void System.Collections.IList.Remove(System.Object value)
        {
            this.Remove((value is int) ? (int)value : 0);
        }
        System.Object System.Collections.IList.this[int index]
        {
            get
            {
                if (index >= 0 && index < m_count)
                {
                    return m_imp[index];
                }
                throw new ArgumentOutOfRangeException("index");
            }
            set
            {
                if (index >= 0 && index < m_count)
                {
                    m_imp[index] = (value is int) ? (int)value : 0;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index");
                }
            }
        }
        public virtual int IndexOf(int value)
        {
            int count = m_count;
            int[] tmpImp = m_imp;
            for (int i = 0; i < count; i++)
            {
                if (tmpImp[i] == value)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Only an index inside the current items is accepted; inserting at Count throws, so Add
        /// must be used to append.
        /// </summary>
        public virtual void Insert(int index, int value)
        {
            if (index >= 0)
            {
                int[] tmpImp;
                int count = m_count;
                if (index < count)
                {
                    if (count == m_imp.Length)
                    {
                        Grow(1);
                    }
                    tmpImp = m_imp;
                    // Shifts the tail up by one to open the slot; it runs after any growth so the
                    // last element has room.
                    Array.Copy(tmpImp, index, tmpImp, index + 1, m_count - index);
                    m_imp[index] = value;
                    m_count++;
                    return;
                }
            }
            throw new ArgumentOutOfRangeException("index");
        }
        /// <summary>
        /// When the value is absent IndexOf gives -1 and RemoveAt throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual void Remove(int value)
        {
            RemoveAt(IndexOf(value));
        }
        public virtual void RemoveAt(int index)
        {
            if (index >= 0)
            {
                int[] tmpImp;
                int count = m_count;
                if (index < count)
                {
                    tmpImp = m_imp;
                    // Moves the tail down over the removed slot; the last old slot keeps a stale
                    // value past Count.
                    Array.Copy(tmpImp, index + 1, tmpImp, index, count - index - 1);
                    m_count--;
                    return;
                }
            }
            throw new ArgumentOutOfRangeException("index");
        }
        public virtual int[] ToArray()
        {
            int[] result;
            int count = m_count;
            result = new int[count];
            Array.Copy(m_imp, 0, result, 0, count);
            return result;
        }
        /// <summary>
        /// Makes Capacity equal to Count; on an empty collection the store becomes zero length.
        /// </summary>
        public virtual void TrimToSize()
        {
            int length = m_count;
            int[] tmpImp = new int[length];
            this.CopyTo(tmpImp, 0);
            this.m_imp = tmpImp;
        }
        // Summary:
        //   Returns an enumerator that can iterate through the set.
        //
        // Returns:
        //   An enumerator that can iterate through the array.
        //
        // Remarks:
        //   Implements an enumerator for a set.
        //
        public abstract Int32CollectionEnumerator GetEnumerator();
        // Summary:
        //   Returns the nonblittable enumerator.
        //
        // Returns:
        //   The Enumerator object.
        //
        // Remarks:
        //   Implements an enumerator for a set.
        //
        public abstract System.Collections.IEnumerator IEnumerable_GetEnumerator();
        // Summary:
        //   Sets and retrieves the physical capacity of the array. Capacity is always greater
        //   than or equal to Count. Setting a value less than Count throws
        //   ArgumentOutOfRangeException.
        //
        // Remarks:
        //   <code lang="c#">:
        //   <![CDATA[
        //   [c#]
        //   int newCapacityValue = 44;
        //   Int32Collection collection = new Int32Collection();
        //   collection.Capacity = newCapacityValue;
        //   ]]>
        //   </code>
        public int Capacity
        {
            get
            {
                return m_imp.Length;
            }
            // Setting the current count reallocates nothing, even when the capacity is larger.
            set
            {
                int count = this.m_count;
                if (value != count)
                {
                    int[] tmpImp;
                    // A capacity below Count would drop items, so it is rejected.
                    if (value < count)
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }
                    tmpImp = new int[value];
                    this.CopyTo(tmpImp, 0);
                    this.m_imp = tmpImp;
                }
            }
        }
        public virtual int Count
        {
            get
            {
                return m_count;
            }
        }
        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        public int this[int index]
        {
            get
            {
                if (index >= 0 && index < m_count)
                {
                    return m_imp[index];
                }
                throw new ArgumentOutOfRangeException("index");
            }
            set
            {
                if (index >= 0 && index < m_count)
                {
                    m_imp[index] = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index");
                }
            }
        }
        /// <summary>
        /// The collection itself is the lock object; nothing here takes it.
        /// </summary>
        public virtual System.Object SyncRoot
        {
            get
            {
                return this;
            }
        }
    }


    // Summary:
    //   Represents a collection of values of the int type.
    //
    // Remarks:
    //   The basic functionality is implemented in class Int32Collectionimp
    //
    [Wrapper("OdGeInt32Array")]
    public class Int32Collection : Int32Collectionimp
    {
        // <summary>
        // Initializes a new instance of the Int32Collection class.
        // </summary>
        //
        public Int32Collection(int[] values,int count)
            :
            base(values, count)
        {
        }
        /// <summary>
        /// Starts empty with the given capacity.
        /// </summary>
        public Int32Collection(int capacity) : base(capacity)
        {
        }
        public Int32Collection(int[] values) : base(values)
        {
        }
        // Summary:
        //   Initializes a new instance of the Int32Collection class.
        public Int32Collection() : base()
        {
        }
        // Summary:
        //   Returns an enumerator that can iterate through the set.
        //
        // Returns:
        //   An enumerator that can iterate through the array.
        //
        // Remarks:
        //   Implements an enumerator for a set.
        //
        public override Int32CollectionEnumerator GetEnumerator()
        {
            // Each call makes a new enumerator over this instance.
            return new Int32CollectionEnumerator(this);
        }
        // Summary:
        //   Returns the nonblittable enumerator.
        //
        // Returns:
        //   The Enumerator object.
        //
        // Remarks:
        //   Implements an enumerator for a set.
        //
        public override IEnumerator IEnumerable_GetEnumerator()
        {
            return GetEnumerator();
        }
        // Summary:
        //   Provides read/write access to a specific value in the array.
        //
        // Parameters:
        //   index: The index of the array to be retrieved.
        //
        // Returns:
        //   Depends on the index value specified.
        //
        // Remarks:
        //   This property provides the ability to access a specific element in the collection
        //   by using the following notation.
        //   <example>
        //   <code lang="c#">:
        //   <![CDATA[
        //   [C#]
        //   Int32Collection collection = new Int32Collection();
        //   int index = 44;
        //   int returnValue = collection[index];
        //   ]]>
        //   </code>
        //   </example>
        public int this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
