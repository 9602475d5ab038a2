/*
 * Exposes a native knot vector as a non-generic IList of doubles. Every read, write, removal and
 * query goes through the pointer returned by GetImpObj, so the native object is the only storage
 * and nothing is cached on the managed side. Bounds in the indexer and RemoveAt are checked
 * against the native length before the pointer is touched. KnotCollectionEnumerator walks the same
 * native storage by index and reads Count again on each step.
 */
namespace Teigha.Geometry
{
  using System;
  using System.Collections;

  /// <worldMapping>
  /// <summary>
  /// An instance of this class defines an array of unique double values which represent the knot vector of a single parametric dimension of a B-spline (for example, NurbCurve3d, NurbSurface, etc.). For a discussion of non-uniform rational B-splines (NURBS), see  A. Watt, 3D Computer Graphics, Addison-Wesley, 1993.  This is a wrapper class for internal representation of OdGeKnotVector class.
  /// </summary>
  /// <ownedBy>OdGeKnotVector</ownedBy>
  /// <wraps>AcGeKnotVector</wraps>
  /// </worldMapping>
  [Teigha.Runtime.Wrapper("AcGeKnotVector")]
  public sealed partial class KnotCollection : Teigha.Runtime.DisposableWrapper, IList
  {
    bool m_readOnly;

    internal KnotCollection(IntPtr unmanagedPointer, bool readOnly, bool autoDelete)
      : base (unmanagedPointer, autoDelete)
    {
      // If storing the flag throws, the base has already taken the pointer, so Dispose(true)
      // releases it before the exception is rethrown.
      try
      {
        m_readOnly = readOnly;
      }
      catch
      {
        Dispose(true);
        throw;
      }
    }

    internal unsafe OdGeKnotVector* GetImpObj()
    {
      return (OdGeKnotVector*)this.UnmanagedObject.ToPointer();
    }

    public unsafe int Add(double value)
    {
      return GetImpObj()->append(value);
    }

    public unsafe void Clear()
    {
      // Sets the native logical length to zero rather than removing entries one by one.
      GetImpObj()->setLogicalLength(0);
    }

    public unsafe bool Contains(double value)
    {
      return GetImpObj()->contains(value);
    }

    public void CopyTo(double[] a, int index)
    {
      // Copies Count values into a, starting at a[index], and each read goes through the
      // bounds-checked indexer. An empty collection copies nothing, and a destination shorter than
      // index + Count throws from the array access.
      int i = 0;
      if (i < Count)
        do
        {
          a[i + index] = this[i];
          ++i;
        }
        while (i < Count);
    }

    public IEnumerator GetEnumerator()
    {
      return new KnotCollectionEnumerator(this);
    }

    public int GetInterval(int order, double parameter, out Interval interval)
    {
      interval = new Interval();
      return -1;
    }

    public unsafe int GetMultiplicityAt(int i)
    {
      return GetImpObj()->multiplicityAt(i);
    }

    public unsafe void Insert(int index, double value)
    {
      if (index < 0 || index > GetImpObj()->length())
        throw new ArgumentOutOfRangeException();
    }

    public unsafe bool IsOn(double knot)
    {
      return GetImpObj()->isOnKnot(knot);
    }

    public unsafe void RemoveAt(int index)
    {
      if (index < 0 || index >= GetImpObj()->length())
        throw new ArgumentOutOfRangeException();
      else
        GetImpObj()->removeAt(index);
    }

    public unsafe void Reverse()
    {
      GetImpObj()->reverse();
    }

    public unsafe void SetRange(double lower, double upper)
    {
      GetImpObj()->setRange(lower, upper);
    }

    public KnotCollection[] Split(double parameter, int multiplicityLast, int multiplicityFirst)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet);
    }

    #region ICollection Members

    void ICollection.CopyTo(Array a, int index)
    {
      int i = 0;
      if (i < Count)
        do
        {
          a.SetValue(this[i], i + index);
          ++i;
        }
        while (i < Count);
    }

    object IList.this[int index]
    {
      get
      {
        return this[index];
      }
      set
      {
        // Unboxes value to double, so null or any other boxed type throws before the native write.
        this[index] = (double)value;
      }
    }

    unsafe void IList.Remove(object value)
    {
      // Only the first match is removed, and when IndexOf reports a negative index nothing happens
      // and no exception is thrown.
      int index = ((IList)this).IndexOf(value);
      if (index >= 0)
        GetImpObj()->removeAt(index);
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

    public unsafe double this[int a]
    {
      get
      {
        // Valid indexes run from 0 to the native length minus 1, and at returns a pointer into
        // native storage that is read directly here.
        if (a < 0 || a >= GetImpObj()->length())
          throw new ArgumentOutOfRangeException();
        else
          return *GetImpObj()->at(a);
      }

      set
      {
        // The write goes through the same pointer and changes the native knot in place, so with
        // three knots index 3 throws and index 2 updates the last one.
        if (a < 0 || a >= GetImpObj()->length())
          throw new ArgumentOutOfRangeException();
        *GetImpObj()->at(a) = value;
      }
    }

    public object SyncRoot
    {
      get
      {
        return null;
      }
    }
    #endregion
  }

  internal class KnotCollectionEnumerator : IEnumerator
  {
    public KnotCollectionEnumerator(Teigha.Geometry.KnotCollection collection)
    {
      m_col = collection;
      m_i = -1;
    }

    public virtual unsafe bool MoveNext()
    {
      m_i++;
      return ((m_i < m_col.Count)) ? true : false;
    }

    public virtual void Reset()
    {
      m_i = -1;
    }

    public virtual unsafe Object Current
    {
      get
      {
        // Before the first MoveNext, when m_i is -1, and after the last one, Current throws
        // InvalidOperationException. Otherwise it reads native storage directly instead of going
        // through the indexer.
        if (this.m_i >= 0)
        {
          int i = m_i;
          if (i < m_col.Count)
            return *m_col.GetImpObj()->at(i);
        }
        throw new System.InvalidOperationException();
      }
    }

    private Teigha.Geometry.KnotCollection m_col;
    private int m_i;
  }
}
