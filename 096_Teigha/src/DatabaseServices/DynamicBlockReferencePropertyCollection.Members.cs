using System;
using System.Collections;

namespace Teigha.DatabaseServices
{
  public sealed partial class DynamicBlockReferencePropertyCollection
  {
    /// <summary>
    /// The block reference whose properties these are.
    /// </summary>
    private BlockReference mpRef;

    public unsafe int Count
    {
      get
      {
        return NativeMethods.OdDbDynBlockReferencePropertyArray_length(GetImpObj());
      }
    }

    /// <summary>
    /// The property at index, wrapped without ownership (the array keeps it).
    /// </summary>
    public unsafe DynamicBlockReferenceProperty this[int index]
    {
      get
      {
        if (index < 0 || index >= Count)
          throw new ArgumentOutOfRangeException("index");
        return new DynamicBlockReferenceProperty(new IntPtr(NativeMethods.OdDbDynBlockReferencePropertyArray_at(GetImpObj(), index)), false);
      }
    }

    void ICollection.CopyTo(Array array, int index)
    {
      for (int i = 0; i < Count; i++)
        array.SetValue(this[i], index + i);
    }

    object ICollection.SyncRoot
    {
      get { return get_SyncRoot(); }
    }

    bool ICollection.IsSynchronized
    {
      get { return get_IsSynchronized(); }
    }
  }

  /// <summary>
  /// Starts before the first property, so MoveNext must be called before Current is read.
  /// </summary>
  public sealed class DynamicBlockReferencePropertyCollectionEnumerator : IEnumerator
  {
    private DynamicBlockReferencePropertyCollection m_col;
    private int m_i = -1;

    internal DynamicBlockReferencePropertyCollectionEnumerator(DynamicBlockReferencePropertyCollection collection)
    {
      m_col = collection;
    }

    public bool MoveNext()
    {
      m_i++;
      return m_i < m_col.Count;
    }

    public void Reset()
    {
      m_i = -1;
    }

    public DynamicBlockReferenceProperty Current
    {
      get
      {
        if (m_i < 0 || m_i >= m_col.Count)
          throw new InvalidOperationException();
        return m_col[m_i];
      }
    }

    object IEnumerator.Current
    {
      get { return Current; }
    }
  }
}
