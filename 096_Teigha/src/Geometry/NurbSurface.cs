/*
 * Wraps a native NURBS surface reached through GetImpObj, and instances come from Create because
 * the constructor is not public. The shorter Set overload forwards every argument unchanged to the
 * full overload and adds Tolerance.Global as its last argument.
 */
using System;

namespace Teigha.Geometry
{
    [Teigha.Runtime.Wrapper("OdGeNurbSurface")]
    public sealed partial class NurbSurface : Surface
    {
      internal unsafe OdGeNurbSurface* GetImpObj()
      {
        return (OdGeNurbSurface*)this.UnmanagedObject.ToPointer();
      }

      private protected NurbSurface(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
      {
      }

      /// <summary>
      /// Wraps the given pointer without checking it and passes autoDelete to the base unchanged.
      /// </summary>
      public static NurbSurface Create(System.IntPtr unmanagedPointer, bool autoDelete)
      {
        return new Teigha.Geometry.NurbSurface(unmanagedPointer, autoDelete);
      }

      public void Set(int degreeU, int degreeV, int propsInU, int propsInV, int numControlPointsInU, int numControlPointsInV, Teigha.Geometry.Point3dCollection controlPoints, Teigha.Geometry.DoubleCollection weights, Teigha.Geometry.KnotCollection knotsInU, Teigha.Geometry.KnotCollection knotsInV)
      {
        this.Set(degreeU, degreeV, propsInU, propsInV, numControlPointsInU, numControlPointsInV, controlPoints, weights, knotsInU, knotsInV, Teigha.Geometry.Tolerance.Global);
      }
    }
}
