namespace Teigha.Geometry
{
  using System;

  /// <worldMapping>
  /// <summary>
  /// <para>
  /// An instance of this class defines a parametric surface whose domain is a subset  of the (u,v) parametric domain of an external surface. This is a wrapper class for  internal representation of OdGeExternalBoundedSurface class.
  /// </para>
  /// </summary>
  /// <ownedBy>OdGeExternalBoundedSurface</ownedBy>
  /// <wraps>AcGeBoundedSurface</wraps>
  /// </worldMapping>
  [Teigha.Runtime.Wrapper("OdGeExternalBoundedSurface")]
  public sealed class ExternalBoundedSurface : Surface
  {
    /// <summary>
    /// Reinterprets the wrapped handle as the native bounded surface; the pointer is only valid
    /// while this wrapper has not been disposed.
    /// </summary>
    internal unsafe OdGeExternalBoundedSurface* GetImpObj()
    {
      return (OdGeExternalBoundedSurface*) this.UnmanagedObject.ToPointer();
    }

    private ExternalBoundedSurface(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// Wraps an existing native pointer without copying it; autoDelete decides whether disposing
    /// this wrapper also frees the native object.
    /// </summary>
    public static Teigha.Geometry.ExternalBoundedSurface Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      return new Teigha.Geometry.ExternalBoundedSurface(unmanagedPointer, autoDelete);
    }
  }
}
