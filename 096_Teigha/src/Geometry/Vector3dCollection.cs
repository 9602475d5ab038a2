/*
 * Keeps Vector3d values in a managed array that grows on demand. m_imp is the backing store and
 * its length is Capacity, while m_count marks how many leading slots are in use, so every index
 * check runs against m_count and not the array length. Adding past capacity calls Grow, which
 * reallocates to at least double the size and copies the used slots. The internal constructor,
 * GetInternalArray and SetInternalArray share the backing array without copying it.
 * Vector3dCollectionEnumerator walks the collection by index through its indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Teigha.Geometry
{
    public class Vector3dCollectionEnumerator: System.Collections.IEnumerator
    {
      protected internal Vector3dCollectionEnumerator(Vector3dCollection collection)
      {
        m_col = collection;
        m_i = -1;
      }

      public virtual bool MoveNext()
      {
        m_i++;
        return (m_i < m_col.Count) ? true : false;
      }

      public virtual void Reset()
      {
        m_i = -1;
      }

      public virtual object Current
      {
        get
        {
          // Before the first MoveNext m_i is -1, which passes this check and then makes the
          // indexer throw ArgumentOutOfRangeException. Past the end, InvalidOperationException is
          // thrown.
          int i = m_i;
          if (i >= m_col.Count)
            throw new System.InvalidOperationException();
          else
            return m_col[i];
        }
      }
      
      private Vector3dCollection m_col;
      private int m_i;
    }

    [Teigha.Runtime.Wrapper("OdGeVector3dArray")]
    public sealed partial class Vector3dCollection : System.Collections.IList
    {
        private int m_count;
        /// <summary>
        /// Slots from m_count to the end of the array keep leftover values after Clear or RemoveAt,
        /// and only the first m_count slots belong to the collection.
        /// </summary>
        private Vector3d[] m_imp;

        /// <summary>
        /// Collection default size.
        /// </summary>
    
        public const int DefaultSize = 10;
    
        public Vector3dCollection(int capacity)
        {
          // A capacity of 0 is allowed: the first Add then calls Grow(1), where the doubled
          // capacity of 0 loses to the hint of 1, giving an array of length 1.
          m_imp = new Vector3d[capacity];
        }
    
        public Vector3dCollection(Teigha.Geometry.Vector3d[] values)
        {
          int length = values.Length;
          m_count = length;
          Vector3d[] val = new Vector3d[length];
          m_imp = val;
          // The caller's array is copied, so later changes to it do not reach the collection.
          values.CopyTo(val, 0);
        }
    
        public Vector3dCollection()
        {
          m_imp = new Vector3d[DefaultSize];
        }
    
        internal Vector3dCollection(Teigha.Geometry.Vector3d[] values, int count)
        {
          // Adopts the given array without copying it, so count must not exceed its length or
          // indexed reads past the end of the array fail.
          m_imp = values;
          m_count = count;
        }
    
        public int Add(Teigha.Geometry.Vector3d value)
        {
          // With the default capacity of 10 and ten elements, Grow(1) picks the doubled 20 over
          // the hint of 1.
          if (m_count == Capacity)
          {
            Grow(1);
          }
          ref Vector3d local = ref m_imp[m_count];
          local = value;
          int i = m_count;
          m_count = i + 1;
          return i;
        }
    
        public void AddRange(Teigha.Geometry.Vector3d[] range)
        {
          if (range == null)
            throw new ArgumentNullException("range");
          int newCount = range.Length + m_count;
          // Grow treats its argument as a minimum length. Capacity 10, count 8 and five new values
          // give 13, and the doubled 20 wins; capacity 2, count 2 and ten values give 12, which
          // beats the doubled 4.
          if (Capacity < newCount)
            Grow(newCount);
          range.CopyTo(m_imp, m_count);
          m_count = newCount;
        }
    
        public void Clear()
        {
          // Only the count is reset, so the capacity and the old values in the backing array stay.
          m_count = 0;
        }
    
        public bool Contains(Teigha.Geometry.Vector3d value)
        {
          return this.IndexOf(value) >= 0;
        }
    
        private void Copy(Teigha.Geometry.Vector3d[] source, int sourceIndex, Teigha.Geometry.Vector3d[] destination, int destinationIndex, int length)
        {
          Array.Copy(source, sourceIndex, destination, destinationIndex, length);
        }
    
        public void CopyTo(Teigha.Geometry.Vector3d[] array, int index)
        {
          // Copies just the m_count used slots, and Array.Copy throws if array cannot take Count
          // values starting at index.
          Array.Copy(m_imp, 0, array, index, m_count);
        }
    
        public Teigha.Geometry.Vector3dCollectionEnumerator GetEnumerator()
        {
          return new Teigha.Geometry.Vector3dCollectionEnumerator(this);
        }
    
        internal Teigha.Geometry.Vector3d[] GetInternalArray()
        {
          // Returns the live backing array, which may be longer than Count, so writes to it change
          // the collection.
          return m_imp;
        }
    
        internal void Grow(int hint)
        {
          int doubledCapacity = Capacity << 1;
          int length = (doubledCapacity > hint) ? doubledCapacity : hint;
          Vector3d[] val = new Vector3d[length];
          CopyTo(val, 0);
          m_imp = val;
        }
    
        internal void ICollection_CopyTo(Array array, int index)
        {
          Array.Copy(m_imp, 0, array, index, m_count);
        }
    
        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
          ICollection_CopyTo(array, index);
        }
    
        internal IEnumerator IEnumerable_GetEnumerator()
        {
          return GetEnumerator();
        }
    
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
          return IEnumerable_GetEnumerator();
        }
    
        object System.Collections.IList.this[int index]
        {
          get
          {
            return this[index];
          }
          set
          {
            this[index] = (Vector3d)value;
          }
        }
    
        ///<summary> Vector3d Array IndexOf overload</summary>
        public int IndexOf(Teigha.Geometry.Vector3d value)
        {
          int index = 0;
          // Scans linearly with the exact == of Vector3d and no tolerance, returning the first
          // match, or -1 when the collection is empty or the value is absent.
          if (0 < m_count)
            while (!(m_imp[index] == value))
            {
              ++index;
              if (index < m_count)
                continue;
              else
                return -1;
            }
          else
            return -1;
          return index;
        }
    
        ///<summary> Vector3d Array wrapper for Insert</summary>
        public void Insert(int index, Teigha.Geometry.Vector3d value)
        {
          // index must be below Count, so Insert cannot append at the end and always throws on an
          // empty collection; Add is the way to append.
          if (index >= 0 && index < m_count)
          {
            if (m_count == Capacity)
            {
              Grow(1);
            }
            Vector3d[] imp = m_imp;
            // Shifts the tail right by one, and Array.Copy handles the overlapping ranges. For
            // Count 4 and index 1, three values move to slots 2 to 4.
            Array.Copy(imp, index, imp, index + 1, m_count - index);
            ref Vector3d local = ref m_imp[index];
            local = value;
            m_count = m_count + 1;
          }
          else
            throw new ArgumentOutOfRangeException("index");
        }
    
        /// <summary>
        /// Compares the current collection to a specified collection.
        /// </summary>
    
        internal static bool IsEqualTo(Teigha.Geometry.Vector3dCollection a, Teigha.Geometry.Vector3dCollection b, Teigha.Geometry.Tolerance tolerance)
        {
          // Two nulls count as equal and exactly one null as unequal. Otherwise the counts must
          // match and each pair must agree within tolerance, so two empty collections are equal.
          if ((a == null) != (b == null))
          {
            return false;
          }
          if (a != null | b != null)
          {
            if (a.Count != b.Count)
            {
              return false;
            }
            int i = 0;
            if (0 < a.Count)
            while (a[i].IsEqualTo(b[i], tolerance))
            {
              ++i;
              if (i < a.Count)
                continue;
              else
                return true;
            }
            else
              return true;
            return false;
          }
          return true;
        }
    
        ///<summary> Vector3d Array wrapper for Remove</summary>
        public void Remove(Teigha.Geometry.Vector3d value)
        {
          // A value that is not present gives index -1, so RemoveAt throws
          // ArgumentOutOfRangeException instead of doing nothing.
          RemoveAt(IndexOf(value));
        }
    
        ///<summary> Vector3d Array wrapper for RemoveAt</summary>
        public void RemoveAt(int index)
        {
          if (index >= 0 && index < m_count)
          {
            Vector3d[] imp = m_imp;
            // Shifts the tail left by one. For Count 5 and index 1, three values move down and the
            // last slot keeps a stale copy.
            Array.Copy(imp, index + 1, imp, index, m_count - index - 1);
            m_count = m_count - 1;
          }
          else
            throw new ArgumentOutOfRangeException("index");
        }
    
        private void SetCapacity(int value)
        {
          Vector3d[] val = new Vector3d[value];
          CopyTo(val, 0);
          m_imp = val;
        }
    
        internal void SetInternalArray(Vector3d[] value, int count)
        {
          m_imp = value;
          m_count = count;
        }
    
        public Teigha.Geometry.Vector3d[] ToArray()
        {
          int length = m_count;
          Vector3d[] val = new Vector3d[length];
          Array.Copy(m_imp, 0, val, 0, length);
          return val;
        }
    
        public void TrimToSize()
        {
          // Capacity becomes exactly Count, so with Count 0 the array is empty and the next Add
          // grows it to length 1.
          Vector3d[] val = new Vector3d[m_count];
          CopyTo(val, 0);
          m_imp = val;
        }
    
        /// <summary>
        /// Allocated memory size.
        /// </summary>
        public int Capacity
        {
          get
          {
            return m_imp.Length;
          }
    
          set
          {
            int count = m_count;
            if (value != count)
            {
              // Setting the current count does nothing and lower values throw, while any other
              // value reallocates the array and copies the used slots.
              if (value < count)
                throw new System.ArgumentOutOfRangeException("value");
              Vector3d[] val = new Vector3d[value];
              CopyTo(val, 0);
              m_imp = val;
            }
          }
        }
    
        public int Count
        {
          get
          {
            return m_count;
          }
        }
    
        public bool IsFixedSize
        {
          get
          {
            return false;
          }
        }
    
        public bool IsReadOnly
        {
          get
          {
            return false;
          }
        }
    
        public bool IsSynchronized
        {
          get
          {
            return false;
          }
        }
    
        ///<summary> Vector3d Array []  get overload </summary>
        public Teigha.Geometry.Vector3d this[int index]
        {
          get
          {
            if (index >= 0 && index < m_count)
              return m_imp[index];
            else
              throw new System.ArgumentOutOfRangeException("index");
          }
          set
          {
            if (index >= 0 && index < m_count)
            {
              ref Vector3d local = ref m_imp[index];
              local = value;
            }
            else
              throw new System.ArgumentOutOfRangeException("index");
          }
        }
    
        public object SyncRoot
        {
          get
          {
            return this;
          }
        }
    }
}
