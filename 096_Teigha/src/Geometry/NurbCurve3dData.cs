using Teigha.Runtime;
using Teigha.Geometry;

namespace Teigha.Geometry
{
  /// <summary>
  /// Represents data that define a NURBS model curve
  /// </summary>
  ///
  /// <remarks>Corresponding C++ library: TD_Ge</remarks>
  /// <group Other_Structs>
  public partial struct NurbCurve3dData
  {
    /// <summary>
    /// Any object that is not a NurbCurve3dData, including null, is unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (!(obj is NurbCurve3dData))
        return false;
      NurbCurve3dData pt = (NurbCurve3dData)obj;
      return IsEqualTo(pt);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Degree is not compared, and the collections are compared with their == operator.
    /// </summary>
    public bool IsEqualTo(NurbCurve3dData a)
    {
      return (rational == a.rational) && (periodic == a.periodic) && (controlPoints == a.controlPoints) && (knots == a.knots) && (weights == a.weights);
    }
    public static bool operator == (NurbCurve3dData a, NurbCurve3dData b)
    {
      return a.IsEqualTo(b);
    }
    public static bool operator != (NurbCurve3dData a, NurbCurve3dData b)
    {
      return !a.IsEqualTo(b);
    }

    /// <summary>
    /// Creates empty collections so the properties do not return null before data is filled in.
    /// </summary>
    internal void init()
    {
        controlPoints = new Point3dCollection();
        knots = new KnotCollection();
        weights = new DoubleCollection();
    }

    #region Nurb Properties

    /// <summary>
    /// Gets the degree of this NURBS curve
    /// </summary>
    public int Degree
    {
      get { return degree; }
    }

    /// <summary>
    /// Gets the rational characteristic of this NURBS curve
    /// </summary>
    public bool Rational
    {
      get { return rational; }
    }

    /// <summary>
    /// Gets the periodic characteristic of this NURBS curve
    /// </summary>
    public bool Periodic
    {
      get { return periodic; }
    }

    public Point3dCollection ControlPoints
    { get { return controlPoints; } }
    public KnotCollection Knots
    { get { return knots; } }
    public DoubleCollection Weights
    { get { return weights; } }
    #endregion
  }
}
