using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Equation;
using TortaTix.General;
using TortaTix.GeoReferencing;
using TortaTix.Point;
using TortaTix.Roads.Exchange.DocBuilder.LX;
using TortaTix.Roads.Exchange.DocParser.LX;
using TortaTix.Roads.Exchange.DocParser.PI;
using TortaTix.Roads.Exchange.DocParser.TG;
using TortaTix.Roads.Exchange.Document;
using TortaTix.Roads.Exchange.LandXML;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Sections.Volumes;
using TortaTix.Roads.Super;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Surveying.Leveling;
using Xunit;

namespace TortaTix.Tests
{
    /// <summary>
    /// A road as the program's dialogs build it: tangent east 100 m, a 100 m radius left curve at
    /// (200, 0), tangent north to (200, 200); stakes every 20 m; a grade from 100 to 110.
    /// </summary>
    internal static class Road
    {
        public static CPHAlignment Horizontal()
        {
            var h = new CPHAlignment();
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiCircular(CircularPhiParameterType.Radius, 100, new CPPoint3D(200, 0, 0), h));
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(200, 200, 0), h));
            string err = "";
            Assert.True(h.Phis.CalculateCurves(0, ref err), err);
            return h;
        }

        public static CPVAlignment Vertical()
        {
            var so = new CPStakeout(Horizontal());
            so.HAlignment.Stakeouts.Add(so);
            string err = "";
            Assert.True(so.CalculateStakes(double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            var v = new CPVAlignment(so, "V", "");
            so.VerticalAlignCollection.Add(v);
            v.LeftOrSinglePivs.Add(new CPPivPoint(0, 100, v));
            v.LeftOrSinglePivs.Add(new CPPivPoint(so.GetLastStakeProgressive(), 110, v));
            Assert.True(v.LeftOrSinglePivs.Calculate(v.LeftOrSingleCurves, ref err), err);
            return v;
        }

        public static string TestFile(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "k02-" + Guid.NewGuid());
            File.WriteAllText(path, text);
            return path;
        }
    }

    public class AlignmentTests
    {
        [Fact]
        public void CircularPhiCurvesTowardTheNextPointAndStakesFollowIt()
        {
            CPVAlignment v = Road.Vertical();
            CPHAlignment h = v.Stakeout.HAlignment;

            // Tangent, curve, tangent, end point: T = R·tan(45°) = 100, arc = R·π/2.
            Assert.Equal(4, h.Curves.Count);
            var arc = (CPCurveHCircular)h.Curves[1];
            Assert.Equal(CurveHSense.Left, arc.CurveSense);
            Assert.Equal(100 * Math.PI / 2, arc.Length, 6);
            Assert.Equal(200, arc.EndPoint.X, 4);
            Assert.Equal(100, arc.EndPoint.Y, 4);

            // Stakes every 20 m plus the curve's ends; the one at 120 lies on the arc, left of the chord.
            CPStake onArc = v.Stakeout.GetStake(120);
            Assert.Equal(100 + 100 * Math.Sin(0.2), onArc.Position.X, 4);
            Assert.Equal(100 - 100 * Math.Cos(0.2), onArc.Position.Y, 4);
            Assert.NotNull(v.Stakeout.GetStake(257.08));

            // Grade 10 m over the whole length.
            Assert.Equal(100 + 10 * 100 / v.Stakeout.GetLastStakeProgressive(), v.GetGradeElevationAt(100, CarriagewaySide.Left).Value, 6);

            // Superelevation data reads the curve from its PI.
            CPSuperElevWidening sew = h.SuperElevWidening;
            Assert.True(sew.GetPhiInfo());
            Assert.Equal(CurveHSense.Left, sew.PHIInfos[1].Sense);
            Assert.Equal(100, sew.PHIInfos[1].Radius1.Value, 6);
            Assert.True(sew.PHIInfos[1].TangentRunOutNeeded);
            Assert.Equal(100, sew.GetInBetweenPHISTangent(h.Phis[0], h.Phis[1]), 6);
            Assert.Equal(1000 + 200 + 100 * Math.PI / 2, sew.GetFinalProgressive(1000), 6);
        }

        [Theory]
        [InlineData(PihType.ECCE, double.PositiveInfinity)]
        [InlineData(PihType.CompoundRounded, 40.0)]
        public void RoundedSpiralEndsOnTheOutgoingTangent(PihType type, double ai)
        {
            // Spirals A 50 into a radius of 100 and out of one of 80 (with a middle spiral A 40), the first arc 10°, at a
            // 45° PI, as 097's curve fitting builds them: the outgoing spiral's shift (half a metre) counts in the tangent
            // lengths, so the last spiral ends on the second line.
            var h = new CPHAlignment();
            var phi = new CPPhiRoundedSpiral(type, new CPPoint3D(100, 0, 0), h, "") { A = 50, Radius = 100, A2 = 50, Radius2 = 80, Ai = ai, CentralAngle = new CPAngle(10 * Math.PI / 180) };
            string message = "";
            Assert.True(phi.CalculateLengthValues(ref message));
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(-10000, 0, 0), h));
            h.Phis.Add(phi);
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(10100, 10000, 0), h));
            h.Phis.CalculateCurves(0, ref message);
            Assert.Equal("", message);
            CPPoint3D end = h.Curves.Cast<CPCurveH>().Single(c => c.CurveType == CurveHType.OutgoingSpiral).EndPoint;
            Assert.Equal(end.X - 100, end.Y, 6);
        }

        [Fact]
        public void StakesAndCurvesRefuseBadInput()
        {
            var so = new CPStakeout(Road.Horizontal());
            string err = "";
            Assert.False(so.CalculateStakes(0, 100, 0, ref err));
            Assert.NotEqual("", err);
            string zeroInterval = err;
            err = "";
            Assert.False(so.CalculateStakes(100, 50, 20, ref err));
            Assert.Equal(zeroInterval, err);
            Assert.Equal(0, so.GetStakes().Count);

            // Two radius-100 curves whose tangents (100 each) do not fit in the 150 m between PIs.
            var h = new CPHAlignment();
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiCircular(CircularPhiParameterType.Radius, 100, new CPPoint3D(200, 0, 0), h));
            h.Phis.Add(new CPPhiCircular(CircularPhiParameterType.Radius, 100, new CPPoint3D(200, 150, 0), h));
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(400, 150, 0), h));
            Assert.False(h.Phis.CalculateCurves(0, ref err));
            Assert.NotEqual("", err);
        }

        [Fact]
        public void GradeStartingAfterTheFirstStakeLeavesEarlierStakesWithoutGrade()
        {
            // The profile starts at station 40, so the stakes at 0 and 20 lie outside it.
            var so = new CPStakeout(Road.Horizontal());
            so.HAlignment.Stakeouts.Add(so);
            string err = "";
            Assert.True(so.CalculateStakes(double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            var v = new CPVAlignment(so, "V", "");
            so.VerticalAlignCollection.Add(v);
            v.LeftOrSinglePivs.Add(new CPPivPoint(40, 100, v));
            v.LeftOrSinglePivs.Add(new CPPivPoint(so.GetLastStakeProgressive(), 110, v));
            Assert.True(v.LeftOrSinglePivs.Calculate(v.LeftOrSingleCurves, ref err), err);

            Assert.True(v.LeftOrSingleCurves.CalculateGrade(ref err, CarriagewaySide.Left), err);
            Assert.Null(so.GetStake(20).GetGrade(v.Guid, CarriagewaySide.Left));
            Assert.Null(v.GetGradeElevationAt(20, CarriagewaySide.Left));
            Assert.Equal(100, so.GetStake(40).GetGrade(v.Guid, CarriagewaySide.Left).Value, 6);
        }

        [Fact]
        public void CopiedCurvePointKeepsItsOwnCurveLengths()
        {
            // A circular curve point of 100 m, copied as the superelevation records are, then the copy's lengths read again.
            var info = new CPInfoPHISuper();
            info.SetPhiType(PihType.Circular);
            info.CurveLengths.Add(100);
            var infos = new CPInfoPHISuperCollection { info };
            var copy = new CPInfoPHISuperCollection(infos);
            copy[0].CurveLengths.Clear();
            copy[0].CurveLengths.Add(40);
            Assert.Equal(100, infos[0].GetTotalLength(), 6);
            Assert.Equal(40, copy[0].GetTotalLength(), 6);
        }
    }

    public class SectionsAndVolumesTests
    {
        private static string LibraryPath()
        {
            string dir = Path.GetDirectoryName(typeof(SectionsAndVolumesTests).Assembly.Location);
            return Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "039_TortaTix", "src", "Data", "TG3D.tpl"));
        }

        private static CPSections FlatTerrainSections(CPVAlignment v, string templateName)
        {
            // Terrain at 101 across 60 m at every stake.
            return TerrainSections(v, templateName, -30, 101, 30, 101);
        }

        /// <summary>Terrain of the given distance, elevation pairs at every stake; the template from the first stake to the last.</summary>
        private static CPSections TerrainSections(CPVAlignment v, string templateName, params double[] terrainPoints)
        {
            foreach (CPStake s in v.Stakeout.GetStakes())
            {
                var terrain = new CPSectionProfile(ProfileType.NaturalTerrain);
                for (int i = 0; i < terrainPoints.Length; i += 2)
                    terrain.Points.Add(new CPSectionProfilePoint(terrainPoints[i], terrainPoints[i + 1], TemplateCode.None));
                s.ProfileCollection.AddProfile(terrain);
            }
            var sections = new CPSections(v, "", "", DateTime.Now, "");
            sections.AddInfo(new CPSectionProfileInfo(ProfileType.NaturalTerrain));
            sections.AddInfo(new CPSectionProfileInfo(ProfileType.Project));
            foreach (CPStake s in new[] { v.Stakeout.GetStakes()[0], v.Stakeout.GetStake(v.Stakeout.GetLastStakeProgressive()) })
            {
                var step = new CPTemplateStep { Stake = s, Template = new CPTemplate { Name = templateName } };
                v.TemplateSequence.Steps.Add(step);
            }
            return sections;
        }

        [Fact]
        public void ProjectSectionsComeFromTheShippedTemplateLibrary()
        {
            CPVAlignment v = Road.Vertical();
            CPSections sections = FlatTerrainSections(v, "st 1");
            string missing = "";
            Assert.Equal(CPTemplateObject.CodeError.Success, sections.CalculateProject(LibraryPath(), ref missing));
            Assert.Equal("", missing);

            Guid project = sections.GetProfileGuid(ProfileType.Project);
            // Station 0: grade 100 under terrain 101, a 7 m platform at -2 %, cut slopes 1:1.
            CPSectionProfile cut = v.Stakeout.GetStake(0).GetProfile(project);
            Assert.Equal(-3.5 - 0.93, cut.Points[0].Distance.Value, 6);
            Assert.Equal(3.5 + 1.07, cut.Points[cut.Points.Count - 1].Distance.Value, 6);
            // Station 100: grade about 102.8 over terrain 101, fill slopes 1.5:1.
            CPSectionProfile fill = v.Stakeout.GetStake(100).GetProfile(project);
            double grade = v.GetGradeElevationAt(100, CarriagewaySide.Left).Value;
            Assert.Equal(-3.5 - 1.5 * (grade + 0.07 - 101), fill.Points[0].Distance.Value, 6);
            Assert.Equal(101, fill.Points[0].Elevation.Value, 6);
        }

        [Fact]
        public void MissingTemplateIsNamed()
        {
            CPVAlignment v = Road.Vertical();
            CPSections sections = FlatTerrainSections(v, "ST 9");
            string missing = "";
            Assert.Equal(CPTemplateObject.CodeError.TemplateNotFound, sections.CalculateProject(LibraryPath(), ref missing));
            Assert.Equal("ST 9", missing);
        }

        [Fact]
        public void FillSlopeEndsAtTheTerrainCrossingNearestThePlatform()
        {
            // Left of the road the terrain is flat at 101 from -10 on and drops to 80 at -30, so the
            // fill slope line crosses it twice: near the platform at 101, and again far out.
            CPVAlignment v = Road.Vertical();
            CPSections sections = TerrainSections(v, "st 1", -30, 80, -10, 101, 30, 101);
            string missing = "";
            Assert.Equal(CPTemplateObject.CodeError.Success, sections.CalculateProject(LibraryPath(), ref missing));

            // Station 100: grade about 102.8, a 7 m platform at -2 %, fill slopes 1.5:1.
            CPSectionProfile fill = v.Stakeout.GetStake(100).GetProfile(sections.GetProfileGuid(ProfileType.Project));
            double grade = v.GetGradeElevationAt(100, CarriagewaySide.Left).Value;
            Assert.Equal(-3.5 - 1.5 * (grade + 0.07 - 101), fill.Points[0].Distance.Value, 6);
            Assert.Equal(101, fill.Points[0].Elevation.Value, 6);
        }

        [Fact]
        public void ProjectWithoutItsProfileGroupCalculatesNoSections()
        {
            // The project profile group deleted, as the sections dialog does with the terrain group.
            CPVAlignment v = Road.Vertical();
            CPSections sections = FlatTerrainSections(v, "st 1");
            sections.InfoCollection.Infos.Remove(sections.InfoCollection.GetProfileInfo(ProfileType.Project));
            string missing = "";
            Assert.Equal(CPTemplateObject.CodeError.Success, sections.CalculateProject(LibraryPath(), ref missing));
            Assert.Null(v.Stakeout.GetStake(100).ProfileCollection.GetProfile(ProfileType.Project));
        }

        [Fact]
        public void VolumesTravelWithTheirSections()
        {
            CPVAlignment v = Road.Vertical();
            var sections = new CPSections(v, "S", "");
            var volumes = new CPVolumes(sections, "Cut and fill", "");
            var area = new CPStakeAreas(StakingNotation.Km1, 20);
            area.Stake.Progressive = 20;
            area.AllAreasCut[2] = 12.5;
            area.AllVolumesFill[2] = 250;
            volumes.StakeAreas.Add(area);
            volumes.VolumeCut[0] = 125;
            sections.Volumes.Add(volumes);

            var stream = new MemoryStream();
            sections.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            var read = new CPSections(v);
            read.SerializeIn(new BinaryReader(stream));

            CPVolumes back = Assert.Single(read.Volumes);
            Assert.Equal("Cut and fill", back.Name);
            Assert.Same(read, back.Sections);
            Assert.Equal(125, back.VolumeCut[0]);
            back.SetCurrentValues(2);
            Assert.Equal(12.5, back.StakeAreas[0].AreaCut);
            Assert.Equal(250, back.StakeAreas[0].VolumeFill);
            Assert.Equal("0+20.000", back.StakeAreas[0].StakeName);
        }

        [Fact]
        public void ParabolicSuperelevationWithATwoPointTableIsDistributed()
        {
            // A one-platform template over the whole road and a table from +2 % at 0 to -2 % at 200.
            CPVAlignment v = Road.Vertical();
            var template = new CPTemplate { Name = "T" };
            template.Objects.Add(new CPPlatform());
            foreach (CPStake s in new[] { v.Stakeout.GetStakes()[0], v.Stakeout.GetStake(v.Stakeout.GetLastStakeProgressive()) })
                v.TemplateSequence.Steps.Add(new CPTemplateStep { Stake = s, Template = template });
            CPSuperElevWidening sew = v.Stakeout.HAlignment.SuperElevWidening;
            sew.LeftCWData.Distribution = DistributionType.Parabolic;
            sew.LeftCWData.ParabolaLength = 40;
            sew.LeftCWData.Superelevations = new CPSuperCollection();
            sew.LeftCWData.Superelevations.Add(new CPSuper(0, 2, 2));
            sew.LeftCWData.Superelevations.Add(new CPSuper(200, -2, -2));

            Assert.Equal(StatusSEWDistribution.OK, sew.CalculateSuperElevationDistribution(v));
            CPCarriageway cw = v.Stakeout.GetStake(100).GetSuperelevation(v.Guid).LeftCW;
            Assert.Equal(0, cw.Left.Value, 6);
            Assert.Equal(0, cw.Right.Value, 6);
        }
    }

    public class TgAndPointFileTests
    {
        [Fact]
        public void TgHorizontalTangentEndsAtItsFinalPoint()
        {
            // Element, curve type, station, X, Y, azimuth (grads), length, radii, parameter.
            var parser = new CPTgHParser();
            var curves = (CPCurveHCollection)parser.Parse(new CPPlainDocument(Road.TestFile(
                "# h\nL 1 0.0 0.0 0.0 100.0 100.0 0.0 0.0 0.0\nL 0 100.0 100.0 0.0 100.0 0.0 0.0 0.0 0.0\n")));
            Assert.Equal(2, curves.Count);
            Assert.Equal(CurveHType.Tangent, curves[0].CurveType);
            Assert.Equal(100, curves[0].Length, 6);
            Assert.Equal(CurveHType.EndPoint, curves[1].CurveType);
            Assert.Equal(100, curves[1].StartProgressive, 6);
        }

        [Fact]
        public void TgVerticalAndSectionFiles()
        {
            var vcurves = (CPCurveVCollection)new CPTgVParser().Parse(new CPPlainDocument(Road.TestFile(
                "L 0.0 100.0 2.0 0.0 100.0\nL 100.0 102.0 0.0 0.0 0.0\n")));
            Assert.IsType<CPCurveVGradient>(vcurves[0]);
            Assert.IsType<CPCurveVEndPoint>(vcurves[1]);
            Assert.Equal(101, vcurves.GetElevationAt(50).Value, 6);

            // A group header gives the stake and the count of measurement lines that follow.
            var groups = (IList)new CPTgSParser().Parse(new CPPlainDocument(Road.TestFile(
                "* s\n>1\t3\nA\tT\t-10.0\t100.5\t\nB\tT\t0.0\t100.0\t\nC\tT\t10.0\t99.5\t\n>2\t0\n")));
            Assert.Equal(1, groups.Count);
        }

        [Fact]
        public void PointFilesGiveIntersectionPoints()
        {
            var phis = (CPPhiCollection)new CPPointHIParser().Parse(new CPPlainDocument(Road.TestFile(
                "# PIs\n0\t0\t0\n1\t200\t0\t100\n0\t200\t200\n")));
            Assert.Equal(3, phis.Count);
            Assert.Equal(100, Assert.IsType<CPPhiCircular>(phis[1]).Value);

            var pivs = (CPPivCollection)new CPPointVIParser().Parse(new CPPlainDocument(Road.TestFile(
                "0\t0\t100\n2\t200\t104\t80\n0\t400\t100\n")));
            var parabola = Assert.IsType<CPPivParabola>(pivs[1]);
            Assert.Equal(ParabolaParamType.HorizontalLength, parabola.ParameterType);
            Assert.Equal(80, parabola.Value);

            Assert.ThrowsAny<Exception>(() => new CPPointHIParser().Parse(new CPPlainDocument(Road.TestFile("42\t0\t0\n"))));
            Assert.ThrowsAny<Exception>(() => new CPPointHIParser().Parse(new CPPlainDocument(Road.TestFile("1\t0\t0\t-5\n"))));
        }

        [Fact]
        public void LandXmlBuilderWritesTheGeometry()
        {
            CPHAlignment h = Road.Horizontal();
            string path = Road.TestFile("");
            var builder = new CPLxBuilder(new CPLxFileInformation(path, "app", "1", "road"),
                new CPLxUnitsConfig(CPLxMetArea.SquareMeter, CPLxMetLinear.Meter, CPLxMetVolume.CubicMeter, CPLxMetTemperature.Celsius, CPLxMetPressure.HPA),
                new CPLxAlignments(h, new CPVAlignment(new CPStakeout(h)), new CPSectionProfile(ProfileType.Undefined)));
            builder.Build();

            var xml = new XmlDocument();
            xml.Load(path);
            XmlNode geom = xml.SelectSingleNode("/LandXML/Alignments/Alignment/CoordGeom");
            Assert.Equal(new[] { "Line", "Curve", "Line" }, new[] { geom.ChildNodes[0].Name, geom.ChildNodes[1].Name, geom.ChildNodes[2].Name });
            Assert.Equal("100.000000 100.000000", geom.ChildNodes[1]["Center"].InnerText);
            Assert.Equal("meter", xml.SelectSingleNode("/LandXML/Units/Metric/@linearUnit").Value);
            Assert.Null(xml.SelectSingleNode("/LandXML/Alignments/Alignment/Profile"));
        }

        [Fact]
        public void LandXmlArcIsReadOnItsCircle()
        {
            // The road's left curve, its points written as whole numbers: it leaves (100, 0) heading east.
            string path = Road.TestFile("<LandXML><Alignments><Alignment name=\"road\"><CoordGeom>" +
                "<Line><Start>0 0</Start><End>100 0</End></Line>" +
                "<Curve rot=\"ccw\" radius=\"100\" crvType=\"arc\"><Start>100 0</Start><Center>100 100</Center><End>200 100</End></Curve>" +
                "</CoordGeom></Alignment></Alignments></LandXML>");
            CPCurveHCollection curves = new CPLxParser(new CPXmlDocument(path)).ParseHorizontalAlign();
            var arc = Assert.IsType<CPCurveHCircular>(curves[1]);
            Assert.Equal(Math.PI / 2, arc.IncomingAzimuth.Radian, 6);
            Assert.Equal(100 * Math.PI / 2, arc.Length, 6);
            Assert.Equal(200, arc.EndPoint.X, 4);
            Assert.Equal(100, arc.EndPoint.Y, 4);
        }
    }

    public class FieldBookTests
    {
        private static CPSurveySightedPointTS Sight(string name, SightType type, double degrees, double? distance)
        {
            return new CPSurveySightedPointTS
            {
                Name = name,
                TypeOfSight = type,
                DirectHorizontalAngle = new CPAngle(degrees * Math.PI / 180),
                DirectVerticalAngle = new CPAngle(Math.PI / 2),
                HorizontalDistance = distance
            };
        }

        private static CPSurveyFieldbook Book(params CPSurveyStation[] stations)
        {
            var book = new CPSurveyFieldbook(null);
            var session = new CPSurveySession();
            book.SurveySessions.Add(session);
            foreach (CPSurveyStation s in stations)
                session.Stations.Add(s);
            return book;
        }

        [Fact]
        public void ASavedSessionKeepsItsDate()
        {
            CPSurveyFieldbook book = Book();
            book.SurveySessions[0].Date = new DateTime(2020, 5, 4);
            var loaded = new CPSurveyFieldbook(null);
            loaded.ReadFromMemory(book.SaveToMemory());
            Assert.Equal(new DateTime(2020, 5, 4), loaded.SurveySessions[0].Date);
        }

        [Fact]
        public void RadialShotsFromAnInformedStation()
        {
            var station = new CPSurveyStation("E1", "", 1.5) { Point = new CPPoint3D(1000, 1000, 100), BackAzimuth = new CPAzimuth(0.0) };
            station.AddSightedPoint(Sight("E0", SightType.BackSight, 0, 50));
            station.AddSightedPoint(Sight("P1", SightType.ForeSight, 90, 100));
            var coordinates = new List<CPCoordinate>();
            Book(station).CalculateGraphViewCordinates(coordinates, new List<CPTopographicPoint>(), false);

            CPCoordinate p1 = coordinates.Find(c => c.Name == "P1");
            Assert.Equal(1100, p1.Point.X, 6);
            Assert.Equal(1000, p1.Point.Y, 6);
            CPCoordinate e0 = coordinates.Find(c => c.Name == "E0");
            Assert.Equal(1050, e0.Point.Y, 6);
        }

        [Fact]
        public void ForwardIntersectionOfTwoStations()
        {
            var a = new CPSurveyStation("A", "", 1.5);
            a.AddSightedPoint(Sight("B", SightType.BackSight, 0, null));
            a.AddSightedPoint(Sight("X", SightType.Intersection, 315, null));
            var b = new CPSurveyStation("B", "", 1.5);
            b.AddSightedPoint(Sight("A", SightType.BackSight, 0, null));
            b.AddSightedPoint(Sight("X", SightType.Intersection, 45, null));
            var known = new CPCoordinateCollection();
            known.Add(new CPCoordinate("A", "", new CPPoint3D(0, 0, 0)));
            known.Add(new CPCoordinate("B", "", new CPPoint3D(100, 0, 0)));

            var result = new CPCoordinateCollection();
            var messages = new List<string>();
            Assert.True(Book(a, b).CalculateIntersections(false, true, known, ref result, ref messages));
            CPCoordinate x = Assert.Single(result);
            Assert.Equal(50, x.Point.X, 6);
            Assert.Equal(50, x.Point.Y, 6);
            Assert.Empty(messages);

            // Without the stations' coordinates nothing can be intersected, and each is reported once.
            result = new CPCoordinateCollection();
            Book(a, b).CalculateIntersections(false, true, new CPCoordinateCollection(), ref result, ref messages);
            Assert.Empty(result);
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void SightReadingsAverageBothFaces()
        {
            var sight = new CPSurveySightedPointTS { SlopeDistance = 100 };
            sight.DirectHorizontalAngle = new CPAngle(0.5);
            sight.ReverseHorizontalAngle = new CPAngle(0.5 + Math.PI + 0.002);
            Assert.Equal(0.501, sight.GetAverageHorizontalAngle(), 9);
            sight.DirectVerticalAngle = new CPAngle(Math.PI / 3);
            sight.ReverseVerticalAngle = new CPAngle(2 * Math.PI - Math.PI / 3);
            Assert.Equal(100 * Math.Sin(Math.PI / 3), sight.CalculateHorizontalDistance(true), 9);
            Assert.Equal(double.PositiveInfinity, new CPSurveySightedPointTS().CalculateHorizontalDistance(true));
        }

        [Fact]
        public void LevelingKeepsEmptyReadingsEmpty()
        {
            var points = new CPLevelingPointCollection();
            points.Add(new CPLevelingPoint { PointType = CPLevelingPoint.LevelingPointType.Backsight, Station = "N1", SightedPoint = "RN", Z = 100.0, ZDifference = 1.25 });
            points.Add(new CPLevelingPoint { PointType = CPLevelingPoint.LevelingPointType.Foresight, Station = "N1", SightedPoint = "P2", ZDifference = 0.75 });
            var stream = new MemoryStream();
            points.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            var read = new CPLevelingPointCollection();
            read.SerializeIn(new BinaryReader(stream));

            Assert.Equal(2, read.Count);
            Assert.Equal(100.0, read[0].Z);
            Assert.Null(read[1].Z);
            Assert.Null(read[1].CalculatedZ);
            Assert.Equal(CPLevelingPoint.LevelingPointType.Foresight, read[1].PointType);
        }

        [Fact]
        public void TraverseLeastSquaresSolvesTheNormalEquations()
        {
            // Three distances observed along one line for two unknown points: x1 = 10.02, x2 - x1 = 9.99,
            // x2 = 20.00; equal weights. X = (JᵀWJ)⁻¹ JᵀW L as the traverse adjustment solves it.
            var j = new Matrix(3, 2);
            j[0, 0] = 1; j[1, 0] = -1; j[1, 1] = 1; j[2, 1] = 1;
            var w = new Matrix(3, 3);
            for (int i = 0; i < 3; i++) w[i, i] = 1;
            var l = new Matrix(3, 1);
            l[0, 0] = 10.02; l[1, 0] = 9.99; l[2, 0] = 20.00;

            Matrix jt = Matrix.Transpose(j);
            Matrix inverse = Matrix.Inverse(jt * (w * j));
            Matrix x = inverse * jt * w * l;
            Assert.Equal((2 * 10.02 - 9.99 + 20.00) / 3, x[0, 0], 9);
            Assert.Equal((10.02 + 9.99 + 2 * 20.00) / 3, x[1, 0], 9);

            // A normal matrix without a solution refuses to invert, as the adjustment's catch expects.
            var singular = new Matrix(2, 2);
            singular[0, 0] = 1; singular[0, 1] = 2; singular[1, 0] = 2; singular[1, 1] = 4;
            Assert.ThrowsAny<ApplicationException>(() => Matrix.Inverse(singular));
            Assert.ThrowsAny<ApplicationException>(() => j * j);
        }

        [Fact]
        public void SketchPlacesEachInformedStationAtItsOwnPoint()
        {
            // E1 and E2 are informed stations 100 m apart, each sighting the other as backsight.
            var e1 = new CPSurveyStation("E1", "", 1.5) { Point = new CPPoint3D(1000, 1000, 100), BackAzimuth = new CPAzimuth(0.0) };
            e1.AddSightedPoint(Sight("E2", SightType.BackSight, 0, 100));
            e1.AddSightedPoint(Sight("P1", SightType.ForeSight, 90, 100));
            var e2 = new CPSurveyStation("E2", "", 1.5) { Point = new CPPoint3D(1100, 1000, 100), BackAzimuth = new CPAzimuth(0.0) };
            e2.AddSightedPoint(Sight("E1", SightType.BackSight, 0, 100));
            CPSurveyFieldbook book = Book(e1, e2);

            var coordinates = new List<CPCoordinate>();
            book.CalculateGraphViewCordinates(coordinates, new List<CPTopographicPoint>(), false);

            CPCoordinate c1 = coordinates.Find(c => c.Name == "E1");
            Assert.Equal(1000, c1.Point.X, 6);
            Assert.Equal(1000, c1.Point.Y, 6);
            CPCoordinate c2 = coordinates.Find(c => c.Name == "E2");
            Assert.Equal(1100, c2.Point.X, 6);
            Assert.Equal(1000, c2.Point.Y, 6);
            // E1 looks east to E2; 90° to the right of that is south.
            CPCoordinate p1 = coordinates.Find(c => c.Name == "P1");
            Assert.Equal(1000, p1.Point.X, 6);
            Assert.Equal(900, p1.Point.Y, 6);
        }

        [Fact]
        public void StandardErrorsCountTheVerticalAngleErrorInMillimetres()
        {
            // 100 m slope distance, 60° zenith angle, σ 2 mm + 2 ppm and 10″ on the vertical angle.
            var sight = new CPSurveySightedPointTS { SlopeDistance = 100, DirectVerticalAngle = new CPAngle(Math.PI / 3) };
            var lsm = new CPParametersLSM { UseEquipmentSD = false, VerticalAngleSD = 10, DistanceSDMm = 2, DistanceSDPpm = 2 };
            double sigmaAngle = 10 * 4.84813681109536e-06;
            double sigmaDistance = 2 * 100 / 1000.0 + 2;

            double angleTerm = Math.Sin(Math.PI / 3) * 100000 * sigmaAngle;
            Assert.Equal(Math.Sqrt(sigmaDistance * sigmaDistance + angleTerm * angleTerm) / 1000,
                sight.DistanceStandardError(50, null, lsm), 9);

            // Δh = 50·tan(30°): the angle term is 50 m in mm × sec²(30°) × σ.
            angleTerm = 50000 / Math.Pow(Math.Cos(Math.PI / 6), 2) * sigmaAngle;
            double distanceTerm = Math.Tan(Math.PI / 6) * sigmaDistance;
            Assert.Equal(Math.Sqrt(2 + angleTerm * angleTerm + distanceTerm * distanceTerm) / 1000,
                sight.DeltaElevationStandardError(50, true, null, lsm), 9);
        }
    }

    public class GeodesyTests
    {
        private static CPDatumClass Wgs84(double meridianDegrees)
        {
            var datum = new CPDatumClass();
            datum.Datum = new CPDatum("WGS84", "", 6378137.0, 298.257223563, 0, 0, 0);
            var meridian = new CPAngle { AcceptSign = true };
            meridian.Radian = meridianDegrees * Math.PI / 180;
            datum.SetMeridian(meridian);
            datum.SetHemisphere(Hemisphere.Southern);
            return datum;
        }

        [Fact]
        public void UtmAndGeodeticConvertBothWays()
        {
            CPDatumClass datum = Wgs84(-45);
            double n = 0, e = 0;
            datum.GeodeticToUtm(ref n, ref e, -23.5, -46.6, -45);
            Assert.Equal(336625.13, e, 2);
            Assert.Equal(7400218.86, n, 2);

            double lat = 0, lon = 0;
            datum.UTMToGeodetic(ref lat, ref lon, e, n);
            Assert.Equal(-23.5, lat, 8);
            Assert.Equal(-46.6, lon, 8);

            // Point scale factor: K0 on the central meridian, about 163 km off it 1 + x²/2R² larger.
            Assert.Equal(0.9996, datum.ScaleFactorPoint(n, 500000), 9);
            Assert.Equal(0.99993, datum.ScaleFactorPoint(n, e), 5);
            Assert.Equal(datum.ScaleFactorPoint(n, e), datum.ScaleFactor(e, -23.5 * Math.PI / 180), 9);
        }

        [Fact]
        public void LocalPlaneRemovesTheUtmScale()
        {
            CPDatumClass datum = Wgs84(-45);
            double n1 = 0, e1 = 0, n2 = 0, e2 = 0;
            datum.GeodeticToUtm(ref n1, ref e1, -23.5, -46.6, -45);
            datum.GeodeticToUtm(ref n2, ref e2, -23.49, -46.59, -45);

            double north = 0, east = 0, convergence = 0, k = 0;
            datum.UTMToTopoGraphicalAbnt(-23.5, -46.6, -23.49, -46.59, 250000, 150000, 0, 0, ref north, ref east, ref convergence, ref k);
            double utmDistance = Math.Sqrt((n2 - n1) * (n2 - n1) + (e2 - e1) * (e2 - e1));
            double planeDistance = Math.Sqrt((north - 250000) * (north - 250000) + (east - 150000) * (east - 150000));
            Assert.Equal(utmDistance / datum.ScaleFactorLine(n1, e1, n2, e2), planeDistance, 2);

            // And back from the plane to the point's latitude and longitude, in radians.
            double lat = 0, lon = 0;
            datum.TopograficaAbntToUTM(-23.5 * Math.PI / 180, -46.6 * Math.PI / 180, 150000, 250000, 0, 0, east, north, ref lat, ref lon);
            Assert.Equal(-23.49, lat * 180 / Math.PI, 6);
            Assert.Equal(-46.59, lon * 180 / Math.PI, 6);
        }

        [Fact]
        public void CartesianAndGeodeticConvertBothWaysInEveryQuadrant()
        {
            // As the coordinate conversions call them: 10° N, 120° W (X and Y both negative) to X, Y, Z and back.
            CPDatumClass datum = Wgs84(-117);
            double x = 0, y = 0, z = 0, lat = 0, lon = 0, h = 0;
            datum.GeodeticToCartesian(10 * Math.PI / 180, 120 * Math.PI / 180, 0, Hemisphere.Northern, TortaTix.Surveying.Configurations.EWHemisphere.West, ref x, ref y, ref z);
            datum.CartesianToGeodetic(x, y, z, ref lat, ref lon, ref h);
            Assert.Equal(10, lat, 6);
            Assert.Equal(-120, lon, 6);
        }

        [Fact]
        public void UtmToGeodeticAnglesReportSuccess()
        {
            // The angle form, as the parcel and coordinate conversions call it.
            CPDatumClass datum = Wgs84(-45);
            double n = 0, e = 0;
            datum.GeodeticToUtm(ref n, ref e, -23.5, -46.6, -45);
            CPAngle lat = new CPAngle(), lon = new CPAngle();
            Assert.True(datum.UTMToGeodetic(ref lat, ref lon, e, n));
            Assert.Equal(-23.5, lat.Radian * 180 / Math.PI, 8);
            Assert.Equal(-46.6, lon.Radian * 180 / Math.PI, 8);
        }

        [Fact]
        public void MeridianConvergenceInAnotherZoneKeepsTheDatumMeridian()
        {
            // The convergence at 51.5° W works in that point's zone (meridian 51° W); the datum stays on 45° W.
            CPDatumClass datum = Wgs84(-45);
            datum.CalculateMeridianConvergence(-23.5 * Math.PI / 180, -51.5 * Math.PI / 180);
            double n = 0, e = 0, lat = 0, lon = 0;
            datum.GeodeticToUtm(ref n, ref e, -23.5, -46.6, -45);
            datum.UTMToGeodetic(ref lat, ref lon, e, n);
            Assert.Equal(-46.6, lon, 8);
        }
    }

    public class ParcelDeclinationSheetTests
    {
        private static int MessageCount(CPParcel parcel)
        {
            return parcel.ValidateParcelFillData().ToString().Split(new[] { "\n\r" }, StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void ParcelValidationListsWhatIsMissing()
        {
            var parcel = new CPParcel();
            int missing = MessageCount(parcel);
            Assert.True(missing > 10);

            parcel.Name = "P-01";
            parcel.DatumName = "SIRGAS2000";
            parcel.CentralMeridian = 45;
            Assert.Equal(missing - 3, MessageCount(parcel));

            // A neighbour with an owner but no CNS code swaps "no neighbour" for "no CNS code".
            parcel.Boundaries.Add(new CPBoundary("M1", "M2", owner: "Neighbour"));
            Assert.Equal(missing - 3, MessageCount(parcel));
            parcel.Boundaries[0].CodeCNS = "123";
            parcel.Boundaries[0].Registry = "R-9";
            Assert.Equal(missing - 4, MessageCount(parcel));

            // A copy of the boundaries, as the parcel dialog keeps one, moves its own points only.
            var copy = new CPBoundaryCollection(parcel.Boundaries);
            copy[0].Start.X = 5;
            Assert.NotEqual(5, parcel.Boundaries[0].Start.X);
        }

        [Fact]
        public void DeclinationReadsTheShippedCoefficientFile()
        {
            string dir = Path.GetDirectoryName(typeof(ParcelDeclinationSheetTests).Assembly.Location);
            string wmm = Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "039_TortaTix", "src", "Data", "WMM.COF"));

            object message = null;
            new CPMagneticDeclination(-23.5, -46.6, 760, new DateTime(2022, 7, 1), wmm, ref message);
            Assert.Equal("", message);

            // The model covers five years from its epoch; outside them, or without a file, the caller is told.
            object outdated = null;
            new CPMagneticDeclination(-23.5, -46.6, 760, new DateTime(2030, 1, 1), wmm, ref outdated);
            object notFound = null;
            new CPMagneticDeclination(-23.5, -46.6, 760, new DateTime(2022, 7, 1), wmm + ".missing", ref notFound);
            Assert.NotEqual("", outdated);
            Assert.NotEqual("", notFound);
            Assert.NotEqual(outdated, notFound);
        }

        [Fact]
        public void SheetTableAndRampKeepTheirPlaceWhenSaved()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            new CPSheet(new CPPoint3D(10, 20, 0)).SerializeOut(writer);
            new CPTable(null, new CPPoint3D(5, 6, 0)) { NumRows = 4, NumColumns = 3, IsCoordTable = true, Rotation = new CPAngle(0.25) }.SerializeOut(writer);
            new CPRamp { RampType = GeomRampType.Foot, InvertFooter = true }.SerializeOut(writer);
            stream.Position = 0;
            var reader = new BinaryReader(stream);

            var sheet = new CPSheet();
            sheet.SerializeIn(reader);
            Assert.Equal(20, sheet.PtOrigin.Y);
            var table = new CPTable();
            table.SerializeIn(reader);
            Assert.Equal(6, table.PtOrigin.Y);
            Assert.Equal(4, table.NumRows);
            Assert.True(table.IsCoordTable);
            Assert.Equal(0.25, table.Rotation.Radian, 9);
            var ramp = new CPRamp();
            ramp.SerializeIn(reader);
            Assert.Equal(GeomRampType.Foot, ramp.RampType);
            Assert.True(ramp.InvertFooter);

            // A table placed nowhere cannot be saved.
            Assert.ThrowsAny<Exception>(() => new CPTable().SerializeOut(new BinaryWriter(new MemoryStream())));
        }
    }
}
