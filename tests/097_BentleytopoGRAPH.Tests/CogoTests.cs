using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The COGO jobs as a user runs them on a new design file's project: the TG COMMAND text keyins (points by name or
    /// coordinates, ranges like P1 - P3, a status warning for bad input) and the locate, divide and placement commands.
    /// </summary>
    public class CogoTests
    {
        /// <summary>Opens a new design file (its project gets the default drawing) with the point symbols' cell list.</summary>
        private static void NewDesignFile ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            // As at the host's start, the design file's default model exists (and is the active one) before the project.
            Assert.NotNull (ModelReference.Active);
            TopoGraphSession.OpenNewDesignFile ("cogo.dgn");
        }

        private static IList<CPTGPoint> Points
        {
            get { return CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active)); }
        }

        private static void AssertPoint (string name, double x, double y)
        {
            CPTGPoint point = Points.Single (p => p.NameText == name);
            Assert.Equal (x, point.Origin.X, 6);
            Assert.Equal (y, point.Origin.Y, 6);
        }

        /// <summary>The element's points in master units.</summary>
        private static double[][] Vertices (HostElement element)
        {
            double uor = ModelReference.Active.UORsPerMasterUnit > 0 ? ModelReference.Active.UORsPerMasterUnit : 1;
            return element.Points.Select (p => new[] { Math.Round (p.X / uor, 6), Math.Round (p.Y / uor, 6) }).ToArray ();
        }

        /// <summary>Runs the keyins and returns the elements they added to the active model.</summary>
        private static List<HostElement> Added (out string output, params string[] keyins)
        {
            int before = ModelReference.Active.Elements.Count;
            output = TopoGraphSession.Keyins (keyins);
            return ModelReference.Active.Elements.Skip (before).ToList ();
        }

        [Fact]
        public void TextCommandsPlaceNamedPointsAndJoinARangeOfThem ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 P1", "tg command ponto 10 0 P2 0 corner stake", "tg command ponto 10 10 P3");
            Assert.DoesNotContain ("Error", output);
            AssertPoint ("P1", 0, 0);
            AssertPoint ("P2", 10, 0);
            AssertPoint ("P3", 10, 10);
            Assert.Equal ("corner stake", Points.Single (p => p.NameText == "P2").DescriptionText);

            // A range runs up or down between its bounds; names are found whatever their case.
            HostElement line = Added (out output, "tg command line P1 - P3").Single ();
            Assert.Equal (HostElement.ElementType.LINE_STRING, line.Type);
            Assert.Equal (new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 10.0, 10 } }, Vertices (line));
            line = Added (out output, "tg command line p3 - p1").Single ();
            Assert.Equal (new[] { new[] { 10.0, 10 }, new[] { 10.0, 0 }, new[] { 0.0, 0 } }, Vertices (line));

            // Two points are a circle's diameter; by coordinates the third value of CIRCCDC is a diameter too.
            HostElement circle = Added (out output, "tg command circ2pc 0 0 4 0").Single ();
            Assert.Equal (HostElement.ElementType.Ellipse, circle.Type);
            Assert.All (Vertices (circle), v => Assert.Equal (2, Math.Sqrt ((v[0] - 2) * (v[0] - 2) + v[1] * v[1]), 6));
            circle = Added (out output, "tg command circcdc 5 5 6").Single ();
            Assert.All (Vertices (circle), v => Assert.Equal (3, Math.Sqrt ((v[0] - 5) * (v[0] - 5) + (v[1] - 5) * (v[1] - 5)), 6));
        }

        [Fact]
        public void BadInputShowsAWarningAndPlacesNothing ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 B1", "tg command ponto 10 0 B2");

            var cases = new[]
            {
                new { Keyin = "tg command ponto 5 5 B1", Warning = "InvalidPointName" },           // a name the model has
                new { Keyin = "tg command ponto x 5 P7", Warning = "InvalidCoordinate" },
                new { Keyin = "tg command line B1 B9", Warning = "InvalidPointName" },            // an unknown name
                new { Keyin = "tg command line - B2", Warning = "InvalidRangeFormat" },          // a range without its first bound
                new { Keyin = "tg command line A - B2", Warning = "InvalidRangeBounds" },        // a bound without a number
                new { Keyin = "tg command linec 0 0 1", Warning = "InvalidCoordinateNumber" },   // an odd number of values
                new { Keyin = "tg command arciccc 0 0 10 0 25", Warning = "InvalidArcRange" },    // a chord over the diameter
                new { Keyin = "tg command circ3pc 0 0 1 1 2 2", Warning = "InvalidCircleRange" }, // three points in a row
                new { Keyin = "tg command circ2p B1", Warning = "InvalidCoordinateNumber" },
            };
            foreach (var c in cases)
            {
                List<HostElement> added = Added (out output, c.Keyin);
                Assert.True (output.Contains ("Warning: " + c.Warning), c.Keyin + ": " + output);
                Assert.True (0 == added.Count, c.Keyin + " placed an element");
            }
        }

        [Fact]
        public void LocbahAndLoacpazPlaceAPointByAngleAndDistance ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 A1", "tg command ponto 10 0 A2");
            // An azimuth (clockwise from north) and a distance from A1; then, from A2, an angle turned from the
            // direction back to A1 (west) and a distance.
            Added (out output, "tg command loacpaz A1 90 5 A8", "tg command locbah A1 A2 90 5 A9");
            Assert.DoesNotContain ("Warning", output);
            AssertPoint ("A8", 5, 0);
            AssertPoint ("A9", 10, 5);
        }

        [Fact (Skip = "The host stand-in hands data points and Interop element points over in units of resolution (xy= multiplies by UorPerMaster), where the COM API gives master units: the points land UorPerMaster times too far")]
        public void BindPlacesNumberedPointsAtTheVerticesOfTheLocatedElement ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = false;
            string output;
            Added (out output, "tg command linec 100 0 110 0 110 10");
            // The dialog proposes the next number; the user gives 500.
            output = TopoGraphSession.AnswerDialog ("DlgBind", form =>
            {
                form.Controls.Find ("editInitial", true).Single ().Text = "500";
                form.ValidateChildren ();
                ((System.Windows.Forms.Button)form.Controls.Find ("buttonOk", true).Single ()).PerformClick ();
            }, System.Windows.Forms.DialogResult.OK, "tg bind", "xy=105,0");
            Assert.DoesNotContain ("Exception", output);
            AssertPoint ("500", 100, 0);
            AssertPoint ("501", 110, 0);
            AssertPoint ("502", 110, 10);
        }

        [Fact (Skip = "The host stand-in hands data points and Interop element points over in units of resolution (xy= multiplies by UorPerMaster), where the COM API gives master units: the points land UorPerMaster times too far")]
        public void PointPlacesATgPointWhereTheUserClicks ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = false;
            // The point dialog proposes the position clicked; the user names it.
            string output = TopoGraphSession.AnswerDialog ("DlgInsertPoint", form =>
            {
                form.Controls.OfType<System.Windows.Forms.TextBox> ().First ().Text = "T9";
                form.Controls.OfType<System.Windows.Forms.Button> ().Single (b => b.Text == "OK").PerformClick ();
            }, System.Windows.Forms.DialogResult.OK, "tg point", "xy=20,30");
            Assert.DoesNotContain ("Exception", output);
            AssertPoint ("T9", 20, 30);
        }
    }
}
