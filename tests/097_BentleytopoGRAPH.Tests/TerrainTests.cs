using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bentley.Civil.DTM;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.Resources.Strings;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The terrain jobs as a user runs them on a new design file's project: a terrain triangulated from the selected TG
    /// points, lines and shapes tagged as mandatory lines or breaklines by picking them, the tagged ones added to a
    /// picked terrain, and a picked shape made a terrain's boundary. The host stand-in keeps the model's elements from
    /// file to file: each test works in an area of its own (x from X0) on elements it made, the others untagged.
    /// </summary>
    public class TerrainTests
    {
        private const double Uor = 1000;
        private static int s_areas;
        private readonly double X0 = 5000 + 100 * ++s_areas;
        private ITGModel m_model;
        private long m_firstId;

        /// <summary>A new design file with four TG points at the corners of a 10 x 10 square, elevations 5 to 8.</summary>
        private void NewDesignFileWithCorners ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.OpenNewDesignFile ("terrain.dgn");
            m_model = TGApplicationBase.Instance.ModelManager.FindModel (ModelReference.Active.Name);
            m_firstId = ModelReference.Active.Elements.Select (e => e.ElementId).DefaultIfEmpty ().Max () + 1;
            // A new file has no terrain lines: those tagged in the kept elements are untagged.
            foreach (topoGRAPH_DTMLINETYPE type in new[] { topoGRAPH_DTMLINETYPE.Mandatory, topoGRAPH_DTMLINETYPE.Breakline })
                foreach (ulong id in m_model.Elements.GetDTMLines (type))
                    TGXAttribute.DeleteDTMLineType (m_model, id);
            double[][] corners = { new[] { 0.0, 0, 5 }, new[] { 10.0, 0, 6 }, new[] { 10.0, 10, 7 }, new[] { 0.0, 10, 8 } };
            TopoGraphSession.Keyins (corners.Select ((c, i) => string.Format (CultureInfo.InvariantCulture, "tg command ponto {0} {1} T{2}{3} {4}", X0 + c[0], c[1], s_areas, i, c[2])).ToArray ());
        }

        /// <summary>The keyin of a data point at x, y of the test's area.</summary>
        private string At (double x, double y)
        {
            return string.Format (CultureInfo.InvariantCulture, "xy={0},{1}", X0 + x, y);
        }

        /// <summary>TG's text keyin for a line string through the points (x, y pairs) of the test's area; its id.</summary>
        private long PlaceLine (params double[] xy)
        {
            TopoGraphSession.Keyins ("tg command linec " + string.Join (" ", xy.Select ((v, i) => (0 == i % 2 ? X0 + v : v).ToString (CultureInfo.InvariantCulture))));
            return ModelReference.Active.Elements.Last (e => e.Type == HostElement.ElementType.LINE_STRING).ElementId;
        }

        private long PlaceShape (params double[] xy)
        {
            return TopoGraphSession.PlaceShape (xy.Select ((v, i) => 0 == i % 2 ? X0 + v : v).ToArray ());
        }

        /// <summary>Selects the test's TG points (their cells), the first count of them, as the user does with the host's selection.</summary>
        private void SelectPoints (int count = 4)
        {
            foreach (HostElement cell in ModelReference.Active.Elements.Where (e => e.ElementId >= m_firstId && e.Type == HostElement.ElementType.CellHeader).Take (count).ToList ())
                SelectionSet.Add (cell);
        }

        /// <summary>The terrains of the test.</summary>
        private List<DTMElement> Terrains ()
        {
            List<DTMElement> found = new List<DTMElement> ();
            DTMElementIterator iterator = m_model.Elements.GetDTMIterator ();
            while (iterator.MoveNext ())
                if (iterator.Current.ID >= m_firstId)
                    found.Add (iterator.Current);
            return found;
        }

        private List<ulong> Tagged (topoGRAPH_DTMLINETYPE type)
        {
            return m_model.Elements.GetDTMLines (type).Where (id => (long)id >= m_firstId).ToList ();
        }

        /// <summary>The terrain's features of the type, their points (x, y, z) in master units of the test's area.</summary>
        private List<double[][]> Features (DTMElement terrain, DTMFeatureType type)
        {
            List<double[][]> found = new List<double[][]> ();
            terrain.DTM.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), type, (info, points, arg) =>
            {
                found.Add (points.Select (p => new[] { Math.Round (p.X / Uor - X0, 3), Math.Round (p.Y / Uor, 3), Math.Round (p.Z / Uor, 3) }).ToArray ());
                return true;
            }, null);
            return found;
        }

        /// <summary>The terrain's elevation (master units) under x, y of the test's area; NaN where it has no triangle.</summary>
        private double Elevation (DTMElement terrain, double x, double y)
        {
            DTMDrapedPoint draped = terrain.DTM.DrapePoint (new DPoint3d ((X0 + x) * Uor, y * Uor, 0));
            return DTMDrapedPointCode.Triangle == draped.Code ? Math.Round (draped.Coordinates.Z / Uor, 3) : double.NaN;
        }

        [Fact]
        public void TriangulateMakesAUniquelyNamedTerrainOfTheSelectedTgPoints ()
        {
            NewDesignFileWithCorners ();
            // Named the default name, else with the lowest free number after it.
            List<string> taken = new List<string> ();
            DTMElementIterator iterator = m_model.Elements.GetDTMIterator ();
            while (iterator.MoveNext ())
                taken.Add (iterator.Current.Name);
            Func<string> next = () =>
            {
                string name = GlobalStrings.DTM;
                for (int n = 1; taken.Contains (name); n++)
                    name = GlobalStrings.DTM + " " + n;
                taken.Add (name);
                return name;
            };
            string[] expected = { next (), next () };
            // With the TG points, the points of a point string the user selected.
            SelectPoints ();
            HostElement pointString = new HostElement (ModelReference.Active, HostElement.ElementType.Line_PointString);
            pointString.Points.Add (new DPoint3d ((X0 + 3) * Uor, 3 * Uor, 6 * Uor));
            pointString.Points.Add (new DPoint3d ((X0 + 7) * Uor, 6 * Uor, 7 * Uor));
            SelectionSet.Add (pointString);
            string output = TopoGraphSession.Keyins ("tg triangulate");
            Assert.DoesNotContain ("Exception", output);

            DTMElement terrain = Terrains ().Single ();
            Assert.Equal (6, terrain.DTM.VerticesCount);
            Assert.Equal (7, Elevation (terrain, 7, 6));
            Assert.Equal (new DPoint3d (X0 * Uor, 0, 5 * Uor), terrain.DTM.Range3d.Low);
            Assert.Equal (new DPoint3d ((X0 + 10) * Uor, 10 * Uor, 8 * Uor), terrain.DTM.Range3d.High);
            Assert.Empty (SelectionSet.Elements);
            // The model's drawing lists it; the next terrain takes the next free name.
            SelectPoints ();
            TopoGraphSession.Keyins ("tg triangulate");
            Assert.Equal (expected, Terrains ().Select (t => t.Name));
            Assert.Equal (expected, AppCfg.Instance.CurrentProjectDoc.GetDrawing (ModelReference.Active.ID).Dtms.Select (d => d.Name).Where (expected.Contains));

            // Fewer than three points make none.
            SelectPoints (2);
            TopoGraphSession.Keyins ("tg triangulate");
            Assert.Equal (2, Terrains ().Count);
        }

        [Fact]
        public void TriangulateTakesTheTaggedMandatoryLinesAndBreaklineShapesAsHoles ()
        {
            NewDesignFileWithCorners ();
            PlaceLine (2, 2, 8, 8);
            PlaceShape (6, 2, 8, 2, 8, 4, 6, 4);
            // Tagged by picking, not selected: the model's tags are read.
            TopoGraphSession.Keyins ("tg selectmandatorylines", At (5, 5), "tg selectbreaklines", At (7, 2));
            SelectPoints ();
            string output = TopoGraphSession.Keyins ("tg triangulate");
            Assert.DoesNotContain ("Exception", output);

            DTMElement terrain = Terrains ().Single ();
            double[][] shape = { new[] { 6.0, 2, 0 }, new[] { 8.0, 2, 0 }, new[] { 8.0, 4, 0 }, new[] { 6.0, 4, 0 }, new[] { 6.0, 2, 0 } };
            Assert.Equal (new[] { new[] { new[] { 2.0, 2, 0 }, new[] { 8.0, 8, 0 } }, shape }, Features (terrain, DTMFeatureType.Breakline));
            Assert.Equal (new[] { shape }, Features (terrain, DTMFeatureType.Hole));
            Assert.Equal (0, Elevation (terrain, 5, 5));
            Assert.True (double.IsNaN (Elevation (terrain, 7, 3)));
        }

        [Fact]
        public void PickingTagsAndUntagsLinesAsMandatoryLinesAndShapesAsBreaklines ()
        {
            NewDesignFileWithCorners ();
            long line = PlaceLine (2, 2, 8, 8);
            long shape = PlaceShape (6, 2, 8, 2, 8, 4, 6, 4);

            // A line is tagged; a shape is no mandatory line; a tagged line picked again is untagged.
            string output = TopoGraphSession.Keyins ("tg selectmandatorylines", At (5, 5), At (7, 2));
            Assert.Contains ("Prompt: Select feature", output);
            Assert.Equal (new[] { (ulong)line }, Tagged (topoGRAPH_DTMLINETYPE.Mandatory));
            TopoGraphSession.Keyins (At (5, 5));
            Assert.Empty (Tagged (topoGRAPH_DTMLINETYPE.Mandatory));
            TopoGraphSession.Keyins (At (5, 5));

            // A shape is tagged as a breakline; a line is none.
            TopoGraphSession.Keyins ("tg selectbreaklines", At (5, 5), At (7, 2));
            Assert.Equal (new[] { (ulong)shape }, Tagged (topoGRAPH_DTMLINETYPE.Breakline));
            Assert.Equal (new[] { (ulong)line }, Tagged (topoGRAPH_DTMLINETYPE.Mandatory));
        }

        [Fact]
        public void ProcessAddsTheSelectedElseAllTaggedLinesDrapedToThePickedTerrainAndShapesAsHoles ()
        {
            NewDesignFileWithCorners ();
            SelectPoints ();
            TopoGraphSession.Keyins ("tg triangulate");
            DTMElement terrain = Terrains ().Single ();
            double z1 = Elevation (terrain, 1, 2), z9 = Elevation (terrain, 9, 2);
            long first = PlaceLine (1, 2, 9, 2);
            TopoGraphSession.Keyins (string.Format (CultureInfo.InvariantCulture, "tg command splinec {0} 8 {1} 9 {2} 9 {3} 8", X0 + 1, X0 + 3, X0 + 7, X0 + 9));
            PlaceShape (4, 4, 6, 4, 6, 6, 4, 6);
            TopoGraphSession.Keyins ("tg selectmandatorylines", At (5, 2), At (3, 9), "tg selectbreaklines", At (5, 4));
            Assert.Equal (2, Tagged (topoGRAPH_DTMLINETYPE.Mandatory).Count);

            // One tagged line selected: only it goes in, its vertices without elevation take the terrain's.
            SelectionSet.Add (HostElement.FromElementId (first));
            string output = TopoGraphSession.Keyins ("tg processmandatorylines", At (10, 10));
            Assert.DoesNotContain ("Exception", output);
            terrain = Terrains ().Single ();
            Assert.Equal (new[] { new[] { new[] { 1, 2, z1 }, new[] { 9, 2, z9 } } }, Features (terrain, DTMFeatureType.Breakline));

            // None selected: every tagged one goes in, a curve as 20 points along it; shapes as breaklines and holes.
            SelectionSet.Clear ();
            output = TopoGraphSession.Keyins ("tg processmandatorylines", At (10, 10), "tg processbreaklines", At (10, 10));
            Assert.DoesNotContain ("Exception", output);
            terrain = Terrains ().Single ();
            List<double[][]> breaklines = Features (terrain, DTMFeatureType.Breakline);
            Assert.Equal (new[] { 2, 2, 20, 5 }, breaklines.Select (b => b.Length));
            Assert.Equal (new[] { 1.0, 8, 9, 8 }, breaklines[2][0].Take (2).Concat (breaklines[2][19].Take (2)));
            Assert.Single (Features (terrain, DTMFeatureType.Hole));
            Assert.True (double.IsNaN (Elevation (terrain, 5, 5)));
            Assert.False (double.IsNaN (Elevation (terrain, 2, 5)));
        }

        [Fact]
        public void ProcessBoundaryMakesThePickedShapeTheHullOfThePickedTerrain ()
        {
            NewDesignFileWithCorners ();
            SelectPoints ();
            TopoGraphSession.Keyins ("tg triangulate");
            PlaceShape (2, 2, 8, 2, 8, 8, 2, 8);

            // The shape first: a terrain picked first is refused.
            string output = TopoGraphSession.Keyins ("tg processboundary", At (10, 10), At (5, 2));
            Assert.Contains ("Prompt: Select DTM element", output);
            Assert.False (double.IsNaN (Elevation (Terrains ().Single (), 1, 1)));
            output = TopoGraphSession.Keyins (At (10, 10));
            Assert.DoesNotContain ("Exception", output);

            DTMElement terrain = Terrains ().Single ();
            Assert.Equal (new[] { 2.0, 2 }, Features (terrain, DTMFeatureType.DrapeHull).Single ()[0].Take (2));
            Assert.True (double.IsNaN (Elevation (terrain, 1, 1)));
            Assert.False (double.IsNaN (Elevation (terrain, 5, 5)));
        }

        [Fact]
        public void ProcessBoundaryKeepsTheTerrainsHeightsAlongTheShape ()
        {
            NewDesignFileWithCorners ();
            SelectPoints ();
            TopoGraphSession.Keyins ("tg triangulate");
            // The shape is drawn at elevation 0, below the terrain.
            PlaceShape (2, 2, 8, 2, 8, 8, 2, 8);
            double[][] along = { new[] { 5.0, 2 }, new[] { 2.0, 2 }, new[] { 8.0, 8 }, new[] { 5.0, 8 } };
            double[] before = along.Select (p => Elevation (Terrains ().Single (), p[0], p[1])).ToArray ();
            TopoGraphSession.Keyins ("tg processboundary", At (5, 2), At (10, 10), At (10, 10));
            Assert.Equal (before, along.Select (p => Elevation (Terrains ().Single (), p[0], p[1])));
        }
    }
}
