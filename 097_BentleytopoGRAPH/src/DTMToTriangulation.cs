/*
 * Copies the triangles of one or more Civil DTMs into the triangular mesh of a new point cloud.
 * The static Convert first rejects vertex totals above MAX_VERTICES. The instance then browses
 * each DTM twice: break lines, islands and similar features feed their points into the cloud, and
 * each triangle corner is then matched back to a stored point by exact coordinates to get its
 * cloud index. The matching uses a 50 by 50 grid of buckets keyed on X and Y. verticeIndex keeps
 * every stored index in step with the order in which this class adds points to the cloud.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using Bentley.Geometry;
using Bentley.Interop.MicroStationDGN;
using Bentley.topoGRAPH.Core;
using TortaTix.PointCloud.Contours;
using Bentley.Civil.DTM;
using SysaNix;
using TortaTix.PointCloud;

#endregion

namespace Bentley.topoGRAPH
{
    public class DTMToTriangulation
    {
        /// <summary>
        /// Limit on the summed VerticesCount of all selected DTMs.
        /// </summary>
        private const int MAX_VERTICES = 100000;

        public static CPPointsCloud Convert(ITGModel model, List<Bentley.Civil.DTM.DTM> selectedDTMs)
        {
            DTMToTriangulation dtmTo = new DTMToTriangulation(model, selectedDTMs);

            #region Check point count

            int pointCount = 0;
            foreach (Bentley.Civil.DTM.DTM dtm in selectedDTMs)
                pointCount += dtm.VerticesCount;

            // Example: DTMs with 60000 and 50000 vertices sum to 110000, which is over the limit.
            // Because there is more than one DTM, the plural message is shown, and null is
            // returned without converting anything.
            if (pointCount > MAX_VERTICES)
            {
                if (selectedDTMs.Count == 1)
                    CPUserMessage.ShowError( string.Format( DTM.DTMStrings.Point_limit_exceeded,
                        pointCount, MAX_VERTICES));
                else
                    CPUserMessage.ShowError(string.Format(DTM.DTMStrings.Point_limit_exceeded_s,
                        pointCount, MAX_VERTICES));
                
                return null;
            }

            #endregion

            return dtmTo.Convert();
        }

        #region Private

        /// <summary>
        /// Pairs a normalized vertex with the cloud index it was assigned.
        /// </summary>
        private class PointIndex
        {
            public int Index { get; private set; }
            public DPoint3d Point { get; private set; }

            public PointIndex(int index, DPoint3d point)
            {
                this.Index = index;
                this.Point = point;
            }
        }

        /// <summary>
        /// Number of buckets per axis in the lookup grid built by InitVertices.
        /// </summary>
        private int dictionarySize = 50;
        private Dictionary<int, Dictionary<int, List<PointIndex>>> vertices;
        private int verticeIndex = 0;
        private ModelReference modelReference;
        private List<Bentley.Civil.DTM.DTM> selectedDTMs;

        private DTMToTriangulation(ITGModel model, List<Bentley.Civil.DTM.DTM> selectedDTMs)
        {
            this.modelReference = Utilities.GetInteropModelReference(model.GetModelReference());
            this.selectedDTMs = selectedDTMs;
        }

        private CPPointsCloud Convert()
        {
            CPPointsCloud pc = new CPPointsCloud();
            CPTriangularMesh triangleMesh = pc.TriangularMesh;

            int vertexCount = 0;
            int triangleCount = 0;
            foreach (Bentley.Civil.DTM.DTM dtm in selectedDTMs)
            {
                vertexCount += dtm.VerticesCount;
                triangleCount += dtm.TrianglesCount;
            }

            // These capacities only preallocate space from the DTM counts; the lists still grow if
            // triangle corners add more points.
            triangleMesh.PointCloud.PointsOfTheCloud.Capacity = vertexCount * 3;
            triangleMesh.Triangles.Capacity = triangleCount * 3;

            // The buckets and verticeIndex are reset before browsing, so the indices start at zero
            // and match the freshly created cloud.
            InitVertices();

            verticeIndex = 0;
            foreach (Bentley.Civil.DTM.DTM dtm in selectedDTMs)
            {
                // vertices
                DynamicFeaturesBrowsingCriteria lineStyleExtractionCriteria = new DynamicFeaturesBrowsingCriteria();
                
                DynamicFeaturesBrowsingDelegate featureBrowsingDelegateForBrowsingLines = 
                    new DynamicFeaturesBrowsingDelegate(BrowseVertices);
                dtm.BrowseDynamicFeatures(lineStyleExtractionCriteria,
                    DTMDynamicFeatureType.BreakLine |
                    DTMDynamicFeatureType.ThreeSideStandard |
                    DTMDynamicFeatureType.Island |
                    DTMDynamicFeatureType.VoidIsland,
                    featureBrowsingDelegateForBrowsingLines, triangleMesh);

                // triangles
                DynamicFeaturesBrowsingCriteria browseCriteria = new DynamicFeaturesBrowsingCriteria();

                DynamicFeaturesBrowsingDelegate browseTriangles = new DynamicFeaturesBrowsingDelegate(BrowseTriangles);

                // Triangles are browsed after the features of the same DTM, so their corners can
                // be found among the points already stored.
                dtm.BrowseDynamicFeatures(browseCriteria, DTMDynamicFeatureType.Triangle,
                        browseTriangles, triangleMesh);
            }

            return pc;
        }

        private void InitVertices()
        {
            vertices = new Dictionary<int, Dictionary<int, List<PointIndex>>>();
            // Every bucket for keys 0 to 49 on both axes is created up front, so AddVertex and
            // GetVertexIndex can index without checking for a missing key.
            for (int x = 0; x < dictionarySize; x++)
            {
                Dictionary<int, List<PointIndex>> dicAux = new Dictionary<int, List<PointIndex>>();
                vertices.Add(x, dicAux);

                for (int y = 0; y < dictionarySize; y++)
                {
                    dicAux.Add(y, new List<PointIndex>());
                }
            }
        }

        private int Key(double value)
        {
            // Buckets a raw UOR coordinate by thousands and wraps the result into 0..49. For
            // example, 123456.0 gives 123 and then 23. For -2500.0, truncation gives -2, the
            // remainder is -2, and adding 50 gives 48.
            int key = ((int)(value / 1000.0)) % dictionarySize;
            return key < 0 ? key + dictionarySize : key;
        }

        private void AddVertex(DPoint3d vertice)
        {
            // Both this method and GetVertexIndex pass coordinates through CPMath.Fix with 2, so a
            // stored point and a looked-up corner are compared in the same form.
            DPoint3d point = new DPoint3d(
                CPMath.Fix(vertice.X, 2),
                CPMath.Fix(vertice.Y, 2),
                CPMath.Fix(vertice.Z, 2));

            int x = Key(point.X);
            int y = Key(point.Y);

            // Points are appended with no duplicate check. A point shared by two features gets two
            // indices, and the lookup returns the earlier one.
            vertices[x][y].Add(new PointIndex(verticeIndex++, point));
        }

        private int GetVertexIndex(DPoint3d vertice)
        {
            DPoint3d point = new DPoint3d(
                CPMath.Fix(vertice.X, 2),
                CPMath.Fix(vertice.Y, 2),
                CPMath.Fix(vertice.Z, 2));

            int x = Key(point.X);
            int y = Key(point.Y);

            List<PointIndex> verticesXY = vertices[x][y];
            // Only the bucket for the point's X and Y keys is scanned, and all three coordinates
            // must match exactly; -1 means no match was found.
            foreach (PointIndex pointIndex in verticesXY)
            {
                if (pointIndex.Point.X == point.X)
                    if (pointIndex.Point.Y == point.Y)
                        if (pointIndex.Point.Z == point.Z)
                            return pointIndex.Index; 
            }

            return -1;
        }

        private Boolean BrowseVertices(DTMDynamicFeatureType featureType, DPoint3d[] tPoint, object oArg)
        {
            CPTriangularMesh pTriangularMesh = (CPTriangularMesh)oArg;
            int n = tPoint.Length;

            for (int i = 0; i < n; i++)
            {
                DPoint3d point = tPoint[i];

                double x = ConvertToMeter(point.X);
                double y = ConvertToMeter(point.Y);
                double z = ConvertToMeter(point.Z);

                // The cloud point is added before AddVertex, so the index AddVertex assigns equals
                // this point's position among the points this class has added.
                pTriangularMesh.PointCloud.AddPoint(x, y, z);

                AddVertex(point);
            }

            return true;
        }

        private Boolean BrowseTriangles(DTMDynamicFeatureType featureType, DPoint3d[] tPoint, object oArg)
        {
            // oArg is the mesh passed in Convert; the cast throws if it is anything else.
            CPTriangularMesh pTriangularMesh = (CPTriangularMesh)oArg;
            
            // tPoint will have 3 elements, not necessarily sorted by index order
            int index0 = GetOrAddVertexIndex(pTriangularMesh, tPoint[0]);
            int index1 = GetOrAddVertexIndex(pTriangularMesh, tPoint[1]);
            int index2 = GetOrAddVertexIndex(pTriangularMesh, tPoint[2]);

            // A corner that was not found is added to the cloud and the lookup first.
            pTriangularMesh.AddTriangle((uint)index0, (uint)index1, (uint)index2);

            return true;
        }

        private int GetOrAddVertexIndex(CPTriangularMesh pTriangularMesh, DPoint3d vertice)
        {
            int index = GetVertexIndex(vertice);
            if (index >= 0)
                return index;

            pTriangularMesh.PointCloud.AddPoint(ConvertToMeter(vertice.X),
                ConvertToMeter(vertice.Y), ConvertToMeter(vertice.Z));
            AddVertex(vertice);
            // AddVertex has just incremented verticeIndex, so the new point's index is one less
            // than its current value.
            return verticeIndex - 1;
        }

        private double ConvertToMeter(double value)
        {
            return value / modelReference.UORsPerMasterUnit;
        }
        #endregion
    }
}
