namespace Teigha.Geometry
{
  public sealed partial class CurveBoundary
  {
    /// <summary>
    /// Copying the native boundary is the native engine's.
    /// </summary>
    public object Clone()
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported method!");
    }

    /// <summary>
    /// Building the native boundary from its curves is the native engine's.
    /// </summary>
    public void Set(int numberOfElements, Entity3d[] curves3d, Curve2d[] curves2d, bool orientation3d, bool orientation2d)
    {
      throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported method!");
    }
  }
}
