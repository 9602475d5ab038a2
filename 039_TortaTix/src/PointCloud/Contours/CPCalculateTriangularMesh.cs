using SysaNix;
using TortaTix.Point;
using System;
using System.Collections.Generic;

namespace TortaTix.PointCloud.Contours {

    /// <summary>
    /// Provides calculation methods for generating a triangular mesh from a point cloud using CGAL triangulation.
    /// This class is internal and follows a static calculation pattern.
    /// </summary>
    internal class CPCalculateTriangularMesh {
        #region Private Fields. 
        private CPTriangularMesh triangularMesh;
        private CClassCPCGAL triangulation;
        private double maxSideLength;
        private bool checkSideLength;
        #endregion

        #region Constructor.     

        /// <summary>
        /// Initializes a new instance of the <see cref="CPCalculateTriangularMesh" /> class.
        /// </summary>
        /// <param name="triangularMesh">The triangular mesh to populate.</param>
        private CPCalculateTriangularMesh(CPTriangularMesh triangularMesh) {
            this.triangularMesh = triangularMesh;
            triangulation = new CClassCPCGAL();
        }
        #endregion

        #region Public Methods.     

        /// <summary>
        /// Calcula o TIN para um conjunto de pontos informados. 
        /// </summary>
        /// <param name="triangularMesh"></param>
        /// <param name="method"></param>
        /// <param name="maxSideLength"></param>
        /// <param name="alpha"></param>
        /// <param name="neighbors"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static bool Calculate(CPTriangularMesh triangularMesh, CPCGALTriMethod method, double maxSideLength, double alpha, int neighbors, CPTriangularMeshVertexFilter filter) {
            CPCalculateTriangularMesh calculateTriangularMesh = new CPCalculateTriangularMesh(triangularMesh);
            return calculateTriangularMesh.Calculate(method, maxSideLength, alpha, neighbors, filter);
        }
        #endregion

        #region Private Methods. 

        /// <summary>
        /// Calcula o TIN para um conjunto de pontos. 
        /// </summary>
        /// <param name="method"></param>
        /// <param name="maxSideLength"></param>
        /// <param name="alpha"></param>
        /// <param name="neighbors"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        private bool Calculate(CPCGALTriMethod method, double maxSideLength, double alpha, int neighbors, CPTriangularMeshVertexFilter filter) {

            this.maxSideLength = maxSideLength;
            // Zero and positive infinity both mean the side length is not limited.
            checkSideLength = (maxSideLength != double.PositiveInfinity) && (maxSideLength != 0);
            triangulation.ClearPoints3D();
            triangulation.TriangulationMethod = method;
            // The native parameter takes a float, so alpha loses precision beyond single
            // precision.
            triangulation.SetParam(CPTriangParam.CPTRIANGPARAM_ALPHA, (float)alpha);
            triangulation.SetParam(CPTriangParam.CPTRIANGPARAM_NEIGHBORS, neighbors);

            if (filter.FilterType == VertexFilterType.None)
                AddAllPoints();
            else
                AddFilteredPoints(filter);
            CPGDSt triangulationResult = triangulation.RunTriangulation();
            if (triangulationResult == CPGDSt.OK) {
                PopulateTriangleCollection();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adiciona todos os pontos calculáveis a instãncia do CGAL 
        /// </summary>
        private void AddAllPoints() {
            // The cloud index is passed as the id, so the triangles that come back refer to
            // indices in PointCloud.
            for (uint i = 0; i < triangularMesh.PointCloud.Count; i++) {
                CPPoint3D pt = triangularMesh.PointCloud[(int)i];
                triangulation.AddPoint3D(i, pt.X, pt.Y, pt.Z);
            }
        }

        /// <summary>
        /// Adiciona porções de pontos calculáveis a instãncia do CGAL 
        /// </summary>
        private List<uint> AddFilteredPoints(CPTriangularMeshVertexFilter filter) {
            List<uint> ids = new List<uint>();
            CPPoint3D lastAdded = null;
            for (uint i = 0; i < triangularMesh.PointCloud.Count; i++) {
                CPPoint3D pt = triangularMesh.PointCloud[(int)i];
                switch (filter.FilterType) {
                    case VertexFilterType.ByPoint:
                        // Keeps every ByPoint-th point, starting with index 0. A ByPoint of 0
                        // throws DivideByZeroException.
                        if ((i % filter.ByPoint) == 0) {
                            triangulation.AddPoint3D(i, pt.X, pt.Y, pt.Z);
                        }
                        break;
                    case VertexFilterType.ByDistance:
                        if(lastAdded != null) {
                            // The distance is measured in 3D from the last point that was kept,
                            // not from every kept point. The first point is always kept.
                            double distance = lastAdded.GetDistance3D(pt);
                            if (distance < filter.ByDistance) 
                                continue;
                        }
                        triangulation.AddPoint3D(i, pt.X, pt.Y, pt.Z);
                        lastAdded = pt;
                        break;
                    case VertexFilterType.ByLimitBox:
                        // The box bounds are inclusive on all three axes.
                        if (pt.X >= filter.LimitBox.Min.X && pt.X <= filter.LimitBox.Max.X && pt.Y >= filter.LimitBox.Min.Y && pt.Y <= filter.LimitBox.Max.Y && pt.Z >= filter.LimitBox.Min.Z && pt.Z <= filter.LimitBox.Max.Z) {
                            triangulation.AddPoint3D(i, pt.X, pt.Y, pt.Z);
                        }
                        break;
                }
            }
            // The returned list is always empty.
            return ids;
        }

        /// <summary>
        /// Popula o conjunto de triângulos no objeto triangular mesh. 
        /// </summary>
        /// <returns></returns>
        private bool PopulateTriangleCollection() {
            try {
                int count = (int)triangulation.TrianglesCount;
                uint idx1;
                uint idx2;
                uint idx3;
                // Iterates until the native iterator returns any status other than CP_OK.
                CPGDSt status = triangulation.GetFirstTriangleFromIterator(out idx1, out idx2, out idx3);
                while (status == CPGDSt.OK) {
                    AddTriangle(idx1, idx2, idx3);
                    status = triangulation.GetNextTriangleFromIterator(out idx1, out idx2, out idx3);
                }
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Adiciona a referência de um triangulo ao objeto triangular mesh. 
        /// </summary>
        /// <param name="idx1">Indice do vertice P1.</param>
        /// <param name="idx2">Indice do vertice P2.</param>
        /// <param name="idx3">Indice do vertice P3.</param>
        private void AddTriangle(uint idx1, uint idx2, uint idx3) {
            CPPoint3D vertexPt1 = triangularMesh.PointCloud[(int)idx1];
            CPPoint3D vertexPt2 = triangularMesh.PointCloud[(int)idx2];
            CPPoint3D vertexPt3 = triangularMesh.PointCloud[(int)idx3];
            // Triangles rejected here are dropped from the mesh without notice. The vertices stay
            // in the cloud but may then belong to no triangle.
            if (ValidTriangle(vertexPt1, vertexPt2, vertexPt3)) {
                triangularMesh.AddTriangle(idx1, idx2, idx3);
            }
        }

        /// <summary>
        /// Valida o comprimento dos lados do triangulo. 
        /// </summary>
        /// <param name="vertexA"></param>
        /// <param name="vertexB"></param>
        /// <param name="vertexC"></param>
        /// <returns></returns>
        private bool ValidTriangle(CPPoint3D vertexA, CPPoint3D vertexB, CPPoint3D vertexC) {
            // Uses GetDistance rather than the GetDistance3D used by the distance filter. An edge
            // exactly equal to maxSideLength is kept.
            return !checkSideLength || ((vertexA.GetDistance(vertexB) <= maxSideLength) && (vertexA.GetDistance(vertexC) <= maxSideLength) && (vertexB.GetDistance(vertexC) <= maxSideLength));
        }
        #endregion

    }
}
