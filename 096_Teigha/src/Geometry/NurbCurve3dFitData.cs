/*
 * Carries the inputs of a fitted NURBS curve: fit points, degree, optional start and end tangents
 * with a flag saying whether they exist, and a fit tolerance. The fields are internal and the
 * properties are get-only, so only code in this assembly fills in the values. Equals and both
 * operators all route through IsEqualTo, which compares five of the six fields.
 */
namespace Teigha.Geometry
{
  /// <summary>
  /// <para>
  /// SplineToNurbCurve3d interpolation options container class.
  /// </para>
  /// </summary>
  /// <ownedBy>SplineToNurbCurve3d</ownedBy>
  /// <wraps>SplineToNurbCurve3d</wraps>
  /// <wrapsIndirectly>OdGeNurbCurve3d</wrapsIndirectly>
  public partial struct NurbCurve3dFitData
  {
    internal int degree;
    internal Teigha.Geometry.Vector3d endTangent;
    internal Teigha.Geometry.Point3dCollection fitPoints;
    internal Teigha.Geometry.Tolerance fitTolerance;
    internal Teigha.Geometry.Vector3d startTangent;
    internal bool tangentsExist;

    /// <summary>
    /// A default instance has a null fitPoints, so FitPoints returns null until init gives it an
    /// empty collection.
    /// </summary>
    internal void init()
    {
      fitPoints = new Point3dCollection();
    }

    public override bool Equals(
      object obj)
    {
      // Null or any other type gives false, and a match is unboxed into a copy and then compared
      // field by field.
      if (!(obj is Teigha.Geometry.NurbCurve3dFitData))
        return false;

      Teigha.Geometry.NurbCurve3dFitData comparedTo = (Teigha.Geometry.NurbCurve3dFitData)obj;
      return IsEqualTo(comparedTo);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public bool IsEqualTo(Teigha.Geometry.NurbCurve3dFitData other
      )
    {
      // fitTolerance is not compared, so two instances that differ only in tolerance are equal,
      // and fitPoints is compared with the == operator of Point3dCollection.
      return (
        (this.fitPoints == other.fitPoints) && 
        (this.degree == other.degree) && 
        (this.tangentsExist == other.tangentsExist) && 
        (this.startTangent == other.startTangent) && 
        (this.endTangent == other.endTangent) 
        );
    }

    public static bool operator ==(Teigha.Geometry.NurbCurve3dFitData value1, Teigha.Geometry.NurbCurve3dFitData value2)
    {
      return value1.IsEqualTo(value2);
    }

    public static bool operator !=(Teigha.Geometry.NurbCurve3dFitData value1, Teigha.Geometry.NurbCurve3dFitData value2)
    {
      return !value1.IsEqualTo(value2);
    }

    public int Degree
    {
      get
      {
        return this.degree;
      }
    }

    public Teigha.Geometry.Vector3d EndTangent
    {
      get
      {
        return this.endTangent;
      }
    }

    public Teigha.Geometry.Vector3d StartTangent
    {
      get
      {
        return this.startTangent;
      }
    }

    public Teigha.Geometry.Point3dCollection FitPoints
    {
      get
      {
        return this.fitPoints;
      }
    }

    public bool TangentsExist
    {
      get
      {
        return this.tangentsExist;
      }
    }

    public Teigha.Geometry.Tolerance FitTolerance
    {
      get
      {
        return this.fitTolerance;
      }
    }
  }
}
