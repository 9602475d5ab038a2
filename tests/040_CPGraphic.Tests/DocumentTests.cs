using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CPEngineControl.Drawable;
using CPEngineControl.OpenGL;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Document.Structure;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.Layer;
using CPGraphic.Style;
using OpenTK.Graphics.OpenGL;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Surveying.Coordinates;
using CPEngineControl;
using TortaTix.Surveying.Leveling;
using Xunit;

namespace CPGraphic.Tests
{
    public class ProjectTreeTests
    {
        // As 097's CPProjectControl creates each kind of document when the project asks for one.
        private static void Create(object o, CreateGraphDocEventArgs e)
        {
            CPProjectDoc p = (CPProjectDoc)o;
            switch (e.GraphDocType)
            {
                case GraphDocType.Base: e.GraphDoc = new CPGraphDoc(p, e.Name, e.Description, p.Settings, GraphDocType.Base, "", 0L, true, true); break;
                case GraphDocType.PointsCloud: e.GraphDoc = new CPGraphDocPointsCloud(p, e.Name, e.Description, p.Settings); break;
                case GraphDocType.Roads: e.GraphDoc = new CPGraphDocRoad(p, p.Settings, e.Name, e.Description); break;
                case GraphDocType.Earthworks: e.GraphDoc = new CPGraphDocEarthworks(p, p.Settings, e.Name, e.Description); break;
                case GraphDocType.SurveyingFieldBook: e.GraphDoc = new CPGraphDocSurveyFieldBook(p, p.Settings, e.Name, e.Description); break;
                case GraphDocType.Topographic: e.GraphDoc = new CPGraphDocTopographic(p, e.Name, e.Description, p.Settings); break;
                case GraphDocType.UTM: e.GraphDoc = new CPGraphDocUTM(p, e.Name, e.Description, p.Settings); break;
                case GraphDocType.Cartesian: e.GraphDoc = new CPGraphDocCartesian(p, e.Name, e.Description, p.Settings); break;
                case GraphDocType.Geodetic: e.GraphDoc = new CPGraphDocGeodetic(p, e.Name, e.Description, p.Settings); break;
                case GraphDocType.Leveling: e.GraphDoc = new CPGraphDocLeveling(p, e.Name, e.Description, p.Settings); break;
            }
        }

        [Fact]
        public void EveryKindOfDocumentJoinsTheTreeAndItsListSurvivesTheFile()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            project.CreateNewGraphDoc += Create;
            var added = new List<string>();
            project.ItemAdded += (o, e) => added.Add(e.DocInfo.Name);
            int id = 1;
            // The kinds 040 makes documents of; the members after Leveling are kinds 097 only compares with.
            foreach (GraphDocType type in Enum.GetValues(typeof(GraphDocType)).Cast<GraphDocType>().Where(t => t <= GraphDocType.Leveling))
            {
                CPGraphDoc doc = project.CreateGraphDoc(type, type.ToString(), "");
                Assert.Equal(type, doc.GraphDocType);
                doc.GraphDocFileID = id++;
                project.AddItem(project.Content.Guid, doc);
            }
            Assert.Equal(10, added.Count);
            Assert.Equal(10, project.Content.Items.Count);

            CPDocumentInfo road = project.Content.Items[DocInfoType.Roads].Values.Single();
            project.RenameItem(road.Guid, "Main road");
            Assert.Equal("Main road", project.Content.Find(road.Guid).Name);
            Assert.Throws<Exception>(() => project.AddItem(project.Content.Guid, new CPStyleLine("x", "", project.Settings.DrawingSettings)));

            Dictionary<int, DocInfoType> list = CPProjectDoc.ReadGraphDocInfo(project.SaveGraphDocInfo());
            Assert.Equal(DocInfoType.Drawing, list[(int)GraphDocType.Base]);
            Assert.Equal(DocInfoType.Leveling, list[(int)GraphDocType.Leveling]);

            project.Remove(road.Guid);
            Assert.Null(project.Content.Find(road.Guid));
            Assert.Equal(9, CPProjectDoc.ReadGraphDocInfo(project.SaveGraphDocInfo()).Count);
        }
    }

    public class EarthworksLevelingLotPlanTests
    {
        [Fact]
        public void EarthworksLevelingAndLotPlanComeBackFromMemory()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            var earth = new CPGraphDocEarthworks(project, project.Settings, "E1", "cut");
            var readEarth = new CPGraphDocEarthworks(project, project.Settings, "", "");
            readEarth.LoadFromMemory(earth.SaveToMemory());
            Assert.Equal("E1", readEarth.Name);
            Assert.Single(readEarth.HAlignment.Stakeouts);

            var leveling = new CPGraphDocLeveling(project, "L1", "", project.Settings);
            leveling.Points.Add(new CPLevelingPoint { Station = "A", SightedPoint = "B", Z = 100.5 });
            var readLeveling = new CPGraphDocLeveling(project, "", "", project.Settings);
            readLeveling.LoadFromMemory(leveling.SaveToMemory());
            Assert.Equal(100.5, readLeveling.Points[0].Z);

            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            drawing.LotPlans.Add(new CPLotPlan(drawing, "Lots", "") { Tract = "T7" });
            CPGraphDoc read = new CPGraphDoc(project, "", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            read.LoadFromMemory(drawing.SaveToMemory());
            Assert.Equal("T7", read.LotPlans.Single().Tract);
        }
    }

    public class DrawingTests
    {
        [Fact]
        public void ObjectsStylesLinksAndMergeOfADrawing()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDoc drawing = new CPGraphDoc(project, "Plan", "", project.Settings, GraphDocType.Base, "", 0L, true, true);
            project.DefaultDrawingDoc = drawing;
            CPLayer kerbs = drawing.CreateNewLayer("Kerbs", "", drawing.Guid, Color.Red, 1);
            Assert.Same(kerbs, drawing.CreateNewLayer("Kerbs", "other", drawing.Guid, Color.Blue, 2));
            drawing.LayerCollection.CurrentLayer = kerbs;
            CPGraphPolyline line = new CPGraphPolyline(null, drawing.CurrentStyleCollection[StyleType.Line],
                new CPPoint3D(-5, 2, 1), new CPPoint3D(10, 5, 3), false);
            drawing.AddGraphObject(line);
            Assert.Same(line, drawing.FindGraphObject(line.Guid));
            Assert.Null(drawing.FindGraphObject(Guid.NewGuid()));
            drawing.GetDrawableCollection(new CPObjectFilter(ObjectTypeFilter.All, drawing), false);
            drawing.MaxMin();
            Assert.Equal(new[] { -5.0, 2, 1, 10, 5, 3 }, new[] { drawing.PtMin.X, drawing.PtMin.Y, drawing.PtMin.Z, drawing.PtMax.X, drawing.PtMax.Y, drawing.PtMax.Z });

            CPStyleLabel label = drawing.GetLabelStyle("Names", new CPTextProperties());
            Assert.Same(label, drawing.GetLabelStyle("Names", new CPTextProperties()));
            Assert.Same(label, drawing.StyleCollection.GetCurrentStyle(StyleType.Label));

            CPGraphDocTopographic topo = new CPGraphDocTopographic(project, "Topo", "", project.Settings);
            Assert.False(drawing.CreateGraphDocLink(topo, null));
            Assert.True(drawing.CreateGraphDocLink(topo, new CPObjectFilter(ObjectTypeFilter.All, topo)));
            Assert.Single(drawing.GraphDocLinkCollection);

            CPGraphDocPointsCloud cloud = new CPGraphDocPointsCloud(project, "Cloud", "", project.Settings);
            topo.CoordinatePoints.Add(new CPCoordinate("A", "", new CPPoint3D(1, 1, 1)));
            topo.CoordinatePoints.Add(new CPCoordinate("B", "", new CPPoint3D(2, 1, 1)));
            Assert.True(cloud.ImportCoordinates(topo));
            Assert.True(drawing.CreateGraphDocLink(cloud, new CPObjectFilter(ObjectTypeFilter.All, cloud)));
            Assert.True(drawing.MergeGraphDoc(cloud, null));
            Assert.Equal(2, drawing.LayerCollection.GetLayer("PointsCloudPixels", drawing.Guid).ObjectCollection.Count);
            Assert.Single(drawing.GraphDocLinkCollection);
        }
    }

    public class GraphObjectTests
    {
        [Fact]
        public void ObjectsOfSeveralKindsSerializeBackAndListTheirDrawablesAndBlips()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            CPLayer layer = drawing.LayerCollection.CurrentLayer;
            CPGraphPolyline line = new CPGraphPolyline(layer, drawing.CurrentStyleCollection[StyleType.Line], new CPPoint3D(0, 0, 0), new CPPoint3D(10, 0, 0), true);
            new CPGraphPhi(layer, drawing.CurrentStyleCollection[StyleType.Line], new CPPhiPoint(new CPPoint3D(5, 6, 0), null), 0, 1, true);
            new CPGraphPoint(layer, drawing.CurrentStyleCollection[StyleType.Point], new CPPoint3D(3, 4, 5), "P1", "tree", true);
            new CPGraphLabel(layer, drawing.CurrentStyleCollection[StyleType.Label], new CPPoint3D(1, 1, 0), "Hello", true);

            CPObjectFilter all = new CPObjectFilter(ObjectTypeFilter.All, drawing);
            CPDrawableCollection drawables = line.PopulateDrawableCollection(all, false);
            Assert.Equal(DrawableType.Begin, drawables.Cast<CPDrawable>().First().DrawableType);
            List<CPBlip> blips = line.GetBlips(all);
            Assert.Contains(blips, b => b.X == 10 && b.Y == 0);

            MemoryStream stream = new MemoryStream();
            layer.ObjectCollection.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPGraphObjCollection read = new CPGraphObjCollection(null);
            read.SerializeIn(new BinaryReader(stream), layer);
            Assert.Equal(stream.Length, stream.Position);
            Assert.Equal(new[] { GraphType.Line, GraphType.PIH, GraphType.Point, GraphType.Label }, read.Cast<CPGraphObject>().Select(g => g.GraphType).ToArray());
            Assert.Equal(6, read[1].PtOrigin.Y);
            Assert.Equal("P1", ((CPGraphPoint)read.Find(new CPPoint3D(3, 4, 5))).Name);
        }

        [Fact]
        public void AChildPutInABlockLeavesTheLayerItWasOn()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            CPLayer blocks = drawing.LayerCollection.CurrentLayer;
            CPLayer kerbs = drawing.CreateNewLayer("Kerbs", "", drawing.Guid, Color.Red, 1);
            CPStyle lineStyle = drawing.CurrentStyleCollection[StyleType.Line];
            CPGraphPolyline line = new CPGraphPolyline(kerbs, lineStyle, new CPPoint3D(0, 0, 0), new CPPoint3D(10, 0, 0), true);
            new CPGraphBlock(blocks, null, new CPPoint3D(0, 0, 0)).AddGraphObj(line);
            Assert.DoesNotContain(line, kerbs.ObjectCollection);
            Assert.Same(blocks, line.Layer);

            CPGraphPolyline kerb = new CPGraphPolyline(kerbs, lineStyle, new CPPoint3D(0, 5, 0), new CPPoint3D(10, 5, 0), true);
            Assert.Equal(CPStatus.OK, new CPGraphBlock(null, null, new CPPoint3D(0, 0, 0)).AddGraphObj(kerb));
            Assert.DoesNotContain(kerb, kerbs.ObjectCollection);
        }

        [Fact]
        public void ABlockTurnedOnceDrawsItsChildrenTurnedOnce()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            CPGraphBlock block = new CPGraphBlock(drawing.LayerCollection.CurrentLayer, null, new CPPoint3D(0, 0, 0));
            block.AddGraphObj(new CPGraphPolyline(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line], new CPPoint3D(0, 0, 0), new CPPoint3D(10, 0, 0), true));
            block.RotateObject(Math.PI / 2, new CPPoint3D(0, 0, 0));
            List<CPDrawablePoint> points = block.PopulateDrawableCollection(null, false).OfType<CPDrawablePoint>().ToList();
            Assert.Contains(points, p => Math.Abs(p.X) < 1e-6 && Math.Abs(p.Y - 10) < 1e-6);
            Assert.DoesNotContain(points, p => p.X < -1e-6);
        }

        [Fact]
        public void AHatchWithNoDistanceStillDrawsItsBorder()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            var square = new System.Collections.ObjectModel.Collection<CPPoint3D> { new CPPoint3D(0, 0, 0), new CPPoint3D(10, 0, 0), new CPPoint3D(10, 10, 0), new CPPoint3D(0, 10, 0), new CPPoint3D(0, 0, 0) };
            CPGraphCrosshatch hatch = new CPGraphCrosshatch(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Crosshatch], square, true);
            hatch.Distance = 0;
            var draw = System.Threading.Tasks.Task.Run(() => hatch.PopulateDrawableCollection(null, false));
            Assert.True(draw.Wait(5000), "the hatch is still being drawn");
            Assert.Contains(draw.Result.Cast<CPDrawable>(), d => d.DrawableType == DrawableType.Point);
        }

        [Fact]
        public void AScaledEllipseGrowsAboutTheOrigin()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            CPGraphEllipse ellipse = new CPGraphEllipse(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line], new CPPoint3D(1, 0, 0), 2, 1, 0, true);
            ellipse.ScaleObject(2, new CPPoint3D(0, 0, 0));
            List<CPDrawablePoint> points = ellipse.PopulateDrawableCollection(null, false).OfType<CPDrawablePoint>().ToList();
            Assert.Equal(6, points.Max(p => p.X), 6);
            Assert.Equal(2, points.Max(p => p.Y), 6);
        }

        [Fact]
        public void ASingleClosedPolylineIsAClosedSequence()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            TortaTix.BasicObjects.CPPolyline square = new TortaTix.BasicObjects.CPPolyline();
            foreach (CPPoint3D p in new[] { new CPPoint3D(0, 0, 0), new CPPoint3D(10, 0, 0), new CPPoint3D(10, 10, 0), new CPPoint3D(0, 0, 0) })
                square.Points.Add(p);
            CPGraphObjCollection one = new CPGraphObjCollection(null);
            one.Add(new CPGraphPolyline(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line], square, PolylineType.Polyline, false));
            Assert.True(one.SequenceIsClosed(1e-6));
            Assert.Equal(4, one.GetPoint3DList(1e-6).Count);
        }

        [Fact]
        public void LayersWithNoCurrentLayerReadBackWholeFromTheStream()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            drawing.LayerCollection.CurrentLayer = null;

            MemoryStream stream = new MemoryStream();
            drawing.LayerCollection.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPLayerCollection read = new CPLayerCollection(drawing);
            read.SerializeIn(new BinaryReader(stream));
            Assert.Equal(stream.Length, stream.Position);
            Assert.Equal(drawing.LayerCollection.Layers.Count, read.Layers.Count);
            Assert.Null(read.CurrentLayer);
        }
    }

    public class RoadProfileTests
    {
        [Fact]
        public void TemplatePointsBecomeProfilePolylinesThatWidenTheExtents()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGraphDocRoad road = new CPGraphDocRoad(project, project.Settings, "R1", "");
            CPLayer layer = road.CreateNewLayer("Template", "", road.Guid, Color.White, 1);
            CPPoint2D last = new CPPoint2D(0, 10, GeometricType.Undefined);
            var template = new List<CPTemplateObject>();
            foreach (double[] d in new[] { new[] { 3, -0.1 }, new[] { 2, -1.0 } })
            {
                CPTemplatePoint point = new CPTemplatePoint { Dx = d[0], Dy = d[1], Number = template.Count };
                point.CalculatePoints(-1, ref last);
                template.Add(point);
            }

            double minX = 0, minZ = 100, maxX = 0, maxZ = 0;
            var points = new List<CPSectionProfilePoint>();
            List<CPGraphPolyline> profile = road.CreateProjectProfile(layer, template, ref minX, ref minZ, ref maxX, ref maxZ, points);
            Assert.Equal(2, profile.Count);
            Assert.Equal(new[] { -5.0, 8.9, 0, 10 }, new[] { minX, Math.Round(minZ, 6), maxX, maxZ });
            Assert.Equal(4, points.Count);
            Assert.Same(profile[0].Style, profile[1].Style);
            Assert.Same(profile[0].Style, road.StyleCollection.GetCurrentStyle(StyleType.Line));
        }
    }

    public class LayoutTests
    {
        [Fact]
        public void GridAndViewLayoutsRoundTrip()
        {
            CPGridStructure grid = new CPGridStructure("Stations");
            grid.Columns.Add(new CPColumnGridCfg { Key = "Name", Position = 2, Visible = false, Width = 80 });
            CPViewStructure view = new CPViewStructure();
            view.Size = new Size(300, 200);
            view.GridStructures.Add(grid);
            view.EngineConfig.PixelSize = 4;

            MemoryStream stream = new MemoryStream();
            view.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            CPViewStructure read = new CPViewStructure();
            read.SerializeIn(new BinaryReader(stream));

            Assert.Equal(new Size(300, 200), read.Size);
            Assert.Equal(4, read.EngineConfig.PixelSize);
            CPColumnGridCfg column = read.GridStructures.Single().Columns.Single();
            Assert.Equal("Stations", read.GridStructures[0].TableName);
            Assert.Equal(new object[] { "Name", 2, false, 80 }, new object[] { column.Key, column.Position, column.Visible, column.Width });
        }
    }

    public class DisplayListInTheEngineTests
    {
        [Fact]
        public void TheEngineDrawsTheDrawingsLine()
        {
            Exception error = null;
            Color line = Color.Empty, empty = Color.Empty;
            var thread = new Thread(() =>
            {
                try
                {
                    CPOpenGLControl.InitializeOpenGlControl();
                    CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
                    new CPGraphPolyline(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line],
                        new CPPoint3D(0, 50, 0), new CPPoint3D(100, 50, 0), true);
                    // As 097's CPGraphView wires a view to its drawing.
                    var engine = new CPOpenGLControl(new CPOpenGLConfig { ShowAxes = false, ShowArcBall = false }, Color.Cyan, Color.Black, Color.Magenta, true, null, true);
                    engine.Dock = DockStyle.Fill;
                    engine.Filter = new CPObjectFilter(ObjectTypeFilter.All, drawing);
                    engine.LoadDrawables += (o, e) => e.Drawables = drawing.GetDrawableCollection(e.ObjectFilter, false);
                    var form = new Form { ClientSize = new Size(200, 200), StartPosition = FormStartPosition.Manual };
                    form.Controls.Add(engine);
                    form.Show();
                    Application.DoEvents();
                    engine.CalculateVectors();
                    engine.MaxMin(new CPPoint3D(0, 0, 0));
                    engine.FitToScreen();
                    engine.Render();
                    engine.Render();
                    // The drawing's first point became its translation: the engine works in translated coordinates.
                    CPPoint3D t = drawing.PtTranslation;
                    OpenTK.Vector3 mid = engine.Project(50 - t.X, 50 - t.Y, 0), far = engine.Project(50 - t.X, 70 - t.Y, 0);
                    line = Pixel((int)mid.X, (int)mid.Y);
                    empty = Pixel((int)far.X, (int)far.Y);
                    form.Close();
                    form.Dispose();
                }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Null(error);
            Assert.Equal(Color.Black.ToArgb(), empty.ToArgb());
            Assert.NotEqual(Color.Black.ToArgb(), line.ToArgb());
        }

        private static Color Pixel(int x, int y)
        {
            var raw = new byte[4];
            GL.ReadPixels(x, y, 1, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, raw);
            return Color.FromArgb(raw[0], raw[1], raw[2]);
        }
    }
}
