/*
 * Managed wrappers over native 2D geometry objects. Each wrapper keeps a pointer to its native
 * counterpart through the DisposableWrapper base. GetImpObj reinterprets that pointer as the
 * matching native type for unsafe calls, and the constructors pass the pointer and the autoDelete
 * flag to the base unchanged.
 */
using System.Runtime.InteropServices.ComTypes;
using System;

namespace Teigha.Geometry
{
  public abstract partial class Entity2d : Runtime.DisposableWrapper, ICloneable
  {
    /// <summary>
    /// No type check is made: the cast relies on the stored handle having been created for an
    /// OdGeEntity2d or a subtype of it.
    /// </summary>
    internal unsafe OdGeEntity2d* GetImpObj()
    {
      return (OdGeEntity2d*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeEntity2d")]
  public partial class Entity2d
  {
    /// <summary>
    /// Being private protected, this constructor can run only from a derived class in this
    /// assembly, so an Entity2d wrapper exists only as part of a subclass.
    /// </summary>
    private protected Entity2d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    { }
  }

  public sealed partial class Interval : Runtime.DisposableWrapper
  {
    /// <summary>
    /// Same unchecked cast as in Entity2d, here to the native interval type.
    /// </summary>
    internal unsafe OdGeInterval* GetImpObj()
    {
      return (OdGeInterval*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeInterval")]
  public partial class Interval
  {
    // a pointer will be either 32 or 64 bit, depending on architecture
    internal Interval(IntPtr obj, bool autoDelete) : base(obj, autoDelete)
    {
    }

    /// <summary>
    /// Each read runs the parameterless constructor again, so every caller gets its own Interval
    /// object rather than a shared instance.
    /// </summary>
    public static Interval Unbounded
    {
      get 
      {
        return new Interval();
      }
    }
  }
}
