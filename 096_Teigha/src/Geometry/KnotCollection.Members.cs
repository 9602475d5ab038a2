using System;
using System.Collections;

namespace Teigha.Geometry
{
  public sealed partial class KnotCollection
  {
    /// <summary>
    /// Creates an empty native knot vector that this wrapper owns.
    /// </summary>
    public unsafe KnotCollection() : this(new IntPtr(NativeMethods.OdGeKnotVector_new()), false, true)
    {
    }

    protected override unsafe void DeleteUnmanagedObject()
    {
      NativeMethods.OdGeKnotVector_delete(GetImpObj());
    }

    public unsafe int Count
    {
      get
      {
        return GetImpObj()->length();
      }
    }

    /// <summary>
    /// Index of the first knot equal to value, or -1.
    /// </summary>
    public int IndexOf(double value)
    {
      for (int i = 0; i < Count; i++)
        if (this[i] == value)
          return i;
      return -1;
    }

    int IList.Add(object value)
    {
      return Add((double)value);
    }

    bool IList.Contains(object value)
    {
      return value is double && Contains((double)value);
    }

    int IList.IndexOf(object value)
    {
      return value is double ? IndexOf((double)value) : -1;
    }

    void IList.Insert(int index, object value)
    {
      Insert(index, (double)value);
    }
  }
}
