using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using CPEngineControl.OpenGL;
using OpenTK.Graphics.OpenGL;
using TortaTix.Point;

namespace CPEngineControl.Tests
{
    /// <summary>
    /// One UI thread for every test: the viewers share the master's GL context, which is current on one
    /// thread. The program's start (InitializeOpenGlControl) runs once on it.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            BlockingCollection<Action> actions = queue;
            var thread = new Thread(() =>
            {
                CPOpenGLControl.InitializeOpenGlControl();
                foreach (Action a in actions.GetConsumingEnumerable()) a();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }

            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }
    }

    /// <summary>A graphic object as 040 hands it to the viewer: a guid, its points' extent and its values.</summary>
    internal sealed class Shape : IGraphicObject
    {
        private readonly List<CPPoint3D> points = new List<CPPoint3D>();

        public Shape(params double[] xyz)
        {
            for (int i = 0; i < xyz.Length; i += 3)
            {
                this.points.Add(new CPPoint3D(xyz[i], xyz[i + 1], xyz[i + 2]));
            }
        }

        public string GuidStr { get; } = Guid.NewGuid().ToString();
        public bool Visible => true;
        public bool Selected => false;
        public bool IsSelectable => true;
        public bool SelectedAux => false;
        public bool NeedReload { get; set; }
        public bool CanMove => true;
        public CPPoint3D PtMax { get; private set; }
        public CPPoint3D PtMin { get; private set; }
        public IGraphicObject Owner { get; set; }
        public CPPoint3D PtOrigin { get; set; }
        public Dictionary<GraphicValueType, object> Values { get; } = new Dictionary<GraphicValueType, object>();

        public void CalculateMaxMin()
        {
            this.PtMax = new CPPoint3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
            this.PtMin = new CPPoint3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
            foreach (CPPoint3D p in this.points)
            {
                this.PtMax = new CPPoint3D(Math.Max(this.PtMax.X, p.X), Math.Max(this.PtMax.Y, p.Y), Math.Max(this.PtMax.Z, p.Z));
                this.PtMin = new CPPoint3D(Math.Min(this.PtMin.X, p.X), Math.Min(this.PtMin.Y, p.Y), Math.Min(this.PtMin.Z, p.Z));
            }
        }

        public object GetValue(GraphicValueType valueType)
        {
            object value;
            return this.Values.TryGetValue(valueType, out value) ? value : null;
        }

        /// <summary>Begin, colour, one vertex sequence of its points, End: how 040 emits a line.</summary>
        public void Emit(CPDrawableCollection d, Color color, DrawableType sequence, DrawableType sequenceEnd)
        {
            d.AddDrawableFormat(DrawableType.Begin, this);
            d.AddDrawableFormat(DrawableType.SetColor, color);
            d.AddDrawable(sequence);
            foreach (CPPoint3D p in this.points)
            {
                d.AddDrawablePoint(p.X, p.Y, p.Z);
            }

            d.AddDrawable(sequenceEnd);
            d.AddDrawable(DrawableType.End);
        }
    }

    /// <summary>
    /// The viewer docked in a form as 097 docks it, with the mouse and keys a user gives it.
    /// </summary>
    internal sealed class Viewer : CPOpenGLControl
    {
        public readonly Form Form;

        public Viewer(CPOpenGLControl shareWith = null, bool axes = false)
            : base(new CPOpenGLConfig { ShowAxes = axes, ShowArcBall = axes }, Color.Cyan, Color.Black, Color.Magenta, true, shareWith, true)
        {
            this.Dock = DockStyle.Fill;
            this.Form = new Form { ClientSize = new Size(200, 200), StartPosition = FormStartPosition.Manual };
            this.Form.Controls.Add(this);
            this.Form.Show();
            Application.DoEvents();
        }

        /// <summary>Loads the handler's display list, bounds it, fits and paints twice as the view's paint does.</summary>
        public void Show(Action<CPDrawableCollection> fill)
        {
            this.LoadDrawables += (o, e) => Document(e.Drawables, fill);
            this.CalculateVectors();
            this.Refit();
        }

        /// <summary>The document's list as 040 starts it: its translation point, here the origin, then its objects.</summary>
        public static void Document(CPDrawableCollection d, Action<CPDrawableCollection> fill)
        {
            d.AddDrawableFormat(DrawableType.SetTranslationPoint, new CPPoint3D(0, 0, 0));
            fill(d);
        }

        public void Refit()
        {
            this.MaxMin(new CPPoint3D(0, 0, 0));
            this.FitToScreen();
            this.Render();
            this.Render();
        }

        /// <summary>The window pixel (top-left origin) where a model point shows.</summary>
        public Point PixelOf(double x, double y, double z)
        {
            OpenTK.Vector3 s = this.Project(x, y, z);
            return new Point((int)Math.Round(s.X), this.Height - (int)Math.Round(s.Y));
        }

        /// <summary>The frame just rendered (top-left origin). Mesa's software GL keeps it in the back buffer after the swap.</summary>
        public Color[,] Frame()
        {
            var raw = new byte[this.Width * this.Height * 4];
            GL.ReadPixels(0, 0, this.Width, this.Height, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, raw);
            var frame = new Color[this.Width, this.Height];
            for (int y = 0; y < this.Height; y++)
            {
                for (int x = 0; x < this.Width; x++)
                {
                    int i = 4 * ((this.Height - 1 - y) * this.Width + x);
                    frame[x, y] = Color.FromArgb(raw[i], raw[i + 1], raw[i + 2]);
                }
            }

            return frame;
        }

        /// <summary>True when a pixel of the colour lies within 2 pixels of p.</summary>
        public static bool Near(Color[,] frame, Point p, Color color)
        {
            for (int x = p.X - 2; x <= p.X + 2; x++)
            {
                for (int y = p.Y - 2; y <= p.Y + 2; y++)
                {
                    if (x >= 0 && y >= 0 && x < frame.GetLength(0) && y < frame.GetLength(1) && Same(frame[x, y], color))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static int Count(Color[,] frame, Color color)
        {
            int n = 0;
            foreach (Color c in frame)
            {
                if (Same(c, color)) n++;
            }

            return n;
        }

        private static bool Same(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) < 8 && Math.Abs(a.G - b.G) < 8 && Math.Abs(a.B - b.B) < 8;
        }

        public void LeftClick(Point p)
        {
            this.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        public void Hover(Point p)
        {
            this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        public void Wheel(int delta)
        {
            this.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 100, 100, delta));
        }

        public void Key(Keys keys)
        {
            this.OnKeyDown(new KeyEventArgs(keys));
        }

        public void Close()
        {
            this.Form.Close();
            this.Form.Dispose();
            Application.DoEvents();
        }
    }
}
