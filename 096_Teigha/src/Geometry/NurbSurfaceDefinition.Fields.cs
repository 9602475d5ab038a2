namespace Teigha.Geometry
{
  public partial struct NurbSurfaceDefinition
  {
    internal int degreeInU;
    internal int degreeInV;
    internal int propsInU;
    internal int propsInV;
    internal int numControlPointsInU;
    internal int numControlPointsInV;
    internal Point3dCollection controlPoints;
    internal DoubleCollection weights;
    internal KnotCollection uKnots;
    internal KnotCollection vKnots;

    /// <summary>
    /// The collections are kept by reference, not copied.
    /// </summary>
    public NurbSurfaceDefinition(int degreeInU, int degreeInV, int propertiesInU, int propertiesInV, int numberOfControlPointsInU, int numberOfControlPointsInV, Point3dCollection controlPoints, DoubleCollection weights, KnotCollection uKnots, KnotCollection vKnots)
    {
      this.degreeInU = degreeInU;
      this.degreeInV = degreeInV;
      this.propsInU = propertiesInU;
      this.propsInV = propertiesInV;
      this.numControlPointsInU = numberOfControlPointsInU;
      this.numControlPointsInV = numberOfControlPointsInV;
      this.controlPoints = controlPoints;
      this.weights = weights;
      this.uKnots = uKnots;
      this.vKnots = vKnots;
    }
  }
}
