using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CPEngineControl.Drawable;
using CPGraphic.Attribute;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.PointCloud.Contours;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using Xunit;

namespace CPGraphic.Tests
{
    public class ModelStorageTests
    {
        [Fact]
        public void DrawingSavedThroughTheModelEventsReadsBackWithItsObjects()
        {
            var model = new Dictionary<int, byte[]>();
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            project.WriteToModel += (o, e) => model[e.ID] = e.Data;
            project.ReadFromModel += (o, e) => e.Data = model[e.ID];

            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            drawing.GraphDocFileID = 7;
            new CPGraphPolyline(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line],
                new CPPoint3D(0, 0, 0), new CPPoint3D(10, 5, 0), true);
            drawing.Save();

            CPGraphDoc read = new CPGraphDoc(project, "", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            read.LoadFromMemory(project.ReadDataFromProjectModel(7));
            Assert.Equal("Plan", read.Name);
            Assert.Single(read.LayerCollection.CurrentLayer.ObjectCollection.Cast<CPGraphObject>());
        }

        [Fact]
        public void ModelInputAndOutputNeedASubscriber()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            Assert.Throws<Exception>(() => project.WriteDataToProjectModel(1, new byte[1]));
            Assert.Throws<Exception>(() => project.ReadDataFromProjectModel(1));
        }
    }

    public class PointCloudTests
    {
        [Fact]
        public void ImportedCoordinatesTriangulateIntoContoursAndExportAsText()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocTopographic coordinates = new CPGraphDocTopographic(project, "Topo", "", project.Settings);
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                    coordinates.CoordinatePoints.Add(new CPCoordinate("P" + (i * 5 + j), "", new CPPoint3D(i, j, i + j)));
            coordinates.CoordinatePoints.Add(new CPCoordinate("NoHeight", "", new CPPoint3D()));
            CPGraphDocPointsCloud cloud = new CPGraphDocPointsCloud(project, "Cloud", "", project.Settings);

            Assert.True(cloud.ImportCoordinates(coordinates));
            Assert.Equal(CPStatus.OK, cloud.Triangulate(new CPTriangularMeshVertexFilter()));
            Assert.Equal(CPStatus.OK, cloud.PointsCloud.CreateContourLines(ContoursBaseMesh.Triangular, ContoursInterpolationMethod.Normal, 1));
            cloud.CreateContourLinesObjects();
            CPLayer contours = cloud.LayerCollection.Layers.Cast<CPLayer>().Single(l => l.Tag == cloud.PointsCloud);
            Assert.Equal(cloud.PointsCloud.ContourLines.Count, contours.ObjectCollection.Count);

            string path = Path.Combine(Path.GetTempPath(), "k09-" + Guid.NewGuid() + ".xyz");
            Assert.Equal(CPStatus.OK, cloud.SavePointsToTextFileXYZ(path, "", false, ";", "."));
            string[] lines = File.ReadAllLines(path);
            File.Delete(path);
            Assert.Equal(25, lines.Length);
            Assert.Contains("4.000000;4.000000;8.000000", lines);

            CPGraphDocTopographic back = new CPGraphDocTopographic(project, "Back", "", project.Settings);
            Assert.True(cloud.ExportCoordinates(back));
            Assert.Equal("25", back.CoordinatePoints.Last().Name);
        }
    }

    public class FieldBookTests
    {
        [Fact]
        public void RadialShotsBecomeRenumberedPointsOfADrawing()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPSurveyRadialShots shots = new CPSurveyRadialShots("R1");
            CPRadialShotStation station = new CPRadialShotStation("E1", "", new CPPoint3D(0, 0, 0));
            shots.Stations.Add(station);
            station.RadialShots.Add(new CPSurveyRadialShotPoint { Name = "A", Description = "", Point = new CPPoint3D(10, 0, 1) });
            station.RadialShots.Add(new CPSurveyRadialShotPoint { Name = "B", Description = "", Point = new CPPoint3D(10, 10, 2) });
            station.RadialShots.Add(new CPSurveyRadialShotPoint { Name = "C", Description = "", Point = new CPPoint3D() });

            CPGraphDocTopographic topo = new CPGraphDocTopographic(project, "Topo", "", project.Settings);
            Assert.True(topo.ImportRadialShots(shots));
            Assert.Equal(2, topo.CoordinatePoints.Count);

            topo.Renumber(100, 10);
            Assert.Equal(new[] { "100", "110" }, topo.CoordinatePoints.Select(c => c.Name).ToArray());

            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            List<CPGraphPoint> points = topo.ExportPoints(drawing);
            Assert.Equal(new[] { "100", "110" }, points.Select(p => p.Name).ToArray());
        }

        [Fact]
        public void CoordinatesRotateAboutTheGivenOrigin()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocTopographic topo = new CPGraphDocTopographic(project, "Topo", "", project.Settings);
            topo.CoordinatePoints.Add(new CPCoordinate("A", "", new CPPoint3D(11, 10, 5)));

            topo.Rotate(new CPPoint3D(10, 10, 0), new TortaTix.General.CPAngle(0));
            Assert.Equal(new[] { 11.0, 10, 5 }, new[] { topo.CoordinatePoints[0].Point.X, topo.CoordinatePoints[0].Point.Y, topo.CoordinatePoints[0].Point.Z });
            topo.Rotate(new CPPoint3D(10, 10, 0), new TortaTix.General.CPAngle(Math.PI / 2));
            Assert.Equal(10, topo.CoordinatePoints[0].Point.X, 9);
            Assert.Equal(11, topo.CoordinatePoints[0].Point.Y, 9);
        }
    }

    public class RoadTests
    {
        private static void AssertEveryFormatInsideAnObject(CPDrawableCollection drawables)
        {
            // 038 refuses colour, thickness and alpha drawables outside Begin .. End.
            bool open = false;
            foreach (CPDrawable d in drawables)
            {
                if (d.DrawableType == DrawableType.Begin) open = true;
                else if (d.DrawableType == DrawableType.End) open = false;
                else if (d.DrawableType == DrawableType.SetColor || d.DrawableType == DrawableType.SetThickness || d.DrawableType == DrawableType.AlphaColor)
                    Assert.True(open, d.DrawableType + " outside an object");
            }
        }

        [Fact]
        public void AlignmentAndStakesAreDrawnAsLinks()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPHAlignment h = road.HAlignment;
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiCircular(CircularPhiParameterType.Radius, 100, new CPPoint3D(200, 0, 0), h));
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(200, 200, 0), h));
            string err = "";
            Assert.True(h.Phis.CalculateCurves(0, ref err), err);

            CPObjectFilter alignment = new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, road, false);
            road.GenerateHAlignmentObjects(alignment);
            Assert.NotEmpty(road.LayerCollection.CurrentLayer.ObjectCollection.Cast<CPGraphObject>());
            AssertEveryFormatInsideAnObject(road.GetDrawableCollection(alignment, true));

            CPStakeout stakeout = new CPStakeout(h);
            h.Stakeouts.Add(stakeout);
            Assert.True(stakeout.CalculateStakes(double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            CPObjectFilter stakes = new CPObjectFilter(ObjectTypeFilter.Stakeout, stakeout, false);
            road.GenerateStakoutObjects(stakes);
            CPDrawableCollection drawables = road.GetDrawableCollection(stakes, true);
            Assert.Contains(drawables.Cast<CPDrawable>(), d => d.DrawableType == DrawableType.Begin);
            AssertEveryFormatInsideAnObject(drawables);

            CPVAlignment v = new CPVAlignment(stakeout, "V", "");
            stakeout.VerticalAlignCollection.Add(v);
            v.LeftOrSinglePivs.Add(new CPPivPoint(0, 100, v));
            v.LeftOrSinglePivs.Add(new CPPivPoint(stakeout.GetLastStakeProgressive(), 110, v));
            Assert.True(v.LeftOrSinglePivs.Calculate(v.LeftOrSingleCurves, ref err), err);
            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            CPStyleSheetStyle sheet = (CPStyleSheetStyle)drawing.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
            CPObjectFilter profile = new CPObjectFilter(ObjectTypeFilter.VerticalAlignment, v, false);
            Assert.NotNull(road.GenerateVerticalAlignmentObjects(profile, CarriagewaySide.Left, sheet.GetSheetAttribute(0), null, null));
            AssertEveryFormatInsideAnObject(road.GetDrawableCollection(profile, true));
        }

        /// <summary>A 200 m straight road staked every 20 m, with an empty vertical alignment.</summary>
        private static CPVAlignment StraightRoadProfile(CPGraphDocRoad road)
        {
            CPHAlignment h = road.HAlignment;
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(200, 0, 0), h));
            string err = "";
            Assert.True(h.Phis.CalculateCurves(0, ref err), err);
            CPStakeout stakeout = new CPStakeout(h);
            h.Stakeouts.Add(stakeout);
            Assert.True(stakeout.CalculateStakes(double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            CPVAlignment v = new CPVAlignment(stakeout, "V", "");
            stakeout.VerticalAlignCollection.Add(v);
            return v;
        }

        /// <summary>The profile graded from 100 to 110 over flat terrain at the given elevation, and its project sections
        /// calculated with the shipped template library.</summary>
        private static CPSections CalculatedSections(CPVAlignment v, double terrainElevation)
        {
            CPStakeout stakeout = v.Stakeout;
            string err = "";
            v.LeftOrSinglePivs.Add(new CPPivPoint(0, 100, v));
            v.LeftOrSinglePivs.Add(new CPPivPoint(stakeout.GetLastStakeProgressive(), 110, v));
            Assert.True(v.LeftOrSinglePivs.Calculate(v.LeftOrSingleCurves, ref err), err);
            foreach (CPStake s in stakeout.GetStakes())
            {
                var terrain = new CPSectionProfile(ProfileType.NaturalTerrain);
                terrain.Points.Add(new CPSectionProfilePoint(-30, terrainElevation, TemplateCode.None));
                terrain.Points.Add(new CPSectionProfilePoint(30, terrainElevation, TemplateCode.None));
                s.ProfileCollection.AddProfile(terrain);
            }
            var sections = new CPSections(v, "S", "", DateTime.Now, "");
            sections.AddInfo(new CPSectionProfileInfo(ProfileType.NaturalTerrain));
            sections.AddInfo(new CPSectionProfileInfo(ProfileType.Project));
            foreach (CPStake s in new[] { stakeout.GetStakes()[0], stakeout.GetStake(stakeout.GetLastStakeProgressive()) })
                v.TemplateSequence.Steps.Add(new CPTemplateStep { Stake = s, Template = new CPTemplate { Name = "st 1" } });
            string dir = Path.GetDirectoryName(typeof(RoadTests).Assembly.Location);
            string missing = "";
            Assert.Equal(CPTemplateObject.CodeError.Success, sections.CalculateProject(Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "039_TortaTix", "src", "Data", "TG3D.tpl")), ref missing));
            return sections;
        }

        [Fact]
        public void CrossSectionOfTheCurrentStakeIsDrawn()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPVAlignment v = StraightRoadProfile(road);
            CPStakeout stakeout = v.Stakeout;
            CPSections sections = CalculatedSections(v, 101);

            sections.CurrentStake = stakeout.GetStake(0);
            CPObjectFilter filter = new CPObjectFilter(ObjectTypeFilter.SectionStakeout, sections, false);
            CPDrawableCollection drawables = road.GetDrawableCollection(filter, true);
            Assert.Contains(drawables.Cast<CPDrawable>(), d => d.DrawableType == DrawableType.Begin);
            AssertEveryFormatInsideAnObject(drawables);
        }

        [Fact]
        public void CutAndFillOffsetsKeepEveryStakeAtItsElevation()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPVAlignment v = StraightRoadProfile(road);
            CPStakeout stakeout = v.Stakeout;
            CPSections sections = CalculatedSections(v, 105);

            // The slopes meet the flat terrain at 105, so every stake's offset point lies at 105.
            road.Settings.RoadSettings.SectionSettings.Platform = ShowPlatform.Design;
            road.Settings.RoadSettings.SectionSettings.DiferentiateCutAndFill = true;
            road.GenerateHAlignmentObjects(new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, road, false), 0, 200, sections);
            CPLayer layer = road.LayerCollection.GetLayer("Offset", road.Guid);
            List<CPGraphPolyline> offsets = layer.ObjectCollection.Cast<CPGraphPolyline>().ToList();
            foreach (CPStake s in stakeout.GetStakes())
                Assert.Equal(new[] { 105.0, 105.0 }, offsets.SelectMany(o => o.Polyline.Points).Where(p => Math.Abs(p.X - s.Position.X) < 1e-6).Select(p => Math.Round(p.Z, 6)).ToArray());

            // Cut at the stakes 0 and 20, fill at 40 and 60: the fill part runs from the join at
            // 30 through the stake at 40.
            var offset = new List<CPSectionProfilePoint>();
            for (int i = 0; i < 4; i++)
                offset.Add(new CPSectionProfilePoint(5, 105, TemplateCode.EmbankmentOffset, i < 2 ? -1 : 1) { X = 20 * i, Y = 5 });
            layer.ObjectCollection.Clear();
            typeof(CPGraphDocRoad).GetMethod("GenerateDifferentiatedOffset", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(road, new object[] { layer, (CPStyleLine)offsets[0].Style, (CPStyleLine)offsets[1].Style, offset });
            Assert.Equal(new[] { "0 20 30", "30 40 60" }, layer.ObjectCollection.Cast<CPGraphPolyline>().Select(o => string.Join(" ", o.Polyline.Points.Select(p => p.X))).ToArray());

            // An offset point with no elevation breaks the single-style line at its stake.
            var designed = (CPSectionProfileProject)stakeout.GetStake(100).GetProfile(sections.GetProfileInfo(ProfileType.Project).Guid);
            designed.References.Cast<CPTemplateObject>().SelectMany(r => r.Points).First(p => p.Code == TemplateCode.EmbankmentOffset && p.Distance < 0).Elevation = null;
            road.GenerateHAlignmentObjects(new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, road, false), 0, 200, sections);
            List<CPPoint3D> drawn = road.LayerCollection.GetLayer("Offset", road.Guid).ObjectCollection.Cast<CPGraphPolyline>().SelectMany(o => o.Polyline.Points).ToList();
            Assert.NotEmpty(drawn);
            Assert.DoesNotContain(drawn, p => double.IsInfinity(p.Z));
        }

        [Fact]
        public void CrossSectionSkipsAProfileWhosePointsHaveNoElevation()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPVAlignment v = StraightRoadProfile(road);
            CPStakeout stakeout = v.Stakeout;
            var sections = new CPSections(v, "S", "", DateTime.Now, "");
            sections.AddInfo(new CPSectionProfileInfo(ProfileType.NaturalTerrain));
            var generic = new CPSectionProfileInfo(ProfileType.Generic, "Fence");
            sections.AddInfo(generic);
            CPStake stake = stakeout.GetStake(0);
            var terrain = new CPSectionProfile(ProfileType.NaturalTerrain);
            terrain.Points.Add(new CPSectionProfilePoint(-30, 101, TemplateCode.None));
            terrain.Points.Add(new CPSectionProfilePoint(30, 101, TemplateCode.None));
            stake.ProfileCollection.AddProfile(terrain);
            var fence = new CPSectionProfile(generic.Guid, ProfileType.Generic, "Fence", 0, GeologicalCategory.Second);
            fence.Points.Add(new CPSectionProfilePoint { Distance = -10 });
            fence.Points.Add(new CPSectionProfilePoint { Distance = 10 });
            stake.ProfileCollection.AddProfile(fence);

            sections.CurrentStake = stake;
            CPDrawableCollection drawables = road.GetDrawableCollection(new CPObjectFilter(ObjectTypeFilter.SectionStakeout, sections, false), true);
            Assert.Contains(drawables.Cast<CPDrawable>(), d => d.DrawableType == DrawableType.Begin);
        }

        [Fact]
        public void PlanViewBetweenTwoChainagesDrawsEachSpiralBetweenThem()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPHAlignment h = road.HAlignment;
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiTransition(PihType.ECE, new CPPoint3D(300, 0, 0), h) { R = 100, L = 40, L2 = 40 });
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(300, 300, 0), h));
            string err = "";
            Assert.True(h.Phis.CalculateCurves(0, ref err), err);

            foreach (CPCurveH spiral in h.Curves.Cast<CPCurveH>().Where(c => c.CurveType == CurveHType.IncomingSpiral || c.CurveType == CurveHType.OutgoingSpiral))
            {
                double start = spiral.StartProgressive + 5, end = spiral.StartProgressive + 30;
                road.GenerateHAlignmentObjects(new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, road, false), start, end);
                CPGraphClothoid drawn = road.LayerCollection.Layers.Cast<CPLayer>().SelectMany(l => l.ObjectCollection.Cast<CPGraphObject>()).OfType<CPGraphClothoid>().Single();
                List<CPDrawablePoint> points = drawn.PopulateDrawableCollection(null, false).OfType<CPDrawablePoint>().ToList();
                CPPoint3D first = h.Curves.CalculateStake(start).Position, last = h.Curves.CalculateStake(end).Position;
                Assert.True(Math.Abs(points[0].X - first.X) < 0.01 && Math.Abs(points[0].Y - first.Y) < 0.01, spiral.CurveType + " starts at " + points[0]);
                Assert.True(Math.Abs(points.Last().X - last.X) < 0.01 && Math.Abs(points.Last().Y - last.Y) < 0.01, spiral.CurveType + " ends at " + points.Last());
            }
        }

        [Fact]
        public void TheAlignmentBandDrawsAClockwiseCompoundCurveOnOneSide()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPHAlignment h = road.HAlignment;
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(0, 0, 0), h));
            h.Phis.Add(new CPPhiRoundedSpiral(PihType.CompoundRounded, new CPPoint3D(400, 0, 0), h, "V1") { Radius = 300, Radius2 = 150, A = 150, A2 = 100, Ai = 120, CentralAngle = new TortaTix.General.CPAngle(0.3) });
            h.Phis.Add(new CPPhiPoint(new CPPoint3D(400, -400, 0), h));
            string err = "";
            Assert.True(h.Phis.CalculateCurves(0, ref err), err);
            Assert.Contains(h.Curves.Cast<CPCurveH>(), c => c.CurveType == CurveHType.MiddleSpiral && c.CurveSense == CurveHSense.Right);
            CPStakeout stakeout = new CPStakeout(h);
            h.Stakeouts.Add(stakeout);
            Assert.True(stakeout.CalculateStakes(double.PositiveInfinity, double.PositiveInfinity, 20, ref err), err);
            CPVAlignment v = new CPVAlignment(stakeout, "V", "");
            stakeout.VerticalAlignCollection.Add(v);
            v.LeftOrSinglePivs.Add(new CPPivPoint(0, 100, v));
            v.LeftOrSinglePivs.Add(new CPPivPoint(stakeout.GetLastStakeProgressive(), 110, v));
            Assert.True(v.LeftOrSinglePivs.Calculate(v.LeftOrSingleCurves, ref err), err);
            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            CPStyleSheetStyle sheet = (CPStyleSheetStyle)drawing.StyleCollection.GetCurrentStyle(StyleType.SheetStyle);
            Assert.NotNull(road.GenerateVerticalAlignmentObjects(new CPObjectFilter(ObjectTypeFilter.VerticalAlignment, v, false), CarriagewaySide.Left, sheet.GetSheetAttribute(0), null, null));

            // Every element turns right, so each sheet's diagram stays between the tangent level
            // and the level 3 below it.
            List<CPGraphPolyline> band = road.LayerCollection.Layers.Cast<CPLayer>().SelectMany(l => l.ObjectCollection.Cast<CPGraphObject>())
                .OfType<CPGraphPolyline>().Where(p => p.Style.Name == "Frame_marker_style Alignment").ToList();
            Assert.NotEmpty(band);
            foreach (CPGraphPolyline p in band)
                Assert.InRange(p.Polyline.Points.Max(q => q.Y) - p.Polyline.Points.Min(q => q.Y), 0, 3.000001);
        }

        [Fact]
        public void DualCarriagewayBordersFlankBothAxes()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPVAlignment v = StraightRoadProfile(road);
            road.HAlignment.DualCarriageway = true;
            road.HAlignment.LeftAxisDisplacement = 3;
            road.HAlignment.RightAxisDisplacement = 5;
            var sections = new CPSections(v, "S", "", DateTime.Now, "");

            foreach (ShowPlatform platform in new[] { ShowPlatform.Basic, ShowPlatform.Design })
            {
                road.Settings.RoadSettings.SectionSettings.Platform = platform;
                road.GenerateHAlignmentObjects(new CPObjectFilter(ObjectTypeFilter.HorizontalAlignment, road, false), 0, 200, sections);
                double width = road.Settings.RoadSettings.SectionSettings.BasicBorderWidth;
                double[] axes = road.LayerCollection.GetLayer("Axis", road.Guid).ObjectCollection.Cast<CPGraphPolyline>().Select(l => l.Polyline.Points[0].Y).ToArray();
                double[] borders = road.LayerCollection.GetLayer("Border", road.Guid).ObjectCollection.Cast<CPGraphPolyline>().Select(l => l.Polyline.Points[0].Y).ToArray();
                Assert.Equal(2, axes.Length);
                Assert.Equal(4, borders.Length);
                foreach (double y in borders)
                    Assert.Contains(axes, a => Math.Abs(Math.Abs(y - a) - width) < 1e-6);
            }
        }
    }

    public class SettingsTests
    {
        [Fact]
        public void SettingsWithTheirStylesRoundTrip()
        {
            CPSettings settings = new CPSettings(null);
            settings.VolumePrecision = 2;
            settings.CreateLevel = (CreateLevelOptions)1;
            settings.DrawingSettings.ViewBackColor = Color.FromArgb(255, 10, 20, 30);
            CPStyleLine kerb = new CPStyleLine("Kerb", "", settings.DrawingSettings);
            settings.DrawingSettings.StyleCollection.Add(kerb);
            settings.DrawingSettings.StyleCollection.SetCurrentStyle(StyleType.Line, kerb);

            MemoryStream stream = new MemoryStream();
            settings.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPSettings read = new CPSettings(null);
            read.SerializeIn(new BinaryReader(stream));

            Assert.Equal(2, read.VolumePrecision);
            Assert.Equal((CreateLevelOptions)1, read.CreateLevel);
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), read.DrawingSettings.ViewBackColor.ToArgb());
            Assert.NotNull(read.DrawingSettings.StyleCollection.GetStyle(StyleType.Line, "Kerb"));
            Assert.Equal("Kerb", read.DrawingSettings.StyleCollection.GetCurrentStyle(StyleType.Line).Name);
            Assert.Equal(stream.Length, stream.Position);
        }
    }

    public class SettingsFieldsTests
    {
        [Fact]
        public void ASheetWithTheMeshOffReadsBackWithoutIt()
        {
            CPSettings settings = new CPSettings(null);
            CPAttributeSheet sheet = new CPAttributeSheet(settings.DrawingSettings) { ShowMesh = false };
            MemoryStream stream = new MemoryStream();
            sheet.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPAttributeSheet read = new CPAttributeSheet(settings.DrawingSettings);
            read.SerializeIn(new BinaryReader(stream));
            Assert.Equal(stream.Length, stream.Position);
            Assert.True(sheet.Equals(read));

            // As written before the flag was stored: version 1 and no flag at the end.
            byte[] old = stream.ToArray();
            old[0] = 1;
            Array.Resize(ref old, old.Length - 1);
            read = new CPAttributeSheet(settings.DrawingSettings);
            read.SerializeIn(new BinaryReader(new MemoryStream(old)));
            Assert.True(read.ShowMesh);
            Assert.Equal("E=", read.VerticalLabel);
        }

        [Fact]
        public void APointWithTheElevationSeparatorOffReadsBackWithoutIt()
        {
            CPSettings settings = new CPSettings(null);
            CPPointProperties point = settings.SurveyingSettings.FieldbookSettings.StationPoint;
            point.ShowSeparator = false;
            MemoryStream stream = new MemoryStream();
            point.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPPointProperties read = settings.SurveyingSettings.FieldbookSettings.AuxiliaryPoint;
            read.SerializeIn(new BinaryReader(stream), settings.DrawingSettings.SymbolCollection);
            Assert.Equal(stream.Length, stream.Position);
            Assert.False(read.ShowSeparator);

            // As written before the flag was stored: version 1 and no flag at the end.
            byte[] old = stream.ToArray();
            old[0] = 1;
            Array.Resize(ref old, old.Length - 1);
            read = new CPPointProperties(point, settings.DrawingSettings) { ShowSeparator = true, Decimals = 5 };
            read.SerializeIn(new BinaryReader(new MemoryStream(old)), settings.DrawingSettings.SymbolCollection);
            Assert.True(read.ShowSeparator);
            Assert.Equal(point.Decimals, read.Decimals);
        }
    }

    public class ColourTests
    {
        [Fact]
        public void ArgbTranslatesToTheNearestKnownColour()
        {
            CPColorTranslator translator = new CPColorTranslator();
            Assert.Equal(KnownColor.Blue, translator.FromArgb(unchecked((int)0xFF0000FF)).ToKnownColor());
            Assert.Equal(KnownColor.Red, translator.FromArgb(unchecked((int)0xFFFA0505)).ToKnownColor());
        }
    }
}
