namespace Teigha.Geometry
{
  using System;

  /// <worldMapping>
  /// <summary>
  /// An instance of this class defines a parametric surface S(u, v), and has an associated two dimensional parametric region.  This is a wrapper class for  internal representation of OdGeExternalSurface class.
  /// </summary>
  /// <ownedBy>OdGeExternalSurface</ownedBy>
  /// <wraps>AcGeSurface</wraps>
  /// </worldMapping>
  [Teigha.Runtime.Wrapper("OdGeExternalSurface")]
  public sealed class ExternalSurface : Surface
  {
    /// <summary>
    /// Casts the wrapped handle to the native surface type; callers must not keep the pointer past
    /// disposal of the wrapper.
    /// </summary>
    internal unsafe OdGeExternalSurface* GetImpObj()
    {
      return (OdGeExternalSurface*) this.UnmanagedObject.ToPointer();
    }

    protected ExternalSurface(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// Takes ownership of the native surface only when autoDelete is true.
    /// </summary>
    public static Teigha.Geometry.ExternalSurface Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Teigha.Geometry.ExternalSurface(unmanagedPointer, autoDelete);
    }
  }
}
