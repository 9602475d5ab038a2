/*
 * Declares the offset surface wrapper, but Create, GetImpObj and Set each throw
 * Teigha.Runtime.Exception with status NotImplementedYet. Callers therefore receive that exception
 * instead of an object, a pointer or a change.
 */
namespace Teigha.Geometry
{
  using System;

  [Teigha.Runtime.Wrapper("OdGeOffsetSurface")]
  public sealed class OffsetSurface : Surface
  {
    public static Teigha.Geometry.OffsetSurface Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    internal unsafe OdGeOffsetSurface* GetImpObj()
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public void Set(Teigha.Geometry.Surface surface, double offsetDistance)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }
  }
}
