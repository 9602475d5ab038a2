namespace Teigha.Geometry
{
  public partial struct NurbCurve2dData
  {
    internal int degree;
    internal bool rational;
    internal bool periodic;
    internal Point2dCollection controlPoints;
    internal KnotCollection knots;
    internal DoubleCollection weights;

    /// <summary>
    /// The collections are kept by reference, not copied.
    /// </summary>
    public NurbCurve2dData(int degree, bool rational, bool periodic, KnotCollection knots, Point2dCollection controlPoints, DoubleCollection weights)
    {
      this.degree = degree;
      this.rational = rational;
      this.periodic = periodic;
      this.knots = knots;
      this.controlPoints = controlPoints;
      this.weights = weights;
    }
  }
}
