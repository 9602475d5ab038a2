using System;
using System.Collections;

namespace Teigha.Geometry
{
  public sealed partial class Curve3dCollection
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
    public unsafe Curve3d this[int index]
    {
      get
      {
        if (index < 0 || index >= Count)
          throw new ArgumentOutOfRangeException("index");
        return Curve3d.Create(new IntPtr(*NativeMethods.OdArray_at(GetImpObj(), index)), false);
      }
      set
      {
        if (index < 0 || index >= Count)
          throw new ArgumentOutOfRangeException("index");
        *NativeMethods.OdArray_at(GetImpObj(), index) = value.UnmanagedObject.ToPointer();
      }
    }

    public unsafe int Add(Curve3d value)
    {
      NativeMethods.OdArray_append(GetImpObj(), value.UnmanagedObject.ToPointer());
      return Count - 1;
    }

    /// <summary>
    /// Elements are the same when they hold the same native object.
    /// </summary>
    public unsafe int IndexOf(Curve3d value)
    {
      void* p = value == null ? null : value.UnmanagedObject.ToPointer();
      for (int i = 0; i < Count; i++)
        if (*NativeMethods.OdArray_at(GetImpObj(), i) == p)
          return i;
      return -1;
    }

    public bool Contains(Curve3d value)
    {
      return IndexOf(value) >= 0;
    }

    public unsafe void Insert(int index, Curve3d value)
    {
      if (index < 0 || index > Count)
        throw new ArgumentOutOfRangeException("index");
      NativeMethods.OdArray_insertAt(GetImpObj(), index, value.UnmanagedObject.ToPointer());
    }

    public void Remove(Curve3d value)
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

    public void CopyTo(Array array, int index)
    {
      for (int i = 0; i < Count; i++)
        array.SetValue(this[i], index + i);
    }
  }
}
