/*
 * Keeps a user-drawn polyline of 3D points that acts as a 2D fence over a point cloud, plus a
 * small min/max box type. Vertices are stored untransformed; every geometric check first maps them
 * through the caller's model matrix and then compares only X and Y. The expected flow is to add
 * vertices with AddPoint (gated by CanAddPoint), confirm the closed shape with Valid, and then
 * call DeleteInside or DeleteOutside to remove cloud points by a point-in-polygon test. Both sides
 * of that test go through the same matrix, so fence and cloud are compared in one space.
 */
using System.Collections.Generic;
using SysaNix;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.General;
using System.Collections;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace TortaTix.PointCloud {
    public class CPFence : CPObject, IEnumerable<CPPoint3D> {
        /// <summary>
        /// Sole vertex store: the indexer, Count, enumeration and every transform read from it, so
        /// all of them stay in step.
        /// </summary>
        TortaTix.BasicObjects.CPPolyline polyline = new TortaTix.BasicObjects.CPPolyline();

        public bool Enabled { get; set; }

        public bool FollowCursor { get; set; }

        public CPPoint3D this[int index] { get => polyline.Points[index]; }

        public int Count => polyline.Points.Count;

        /// <summary>
        /// Starts disabled with FollowCursor on; Clear turns FollowCursor back on but leaves
        /// Enabled as it is.
        /// </summary>
        public CPFence() : base(ObjectType.Geometric, (int)RenderMode.Paint) {
            Enabled = false;
            FollowCursor = true;
            
        }

        /// <summary>
        /// W is set to 1 so the matrix's translation applies; the resulting W is dropped without
        /// division, and a new point is returned.
        /// </summary>
        private CPPoint3D TransformPoint(CPPoint3D point, Matrix4 modelMatrix) {

            var pointCoords = new Vector4((float)point.X, (float)point.Y, (float)point.Z, 1);            
            var fromPoint = Vector4.Transform(pointCoords, modelMatrix);

            return new CPPoint3D(fromPoint.X, fromPoint.Y, fromPoint.Z);
        }

        private List<CPPoint3D> TransformPoints(Matrix4 modelMatrix) {
            var changePoints = new List<CPPoint3D>();

            foreach(var point in polyline.Points) {
                changePoints.Add(TransformPoint(point, modelMatrix));
            }

            return changePoints;
        }

        /// <summary>
        /// Parametric segment test: ua is the position along A and ub along B. Example: A
        /// (0,0)-(2,2), B (0,2)-(2,0) gives denom 8, ua = ub = 0.5, crossing (1,1).
        /// </summary>
        private bool Intersec2D(CPPoint3D ptA1, CPPoint3D ptA2, CPPoint3D ptB1, CPPoint3D ptB2) {            
            double denom = ((ptB2.X - ptB1.X) * (ptA2.Y - ptA1.Y) - (ptB2.Y - ptB1.Y) * (ptA2.X - ptA1.X));

            // Parallel or collinear segments give a zero denominator and never count as crossing.
            if (denom == 0.0) return false;

            double ua = ((ptB2.X - ptB1.X) * (ptB1.Y - ptA1.Y) - (ptB2.Y - ptB1.Y) * (ptB1.X - ptA1.X)) / denom;
            double ub = ((ptA2.X - ptA1.X) * (ptB1.Y - ptA1.Y) - (ptA2.Y - ptA1.Y) * (ptB1.X - ptA1.X)) / denom;
            // Strict bounds mean touching at an endpoint is not a crossing, so neighbouring edges
            // that share a vertex pass.
            if (ua > 0.0 && ua < 1.0 && ub > 0.0 && ub < 1.0) {
                // The crossing point overwrites ptA1's X and Y; the public callers pass
                // transformed copies, so stored vertices are not changed.
                ptA1.X = (1 - ub) * ptB1.X + ub * ptB2.X;
                ptA1.Y = (1 - ub) * ptB1.Y + ub * ptB2.Y;

                return true;
            }

            return false;
        }

        private bool Intersect(CPPoint3D ptA, CPPoint3D ptB, List<CPPoint3D> points) {

            for (int i = 0; i < points.Count - 1; i++) {

                if (Intersec2D(ptA, ptB, points[i], points[i + 1])) {
                    return true;
                }            
            }

            return false;
        }
        

        /// <summary>
        /// Tests the closing edge, from the last vertex back to the first, against every edge of
        /// the open polyline; fewer than 3 vertices is never valid.
        /// </summary>
        public bool Valid(Matrix4 modelMatrix) {
            if (Count < 3)
                return false;

            var changePoints = TransformPoints(modelMatrix);

            for (int i = 0; i < changePoints.Count - 1; i++) {

                if (Intersec2D(changePoints[0], changePoints[changePoints.Count - 1], changePoints[i], changePoints[i+1])) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With fewer than 3 vertices any point is accepted; otherwise the new segment from the
        /// last vertex is checked for crossings.
        /// </summary>
        public bool CanAddPoint(CPPoint3D point, Matrix4 modelMatrix) {
            if (Count < 3)
                return true;

            var fromPoint = TransformPoint(point, modelMatrix);
            var changePoints = TransformPoints(modelMatrix);

            if (changePoints.Count > 0)
                if (changePoints[changePoints.Count - 1].X == point.X && changePoints[changePoints.Count - 1].Y == point.Y)
                    return false;

            // Stops before the final edge, which ends at the last vertex and so shares an endpoint
            // with the new segment.
            for (int i = 0; i < changePoints.Count - 2; i++) {

                if (Intersec2D(fromPoint, changePoints[changePoints.Count - 1], changePoints[i], changePoints[i + 1])) {
                    return false;
                }
            }

            return true;
        }

        public void AddPoint(CPPoint3D point) {            
            polyline.Points.Add(point);
        }

        public void RemoveLast() {

            if (Count > 0)
                polyline.Points.RemoveAt(Count - 1);
        }

        public void Clear() {
            polyline.Points.Clear();
            FollowCursor = true;
        }

        public void DeleteInside(CPPointsCloud pc, Matrix4 modelMatrix) {
            
            var changePoints = TransformPoints(modelMatrix);

            // Repeats the first vertex to close the ring; an empty fence would throw here.
            changePoints.Add(changePoints[0]);

            // Walks backwards so each RemovePointAt shifts only indices already visited.
            for (int i = pc.Count - 1; i >= 0; i--) {
                
                var point = pc[i];

                point = TransformPoint(point, modelMatrix);

                if (CPGeomUtil.Inside(point, changePoints)) {
                    pc.RemovePointAt(i);
                }
            }
        }

        public void DeleteOutside(CPPointsCloud pc, Matrix4 modelMatrix) {

            var changePoints = TransformPoints(modelMatrix);

            changePoints.Add(changePoints[0]);

            for (int i = pc.Count - 1; i >= 0; i--) {

                var point = pc[i];

                point = TransformPoint(point, modelMatrix);

                if (!CPGeomUtil.Inside(point, changePoints)) {
                    pc.RemovePointAt(i);
                }
            }
        }

        public override string ToString() {
            return "Count = " + polyline.Points.Count;
        }

        public IEnumerator<CPPoint3D> GetEnumerator() {
            foreach (var point in polyline.Points) {
                yield return point;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            foreach (var point in polyline.Points) {
                yield return point;
            }
        }
    }

    /// <summary>
    /// On starts false and Min and Max start as default points; nothing here keeps Min below Max.
    /// </summary>
    public class CPLimitBox {

        public bool On { get; set; }
        public CPPoint3D Max { get; set; }
        public CPPoint3D Min { get; set; }

        public CPLimitBox() {
            On = false;
            Max = new CPPoint3D();
            Min = new CPPoint3D();
        }
    }

}
