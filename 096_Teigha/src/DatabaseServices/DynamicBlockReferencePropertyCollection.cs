/*
 * Wraps a native array of dynamic block reference properties as a disposable managed collection
 * that is tied to the BlockReference it came from. The constructor stores that reference. The
 * typed CopyTo goes through the non-generic ICollection path, and enumeration uses a separate
 * enumerator built over this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Dynamically sizable arrays.
  /// 
  /// </summary>
  ///
  /// <remarks>
  /// Corresponding C++ library: TD_Db
  /// 
  /// </remarks>
  ///
  /// <group OdDbRoot_Windows_Classes>
  [Wrapper("OdDbDynBlockReferencePropertyArray")]
  public sealed partial class DynamicBlockReferencePropertyCollection : Teigha.Runtime.DisposableWrapper, ICollection
  {
    /// <summary>
    /// Reinterprets the handle held by the base wrapper as the native array type, for use in unsafe
    /// code.
    /// </summary>
    internal unsafe OdDbDynBlockReferencePropertyArray* GetImpObj()
    {
      return (OdDbDynBlockReferencePropertyArray*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Constructor (wrapper)
    /// </summary>
    ///
    internal DynamicBlockReferencePropertyCollection(IntPtr unmanagedPointer, bool autoDelete, BlockReference reference)
      : base(unmanagedPointer, autoDelete)
    {
      try
      {
        mpRef = reference;
      }
      catch
      {
        // If storing the reference fails, the wrapper is disposed before rethrowing, so a
        // half-built object does not keep the pointer it was handed.
        Dispose(true);
        throw;
      }
    }

    public void CopyTo(DynamicBlockReferenceProperty[] a, int index)
    {
      ((ICollection)this).CopyTo(a, index);
    }
    public IEnumerator GetEnumerator()
    {
      return new DynamicBlockReferencePropertyCollectionEnumerator(this);
    }

    /// <summary>
    /// No lock object is offered, and the collection reports itself as unsynchronized.
    /// </summary>
    internal object get_SyncRoot() { return null; }
    internal bool get_IsSynchronized() { return false; }
  }
}
