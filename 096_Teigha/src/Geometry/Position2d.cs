/*
 * Declares a 2D position wrapper in which every member, the constructor included, throws
 * Teigha.Runtime.Exception with status NotImplementedYet, so no usable instance can be made.
 */
namespace Teigha.Geometry
{
  using System;

  [Teigha.Runtime.Wrapper("OdGePosition2d")]
  public sealed class Position2d : PointEntity2d
  {
    private Position2d(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
      try
      {
        // The base constructor has already run with the pointer, so the catch calls Dispose(true)
        // to release it before rethrowing the same exception.
        throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
      }
      catch
      {
        Dispose(true);
        throw;
      }
    }

    public static Teigha.Geometry.Position2d Create(System.IntPtr unmanagedPointer, bool autoDelete)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    internal unsafe OdGePosition2d* GetImpObj()
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public void Set(double x, double y)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }

    public void Set(Teigha.Geometry.Point2d point)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
    }
  }
}
