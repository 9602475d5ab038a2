namespace Teigha.Geometry
{
  public partial struct NurbCurve3dFitData
  {
    /// <summary>
    /// The fit points are kept by reference, not copied.
    /// </summary>
    public NurbCurve3dFitData(Point3dCollection fitPoints, int degree, Tolerance fitTolerance, bool tangentsExist, Vector3d startTangent, Vector3d endTangent)
    {
      this.fitPoints = fitPoints;
      this.degree = degree;
      this.fitTolerance = fitTolerance;
      this.tangentsExist = tangentsExist;
      this.startTangent = startTangent;
      this.endTangent = endTangent;
    }
  }
}
