namespace Teigha.Geometry
{
  using System;

  /// <worldMapping>
  /// <summary>
  /// This class defines an infinite ray in 3D space.  It starts at a specified point and goes out indefinitely (so the startPoint is on the ray). This is a wrapper class for internal representation of OdGeRay3d class.
  /// </summary>
  /// <ownedBy>OdGeRay3d</ownedBy>
  /// <wraps>AcGeRay3d</wraps>
  /// </worldMapping>
  [Teigha.Runtime.Wrapper("OdGeRay3d")]
  public sealed class Ray3d : LinearEntity3d
  {
    internal unsafe OdGeRay3d* GetImpObj()
    {
      return (OdGeRay3d*) this.UnmanagedObject.ToPointer();
    }

    internal Ray3d(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    public static Teigha.Geometry.Ray3d Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Teigha.Geometry.Ray3d(unmanagedPointer, autoDelete);
    }
  }
}
