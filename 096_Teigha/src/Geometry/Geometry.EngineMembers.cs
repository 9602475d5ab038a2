namespace Teigha.Geometry
{
  using System;
  using Teigha.Runtime;

  // The members the geometry wrappers' Tolerance.Global overloads forward to, and the wrappers' native-type
  // factories. Each needs the native geometry engine, which is not here, so each throws NotImplementedYet as the
  // wrappers' other unsupported members do.

  public abstract partial class Surface
  {
    /// <summary>
    /// For subclasses whose instances are never bound to a native object.
    /// </summary>
    private protected Surface()
    {
    }

    public static Surface Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsClosedInU(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class Curve3d
  {
    /// <summary>
    /// For subclasses whose instances are never bound to a native object.
    /// </summary>
    private protected Curve3d()
    {
    }

    public static Curve3d Create(IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public double GetArea(double startingParameter, double endingParameter, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public PointOnCurve3d GetNormalPoint(Point3d point, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Entity3d GetOrthoProjectEntity(Plane projectionPlane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public double GetParameterOf(Point3d point, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public PointOnCurve3d GetProjectedClosestPointTo(Point3d point, Vector3d projectDirection, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public PointOnCurve3d[] GetProjectedClosestPointTo(Curve3d curve3d, Vector3d projectDirection, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Entity3d GetProjectedEntity(Plane projectionPlane, Vector3d projectDirection, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Curve3d[] GetTrimmedOffset(double distance, Vector3d planeNormal, OffsetCurveExtensionType extensionType, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsClosed(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsCoplanarWith(Curve3d curve3d, out Plane plane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsDegenerate(out Entity3d result, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsLinear(out Line3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsOn(Point3d point, out double value, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsOn(double value, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsOn(Point3d point, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsPlanar(out Plane plane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class LinearEntity3d
  {
    public Point3d[] IntersectWith(PlanarEntity plane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] IntersectWith(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsParallelTo(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsPerpendicularTo(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class PlanarEntity
  {
    public Point3d[] ClosestPointToLinearEntity(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] ClosestPointToPlanarEntity(PlanarEntity otherPlane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] IntersectWith(LinearEntity3d linearEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsCoplanarTo(PlanarEntity otherPlanarEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsParallelTo(PlanarEntity otherPlanarEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsParallelTo(LinearEntity3d linearEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsPerpendicularTo(PlanarEntity otherPlanarEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsPerpendicularTo(LinearEntity3d linearEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class Plane
  {
    public Line3d IntersectWith(Plane otherPlane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class SplineEntity3d
  {
    /// <summary>
    /// For subclasses whose instances are never bound to a native object.
    /// </summary>
    private protected SplineEntity3d()
    {
    }

    public int GetContinuityAtKnot(int index, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public abstract partial class SplineEntity2d
  {
    /// <summary>
    /// For subclasses whose instances are never bound to a native object.
    /// </summary>
    private protected SplineEntity2d()
    {
    }

    public int GetContinuityAtKnot(int index, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class Cone
  {
    public bool IsClosed(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class Cylinder
  {
    public Point3d[] IntersectWith(LinearEntity3d linearEntity, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsClosed(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class EllipticalArc3d
  {
    public Point3d[] ClosestPointToPlane(PlanarEntity plane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] IntersectWith(PlanarEntity plane, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] IntersectWith(LinearEntity3d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsCircular(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsInside(Point3d pointValue, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public Point3d[] ProjectedIntersectWith(LinearEntity3d line, Vector3d projectionDirection, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class EllipticalArc2d
  {
    public Point2d[] IntersectWith(LinearEntity2d line, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsCircular(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public bool IsInside(Point2d point, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class NurbCurve3d
  {
    public DoubleCollection GetParametersOfC1Discontinuity(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public DoubleCollection GetParametersOfG1Discontinuity(Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public void SetFitData(KnotCollection fitKnots, Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, Tolerance fitTolerance, bool periodic)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public void SetFitData(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, Tolerance fitTolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    public void SetFitData(int degree, Point3dCollection fitPoints, Tolerance fitTolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class NurbSurface
  {
    public void Set(int degreeU, int degreeV, int propsInU, int propsInV, int numControlPointsInU, int numControlPointsInV, Point3dCollection controlPoints, DoubleCollection weights, KnotCollection knotsInU, KnotCollection knotsInV, Tolerance tolerance)
    {
      throw new Teigha.Runtime.Exception(ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }

  public sealed partial class Interval
  {
    /// <summary>
    /// An unbounded interval has no native object here; its bounds are the native engine's.
    /// </summary>
    public Interval()
    {
    }
  }
}
