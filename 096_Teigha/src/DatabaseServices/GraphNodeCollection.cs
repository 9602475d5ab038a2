/*
 * Exposes a native array of graphics-system nodes as a disposable managed IList of GraphNode.
 * Non-generic IList indexing goes through the typed indexer, and the typed CopyTo delegates to
 * ICollectionCopyTo. The list reports itself as neither fixed-size nor read-only.
 */
using System;
using System.Collections;
using Teigha.Runtime;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Dynamically sizable arrays
  /// </summary>
  ///
  /// <remarks>
  /// Corresponding C++ library: TD_Db
  /// </remarks>
  ///
  /// <group OdDbRoot_Windows_Classes>

  public sealed partial class GraphNodeCollection : DisposableWrapper, System.Collections.IList
  {
    internal unsafe OdGsNodeArray* GetImpObj()
    {
      return (OdGsNodeArray*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Constructor (wrapper)
    /// </summary>
    internal GraphNodeCollection(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }

    public void CopyTo(GraphNode[] arr, int index)
    {
      // The typed overload shares the same copy routine as the untyped path.
      ICollectionCopyTo(arr, index);
    }

    // ================== IList implementation members:

    bool System.Collections.IList.IsFixedSize { get { return false; } }
    bool System.Collections.IList.IsReadOnly { get { return false; } }
    /// <summary>
    /// Callers get null as the sync root, so they cannot lock on the collection through it.
    /// </summary>
    protected object get_SyncRoot() { return null; }
    protected bool get_IsSynchronized() { return false; }


    #region IList Members

    object System.Collections.IList.this[int index]
    {
      get { return this[index]; }
      // The value is cast with (GraphNode), so an object of another type throws
      // InvalidCastException before anything is stored.
      set { this[index] = (GraphNode)value; }
    }

    #endregion
  }
}
