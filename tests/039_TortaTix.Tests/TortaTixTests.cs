using System;
using System.Collections.ObjectModel;
using System.IO;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.PointCloud.Contours;
using TortaTix.Roads.Exchange.DocParser.LX;
using TortaTix.Roads.Exchange.Document;
using TortaTix.Roads.Exchange.LandXML;
using TortaTix.Surveying.Statistics;
using Xunit;

namespace TortaTix.Tests
{
    public class AnglesAndStationsTests
    {
        [Fact]
        public void GmsToDecimalReadsDegreesMinutesSeconds()
        {
            Assert.Equal(30.2556, CPAngle.GmsToDecimal(30.1520), 4);
        }

        [Fact]
        public void KilometricStationRoundTrips()
        {
            string name = CPStakeFormatter.ToString(1250.5, StakingNotation.Km1, 1000);
            Assert.Equal("1+250.500", name);
            Assert.Equal(1250.5, CPStakeFormatter.Parse(name, StakingNotation.Km1, 1000), 6);
        }

        [Fact]
        public void KilometricTenStationRoundTrips()
        {
            string name = CPStakeFormatter.ToString(1250.5, StakingNotation.Km2, 20);
            Assert.Equal("12.0+50.500", name);
            Assert.Equal(1250.5, CPStakeFormatter.Parse(name, StakingNotation.Km2, 20), 6);
        }
    }

    public class StatisticsTests
    {
        [Fact]
        public void CumulativeChiSquaredOfTwoDegrees()
        {
            Assert.Equal(0.368, CPChiSquared.CumulativeChiSquared(2, 2), 3);
        }
    }

    public class PlaneGeometryTests
    {
        [Fact]
        public void ParabolaCrossesLineWithinBothLimits()
        {
            // y = 0.0005 x² - 0.05 x over 0..100 (gradients -5% to +5%): its vertex is at (50, -1.25).
            var parabola = new CPParabola(new CPPoint3D(0, 0, 0), -0.05, 0.05, ParabolaParamType.HorizontalLength, 100);
            var hits = new Collection<CPPoint3D>();
            byte n = parabola.Intersection(new CPLine(new CPPoint3D(-10, -1, 0), new CPPoint3D(110, -1, 0)), hits);
            Assert.Equal(2, n);
            Assert.Equal(50 - Math.Sqrt(500), Math.Min(hits[0].X, hits[1].X), 6);
            Assert.Equal(-1, hits[0].Y, 6);

            // A segment that stops before the parabola gives nothing.
            Assert.Equal(0, parabola.Intersection(new CPLine(new CPPoint3D(-10, -1, 0), new CPPoint3D(10, -1, 0)), new Collection<CPPoint3D>()));
        }

        [Theory]
        [InlineData(ClothoidSense.Left)]
        [InlineData(ClothoidSense.Right)]
        public void PointProjectsOntoSpiralOfEitherSense(ClothoidSense sense)
        {
            // A 100 m spiral (A 100 into R 100) heading north; a point 3 m off it at 10 m projects back there, and a point
            // behind its start does not project.
            var spiral = new CPClothoid(100, 100) { ClothoidSense = sense };
            CPPoint3D onSpiral = spiral.GetPointAt(10);
            CPPoint3D projected;
            double length;
            spiral.PointProjection(new CPPoint3D(onSpiral, spiral.GetAzimuthAt(10).Radian + Math.PI / 2, 3), out projected, out length);
            Assert.Equal(10, length, 3);
            Assert.True(projected.GetDistance(onSpiral) < 0.001);
            Assert.Equal(double.PositiveInfinity, spiral.GetInteractiveLength(new CPPoint3D(1, -5, 0)));
        }

        [Fact]
        public void PointsScaleAndTurnAboutTheirReference()
        {
            // As a drawing's scale and rotate commands move each point: about (10, 10, 0).
            var reference = new CPPoint3D(10, 10, 0);
            CPPoint3D scaled = new CPPoint3D(12, 13, 4).Scale(2, reference);
            Assert.Equal(14, scaled.X, 6);
            Assert.Equal(16, scaled.Y, 6);
            Assert.Equal(8, scaled.Z, 6);

            CPPoint3D turned = new CPPoint3D(12, 10, 4).Rotate(Math.PI / 2, reference);
            Assert.Equal(10, turned.X, 6);
            Assert.Equal(12, turned.Y, 6);
            Assert.Equal(4, turned.Z, 6);
        }

        [Fact]
        public void CrosshatchCopyKeepsItsParent()
        {
            var parent = new CPLine(new CPPoint3D(0, 0, 0), new CPPoint3D(1, 0, 0));
            var hatch = new CPCrosshatch(new Collection<CPPoint3D> { new CPPoint3D(0, 0, 0) }) { Parent = parent, ParentGuid = parent.Guid };
            var copy = (CPCrosshatch)hatch.Copy();
            Assert.Same(parent, copy.Parent);
            Assert.Equal(parent.Guid, copy.ParentGuid);
        }

        [Fact]
        public void ParabolaWithoutLengthIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => new CPParabola(null, 0.02, 0.02, ParabolaParamType.Radius, 1000));
            Assert.ThrowsAny<Exception>(() => new CPParabola(null, 0.02, -0.01, ParabolaParamType.MaximumElevation, 10));
        }
    }

    public class TinTests
    {
        private static CPPointsCloud PlaneCloud()
        {
            // z = x + y on a 5 × 5 grid of 1 m.
            var cloud = new CPPointsCloud();
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                    cloud.AddPoint(i, j, i + j);
            return cloud;
        }

        [Fact]
        public void TriangularMeshThenContoursFollowTheirElevation()
        {
            CPPointsCloud cloud = PlaneCloud();
            Assert.Equal(CPStatus.OK, cloud.CreateTriangularMesh(CPCGALTriMethod.CPCGALTRI_2D, 0, new CPTriangularMeshVertexFilter(), 0, 0));
            Assert.Equal(32, cloud.TriangularMesh.Triangles.Count / 3);

            Assert.Equal(CPStatus.OK, cloud.CreateContourLines(ContoursBaseMesh.Triangular, ContoursInterpolationMethod.Normal, 1));
            Assert.True(cloud.ContourLines.Count > 0);
            for (int i = 0; i < cloud.ContourLines.Count; i++)
            {
                CPContourLine line = cloud.ContourLines.GetContourLineAt(i);
                foreach (CPPoint3D pt in line.Points)
                    Assert.Equal(line.Elevation, pt.X + pt.Y + cloud.PtTranslation.X + cloud.PtTranslation.Y, 3);
                Assert.Equal(line.Elevation % 5 == 0, line.IsMainLine);
            }
        }

        [Fact]
        public void RotatedRectangularMeshFollowsThePlane()
        {
            // z = (x - 1000) + (y - 2000) on an 11 × 11 grid of 1 m.
            var cloud = new CPPointsCloud();
            for (int i = 0; i <= 10; i++)
                for (int j = 0; j <= 10; j++)
                    cloud.AddPoint(1000 + i, 2000 + j, i + j);

            Assert.Equal(CPStatus.OK, cloud.CreateTriangularMesh(CPCGALTriMethod.CPCGALTRI_2D, 0, new CPTriangularMeshVertexFilter(), 0, 0));
            // A grid turned to a 60 degree azimuth, inside the cloud: every node lies on the plane.
            foreach (var method in new[] { RectangularMeshInterpolationMethod.Linear, RectangularMeshInterpolationMethod.Bivariate })
            {
                Assert.Equal(CPStatus.OK, cloud.CreateRectangularMesh(method, 1003, 2002, 1, Math.PI / 3, 4, 4));
                for (int row = 0; row < cloud.RectangularMesh.Rows; row++)
                    for (int col = 0; col < cloud.RectangularMesh.Columns; col++)
                    {
                        CPPoint3D node = cloud.RectangularMesh.GetPointAtLineCol(row, col);
                        Assert.Equal(node.X - 1000 + node.Y - 2000, node.Z, 3);
                    }
            }
        }

        [Fact]
        public void ContoursNeedAMesh()
        {
            CPPointsCloud cloud = PlaneCloud();
            Assert.Equal(CPStatus.TriangularMeshFail, cloud.CreateContourLines(ContoursBaseMesh.Triangular, ContoursInterpolationMethod.Normal, 1));
            Assert.Equal(0, cloud.ContourLines.Count);
        }

        [Fact]
        public void TooFewPointsGiveNoMesh()
        {
            var cloud = new CPPointsCloud();
            cloud.AddPoint(0, 0, 0);
            cloud.AddPoint(1, 0, 0);
            Assert.Equal(CPStatus.TriangularMeshFail, cloud.CreateTriangularMesh(CPCGALTriMethod.CPCGALTRI_2D, 0, new CPTriangularMeshVertexFilter(), 0, 0));
        }
    }

    public class AlignmentFileTests
    {
        [Fact]
        public void LandXmlLinesBecomeTangents()
        {
            string path = Path.Combine(Path.GetTempPath(), "k02-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path,
                "<LandXML><Alignments><Alignment name=\"A\"><CoordGeom>" +
                "<Line staStart=\"0.0\"><Start>0.0 0.0</Start><End>100.0 0.0</End></Line>" +
                "<Line staStart=\"100.0\"><Start>100.0 0.0</Start><End>100.0 50.0</End></Line>" +
                "</CoordGeom></Alignment></Alignments></LandXML>");
            try
            {
                var alignments = (CPLxAlignments)new CPLxParser(new CPXmlDocument(path)).Parse();
                Assert.Equal(2, alignments.Horizontal.Curves.Count);
                Assert.Equal(100, alignments.Horizontal.Curves[0].Length, 6);
                Assert.Equal(50, alignments.Horizontal.Curves[1].Length, 6);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
