using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace Teigha.Tests
{
    // NURBS data values as a user builds and compares them.
    public class NurbsDataTests
    {
        static NurbsData Curve (double y, double knotTolerance)
        {
            var points = new Point3dCollection (new[] { new Point3d (0, 0, 0), new Point3d (1, y, 0), new Point3d (2, 0, 0) });
            return new NurbsData (2, false, false, false, points, new DoubleCollection (new[] { 0.0, 0, 0, 1, 1, 1 }),
                                  new DoubleCollection (), 1e-6, knotTolerance);
        }

        [Fact]
        public void NurbsDataKeepsItsFieldsAndComparesWithinItsTolerances ()
        {
            NurbsData a = Curve (1, 1e-9);
            Assert.Equal (2, a.Degree);
            Assert.Equal (3, a.GetControlPoints ().Count);
            Assert.Equal (1e-9, a.KnotTolerance);
            Assert.True (a == Curve (1 + 5e-7, 1e-9));     // within the control-point tolerance
            Assert.True (a != Curve (1 + 5e-6, 1e-9));
            Assert.False (a.IsEqualTo (Curve (1, 2e-9)));  // the tolerances themselves must agree
        }

        [Fact]
        public void CurveFitAndSurfaceDataKeepTheirFields ()
        {
            var points = new Point3dCollection (new[] { new Point3d (0, 0, 0), new Point3d (1, 1, 0) });
            var fit = new NurbCurve3dFitData (points, 3, new Tolerance (1e-3, 1e-3), true, Vector3d.XAxis, Vector3d.YAxis);
            Assert.Same (points, fit.FitPoints);
            Assert.Equal (Vector3d.YAxis, fit.EndTangent);
            Assert.Equal (fit, new NurbCurve3dFitData (points, 3, new Tolerance (1, 1), true, Vector3d.XAxis, Vector3d.YAxis));
            Assert.NotEqual (fit, new NurbCurve3dFitData (points, 3, new Tolerance (1e-3, 1e-3), false, Vector3d.XAxis, Vector3d.YAxis));

            var curve = new NurbCurve2dData (1, true, false, null, new Point2dCollection (), new DoubleCollection ());
            Assert.True (curve.Rational);
            Assert.Equal (1, curve.Degree);

            var weights = new DoubleCollection ();
            var surface = new NurbSurfaceDefinition (3, 2, 0, 1, 4, 3, points, weights, null, null);
            Assert.Equal (4, surface.NumberOfControlPointsInU);
            Assert.Equal (1, surface.PropertiesInV);
            Assert.True (surface == new NurbSurfaceDefinition (3, 2, 0, 1, 4, 3, points, weights, null, null));
            Assert.False (surface == new NurbSurfaceDefinition (3, 2, 0, 1, 4, 3, points, new DoubleCollection (), null, null));
        }
    }
}
