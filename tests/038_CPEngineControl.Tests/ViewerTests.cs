using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CPEngineControl.Drawable;
using CPEngineControl.Events;
using CPEngineControl.Interfaces;
using CPEngineControl.OpenGL;
using SysaNix;
using TortaTix.Point;
using Xunit;

namespace CPEngineControl.Tests
{
    /// <summary>
    /// The viewer's jobs as 097's views call them, in a form under Xvfb with Mesa's software GL. The scene:
    /// a red line (10,10)-(90,90) drawn as one strip and a green pair (10,90)-(90,10).
    /// </summary>
    public class ViewerTests
    {
        private static readonly Shape Red = new Shape(10, 10, 0, 90, 90, 0);
        private static readonly Shape Green = new Shape(10, 90, 0, 90, 10, 0);

        private static void Scene(CPDrawableCollection d)
        {
            Red.Emit(d, Color.Red, DrawableType.Continuous, DrawableType.ContinuousEnd);
            Green.Emit(d, Color.Lime, DrawableType.Pair, DrawableType.PairEnd);
        }

        private static void WithScene(Action<Viewer> job, Action<CPDrawableCollection> more = null)
        {
            Ui.Run(() =>
            {
                var v = new Viewer();
                try
                {
                    v.Show(d => { Scene(d); if (more != null) more(d); });
                    job(v);
                }
                finally
                {
                    v.Close();
                }
            });
        }

        [Fact]
        public void StartTheViewer_ShowsAfterInitialization_AndRefusesWithoutIt()
        {
            Ui.Run(() =>
            {
                var v = new Viewer();
                Assert.True(v.GlLoaded);
                Assert.Equal(CPEngineType.OpenGL, v.EngineType);
                v.Close();

                FieldInfo master = typeof(CPOpenGLControl).GetField("OpenGLControlMaster", BindingFlags.Static | BindingFlags.NonPublic);
                object saved = master.GetValue(null);
                master.SetValue(null, null);
                try
                {
                    var e = Assert.Throws<Exception>(() => new CPOpenGLControl(new CPOpenGLConfig(), Color.Cyan, Color.Black, Color.Magenta, true));
                    Assert.Equal("Call CPOpenGLControl.InitializeOpenGlControl() method from your main", e.Message);
                }
                finally
                {
                    master.SetValue(null, saved);
                }
            });
        }

        [Fact]
        public void DrawADisplayList_ShowsEachObjectInItsColour()
        {
            WithScene(v =>
            {
                Color[,] frame = v.Frame();
                Assert.True(Viewer.Near(frame, v.PixelOf(30, 30, 0), Color.Red));
                Assert.True(Viewer.Near(frame, v.PixelOf(30, 70, 0), Color.Lime));
                Assert.False(Viewer.Near(frame, v.PixelOf(30, 50, 0), Color.Red));
            });
        }

        [Fact]
        public void Navigate_FitsTheBoundsAndReportsViewChanges()
        {
            WithScene(v =>
            {
                int changes = 0;
                v.ProjectionViewChanged += (o, e) => changes++;

                // Fitted: the whole extent lies inside the window.
                foreach (Point p in new[] { v.PixelOf(10, 10, 0), v.PixelOf(90, 90, 0) })
                {
                    Assert.InRange(p.X, 0, v.Width);
                    Assert.InRange(p.Y, 0, v.Height);
                }

                float distance = (v.Camera.Origin - v.Camera.Position).Length;
                v.ZoomIn();
                Assert.True((v.Camera.Origin - v.Camera.Position).Length < distance);
                v.ZoomOut();

                float fov = v.Camera.Fov;
                v.Wheel(120);
                Assert.True(v.Camera.Fov < fov);
                v.Wheel(-120);

                // A window around the red line's lower end brings it to the centre.
                Point corner = v.PixelOf(30, 30, 0);
                v.ZoomWindow(new Point(corner.X - 10, corner.Y - 10), new Point(corner.X + 10, corner.Y + 10));
                v.Render();
                Point centred = v.PixelOf(30, 30, 0);
                Assert.InRange(centred.X, 95, 105);
                Assert.InRange(centred.Y, 95, 105);

                v.PointOfView = CPPointOfView.Front;
                Assert.Equal(1, changes);
                v.SetProjectionType(CPProjectionType.Perspective);
                Assert.Equal(2, changes);
                v.Key(Keys.Left | Keys.Control);
                Assert.Equal(CPPointOfView.Free, v.PointOfView);
                Assert.Equal(3, changes);

                v.SetCamera(new CPPoint3D(50, 50, 0), new CPPoint3D(50, 50, 300), new CPPoint3D(0, 1, 0), 100, 100, 300);
                v.FitToScreen();
                v.Render();
                Assert.True(Viewer.Near(v.Frame(), v.PixelOf(30, 30, 0), Color.Red));
            });
        }

        [Fact]
        public void ScreenToModel_APixelGivesItsModelPointAndBack()
        {
            WithScene(v =>
            {
                Point pixel = v.PixelOf(70, 70, 0);
                CPPoint3D model = v.Get2Dto3D(pixel.X, pixel.Y);
                Assert.Equal(70, model.X, 0);
                Assert.Equal(70, model.Y, 0);
                Assert.Equal(0, model.Z, 1);

                OpenTK.Vector3 screen = v.Project(model.X, model.Y, model.Z);
                CPPoint3D back = v.UnProject(screen);
                Assert.Equal(model.X, back.X, 2);
                Assert.Equal(model.Y, back.Y, 2);
            });
        }

        [Fact]
        public void PickAndSnap_AClickSelectsTheObjectAndBlipsAnswerTheMouse()
        {
            WithScene(v =>
            {
                var selected = new List<IGraphicObject>();
                int snaps = 0;
                v.ObjectSelected += (o, e) => e.SelectedObjects.ForEach(s => selected.Add(s.GraphicObject));
                v.SnapSelection += (o, e) => snaps++;
                v.LeftClick(v.PixelOf(30, 70, 0));
                Assert.Equal(new IGraphicObject[] { Green }, selected);
                Assert.Equal(1, snaps);

                CPBlip hovered = null, clicked = null;
                v.MouseOverBlip += (o, e) => hovered = e.Blip;
                v.BlipClicked += (o, e) => clicked = e.Blip;
                var blip = new CPBlip(Red, 50, 50, 0, CPBlipType.MiddlePoint);
                v.AddBlip(blip);
                v.Render();
                Point at = v.PixelOf(50, 50, 0);
                v.Hover(at);
                Assert.Same(blip, hovered);
                v.Hover(new Point(5, 5));
                Assert.Null(hovered);
                v.LeftClick(at);
                Assert.Same(blip, clicked);

                v.RemoveBlips(Red);
                clicked = null;
                selected.Clear();
                v.LeftClick(at);
                Assert.Null(clicked);
                Assert.Equal(2, selected.Count);
            });
        }

        [Fact]
        public void PickOnAMesh_RaisesTheEdgeAndTheVertex()
        {
            var mesh = new Shape(10, 10, 0, 90, 10, 0, 50, 90, 0);
            mesh.Values[GraphicValueType.TriangleEdges] = new List<uint> { 0, 1, 1, 2, 2, 0 };
            Ui.Run(() =>
            {
                var v = new Viewer();
                try
                {
                    v.Show(d =>
                    {
                        d.AddDrawableFormat(DrawableType.Begin, mesh);
                        d.AddDrawableDoubleArray(new CPMultiList<double> { 10, 10, 0, 90, 10, 0, 50, 90, 0 });
                        d.AddDrawableTriangleArray(new CPMultiList<uint> { 0, 1, 2 });
                        d.AddDrawable(DrawableType.End);
                    });
                    TriangleEdgeSelectedEventArgs edge = null, vertex = null;
                    v.TriangleEdgeSelected += (o, e) => edge = e;
                    v.TriangleVertexSelected += (o, e) => vertex = e;

                    v.SelectingEdges = true;
                    v.LeftClick(v.PixelOf(50, 10, 0));
                    Assert.Same(mesh, edge.GraphicObject);
                    Assert.Equal(new uint[] { 0, 1 }, new[] { edge.V1, edge.V2 });

                    v.SelectingEdges = false;
                    v.SelectingVertices = true;
                    v.PixelSize = 5;
                    v.LeftClick(v.PixelOf(90, 10, 0));
                    Assert.Same(mesh, vertex.GraphicObject);
                    Assert.Equal(1u, vertex.V1);
                }
                finally
                {
                    v.Close();
                }
            });
        }

        [Fact]
        public void RubberBand_TemporaryLinesFollowTheCursor()
        {
            WithScene(v =>
            {
                v.ClearTemporaryList();
                v.AddTemporaryList(new CPPoint3D(20, 50, 0), true, true);
                v.AddPointTemporaryList(new CPPoint3D(20, 50, 0));
                v.CursorPosition = new CPPoint3D(80, 50, 0);
                v.Render();
                Assert.True(Viewer.Near(v.Frame(), v.PixelOf(60, 50, 0), Color.Magenta));

                v.CursorPosition = new CPPoint3D(20, 80, 0);
                v.Render();
                Color[,] frame = v.Frame();
                Assert.False(Viewer.Near(frame, v.PixelOf(60, 50, 0), Color.Magenta));
                Assert.True(Viewer.Near(frame, v.PixelOf(20, 70, 0), Color.Magenta));

                v.AddPointTemporaryList(new CPPoint3D(30, 50, 0));
                v.MoveTemporaryList(new CPPoint3D(0, 10, 0));
                v.RotateTemporaryList(Math.PI / 2);
                CPPoint3D turned = v.TemporaryList[0].Points[1];
                Assert.Equal(20, turned.X, 6);
                Assert.Equal(70, turned.Y, 6);

                v.ClearTemporaryList();
                v.Render();
                Assert.Equal(0, Viewer.Count(v.Frame(), Color.Magenta));

                v.Hover(new Point(20, 20));
                v.EnableRubberWindow();
                v.Hover(new Point(120, 150));
                v.Render();
                Assert.True(Viewer.Near(v.Frame(), new Point(70, 150), Color.Green));
                v.DisableRubberWindow();
                v.Render();
                Assert.False(Viewer.Near(v.Frame(), new Point(70, 150), Color.Green));
            });
        }

        [Fact]
        public void PointCloudTinLimitBoxAndFence_AreShownAndTheBoxHasHandles()
        {
            var cloud = new Shape(0, 0, 0, 100, 0, 0, 100, 100, 0, 0, 100, 0);
            cloud.Values[GraphicValueType.MeshVisible] = true;
            cloud.Values[GraphicValueType.PointCloudColorArray] = Color.Blue;
            Ui.Run(() =>
            {
                var v = new Viewer();
                try
                {
                    v.Show(d =>
                    {
                        d.AddDrawableFormat(DrawableType.Begin, cloud);
                        d.AddDrawableDoubleArray(new CPMultiList<double> { 0, 0, 0, 100, 0, 0, 100, 100, 0, 0, 100, 0 });
                        d.AddDrawableTriangleArray(new CPMultiList<uint> { 0, 1, 2, 0, 2, 3 });
                        d.AddDrawable(DrawableType.End);
                    });
                    Assert.True(Viewer.Near(v.Frame(), v.PixelOf(50, 0, 0), Color.Blue));

                    v.Fence.AddPoint(new CPPoint3D(20, 20, 0));
                    v.Fence.AddPoint(new CPPoint3D(80, 20, 0));
                    v.Fence.Enabled = true;
                    v.LimitBoxOn = true;
                    Assert.True(v.LimitBox.On);
                    Assert.Equal(100, v.LimitBox.Max.X, 6);
                    v.Render();
                    Assert.True(Viewer.Near(v.Frame(), v.PixelOf(50, 20, 0), Color.Yellow));

                    CPBlip handle = null;
                    v.MouseOverBlip += (o, e) => handle = e.Blip;
                    v.Hover(v.PixelOf(100, 100, 0));
                    Assert.NotNull(handle);
                    Assert.StartsWith("LimitBox", handle.BlipType.ToString());
                }
                finally
                {
                    v.Close();
                }
            });
        }

        [Fact]
        public void AxesArcballTextAndSymbols_AreDrawn()
        {
            Ui.Run(() =>
            {
                var v = new Viewer(null, true);
                try
                {
                    v.LoadDrawables += (o, e) => Viewer.Document(e.Drawables, d =>
                    {
                        Scene(d);
                        var mark = new Shape(50, 20, 0);
                        d.AddDrawableFormat(DrawableType.Begin, mark);
                        d.AddDrawableMark(50, 20, 0, "12", Color.White, 2, Color.Yellow, new Font(FontFamily.GenericSansSerif, 12), true);
                        d.AddDrawableSymbol("box", 80, 50, 0, 5, 0);
                        d.AddDrawable(DrawableType.End);
                    });
                    var square = new List<CPPoint3D> { new CPPoint3D(-1, -1, 0), new CPPoint3D(1, -1, 0), new CPPoint3D(1, 1, 0), new CPPoint3D(-1, 1, 0), new CPPoint3D(-1, -1, 0) };
                    v.InsertSymbol("box", new List<List<CPPoint3D>>(), new List<List<CPPoint3D>> { square });
                    v.CalculateVectors();
                    v.Refit();
                    Color[,] frame = v.Frame();

                    // The axes sit in the lower-left 150 pixel corner: red X, green Y, blue Z.
                    Assert.True(Viewer.Count(frame, Color.Blue) > 0);
                    Assert.True(Viewer.Count(frame, Color.FromArgb(102, 102, 102)) > 0);
                    Assert.True(Viewer.Count(frame, Color.Yellow) > 0);
                    Assert.True(Viewer.Near(frame, v.PixelOf(85, 50, 0), Color.White));
                }
                finally
                {
                    v.Close();
                }
            });
        }

        [Fact]
        public void SharedViews_ASecondViewShowsTheFirstOnesObjectsAndBlips()
        {
            WithScene(first =>
            {
                var second = new Viewer(first);
                try
                {
                    first.AddBlip(new CPBlip(Red, 50, 50, 0, CPBlipType.Center));
                    second.LoadDrawables += (o, e) => Viewer.Document(e.Drawables, Scene);
                    second.FitToScreen();
                    second.Render();
                    second.Render();
                    Color[,] frame = second.Frame();
                    Assert.True(Viewer.Near(frame, second.PixelOf(30, 70, 0), Color.Lime));
                    Assert.True(Viewer.Near(frame, second.PixelOf(50, 50, 0), Color.Red));
                    Assert.Equal(first.MaxPoint, second.MaxPoint);
                }
                finally
                {
                    second.Close();
                }
            });
        }

        [Fact]
        public void AMalformedDisplayList_IsRefusedWithItsReason()
        {
            Ui.Run(() =>
            {
                var v = new Viewer();
                try
                {
                    Action<CPDrawableCollection> fill = null;
                    v.LoadDrawables += (o, e) => fill(e.Drawables);

                    fill = d => d.AddDrawableFormat(DrawableType.SetColor, Color.Red);
                    Assert.Equal("Missing Begin drawable. glObject is null", Assert.Throws<Exception>(() => v.CalculateVectors()).Message);

                    fill = d => { d.AddDrawableFormat(DrawableType.Begin, Red); d.AddDrawable(DrawableType.Pair); d.AddDrawable(DrawableType.ContinuousEnd); };
                    Assert.Equal("Existing vertices are not the same type of this format drawable.", Assert.Throws<Exception>(() => v.CalculateVectors()).Message);

                    fill = d => { d.AddDrawableFormat(DrawableType.Begin, Red); d.AddDrawable(DrawableType.Pair); d.AddDrawable(DrawableType.End); };
                    Assert.Equal("Missing End sequence drawable.", Assert.Throws<Exception>(() => v.CalculateVectors()).Message);

                    fill = d => { d.AddDrawableFormat(DrawableType.Begin, Red); d.AddDrawable(DrawableType.Pair); d.AddDrawableDoubleArray(new CPMultiList<double>()); };
                    Assert.Equal("VertexArray cannot be mixed with vertex sequence", Assert.Throws<Exception>(() => v.CalculateVectors()).Message);
                }
                finally
                {
                    v.Close();
                }
            });
        }
    }

    public class DrawableRulesTests
    {
        [Fact]
        public void TheAxesArrows_BaseCentresFaceDown()
        {
            // The axes gizmo builds its cylinder and cone with the base centre at the origin.
            object axes = Activator.CreateInstance(typeof(CPOpenGLControl).Assembly.GetType("CPEngineControl.OpenGL.CPAxesGL"), new object[] { true });
            foreach (string solid in new[] { "cylinder", "cone" })
            {
                object shape = axes.GetType().GetField(solid, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(axes);
                object baseCentre = ((Array)shape.GetType().GetProperty("Vertices").GetValue(shape)).GetValue(0);
                Assert.Equal(-OpenTK.Vector3.UnitZ, (OpenTK.Vector3)baseCentre.GetType().GetField("Normal").GetValue(baseCentre));
            }
        }

        [Fact]
        public void TheCollection_RefusesInvalidItemsAndMovesOnlyPoints()
        {
            var d = new CPDrawableCollection();
            Assert.Equal(CPStatus.Invalid_parameter, d.AddDrawablePoint(double.PositiveInfinity, 0));
            Assert.Empty(d);
            Assert.Throws<ArgumentOutOfRangeException>(() => d.AddDrawableFormat(DrawableType.Pair));
            Assert.Throws<ArgumentException>(() => d.AddPointCloudTranslation(0, double.PositiveInfinity, 0));

            d.AddDrawableSymbol("s", 1, 1, 1, 1, 0);
            d.AddDrawablePoint(1, 2, 3);
            d.Scale(2);
            d.Translate(1, 1, 1);
            double x, y, z;
            Assert.True(d.GetFirstPoint(out x, out y, out z));
            Assert.Equal(new[] { 1.0, 1, 1 }, new[] { x, y, z });
            var p = (CPDrawablePoint)d[1];
            Assert.Equal(new[] { 3.0, 5, 7 }, new[] { p.X, p.Y, p.Z });
        }

        [Fact]
        public void TheViewSettings_ScaleTheShorterAxisAndRoundTrip()
        {
            var config = new CPOpenGLConfig(2000, 1000, CPPointOfView.Front, CPProjectionType.Perspective);
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { config.ScaleFactorX, config.ScaleFactorY });
            Assert.Equal(new[] { 1000.0, 1000.0 }, new[] { new CPOpenGLConfig(-1, 0, CPPointOfView.Top, CPProjectionType.Orthogonal).ScaleX, new CPOpenGLConfig(-1, 0, CPPointOfView.Top, CPProjectionType.Orthogonal).ScaleY });

            var stream = new MemoryStream();
            config.PixelSize = 4;
            config.SerializeOut(new BinaryWriter(stream));
            stream.Position = 0;
            var read = new CPOpenGLConfig();
            read.SerializeIn(new BinaryReader(stream));
            Assert.Equal(CPPointOfView.Front, read.PointOfView);
            Assert.Equal(CPProjectionType.Perspective, read.ProjectionType);
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { read.ScaleFactorX, read.ScaleFactorY });
            Assert.Equal(4, read.PixelSize);
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
