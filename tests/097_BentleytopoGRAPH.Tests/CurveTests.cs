using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The curve jobs as a user runs them on a new design file's project: best-fit line and circle through the selected
    /// points, curves fitted between two picked lines, spirals joining two picked circles.
    /// </summary>
    public class CurveTests
    {
        private static void NewDesignFile ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.OpenNewDesignFile ("curves.dgn");
            AppCfg.Instance.JoinPoints = false;
        }

        /// <summary>Runs the keyins and returns the elements they added to the active model.</summary>
        private static List<HostElement> Added (params string[] keyins)
        {
            int before = ModelReference.Active.Elements.Count;
            string output = TopoGraphSession.Keyins (keyins);
            Assert.DoesNotContain ("Exception", output);
            return ModelReference.Active.Elements.Skip (before).ToList ();
        }

        /// <summary>The element's points in master units.</summary>
        private static double[][] Vertices (HostElement element)
        {
            double uor = ModelReference.Active.UORsPerMasterUnit > 0 ? ModelReference.Active.UORsPerMasterUnit : 1;
            return element.Points.Select (p => new[] { p.X / uor, p.Y / uor }).ToArray ();
        }

        /// <summary>Runs the keyins while a message box they show is answered OK; returns the elements added.</summary>
        private static List<HostElement> OkToMessage (params string[] keyins)
        {
            List<HostElement> added = null;
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => added = Added (keyins));
            return added;
        }

        private static CPTGPoint Point (string name)
        {
            return CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active)).Single (p => p.NameText == name);
        }

        /// <summary>Places the named TG points (name, x, y, ...) and selects them (what they added to the model).</summary>
        private static void SelectPoints (params object[] nameXYs)
        {
            List<string> keyins = new List<string> ();
            for (int i = 0; i < nameXYs.Length; i += 3)
                keyins.Add (string.Format (System.Globalization.CultureInfo.InvariantCulture, "tg command ponto {1} {2} {0}", nameXYs[i], nameXYs[i + 1], nameXYs[i + 2]));
            SelectionSet.Clear ();
            foreach (HostElement element in Added (keyins.ToArray ()))
                SelectionSet.Add (element);
        }

        [Fact]
        public void LinearRegressionPlacesTheLeastSquaresLineOverTheSelectedPointsSpread ()
        {
            NewDesignFile ();
            // y = 2x + 1 with the points off by +1, -1, -1, +1 (balanced in sum and in slope); the line spans x 0 to 3.
            SelectPoints ("R1", 0, 2, "R2", 1, 2, "R3", 2, 4, "R4", 3, 8);
            HostElement line = Added ("tg regressionlinear").Single ();
            SelectionSet.Clear ();
            double[][] ends = Vertices (line);
            Assert.Equal (new[] { 0.0, 1.0, 3.0, 7.0 }, new[] { ends[0][0], ends[0][1], ends[1][0], ends[1][1] }.Select (v => Math.Round (v, 6)));
        }

        [Fact]
        public void CircularRegressionPlacesTheCircleThroughTheSelectedPointsAndNeedsThreeNotInLine ()
        {
            NewDesignFile ();
            SelectPoints ("C1", 10, 5, "C2", 5, 10, "C3", 0, 5, "C4", 8, 9);
            // The fitted centre and radius are shown for confirmation (OK places the circle).
            HostElement circle = OkToMessage ("tg regressioncircular").Single ();
            Assert.Equal (HostElement.ElementType.Ellipse, circle.Type);
            Assert.All (Vertices (circle), v => Assert.Equal (5, Math.Sqrt ((v[0] - 5) * (v[0] - 5) + (v[1] - 5) * (v[1] - 5)), 6));

            // Points in one line have no circle: a message, nothing placed.
            SelectPoints ("D1", 0, 0, "D2", 1, 1, "D3", 2, 2);
            Assert.Empty (OkToMessage ("tg regressioncircular"));
            SelectionSet.Clear ();
        }
        /// <summary>Two lines meeting at (100, 0) with a 45 degree deflection: west-east, then north-east.</summary>
        private static void TwoTangents ()
        {
            Assert.Equal (2, Added ("tg command linec 0 0 100 0", "tg command linec 100 0 200 100").Count);
        }

        /// <summary>Fits spirals 20 long and an arc of radius 50 between the two lines (picked on them); returns what it added.</summary>
        private static List<HostElement> FitSpiralCircleSpiral ()
        {
            List<HostElement> added = null;
            TopoGraphSession.Answer ("DlgCurveFittingSpCircSp", form =>
            {
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editInL").Value = 20.0;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editOutL").Value = 20.0;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editRadius").Value = 50.0;
                TopoGraphSession.Find<Button> (form, "buttonOk").PerformClick ();
            }, DialogResult.None, () => added = Added ("tg curvefitttingspcircsp", "xy=50,0", "xy=150,50"));
            return added;
        }

        [Fact]
        public void SpiralCircleSpiralFitsBetweenThePickedLinesWithItsPointsOnThem ()
        {
            NewDesignFile ();
            TwoTangents ();
            List<HostElement> added = FitSpiralCircleSpiral ();

            // Two spirals and the arc, with the tangent-to-spiral point on the first line at the tangent length
            // (R + p) tan(D/2) + k of spirals 20 long on a radius of 50, and the arc's ends as far from the lines' meeting.
            Assert.Equal (new[] { "BSplineCurve", "Arc", "BSplineCurve" }, added.Take (3).Select (e => e.Type.ToString ()));
            CPTGPoint ts = Point ("StrIdTS"), sc = Point ("strIdSC"), cs = Point ("strIdCS");
            Assert.Equal (0, ts.Origin.Y, 6);
            Assert.Equal (30.835, 100 - ts.Origin.X, 3);
            Assert.Equal (Distance (sc, 100, 0), Distance (cs, 100, 0), 6);
            Point ("strIdST");
        }

        private static double Distance (CPTGPoint point, double x, double y)
        {
            return Math.Sqrt ((point.Origin.X - x) * (point.Origin.X - x) + (point.Origin.Y - y) * (point.Origin.Y - y));
        }

        [Fact]
        public void SpiralCircleSpiralEndsOnTheSecondLine ()
        {
            NewDesignFile ();
            TwoTangents ();
            FitSpiralCircleSpiral ();
            CPTGPoint st = Point ("strIdST");
            Assert.Equal (st.Origin.X - 100, st.Origin.Y, 6);
            Assert.Equal (30.835, Distance (st, 100, 0), 3);
        }

        [Fact]
        public void SpiralCircleSpiralFitsAfterALineRunningDueNorthPickedJustEastOfIt ()
        {
            NewDesignFile ();
            // South-north, then north-east from (0, 100); the first pick's way to the meeting is just west of north.
            Added ("tg command linec 0 0 0 100", "tg command linec 0 100 100 200");
            TopoGraphSession.Answer ("DlgCurveFittingSpCircSp", form =>
            {
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editInL").Value = 20.0;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editOutL").Value = 20.0;
                TopoGraphSession.Find<Janus.Windows.GridEX.EditControls.NumericEditBox> (form, "editRadius").Value = 50.0;
                TopoGraphSession.Find<Button> (form, "buttonOk").PerformClick ();
            }, DialogResult.None, () => Added ("tg curvefitttingspcircsp", "xy=0.01,50", "xy=50,150"));
            CPTGPoint ts = Point ("StrIdTS");
            Assert.Equal (0, ts.Origin.X, 6);
            Assert.Equal (30.835, 100 - ts.Origin.Y, 3);
        }

        [Theory]
        [InlineData ("tg curvefitttingsp", "DlgCurveFittingSp")]
        [InlineData ("tg curvefitttingspsp", "DlgCurveFittingSpSp")]
        [InlineData ("tg curvefitttingcircspcirc", "DlgCurveFittingCircSpCirc")]
        [InlineData ("tg curvefitttingspcirccircsp", "DlgCurveFittingSpCircCircSp")]
        [InlineData ("tg curvefitttingspcircspcircsp", "DlgCurveFittingSpCircSpCircSp")]
        [InlineData ("tg curvefitttingcirccirc", "DlgCurveFittingCircCirc")]
        public void EachFittingAsksItsValuesOnceTheLinesArePickedAndACancelPlacesNothing (string keyin, string dialog)
        {
            NewDesignFile ();
            TwoTangents ();
            List<HostElement> added = null;
            TopoGraphSession.Answer (dialog, null, DialogResult.Cancel, () => added = Added (keyin, "xy=50,0", "xy=150,50"));
            Assert.Empty (added);
        }

        /// <summary>
        /// Each fitting through OK with values its dialog accepts (boxes by name, or by place on the dialogs laid out in
        /// code; angles in degrees) places its elements between the two lines: one spiral; two spirals; arc, spiral, arc;
        /// two arcs; spiral, two arcs, spiral; spiral, arc, spiral, arc, spiral.
        /// </summary>
        [Theory]
        [InlineData ("tg curvefitttingsp", "DlgCurveFittingSp", "editA=50", "BSplineCurve")]
        [InlineData ("tg curvefitttingspsp", "DlgCurveFittingSpSp", "editInA=50 editOutA=50 editMinimumRadius=10", "BSplineCurve BSplineCurve")]
        [InlineData ("tg curvefitttingcircspcirc", "DlgCurveFittingCircSpCirc", "0=60 1=100 2=20 3=80", "Arc BSplineCurve Arc")]
        [InlineData ("tg curvefitttingcirccirc", "DlgCurveFittingCircCirc", "0=100 2=20 3=50 5=25", "Arc Arc")]
        [InlineData ("tg curvefitttingspcirccircsp", "DlgCurveFittingSpCircCircSp", "editInA=50 editInR=100 editCA1=15 editOutA=50 editOutR=80", "BSplineCurve Arc Arc BSplineCurve")]
        [InlineData ("tg curvefitttingspcircspcircsp", "DlgCurveFittingSpCircSpCircSp", "editInA=50 editInR=100 editCA1=10 editIntermA=40 editOutA=50 editOutR=80", "BSplineCurve Arc BSplineCurve Arc BSplineCurve")]
        public void EachFittingPlacesItsCurvesOnOk (string keyin, string dialog, string values, string types)
        {
            NewDesignFile ();
            TwoTangents ();
            List<HostElement> added = null;
            TopoGraphSession.Answer (dialog, form =>
            {
                foreach (string value in values.Split (' '))
                {
                    string name = value.Split ('=')[0];
                    Control box = char.IsDigit (name[0]) ? form.Controls.OfType<TextBox> ().ElementAt (int.Parse (name)) : form.Controls.Find (name, true).Single ();
                    if (box is Janus.Windows.GridEX.EditControls.NumericEditBox)
                        ((Janus.Windows.GridEX.EditControls.NumericEditBox)box).Value = double.Parse (value.Split ('=')[1]);
                    else if (box is CPControls.CPAngleEditBox)
                        ((CPControls.CPAngleEditBox)box).SetValue (double.Parse (value.Split ('=')[1]) * Math.PI / 180);
                    else
                        box.Text = value.Split ('=')[1];
                }
                (form.Controls.Find ("buttonOk", true).FirstOrDefault () as IButtonControl ?? form.AcceptButton).PerformClick ();
            }, DialogResult.None, () => added = Added (keyin, "xy=50,0", "xy=150,50"));
            List<HostElement> curves = added.Where (e => e.Type.ToString () == "BSplineCurve" || e.Type.ToString () == "Arc").ToList ();
            Assert.Equal (types, string.Join (" ", curves.Select (e => e.Type.ToString ())));
            // Each curve meets the next at one of its ends.
            for (int i = 1; i < curves.Count; i++)
                Assert.Contains (new[] { curves[i - 1].Points.First (), curves[i - 1].Points.Last () }, p => new[] { curves[i].Points.First (), curves[i].Points.Last () }.Any (q => p.Distance (q) < 1e-4 * curves[i].Points.First ().Distance (curves[i].Points.Last ())));
        }

        [Fact]
        public void SpiralFromAStartPointBeginsAtThePickedPointOfTheFirstLine ()
        {
            NewDesignFile ();
            TwoTangents ();
            // A point off the first line is refused (a warning, the pick goes on); one on its extension starts the spiral.
            TopoGraphSession.Keyins ("tg command ponto 50 10 OFF", "tg command ponto -30 0 ON");
            string warned = null;
            TopoGraphSession.Answer ("MessageBoxForm", form => warned = (string)form.GetType ().GetField ("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (form), DialogResult.OK,
                () => Added ("tg curvefitttingspstart", "xy=50,0", "xy=150,50", "xy=50,10"));
            Assert.Equal ("StartPointInvalid", warned);
            Added ("xy=-30,0");
            CPTGPoint ts = Point ("StrIdTS");
            Assert.Equal (-30, ts.Origin.X, 6);
            Assert.Equal (0, ts.Origin.Y, 6);
            Point ("strIdSC");
        }

        [Theory]
        [InlineData ("tg curvecontinuitycontinuity", 45, 50, 1)]
        [InlineData ("tg curvecontinuityreverse", 200, 50, 2)]
        public void ContinuityDrawsTheSpiralsJoiningThePickedCirclesAndKeepsThePickedOne (string keyin, double x, double y, int kept)
        {
            NewDesignFile ();
            // A circle of radius 100 about the origin and one of radius 50 about (x, 0): inside it (an oval, one spiral a
            // solution), or beside it (a reverse curve, a pair of spirals a solution).
            Added ("tg command circcdc 0 0 200", string.Format (System.Globalization.CultureInfo.InvariantCulture, "tg command circcdc {0} 0 100", x));
            List<HostElement> spirals = Added (keyin, "xy=0,100", string.Format (System.Globalization.CultureInfo.InvariantCulture, "xy={0},{1}", x, y));
            Assert.True (spirals.Count > 1, spirals.Count + " spirals");
            // Picking one (on its middle vertex) keeps its solution and deletes the others.
            double[] picked = Vertices (spirals[1])[Vertices (spirals[1]).Length / 2];
            Added (string.Format (System.Globalization.CultureInfo.InvariantCulture, "xy={0},{1}", picked[0], picked[1]));
            Assert.Equal (kept, spirals.Count (e => ModelReference.Active.Elements.Contains (e)));
        }
    }
}
