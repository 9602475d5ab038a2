using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  public partial struct NurbsData
  {
    internal int degree;
    internal bool rational;
    internal bool closed;
    internal bool periodic;
    internal Point3dCollection controlPoints;
    internal DoubleCollection knots;
    internal DoubleCollection weights;
    internal double controlPtTol;
    internal double knotTol;

    /// <summary>
    /// The three collections are kept by reference, not copied.
    /// </summary>
    public NurbsData(int degree, bool rational, bool closed, bool periodic, Point3dCollection controlPoints, DoubleCollection knots, DoubleCollection weights, double controlPointTolerance, double knotTolerance)
    {
      this.degree = degree;
      this.rational = rational;
      this.closed = closed;
      this.periodic = periodic;
      this.controlPoints = controlPoints;
      this.knots = knots;
      this.weights = weights;
      this.controlPtTol = controlPointTolerance;
      this.knotTol = knotTolerance;
    }

    public override bool Equals(object obj)
    {
      return obj is NurbsData && IsEqualTo((NurbsData)obj);
    }
  }
}
