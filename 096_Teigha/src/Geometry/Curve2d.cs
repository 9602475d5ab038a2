namespace Teigha.Geometry
{
  using System;
  using Teigha.Runtime;

  /// <summary>
  /// The library's base of 2D curves (it derives from this assembly's Entity2d).
  /// </summary>
  [Wrapper("OdGeCurve2d")]
  public abstract class Curve2d : Entity2d
  {
    private protected Curve2d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// For subclasses whose instances are never bound to a native object.
    /// </summary>
    private protected Curve2d()
    {
    }

    internal new unsafe OdGeCurve2d* GetImpObj()
    {
      return (OdGeCurve2d*)UnmanagedObject.ToPointer();
    }

    /// <summary>
    /// Choosing the wrapper class needs the native curve's run-time type, which only the native engine gives.
    /// </summary>
    public static Curve2d Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  /// <summary>
  /// The library's base of 2D lines, rays and segments.
  /// </summary>
  [Wrapper("OdGeLinearEnt2d")]
  public abstract class LinearEntity2d : Curve2d
  {
    private protected LinearEntity2d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
  }

  /// <summary>
  /// The library's base of 2D point entities.
  /// </summary>
  [Wrapper("OdGePointEnt2d")]
  public abstract class PointEntity2d : Entity2d
  {
    private protected PointEntity2d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
  }

  /// <summary>
  /// A point on a 2D curve.
  /// </summary>
  [Wrapper("OdGePointOnCurve2d")]
  public sealed class PointOnCurve2d : PointEntity2d
  {
    private PointOnCurve2d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
  }

  /// <summary>
  /// A point on a surface.
  /// </summary>
  [Wrapper("OdGePointOnSurface")]
  public sealed class PointOnSurface : PointEntity3d
  {
    private PointOnSurface(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }
  }

  public abstract partial class Entity2d
  {
    /// <summary>
    /// A wrapper made before (or without) its native entity.
    /// </summary>
    private protected Entity2d()
    {
    }

    /// <summary>
    /// Copying the native entity is the native engine's.
    /// </summary>
    public virtual object Clone()
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class Entity3d
  {
    private protected Entity3d()
    {
    }

    public virtual object Clone()
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }
}
