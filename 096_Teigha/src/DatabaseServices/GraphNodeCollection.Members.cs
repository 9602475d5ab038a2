using System;
using System.Collections;

namespace Teigha.DatabaseServices
{
  public sealed partial class GraphNodeCollection
  {
    public unsafe int Count
    {
      get
      {
        return NativeMethods.OdArray_length(GetImpObj());
      }
    }

    /// <summary>
    /// The element at index, wrapped without ownership (the array keeps its element).
    /// </summary>
    public unsafe GraphNode this[int index]
    {
      get
      {
        if (index < 0 || index >= Count)
          throw new ArgumentOutOfRangeException("index");
        return new GraphNode(new IntPtr(*NativeMethods.OdArray_at(GetImpObj(), index)), false);
      }
      set
      {
        if (index < 0 || index >= Count)
          throw new ArgumentOutOfRangeException("index");
        *NativeMethods.OdArray_at(GetImpObj(), index) = value.UnmanagedObject.ToPointer();
      }
    }

    public unsafe int Add(GraphNode value)
    {
      NativeMethods.OdArray_append(GetImpObj(), value.UnmanagedObject.ToPointer());
      return Count - 1;
    }

    /// <summary>
    /// Elements are the same when they hold the same native object.
    /// </summary>
    public unsafe int IndexOf(GraphNode value)
    {
      void* p = value == null ? null : value.UnmanagedObject.ToPointer();
      for (int i = 0; i < Count; i++)
        if (*NativeMethods.OdArray_at(GetImpObj(), i) == p)
          return i;
      return -1;
    }

    public bool Contains(GraphNode value)
    {
      return IndexOf(value) >= 0;
    }

    public unsafe void Insert(int index, GraphNode value)
    {
      if (index < 0 || index > Count)
        throw new ArgumentOutOfRangeException("index");
      NativeMethods.OdArray_insertAt(GetImpObj(), index, value.UnmanagedObject.ToPointer());
    }

    public void Remove(GraphNode value)
    {
      int index = IndexOf(value);
      if (index >= 0)
        RemoveAt(index);
    }

    public unsafe void RemoveAt(int index)
    {
      if (index < 0 || index >= Count)
        throw new ArgumentOutOfRangeException("index");
      NativeMethods.OdArray_removeAt(GetImpObj(), index);
    }

    public unsafe void Clear()
    {
      NativeMethods.OdArray_setLogicalLength(GetImpObj(), 0);
    }

    internal void ICollectionCopyTo(Array array, int index)
    {
      for (int i = 0; i < Count; i++)
        array.SetValue(this[i], index + i);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      for (int i = 0; i < Count; i++)
        yield return this[i];
    }

    int System.Collections.IList.Add(object value)
    {
      return Add((GraphNode)value);
    }

    bool System.Collections.IList.Contains(object value)
    {
      return Contains(value as GraphNode);
    }

    int System.Collections.IList.IndexOf(object value)
    {
      return IndexOf(value as GraphNode);
    }

    void System.Collections.IList.Insert(int index, object value)
    {
      Insert(index, (GraphNode)value);
    }

    void System.Collections.IList.Remove(object value)
    {
      Remove(value as GraphNode);
    }

    int System.Collections.ICollection.Count
    {
      get { return Count; }
    }

    object System.Collections.ICollection.SyncRoot
    {
      get { return get_SyncRoot(); }
    }

    bool System.Collections.ICollection.IsSynchronized
    {
      get { return get_IsSynchronized(); }
    }

    void System.Collections.ICollection.CopyTo(Array array, int index)
    {
      ICollectionCopyTo(array, index);
    }
  }
}
