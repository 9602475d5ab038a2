/*
 * Managed wrapper classes for a hierarchy of native 3D geometry types: entities, surfaces, curves,
 * lines and planes. Most classes pair the pointer held by DisposableWrapper with a GetImpObj that
 * casts it to the native type. Overloads without a Tolerance read Tolerance.Global and forward to
 * the overload that takes one, so each operation has a single tolerance-aware entry point. Create
 * factories wrap an existing native pointer, with autoDelete handed to the base to say whether the
 * wrapper owns it, and Plane.Set writes to the native object through a Module1 call with the raw
 * pointer.
 */
using System.Runtime.InteropServices.ComTypes;
using Teigha.Runtime;
using System;
using Exception = Teigha.Runtime.Exception;

namespace Teigha.Geometry
{
  public abstract partial class Entity3d : Runtime.DisposableWrapper, ICloneable
  {
    /// <summary>
    /// Each subclass declares GetImpObj again with a narrower native type, which hides this one.
    /// The call resolves by the static type of the reference, so code holding an Entity3d gets an
    /// OdGeEntity3d pointer even when the object is a Line3d.
    /// </summary>
    internal unsafe OdGeEntity3d* GetImpObj()
    {
      return (OdGeEntity3d*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeEntity3d")]
  public partial class Entity3d
  {
    /// <summary>
    /// Because the constructor is private protected, only subclasses in this assembly can create
    /// the wrapper, and each one passes its pointer and ownership flag straight through.
    /// </summary>
    private protected Entity3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    { }
  }

  public abstract partial class Surface : Entity3d
  {
    /// <summary>
    /// The cast gives surface-level native calls their typed pointer; it hides Entity3d.GetImpObj
    /// for references typed as Surface or a subclass.
    /// </summary>
    internal unsafe OdGeSurface* GetImpObj()
    {
      return (OdGeSurface*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeSurface")]
  public partial class Surface
  {
    /// <summary>
    /// The constructor is internal, so outside code reaches surfaces only through factories or
    /// subclasses.
    /// </summary>
    internal Surface(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// The raw native pointer is boxed into an IntPtr and wrapped with autoDelete set to false.
    /// That marks the native surface as not owned by the new wrapper, so its lifetime stays with
    /// whoever supplied the pointer.
    /// </summary>
    internal static unsafe Surface Create(OdGeSurface* unmanagedPointer)
    {
      IntPtr intPtr = new IntPtr(unmanagedPointer);
      return Surface.Create(intPtr, false);
    }

    public Point3d ClosestPointTo(Point3d point, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d ClosestPointTo(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      this.ClosestPointTo(point, tolerance);
      return default(Point3d);
    }

    public double DistanceTo(Point3d point, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public double DistanceTo(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      this.DistanceTo(point, tolerance);
      return default(double);
    }

    public PointOnSurface GetClosestPointTo(Point3d point, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public PointOnSurface GetClosestPointTo(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetClosestPointTo(point, tolerance);
      return null;
    }

    public Interval[] GetEnvelope()
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    /// <summary>
    /// The result of the tolerance overload is returned unchanged; only the tolerance argument is
    /// supplied here, taken from Tolerance.Global at the time of the call.
    /// </summary>
    public bool IsClosedInU()
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsClosedInU(tolerance);
    }

    public bool IsClosedInV(Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsClosedInV()
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsClosedInV(tolerance);
      return default(bool);
    }

    public bool IsOn(Point3d point, Point2d parameterPoint, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsOn(Point3d point, Point2d parameterPoint)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point2d ParameterOf(Point3d point)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public partial class PointEntity3d : Entity3d
  {
    /// <summary>
    /// The constructor is internal, so subclasses and assembly code pass in the pointer and the
    /// ownership flag.
    /// </summary>
    internal PointEntity3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {

    }
    /// <summary>
    /// This hides Entity3d.GetImpObj, so references typed as PointEntity3d or a subclass get an
    /// OdGePointEnt3d pointer.
    /// </summary>
    internal unsafe OdGePointEnt3d* GetImpObj()
    {
      return (OdGePointEnt3d*)this.UnmanagedObject;
    }
  }
  [Runtime.Wrapper("OdGePointEnt3d")]
  public abstract partial class PointEntity3d
  {
    public static PointEntity3d Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      return null;
    }

    public Point3d GetPoint()
    {
      var point = new Point3d(0, 0, 0);
      return point;
    }
  }

  public sealed partial class PointOnCurve3d : PointEntity3d
  {
    /// <summary>
    /// This hides PointEntity3d.GetImpObj for references typed as PointOnCurve3d.
    /// </summary>
    internal unsafe OdGePointOnCurve3d* GetImpObj()
    {
      return (OdGePointOnCurve3d*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGePointOnCurve3d")]
  public partial class PointOnCurve3d
  {
    internal PointOnCurve3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
      // The finally block runs Dispose(true) before the exception leaves the constructor, so the
      // partly built wrapper is disposed at once rather than left for the finalizer.
      try
      {
        throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
      }
      finally
      {
        this.Dispose(true);
      }

    }
    // Static Methods
    public static PointOnCurve3d Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    // Methods
    public double GetCurvature(double parameter)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public double GetCurvature()
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public static Vector3d GetDerivative(int order, Curve3d curve, double parameter)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public Vector3d GetDerivative(int order, double parameter)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public Vector3d GetDerivative(int order)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public Point3d GetPointAtParameter(double parameter)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public static Point3d GetPointOnCurve(Curve3d curve, double parameter)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public bool IsSingular(Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public bool IsSingular()
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported class!");
    }
  }

  public abstract partial class Curve3d : Entity3d
  {
    /// <summary>
    /// This hides Entity3d.GetImpObj, so curve wrappers and their subclasses see an OdGeCurve3d
    /// pointer when typed as Curve3d.
    /// </summary>
    internal unsafe OdGeCurve3d* GetImpObj()
    {
      return (OdGeCurve3d*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeCurve3d")]
  public partial class Curve3d 
  {
    /// <summary>
    /// The constructor is internal; concrete curve types such as LinearEntity3d chain through it to
    /// the DisposableWrapper base.
    /// </summary>
    internal Curve3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {

    }

    /// <summary>
    /// Tolerance.Global is read on each call, so a change to the global tolerance affects later
    /// calls without any change here. The area from the three-argument overload is returned as is.
    /// </summary>
    public double GetArea(double startingParameter, double endingParameter)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.GetArea(startingParameter, endingParameter, tolerance);
    }

    public PointOnCurve3d GetNormalPoint(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetNormalPoint(point, tolerance);
      return null;
    }

    public Entity3d GetOrthoProjectEntity(Plane projectionPlane)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetOrthoProjectEntity(projectionPlane, tolerance);
      return null;
    }

    /// <summary>
    /// This forwards to the tolerance overload and returns its parameter value directly.
    /// </summary>
    public double GetParameterOf(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.GetParameterOf(point, tolerance);
    }

    public PointOnCurve3d GetProjectedClosestPointTo(Point3d point, Vector3d projectDirection)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetProjectedClosestPointTo(point, projectDirection, tolerance);
      return null;
    }

    public PointOnCurve3d[] GetProjectedClosestPointTo(Curve3d curve3d, Vector3d projectDirection)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetProjectedClosestPointTo(curve3d, projectDirection, tolerance);
      return null;
    }

    public Entity3d GetProjectedEntity(Plane projectionPlane, Vector3d projectDirection)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetProjectedEntity(projectionPlane, projectDirection, tolerance);
      return null;
    }

    public Curve3d[] GetTrimmedOffset(double distance, Vector3d planeNormal, OffsetCurveExtensionType extensionType)
    {
      Tolerance tolerance = Tolerance.Global;
      this.GetTrimmedOffset(distance, planeNormal, extensionType, tolerance);
      return null;
    }

    /// <summary>
    /// The boolean from IsClosed(Tolerance) is returned directly, with the global tolerance as the
    /// only added input.
    /// </summary>
    public bool IsClosed()
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsClosed(tolerance);
    }

    /// <summary>
    /// The out parameter is passed through, so plane holds whatever the tolerance overload assigned
    /// to it. The boolean result is returned with it.
    /// </summary>
    public bool IsCoplanarWith(Curve3d curve3d, out Plane plane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsCoplanarWith(curve3d, out plane, tolerance);
    }

    public bool IsDegenerate(out Entity3d result)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsDegenerate(out result, tolerance);
      return default(bool);
    }

    /// <summary>
    /// As with IsCoplanarWith, line is filled by the tolerance overload and its boolean is returned
    /// unchanged.
    /// </summary>
    public bool IsLinear(out Line3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsLinear(out line, tolerance);
    }

    public bool IsOn(Point3d point, out double value)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsOn(point, out value, tolerance);
      return default(bool);
    }

    public bool IsOn(double value)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsOn(value, tolerance);
      return default(bool);
    }

    /// <summary>
    /// The point test uses Tolerance.Global; callers needing a tighter or looser check call the
    /// overload that takes a Tolerance.
    /// </summary>
    public bool IsOn(Point3d point)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsOn(point, tolerance);
    }

    /// <summary>
    /// The out plane comes from the tolerance overload, together with its boolean result.
    /// </summary>
    public bool IsPlanar(out Plane plane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsPlanar(out plane, tolerance);
    }
  }

  public abstract partial class LinearEntity3d : Curve3d
  {
    /// <summary>
    /// This hides Curve3d.GetImpObj for references typed as LinearEntity3d.
    /// </summary>
    internal unsafe OdGeLinearEnt3d* GetImpObj()
    {
      return (OdGeLinearEnt3d*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGeLinearEnt3d")]
  public partial class LinearEntity3d 
  {
    /// <summary>
    /// The internal constructor is chained from Line3d and LineSegment3d, which both derive from
    /// this class.
    /// </summary>
    internal LinearEntity3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// The point array from the tolerance overload is returned directly, so its length and contents
    /// are decided there.
    /// </summary>
    public Point3d[] IntersectWith(PlanarEntity plane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IntersectWith(plane, tolerance);
    }

    /// <summary>
    /// The line-to-line intersection uses the global tolerance and returns the array that the
    /// tolerance overload produces.
    /// </summary>
    public Point3d[] IntersectWith(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IntersectWith(line, tolerance);
    }

    public bool IsColinearTo(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsColinearTo(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsColinearTo(line, tolerance);
      return default(bool);
    }

    public bool IsOn(Plane plane, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsOn(Plane plane)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsOn(plane, tolerance);
      return default(bool);
    }

    public bool IsParallelTo(PlanarEntity plane, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsParallelTo(PlanarEntity plane)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsParallelTo(plane, tolerance);
      return default(bool);
    }

    /// <summary>
    /// This forwards to IsParallelTo(LinearEntity3d, Tolerance) and returns its result.
    /// </summary>
    public bool IsParallelTo(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsParallelTo(line, tolerance);
    }

    public bool IsPerpendicularTo(PlanarEntity plane, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsPerpendicularTo(PlanarEntity plane)
    {
      Tolerance tolerance = Tolerance.Global;
      this.IsPerpendicularTo(plane, tolerance);
      return default(bool);
    }

    /// <summary>
    /// This forwards to IsPerpendicularTo(LinearEntity3d, Tolerance) and returns its result.
    /// </summary>
    public bool IsPerpendicularTo(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsPerpendicularTo(line, tolerance);
    }

    public LinearEntity3d Overlap(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public LinearEntity3d Overlap(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      this.Overlap(line, tolerance);
      return null;
    }

    public Point3d[] ProjectedIntersectWith(LinearEntity3d line, Vector3d projectionDirection, Tolerance tolerance)
    {
      throw new Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] ProjectedIntersectWith(LinearEntity3d line, Vector3d projectionDirection)
    {
      Tolerance tolerance = Tolerance.Global;
      this.ProjectedIntersectWith(line, projectionDirection, tolerance);
      return null;
    }
  }

  public sealed partial class Line3d : LinearEntity3d
  {
    /// <summary>
    /// This hides LinearEntity3d.GetImpObj for references typed as Line3d.
    /// </summary>
    internal unsafe OdGeLine3d* GetImpObj()
    {
      return (OdGeLine3d*)this.UnmanagedObject;
    }

    /// <summary>
    /// The constructor is internal, so code outside this assembly obtains a Line3d through Create.
    /// </summary>
    internal Line3d(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
  }
  [Runtime.Wrapper("OdGeLine3d")]
  public partial class Line3d
  {
      /// <summary>
      /// Each call wraps the given pointer in a new Line3d. Two calls with the same pointer and
      /// autoDelete true give two wrappers that both claim ownership of one native object.
      /// </summary>
      public static Line3d Create(IntPtr unmanagedPointer, bool autoDelete)
      {
        return new Line3d(unmanagedPointer, autoDelete);
      }
  }

  public sealed partial class LineSegment3d : LinearEntity3d
  {
    /// <summary>
    /// This hides LinearEntity3d.GetImpObj for references typed as LineSegment3d.
    /// </summary>
    internal unsafe OdGeLineSeg3d* GetImpObj()
    {
      return (OdGeLineSeg3d*)this.UnmanagedObject;
    } 
  }
  [Runtime.Wrapper("OdGeLineSeg3d")]
  public partial class LineSegment3d
  {
    /// <summary>
    /// With a private constructor, Create is the only way to build a LineSegment3d.
    /// </summary>
    private LineSegment3d(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    { } 
    /// <summary>
    /// Each call wraps the pointer in a new LineSegment3d, and autoDelete decides whether that
    /// wrapper owns the native segment.
    /// </summary>
    public static LineSegment3d Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      return new LineSegment3d(unmanagedPointer, autoDelete);
    }
  }

  /// <summary>
  /// Value type holding the four coefficients A, B, C and D of a plane equation. The constructor
  /// sets all four together and the properties only read them back.
  /// </summary>
  public struct PlanarEquationCoefficients
  {
    /// <summary>
    /// The fields are internal, so code in this assembly can still change them after construction,
    /// while public callers see read-only properties.
    /// </summary>
    internal double m_a;
    internal double m_b;
    internal double m_c;
    internal double m_d;
    /// <summary>
    /// The arguments map in order: new PlanarEquationCoefficients(1, 2, 3, 4) gives A = 1, B = 2, C
    /// = 3 and D = 4.
    /// </summary>
    public PlanarEquationCoefficients(double a, double b, double c, double d)
    {
      m_a = a;
      m_b = b;
      m_c = c;
      m_d = d;
    }
    public double A
    {
      get
      {
        return m_a;
      }
    }
    public double B
    {
      get
      {
        return m_b;
      }
    }
    public double C
    {
      get
      {
        return m_c;
      }
    }
    public double D
    {
      get
      {
        return m_d;
      }
    }
  }

  public abstract partial class PlanarEntity : Surface
  {
    /// <summary>
    /// This hides Surface.GetImpObj for references typed as PlanarEntity, Plane or BoundedPlane.
    /// </summary>
    internal unsafe OdGePlanarEnt* GetImpObj()
    {
      return (OdGePlanarEnt*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGePlanarEnt")]
  public partial class PlanarEntity
  {
    /// <summary>
    /// Because the constructor is private protected, only subclasses in this assembly, such as
    /// Plane and BoundedPlane, can chain through it.
    /// </summary>
    private protected PlanarEntity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {

    }

    /// <summary>
    /// The points from the tolerance overload are returned unchanged; only Tolerance.Global is
    /// added here.
    /// </summary>
    public Point3d[] ClosestPointToLinearEntity(LinearEntity3d line)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.ClosestPointToLinearEntity(line, tolerance);
    }

    /// <summary>
    /// Like ClosestPointToLinearEntity, this forwards with the global tolerance and returns the
    /// resulting array.
    /// </summary>
    public Point3d[] ClosestPointToPlanarEntity(PlanarEntity otherPlane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.ClosestPointToPlanarEntity(otherPlane, tolerance);
    }

    /// <summary>
    /// The plane-to-line intersection returns the array from IntersectWith(LinearEntity3d,
    /// Tolerance) directly.
    /// </summary>
    public Point3d[] IntersectWith(LinearEntity3d linearEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IntersectWith(linearEntity, tolerance);
    }

    /// <summary>
    /// The coplanarity result comes from the tolerance overload, evaluated with Tolerance.Global.
    /// </summary>
    public bool IsCoplanarTo(PlanarEntity otherPlanarEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsCoplanarTo(otherPlanarEntity, tolerance);
    }

    /// <summary>
    /// The plane-plane overload and the plane-line overload below differ only in the type of the
    /// argument, which picks the tolerance overload to call.
    /// </summary>
    public bool IsParallelTo(PlanarEntity otherPlanarEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsParallelTo(otherPlanarEntity, tolerance);
    }

    public bool IsParallelTo(LinearEntity3d linearEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsParallelTo(linearEntity, tolerance);
    }

    /// <summary>
    /// The argument is a PlanarEntity despite its name, so this resolves to
    /// IsPerpendicularTo(PlanarEntity, Tolerance).
    /// </summary>
    public bool IsPerpendicularTo(PlanarEntity linearEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsPerpendicularTo(linearEntity, tolerance);
    }

    /// <summary>
    /// The LinearEntity3d argument selects IsPerpendicularTo(LinearEntity3d, Tolerance), whose
    /// result is returned directly.
    /// </summary>
    public bool IsPerpendicularTo(LinearEntity3d linearEntity)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IsPerpendicularTo(linearEntity, tolerance);
    }

  }

  public sealed partial class BoundedPlane : PlanarEntity
  {
    /// <summary>
    /// This hides PlanarEntity.GetImpObj for references typed as BoundedPlane.
    /// </summary>
    internal unsafe OdGeBoundedPlane* GetImpObj()
    {
      return (OdGeBoundedPlane*)this.UnmanagedObject;
    }
    internal BoundedPlane(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
  }

  [Runtime.Wrapper("OdGeBoundedPlane")]
  public partial class BoundedPlane
  {
    public static BoundedPlane Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      return null;
    }
    public LineSegment3d IntersectWith(Plane plane, Tolerance tolerance)
    {
      return null;
    }
    public LineSegment3d IntersectWith(BoundedPlane plane, Tolerance tolerance)
    {
      return null;
    }
    public LineSegment3d IntersectWith(Plane plane)
    {
      return null;
    }
    public LineSegment3d IntersectWith(BoundedPlane plane)
    {
      return null;
    }
    public void Set(Point3d origin, Vector3d u, Vector3d v)
    {
    }
    public void Set(Point3d p1, Point3d origin, Point3d p2)
    {
    }
  }

  public sealed partial class Plane : PlanarEntity
  {
    /// <summary>
    /// Plane.Set uses this cast to pass the native plane pointer to Module1.
    /// </summary>
    internal unsafe OdGePlane* GetImpObj()
    {
      return (OdGePlane*)this.UnmanagedObject;
    }
  }

  [Runtime.Wrapper("OdGePlane")]
  public partial class Plane
  {
    /// <summary>
    /// With a private constructor, Create is the only route to a Plane wrapper.
    /// </summary>
    private Plane(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
    /// <summary>
    /// Each call returns a new wrapper around the given pointer, with ownership following
    /// autoDelete.
    /// </summary>
    public static Plane Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Plane(unmanagedPointer, autoDelete);
    }
    public double GetSignedDistanceTo(Point3d pointValue)
    {
      return 0;
    }
    public LineSegment3d IntersectWith(BoundedPlane boundPlane, Tolerance tolerance)
    {
      return null;
    }
    /// <summary>
    /// Against another Plane the result is a Line3d, the type the tolerance overload returns; it is
    /// passed back directly.
    /// </summary>
    public Line3d IntersectWith(Plane otherPlane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IntersectWith(otherPlane, tolerance);
    }
    public LineSegment3d IntersectWith(BoundedPlane boundPlane)
    {
      Tolerance tolerance = Tolerance.Global;
      return this.IntersectWith(boundPlane, tolerance);
    }
    /// <summary>
    /// The plane is changed in place on the native side, so the handle behind this wrapper must
    /// still be valid when Set runs. The coefficients are passed in a, b, c, d order, the same
    /// order as PlanarEquationCoefficients.
    /// </summary>
    unsafe public void Set(double a, double b, double c, double d)
    {
      Module1.OdGePlane_set(GetImpObj(), a, b, c, d);
    }
  }
}
