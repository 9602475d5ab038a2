using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Geometry;
using Bentley.Geometry.VU;
using Xunit;

namespace GeometryVU.Tests
{
    public class BoolOpTests
    {
        private static List<DPoint3d> Square (double x0, double y0, double size)
        {
            return new List<DPoint3d> { new DPoint3d (x0, y0), new DPoint3d (x0 + size, y0), new DPoint3d (x0 + size, y0 + size), new DPoint3d (x0, y0 + size) };
        }

        /// <summary>(outer area, hole areas) of each result face, as a caller reads them.</summary>
        private static List<double[]> ResultFaces (Graph graph)
        {
            List<double[]> faces = new List<double[]> ();
            foreach (NodePair pair in SimpleBoolOps.FacesWithHoles (graph))
            {
                double area = SimpleBoolOps.BoundaryLoopArea (graph, pair.NodeB);
                if (pair.NodeA == pair.NodeB)
                    faces.Add (new[] { area });
                else
                    faces[faces.Count - 1] = faces[faces.Count - 1].Concat (new[] { area }).ToArray ();
            }
            return faces;
        }

        [Theory]
        [InlineData (BoolOp.Union, 28.0)]
        [InlineData (BoolOp.Intersect, 4.0)]
        [InlineData (BoolOp.Minus, 12.0)]
        public void OverlappingSquaresGiveOneResultFace (BoolOp op, double area)
        {
            Graph graph = Graph.CreateGraph ();
            SimpleBoolOps.BinaryBoolOp (graph, Square (0, 0, 4), Square (2, 2, 4), op, true);
            List<double[]> faces = ResultFaces (graph);
            Assert.Single (faces);
            Assert.Equal (new[] { area }, faces[0].Select (a => System.Math.Round (a, 9)));
            Graph.Free (graph);
        }

        [Fact]
        public void InnerSquareCutFromOuterIsAHoleAndDisjointIntersectionIsEmpty ()
        {
            Graph graph = Graph.CreateGraph ();
            SimpleBoolOps.BinaryBoolOp (graph, Square (0, 0, 10), Square (3, 3, 2), BoolOp.Minus, true);
            List<double[]> faces = ResultFaces (graph);
            Assert.Single (faces);
            Assert.Equal (new[] { 100.0, -4.0 }, faces[0].Select (a => System.Math.Round (a, 9)));

            SimpleBoolOps.BinaryBoolOp (graph, Square (0, 0, 1), Square (5, 5, 1), BoolOp.Intersect, true);
            Assert.Empty (ResultFaces (graph));
            Graph.Free (graph);
        }

        [Fact]
        public void RepeatedCleanedUpOperationsOnOneGraphKeepTheirResult ()
        {
            Graph graph = Graph.CreateGraph ();
            for (int i = 0; i < 20; i++)
                SimpleBoolOps.BinaryBoolOp (graph, Square (0, 0, 4), Square (2, 2, 4), BoolOp.Union, true);
            Assert.Equal (new[] { 28.0 }, ResultFaces (graph).Single ().Select (a => System.Math.Round (a, 9)));
            Graph.Free (graph);
        }

        [Fact]
        public void AChainOfDanglingEdgesIsRemovedWhole ()
        {
            Graph graph = Graph.CreateGraph ();
            Builder.CreateRectangle (graph, new DPoint3d (0, 0), new DPoint3d (4, 2), Mask.BOUNDARY_EDGE, Mask.EXTERIOR_EDGE);
            Builder.CreateLineString (graph, new List<DPoint3d> { new DPoint3d (4, 2), new DPoint3d (6, 4), new DPoint3d (8, 6) }, Mask.BOUNDARY_EDGE, Mask.BOUNDARY_EDGE);
            graph.Merge ();
            graph.RemoveDanglingEdges ();
            Assert.Equal (8, graph.CountTotalNodes ());
            Graph.Free (graph);
        }

        [Fact]
        public void BuilderRectangleIsDumpedFaceByFace ()
        {
            Graph graph = Graph.CreateGraph ();
            Node node = Builder.CreateRectangle (graph, new DPoint3d (0, 0), new DPoint3d (3, 2), Mask.BOUNDARY_EDGE, Mask.EXTERIOR_EDGE);
            Assert.Equal (6.0, System.Math.Abs (graph.FaceArea (node)));
            Assert.Equal (8, graph.CountTotalNodes ());
            StringWriter text = new StringWriter ();
            new GraphWriter (text).ShowAll (graph, "rectangle");
            Assert.Contains ("rectangle", text.ToString ());
            Graph.Free (graph);
        }
    }
}
