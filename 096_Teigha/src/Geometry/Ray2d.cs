namespace Teigha.Geometry
{
  using System;

  /// <worldMapping>
  /// <summary>
  /// An instance of this class defines an a ray in 2D space. A ray is an infinite line with a startiung point. The start point of the ray is included in the entity. This is a wrapper class for internal representation of OdGeRay2d class.
  /// </summary>
  /// <ownedBy>OdGeRay2d</ownedBy>
  /// <wraps>AcGeRay2d</wraps>
  /// </worldMapping>
  [Teigha.Runtime.Wrapper("OdGeRay2d")]
  public sealed class Ray2d : LinearEntity2d
  {
    internal unsafe OdGeRay2d* GetImpObj()
    {
      return (OdGeRay2d*) this.UnmanagedObject.ToPointer();
    }

    protected Ray2d(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    public static Teigha.Geometry.Ray2d Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Teigha.Geometry.Ray2d(unmanagedPointer, autoDelete);
    }
  }
}
