/*
 * Wraps a native NURBS curve reached through GetImpObj. The overloads shown here are shorter forms
 * that forward to fuller overloads of the same names and supply Tolerance.Global as the missing
 * tolerance, so results depend on the global tolerance at the time of the call.
 */
namespace Teigha.Geometry
{
  using System;

  [Teigha.Runtime.Wrapper("OdGeNurbCurve3d")]
  public sealed partial class NurbCurve3d : SplineEntity3d
  {
    internal unsafe OdGeNurbCurve3d* GetImpObj()
    {
      return (OdGeNurbCurve3d*) this.UnmanagedObject.ToPointer();
    }

    private NurbCurve3d(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// Builds a managed wrapper around an existing native pointer without checking it, and passes
    /// autoDelete to the base unchanged.
    /// </summary>
    public static Teigha.Geometry.NurbCurve3d Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Teigha.Geometry.NurbCurve3d(unmanagedPointer, autoDelete);
    }

    public Teigha.Geometry.DoubleCollection GetParametersOfC1Discontinuity()
    {
      return this.GetParametersOfC1Discontinuity(Teigha.Geometry.Tolerance.Global);
    }

    public Teigha.Geometry.DoubleCollection GetParametersOfG1Discontinuity()
    {
      return this.GetParametersOfG1Discontinuity(Teigha.Geometry.Tolerance.Global);
    }

    public void SetFitData(Teigha.Geometry.KnotCollection fitKnots, Teigha.Geometry.Point3dCollection fitPoints, Teigha.Geometry.Vector3d startTangent, Teigha.Geometry.Vector3d endTangent, bool periodic)
    {
      // Tolerance.Global is inserted just before periodic, which stays the last argument of the
      // full overload.
      this.SetFitData(fitKnots, fitPoints, startTangent, endTangent, Teigha.Geometry.Tolerance.Global, periodic);
    }

    public void SetFitData(Teigha.Geometry.Point3dCollection fitPoints, Teigha.Geometry.Vector3d startTangent, Teigha.Geometry.Vector3d endTangent)
    {
      this.SetFitData(fitPoints, startTangent, endTangent, Teigha.Geometry.Tolerance.Global);
    }

    public void SetFitData(int degree, Teigha.Geometry.Point3dCollection fitPoints)
    {
      this.SetFitData(degree, fitPoints, Teigha.Geometry.Tolerance.Global);
    }
  }
}
