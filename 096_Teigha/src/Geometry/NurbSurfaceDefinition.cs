/*
 * Describes a NURBS surface: degree, property flags and control-point count in each of u and v,
 * plus control points, weights and separate u and v knot collections. init gives the four
 * collection fields new empty collections. Equals, IsEqualTo, == and != all reduce to one
 * comparison that checks the six integers by value and the four collections with their ==
 * operator.
 */
using Teigha.Runtime;
using Teigha.Geometry;

namespace Teigha.Geometry
{
  /// <summary>
  /// Defines a NURBS surface
  /// </summary>
  ///
  /// <remarks>Corresponding C++ library: TD_Ge</remarks>
  /// <group Other_Structs>
  public partial struct NurbSurfaceDefinition
  {

    /// <summary>
    /// After this runs, the collection getters return empty collections instead of whatever the
    /// fields held before.
    /// </summary>
    internal void init()
    {
      controlPoints = new Point3dCollection();
      weights = new DoubleCollection();
      uKnots = new KnotCollection();
      vKnots = new KnotCollection();
    }

    public override bool Equals(object obj)
    {
      // Null or an object of any other type yields false.
      if (!(obj is NurbSurfaceDefinition))
        return false;
      NurbSurfaceDefinition pt = (NurbSurfaceDefinition)obj;
      return IsEqualTo(pt);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public bool IsEqualTo(NurbSurfaceDefinition a)
    {
      // && stops at the first mismatch. For example, degreeInU 3 against 2 returns false before
      // any collection is compared.
      return (degreeInU == a.degreeInU) && (degreeInV == a.degreeInV) && (propsInU == a.propsInU) && (propsInV == a.propsInV) && (numControlPointsInU == a.numControlPointsInU) && (numControlPointsInV == a.numControlPointsInV) && (controlPoints == a.controlPoints) && (weights == a.weights) && (uKnots == a.uKnots) && (vKnots == a.vKnots);
    }

    public static bool operator == (NurbSurfaceDefinition a, NurbSurfaceDefinition b)
    {
      return a.IsEqualTo(b);
    }

    public static bool operator != (NurbSurfaceDefinition a, NurbSurfaceDefinition b)
    {
      return !a.IsEqualTo(b);
    }

    #region Nurb Properties

    /// <summary>
    /// The getter returns the held collection itself, not a copy made here.
    /// </summary>
    public Point3dCollection ControlPoints
    { get { return controlPoints; } }

    public DoubleCollection Weights
    { get { return weights; } }

    public KnotCollection UKnots
    { get { return uKnots; } }

    public KnotCollection VKnots
    { get { return vKnots; } }

    /// <summary>
    /// The integer getters return the stored fields unchanged, with no range checks here.
    /// </summary>
    public int DegreeInU
    {
      get { return degreeInU; }
    }

    public int DegreeInV
    {
      get { return degreeInV; }
    }

    public int PropertiesInU
    {
      get { return propsInU; }
    }

    public int PropertiesInV
    {
      get { return propsInV; }
    }

    public int NumberOfControlPointsInU
    {
      get { return numControlPointsInU; }
    }

    public int NumberOfControlPointsInV
    {
      get { return numControlPointsInV; }
    }
    #endregion
  }
}
