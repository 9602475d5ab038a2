/*
 * Fills a rectangular grid of elevations from a triangulated point cloud, working in a frame
 * rotated by the mesh azimuth. The static Calculate seeds every node with positive infinity, then
 * the instance rotates the cloud points and grid origin, finds the grid nodes inside or on an edge
 * of each triangle (Idgrid), and writes an elevation for each such node. With Bivariate
 * interpolation it first gathers each point's neighbours (Idvzvr) and estimates first and second
 * partial derivatives there (Idpder), then evaluates a per-triangle bivariate polynomial of degree
 * five (Idsfft, Idptip, CalcCoefInt); otherwise it interpolates linearly on each triangle's plane
 * or edge (Idlinr). The steps share state through fields, so they must run in that order on one
 * instance. Any exception fails the whole calculation and empties the grid.
 */
using SysaNix;
using TortaTix.Point;
using System;
using System.Collections.Generic;

namespace TortaTix.PointCloud.Contours {

    /// <summary>
    /// Provides calculation methods for generating a rectangular mesh from a point cloud.
    /// This class is internal and is used through its static Calculate method.
    /// </summary>
    internal class CPCalculateRectangularMesh {

        #region Private Fields. 
        /// <summary>
        /// Coefficients of the local polynomial sum of pij * u^i * v^j (i + j &lt;= 5) for the
        /// triangle whose index is cached in itpv; CalcCoefInt writes them and Idptip reads them.
        /// </summary>
        private double p00;
        private double p01;
        private double p02;
        private double p03;
        private double p04;
        private double p05;
        private double p10;
        private double p11;
        private double p12;
        private double p13;
        private double p14;
        private double p20;
        private double p21;
        private double p22;
        private double p23;
        private double p30;
        private double p31;
        private double p32;
        private double p40;
        private double p41;
        private double p50;
        /// <summary>
        /// Affine map from offsets relative to vertex 0 into the triangle's local (u, v)
        /// coordinates: u = ap*dx + bp*dy and v = cp*dx + dp*dy. Vertex 0, 1 and 2 map to (0,0),
        /// (1,0) and (0,1).
        /// </summary>
        private double ap;
        private double bp;
        private double cp;
        private double dp;
        /// <summary>
        /// Grid origin expressed in the same rotated frame as triangleVertices, so CXi and CYi can
        /// be compared directly with rotated point coordinates.
        /// </summary>
        private double rotatedOriginX;
        private double rotatedOriginY;
        /// <summary>
        /// Index of the triangle whose coefficients are currently held in p00..p50 and ap..dp; -1
        /// means none, which forces a recomputation on the next Idptip call.
        /// </summary>
        private int itpv;
        /// <summary>
        /// Neighbour count per cloud point, in point order; entry k is the length of point k's
        /// block inside listIvz.
        /// </summary>
        private List<uint> listNvz;
        /// <summary>
        /// Flat list of neighbour point indices, one block per point laid end to end; a point's
        /// block starts at the sum of listNvz for all earlier points.
        /// </summary>
        private List<uint> listIvz;
        /// <summary>
        /// Scratch coordinates of the triangle currently being processed, shared by Idgrid,
        /// TrianglePos, Idlinr, CalcCoefInt and Idptip; each caller reloads them before use.
        /// </summary>
        private double[] verticesX = new double[3];
        private double[] verticesY = new double[3];
        private double[] verticesZ = new double[3];
        /// <summary>
        /// Five values per cloud point at offset 5*i: p and q (dz/dx, dz/dy), then r, s and t
        /// (d2z/dx2, d2z/dxdy, d2z/dy2).
        /// </summary>
        private double[] listPd;
        /// <summary>
        /// Flat row-major indices (Columns * row + column) of grid nodes strictly inside a
        /// triangle, grouped by triangle in triangle order.
        /// </summary>
        private List<int> listIgp0;
        /// <summary>
        /// Grid node indices that lie on a triangle edge or vertex; each index appears once, under
        /// the first triangle that claims it.
        /// </summary>
        private List<int> listIgp1;
        /// <summary>
        /// Two counts per triangle: entry 2*i is its number of interior nodes in listIgp0 and entry
        /// 2*i+1 its number of edge nodes in listIgp1.
        /// </summary>
        private List<int> listNgp;
        /// <summary>
        /// Rotated copies of the cloud points, indexed like the cloud so triangle vertex indices
        /// address them directly.
        /// </summary>
        private List<CPPoint3D> triangleVertices;
        /// <summary>
        /// Sine and cosine of the mesh azimuth, used for the rotation of the points and of the grid
        /// origin.
        /// </summary>
        private double cosAzimuth;
        private double sinAzimuth;
        private CPRectangularMesh rectangularMesh;
        #endregion


        #region Constructor.     
        /// <summary>
        /// Builds the rotated point list and origin once, so every later step works in the rotated
        /// frame where grid rows and columns are axis aligned.
        /// </summary>
        private CPCalculateRectangularMesh(CPRectangularMesh rectangularMesh) {
            this.rectangularMesh = rectangularMesh;
            cosAzimuth = Math.Cos(rectangularMesh.Azimuth.Radian);
            sinAzimuth = Math.Sin(rectangularMesh.Azimuth.Radian);
            int count = rectangularMesh.PointsCloud.Count;
            triangleVertices = new List<CPPoint3D>();
            for (int i = 0; i < count; i++) {
                CPPoint3D pointRotated = new CPPoint3D(rectangularMesh.PointsCloud[i]);
                double x = pointRotated.X;
                double y = pointRotated.Y;
                // Rotation with X' = x*sin + y*cos and Y' = y*sin - x*cos. With an azimuth of 90
                // degrees (sin 1, cos 0) the point (3, 4) stays (3, 4); with 0 degrees (sin 0, cos
                // 1) it becomes (4, -3).
                pointRotated.X = x * sinAzimuth + y * cosAzimuth;
                pointRotated.Y = y * sinAzimuth - x * cosAzimuth;
                triangleVertices.Add(pointRotated);
            }
            // The origin gets the same rotation as the points, so a node at column j sits at
            // rotatedOriginX + Interval * j in the same frame as the triangle vertices.
            rotatedOriginX = rectangularMesh.OriginX * sinAzimuth + rectangularMesh.OriginY * cosAzimuth;
            rotatedOriginY = rectangularMesh.OriginY * sinAzimuth - rectangularMesh.OriginX * cosAzimuth;
        }
        #endregion
        
        #region Public Methods.     

        /// <summary>
        /// Calculates the elevations for the specified rectangular. 
        /// </summary>
        /// <param name="rectangularMesh">The rectangular. </param>
        /// <returns>True if the calculation sucessed; otherwise, False. </returns>
        public static bool Calculate(CPRectangularMesh rectangularMesh) {

            // Allocates one elevation per node, row-major, before anything else runs; a mesh of 4
            // columns and 3 rows gets 12 entries.
            int numberOfPoints = rectangularMesh.Columns * rectangularMesh.Rows;
            rectangularMesh.PointElevations = new double[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++) {
                // Positive infinity marks a node that no triangle covers; nodes outside the
                // triangulation keep this value after a successful run.
                rectangularMesh.PointElevations[i] = double.PositiveInfinity;
            }

            CPCalculateRectangularMesh calculateRectangularMesh = new CPCalculateRectangularMesh(rectangularMesh);
            bool flag = calculateRectangularMesh.Calculate();
            // On failure the grid is emptied (zero columns and rows, no elevations) rather than
            // left partly filled.
            if (!flag) {
                rectangularMesh.Columns = 0;
                rectangularMesh.Rows = 0;
                rectangularMesh.PointElevations = null;
            }
            return flag;
        }
        #endregion

        #region Private Methods. 

        /// <summary>
        /// Calculate the elevations of the <see cref="CPRectangularMesh"/>. 
        /// </summary>
        /// <returns>True if the <see cref="CPRectangularMesh"/> was successfuly calculated; otherwise, False. </returns>
        private bool Calculate() {

            // The neighbour and derivative steps are needed only by the polynomial method; Idgrid
            // must run before either interpolation because both read the node lists it fills.
            try {
                listNvz = new List<uint>();
                listIvz = new List<uint>();
                listIgp0 = new List<int>();
                listIgp1 = new List<int>();
                listNgp = new List<int>();
                // Idvzvr fills listIvz and listNvz, which Idpder then consumes and releases, so
                // the two must stay in this order.
                if (rectangularMesh.InterpolationMethod == RectangularMeshInterpolationMethod.Bivariate) {
                    Idvzvr();
                    Idpder();
                }
                Idgrid();
                if (rectangularMesh.InterpolationMethod == RectangularMeshInterpolationMethod.Bivariate) {
                    Idsfft();
                }
                else {
                    Idlinr();
                }
                // The grid node lists are cleared once the elevations are written; they are not
                // needed after Calculate returns.
                listIgp0.Clear();
                listIgp1.Clear();
                listNgp.Clear();
            }
            catch (Exception) {
                // Any exception, such as an index outside the point list from a bad triangle
                // index, turns into a false result, which makes the static Calculate empty the
                // grid.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculate the triangles adjacent to each vertice. 
        /// </summary>
        private void Idvzvr() {
            // For every point k, scans every triangle and appends the other two vertices of each
            // triangle containing k to listIvz, skipping ones already in k's block. The cost grows
            // with points times triangles. For example, if point 0 is in triangles (0,1,2) and
            // (0,2,3), its block becomes 1, 2, 3 and listNvz gets 3.
            int beforeStartIndex = 0;
            int startIndex = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            int countPoints = rectangularMesh.PointsCloud.Count;

            for (int k = 0; k < countPoints; k++) {
                uint neighbourCount = 0u;
                beforeStartIndex = startIndex;
                List<uint> listVerts = new List<uint>();
                uint PtA = 0u;
                uint PtB = 0u;

                for (int j = 0; j < triangleCount; j++) {

                    listVerts = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(j);
                    if (listVerts != null) {
                        if (listVerts[0] == k) {
                            PtA = listVerts[1];
                            PtB = listVerts[2];
                        }
                        else if (listVerts[1] == k) {
                            PtA = listVerts[0];
                            PtB = listVerts[2];
                        }
                        else {
                            if (listVerts[2] != k) {
                                continue;
                            }
                            PtA = listVerts[0];
                            PtB = listVerts[1];
                        }
                    }
                    bool hasPtA = false;
                    bool hasPtB = false;
                    // Only the current point's block, from beforeStartIndex up to the entries
                    // added so far, is searched, so a neighbour shared by two triangles around k
                    // is stored once.
                    for (int l = beforeStartIndex; l < startIndex; l++) {
                        uint neighbour = listIvz[l];
                        if (neighbour == PtA) {
                            hasPtA = true;
                        }
                        else if (neighbour == PtB) {
                            hasPtB = true;
                        }
                    }
                    if (!hasPtA) {
                        startIndex++;
                        listIvz.Add(PtA);
                        neighbourCount++;
                    }
                    if (!hasPtB) {
                        startIndex++;
                        listIvz.Add(PtB);
                        neighbourCount++;
                    }
                }
                // One count per point, including 0 for a point in no triangle; Idpder relies on
                // this to find each block's start.
                listNvz.Add(neighbourCount);
            }
        }

        /// <summary>
        /// Calculate the p, q, r, s and t coeficients for each vertice. 
        /// </summary>
        private void Idpder() {
            // First pass estimates the gradient (p, q) at each point from the normals of the
            // planes through the point and every pair of its neighbours; second pass applies the
            // same scheme to the p and q values to get r, s and t. The second pass needs every
            // point's p and q, hence two separate loops.
            int countPoints = rectangularMesh.PointsCloud.Count;
            listPd = new double[5 * countPoints];
            uint startIndex = 0u;
            for (int i = 0; i < countPoints; i++) {
                CPPoint3D point3D = triangleVertices[i];
                double sumNormalX = 0d;
                double sumNormalY = 0d;
                double sumNormalZ = 0d;
                uint blockStart = startIndex;
                uint neighbourCount = listNvz[i];
                startIndex += neighbourCount;
                // Visits each unordered pair of neighbours once; a block of n neighbours gives
                // n*(n-1)/2 pairs, and a block of fewer than two gives none.
                for (uint j = blockStart; j + 1u < startIndex; j++) {
                    uint neighbour = listIvz[(int)j];
                    CPPoint3D triangleVertice = triangleVertices[(int)neighbour];
                    double dx1 = triangleVertice.X - point3D.X;
                    double dy1 = triangleVertice.Y - point3D.Y;
                    double dz1 = triangleVertice.Z - point3D.Z;
                    for (uint k = j + 1u; k < startIndex; k++) {
                        neighbour = listIvz[(int)k];
                        triangleVertice = triangleVertices[(int)neighbour];
                        double dx2 = triangleVertice.X - point3D.X;
                        double dy2 = triangleVertice.Y - point3D.Y;
                        // Vertical component of the cross product of the two offset vectors; zero
                        // means the three points are collinear in plan, and that pair is skipped.
                        double normalZ = dx1 * dy2 - dy1 * dx2;
                        if (normalZ != 0d) {
                            double dz2 = triangleVertice.Z - point3D.Z;
                            double normalX = dy1 * dz2 - dy2 * dz1;
                            double normalY = dz1 * dx2 - dz2 * dx1;
                            // Each normal is turned to point upward so that pairs taken in either
                            // order add up instead of cancelling.
                            if (normalZ < 0d) {
                                normalX = -normalX;
                                normalY = -normalY;
                                normalZ = -normalZ;
                            }
                            sumNormalX += normalX;
                            sumNormalY += normalY;
                            sumNormalZ += normalZ;
                        }
                    }
                }
                // With no usable pair the divisor is replaced by a tiny value to avoid division by
                // zero; sums of zero then give a gradient of zero.
                if (sumNormalZ == 0d) {
                    sumNormalZ = 1E-138;
                }
                // A plane z = p*x + q*y has normal proportional to (-p, -q, 1), so p = -Nx/Nz and
                // q = -Ny/Nz. For example a summed normal (-2, -4, 1) gives p = 2 and q = 4.
                listPd[5 * i] = -sumNormalX / sumNormalZ;
                listPd[5 * i + 1] = -sumNormalY / sumNormalZ;
            }
            startIndex = 0u;
            for (int i = 0; i < countPoints; i++) {
                CPPoint3D point3D = triangleVertices[i];
                double pointP = listPd[5 * i];
                double pointQ = listPd[5 * i + 1];
                double sumPNormalX = 0d;
                double sumPNormalY = 0d;
                double sumQNormalX = 0d;
                double sumQNormalY = 0d;
                double sumNormalZ = 0d;
                uint blockStart = startIndex;
                uint neighbourCount = listNvz[i];
                startIndex += neighbourCount;
                for (uint j = blockStart; j + 1u < startIndex; j++) {
                    uint neighbour = listIvz[(int)j];
                    CPPoint3D triangleVertice = triangleVertices[(int)neighbour];
                    double dx1 = triangleVertice.X - point3D.X;
                    double dy1 = triangleVertice.Y - point3D.Y;
                    // The neighbour's p and q differences take the place of the z difference, so
                    // the same cross product gives the slopes of p and of q.
                    double dp1 = listPd[5u * neighbour] - pointP;
                    double dq1 = listPd[5u * neighbour + 1u] - pointQ;
                    for (uint k = j + 1u; k < startIndex; k++) {
                        neighbour = listIvz[(int)k];
                        triangleVertice = triangleVertices[(int)neighbour];
                        double dx2 = triangleVertice.X - point3D.X;
                        double dy2 = triangleVertice.Y - point3D.Y;
                        double normalZ = dx1 * dy2 - dx2 * dy1;
                        if (normalZ != 0d) {
                            double dp2 = listPd[5u * neighbour] - pointP;
                            double dq2 = listPd[5u * neighbour + 1u] - pointQ;
                            // x and y components of the cross product with dp or dq as the third
                            // coordinate; the shared vertical component is normalZ.
                            double pNormalX = dy1 * dp2 - dp1 * dy2;
                            double pNormalY = dp1 * dx2 - dx1 * dp2;
                            double qNormalX = dy1 * dq2 - dq1 * dy2;
                            double qNormalY = dq1 * dx2 - dx1 * dq2;
                            if (normalZ < 0d) {
                                pNormalX = -pNormalX;
                                pNormalY = -pNormalY;
                                qNormalX = -qNormalX;
                                qNormalY = -qNormalY;
                                normalZ = -normalZ;
                            }
                            sumPNormalX += pNormalX;
                            sumPNormalY += pNormalY;
                            sumQNormalX += qNormalX;
                            sumQNormalY += qNormalY;
                            sumNormalZ += normalZ;
                        }
                    }
                }
                if (sumNormalZ == 0d) {
                    sumNormalZ = 1E-138;
                }
                listPd[5 * i + 2] = -sumPNormalX / sumNormalZ;
                // s averages the two mixed estimates, dp/dy and dq/dx, since both describe the
                // same second derivative.
                listPd[5 * i + 3] = -(sumPNormalY + sumQNormalX) / (2d * sumNormalZ);
                listPd[5 * i + 4] = -sumQNormalY / sumNormalZ;
            }
            // The neighbour lists are released here; only listPd is needed afterwards.
            listIvz = null;
            listNvz = null;
        }

        /// <summary>
        /// Identifies the position of the sample grip. 
        /// </summary>
        private void Idgrid() {
            // For each triangle, finds the grid nodes it covers and records them in listIgp0
            // (inside) or listIgp1 (on an edge), then appends two counts to listNgp. Idsfft and
            // Idlinr read these lists back in the same triangle order.
            int edgeNodeCount = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            for (int i = 0; i < triangleCount; i++) {
                int interiorCount = 0;
                int edgeCount = 0;
                List<uint> vertexIndices = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(i);
                CPPoint3D vertex0 = triangleVertices[(int)vertexIndices[0]];
                CPPoint3D vertex1 = triangleVertices[(int)vertexIndices[1]];
                CPPoint3D vertex2 = triangleVertices[(int)vertexIndices[2]];
                verticesX[0] = vertex0.X;
                verticesY[0] = vertex0.Y;
                verticesX[1] = vertex1.X;
                verticesY[1] = vertex1.Y;
                verticesX[2] = vertex2.X;
                verticesY[2] = vertex2.Y;
                // Bounding box of the triangle in the rotated frame, each bound passed through
                // CPMath.Fix with 6, used only to limit which columns and rows are tested.
                double minX = CPMath.Fix((((verticesX[0] < ((verticesX[1] < verticesX[2]) ? verticesX[1] : verticesX[2])) ? verticesX[0] : ((verticesX[1] < verticesX[2]) ? verticesX[1] : verticesX[2]))), 6);
                double maxX = CPMath.Fix((((verticesX[0] > ((verticesX[1] > verticesX[2]) ? verticesX[1] : verticesX[2])) ? verticesX[0] : ((verticesX[1] > verticesX[2]) ? verticesX[1] : verticesX[2]))), 6);
                double minY = CPMath.Fix((((verticesY[0] < ((verticesY[1] < verticesY[2]) ? verticesY[1] : verticesY[2])) ? verticesY[0] : ((verticesY[1] < verticesY[2]) ? verticesY[1] : verticesY[2]))), 6);
                double maxY = CPMath.Fix((((verticesY[0] > ((verticesY[1] > verticesY[2]) ? verticesY[1] : verticesY[2])) ? verticesY[0] : ((verticesY[1] > verticesY[2]) ? verticesY[1] : verticesY[2]))), 6);
                int firstColumn = 0;
                int lastColumn = rectangularMesh.Columns - 1;
                int columnFound = 0;
                // Example: with rotatedOriginX 0 and Interval 1, a span of 2.5 to 5.2 makes
                // columns 3, 4 and 5 candidates; column 6 falls outside, so lastColumn becomes 5
                // and the search stops.
                for (int j = 0; j < rectangularMesh.Columns; j++) {
                    double columnX = CXi(j);
                    // Grid columns increase in x, so once a column falls past the span the
                    // remaining ones cannot be inside. firstColumn..lastColumn becomes the
                    // contiguous run of candidate columns.
                    if (columnX < minX || columnX > maxX) {
                        if (columnFound == 0) {
                            continue;
                        }
                        lastColumn = j - 1;
                        break;
                    }
                    if (columnFound == 0) {
                        columnFound = 1;
                        firstColumn = j;
                    }
                }
                // Vertices are passed through CPMath.Fix with 3 before TrianglePos, and node
                // coordinates get the same treatment, so both sides of the position test are
                // compared at the same precision.
                verticesX[0] = CPMath.Fix(verticesX[0], 3);
                verticesY[0] = CPMath.Fix(verticesY[0], 3);
                verticesX[1] = CPMath.Fix(verticesX[1], 3);
                verticesY[1] = CPMath.Fix(verticesY[1], 3);
                verticesX[2] = CPMath.Fix(verticesX[2], 3);
                verticesY[2] = CPMath.Fix(verticesY[2], 3);
                if (columnFound != 0) {
                    // Rows use continue rather than break, so every row is tested against the y
                    // bounds.
                    for (int k = 0; k < rectangularMesh.Rows; k++) {
                        double rowY = CYi(k);
                        if (rowY < minY || rowY > maxY) {
                            continue;
                        }
                        for (int l = firstColumn; l <= lastColumn; l++) {
                            double nodeX = CXi(l);
                            // TrianglePos returns -1 outside, 0 strictly inside and 1 on an edge
                            // or vertex.
                            int position = TrianglePos(CPMath.Fix(nodeX, 3), CPMath.Fix(rowY, 3));
                            if (position < 0) {
                                continue;
                            }
                            int gridIndex = rectangularMesh.Columns * k + l;
                            // Interior nodes are not checked for duplicates, so a node ends up in
                            // listIgp0 once for each triangle that reports it as inside.
                            if (position == 0) {
                                interiorCount++;
                                listIgp0.Add(gridIndex);
                                continue;
                            }
                            bool flag = false;
                            // Linear search through every edge node recorded so far, for all
                            // triangles, so a node on an edge shared by two triangles is kept only
                            // under the first one.
                            for (int m = 0; m < edgeNodeCount; m++) {
                                if (listIgp1[m] == gridIndex) {
                                    flag = true;
                                    break;
                                }
                            }
                            if (!flag) {
                                edgeCount++;
                                listIgp1.Add(gridIndex);
                                edgeNodeCount++;
                            }
                        }
                    }
                }
                // Both counts are appended even when zero, keeping listNgp at exactly two entries
                // per triangle.
                listNgp.Add(interiorCount);
                listNgp.Add(edgeCount);
            }
        }

        /// <summary>
        /// Determines the position of the sample grid triangle. 
        /// </summary>
        /// <param name="dXii"></param>
        /// <param name="dYii"></param>
        /// <returns></returns>
        private int TrianglePos(double dXii, double dYii) {
            // Tests the point against the edges 0-1, 1-2 and 2-0 of the triangle in verticesX and
            // verticesY. Right of any edge means outside (-1); otherwise any Aligned result makes
            // it an edge point (1), else it is inside (0). So the vertex order must leave interior
            // points Left of all three edges.
            int result = 0;
            PointPosition pointPosition = CPMath.Side(verticesX[0], verticesY[0], verticesX[1], verticesY[1], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            // Aligned does not end the test, because a point on the line of one edge can still be
            // Right of another edge and so outside.
            if (pointPosition == PointPosition.Aligned) {
                result = 1;
            }
            pointPosition = CPMath.Side(verticesX[1], verticesY[1], verticesX[2], verticesY[2], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            if (pointPosition == PointPosition.Aligned) {
                result = 1;
            }
            pointPosition = CPMath.Side(verticesX[2], verticesY[2], verticesX[0], verticesY[0], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            if (pointPosition == PointPosition.Aligned) {
                result = 1;
            }
            return result;
        }

        /// <summary>
        /// Interpolate using the surface splines method. 
        /// </summary>
        private void Idsfft() {
            // Evaluates the polynomial surface at each recorded node and tracks the extreme
            // elevations. Reads listNgp, listIgp0 and listIgp1 as Idgrid wrote them, plus listPd
            // from Idpder.
            rectangularMesh.MaximumElevation = double.NegativeInfinity;
            rectangularMesh.MinimumElevation = double.PositiveInfinity;
            // Reset because Idgrid overwrote the scratch vertex arrays; with -1 the first Idptip
            // call always reloads them through CalcCoefInt.
            itpv = -1;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            int interiorCursor = 0;
            int edgeCursor = 0;
            // interiorCursor and edgeCursor are running cursors into listIgp0 and listIgp1. They
            // only stay aligned if triangles are visited in the same order as in Idgrid.
            for (int i = 0; i < triangleCount; i++) {
                // Each triangle's nodes are consumed from the cursors in this order: its interior
                // nodes first, then its edge nodes.
                int interiorCount = listNgp[2 * i];
                if (interiorCount != 0) {
                    for (int j = 0; j < interiorCount; j++) {

                        // Pega o indice da grid. 
                        int idxGrid = listIgp0[interiorCursor++];

                        // Calcula os indices i e j.
                        int ii = idxGrid / rectangularMesh.Columns;
                        // Row and column are recovered from the row-major index; with 10 columns,
                        // index 37 gives row 3 and column 7.
                        int jj = idxGrid - rectangularMesh.Columns * ii;

                        // Obtém o x e y do indice calculado na grid. 
                        double x = CXi(jj);
                        double y = CYi(ii);

                        // Interpolação das estruturas de superfície. 
                        double z = 0d;
                        Idptip(i, x, y, ref z);
                        
                        // Positive infinity, the uncovered-node marker, is kept out of the minimum
                        // and maximum.
                        if (z != double.PositiveInfinity) {
                            if (z > rectangularMesh.MaximumElevation)
                                rectangularMesh.MaximumElevation = z;

                            if (z < rectangularMesh.MinimumElevation)
                                rectangularMesh.MinimumElevation = z;
                        }

                        // Armazena o valor interpoladao no indice informado. 
                        rectangularMesh.PointElevations[idxGrid] = z;
                    }
                }
                // Edge nodes use the same polynomial as interior nodes, evaluated with the
                // triangle that claimed them in Idgrid.
                int edgeCount = listNgp[2 * i + 1];
                if (edgeCount != 0) {
                    for (int k = 0; k < edgeCount; k++) {

                        // Pega o indice da grid. 
                        int idxGrid = listIgp1[edgeCursor++];

                        // Calcula os indices i e j.
                        int ii = idxGrid / rectangularMesh.Columns;
                        int jj = idxGrid - rectangularMesh.Columns * ii;

                        // Obtém o x e y do indice calculado na grid. 
                        double dXxii = CXi(jj);
                        double dYyii = CYi(ii);

                        // Interpolação das estruturas de superfície. 
                        double dZzii = 0d;
                        Idptip(i, dXxii, dYyii, ref dZzii);

                        if (dZzii != double.PositiveInfinity) {
                            if (dZzii > rectangularMesh.MaximumElevation)
                                rectangularMesh.MaximumElevation = dZzii;

                            if (dZzii < rectangularMesh.MinimumElevation)
                                rectangularMesh.MinimumElevation = dZzii;
                        }

                        // Armazena o valor interpoladao no indice informado. 
                        rectangularMesh.PointElevations[idxGrid] = dZzii;
                    }
                }
            }
            // The derivative array is released once all polynomial nodes are evaluated.
            listPd = null;
        }

        /// <summary>
        /// Interpolação linear. 
        /// </summary>
        private void Idlinr() {
            // Interpolates each interior node on the plane through the triangle's three vertices,
            // and each edge node linearly along the edge it lies on, tracking the extreme
            // elevations.
            rectangularMesh.MinimumElevation = double.PositiveInfinity;
            rectangularMesh.MaximumElevation = double.NegativeInfinity;
            int interiorCursor = 0;
            int edgeCursor = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;

            for (int i = 0; i < triangleCount; i++) {

                // Recupera os indices dos vertices do triangulo. 
                List<uint> tris = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(i);

                CPPoint3D vertex0 = triangleVertices[(int)tris[0]];
                CPPoint3D vertex1 = triangleVertices[(int)tris[1]];
                CPPoint3D vertex2 = triangleVertices[(int)tris[2]];

                // Interior nodes use the unrounded vertex coordinates; the rounding for edge nodes
                // only happens after this loop.
                verticesX[0] = vertex0.X;
                verticesY[0] = vertex0.Y;
                verticesZ[0] = vertex0.Z;
                verticesX[1] = vertex1.X;
                verticesY[1] = vertex1.Y;
                verticesZ[1] = vertex1.Z;
                verticesX[2] = vertex2.X;
                verticesY[2] = vertex2.Y;
                verticesZ[2] = vertex2.Z;

                int nodeCount = listNgp[2 * i];

                for (int j = 0; j < nodeCount; j++) {
                    int gridIndex = listIgp0[interiorCursor++];
                    int row = gridIndex / rectangularMesh.Columns;
                    int column = gridIndex - rectangularMesh.Columns * row;
                    double x = CXi(column);
                    double y = CYi(row);
                    // Plane through the three vertices; the divisor is twice the signed area, so a
                    // triangle with collinear vertices in plan divides by zero. Example: vertices
                    // (0,0,0), (1,0,10), (0,1,20) at (0.5, 0.5) give divisor 1, bracket -15, and z
                    // = 15, matching z = 10x + 20y.
                    double z = verticesZ[0] - ((verticesZ[0] - verticesZ[1]) * ((verticesX[0] - verticesX[2]) * (y - verticesY[0]) - (x - verticesX[0]) * (verticesY[0] - verticesY[2])) + (verticesZ[0] - verticesZ[2]) * ((x - verticesX[0]) * (verticesY[0] - verticesY[1]) - (verticesX[0] - verticesX[1]) * (y - verticesY[0]))) / ((verticesX[0] - verticesX[1]) * (verticesY[0] - verticesY[2]) - (verticesX[0] - verticesX[2]) * (verticesY[0] - verticesY[1]));

                    if (z > rectangularMesh.MaximumElevation)
                        rectangularMesh.MaximumElevation = z;

                    if (z < rectangularMesh.MinimumElevation)
                        rectangularMesh.MinimumElevation = z;

                    rectangularMesh.PointElevations[gridIndex] = z;
                }
                // Rounded with CPMath.Fix to 3, like in Idgrid, so the Aligned tests below match
                // the ones that classified these nodes as edge nodes.
                verticesX[0] = CPMath.Fix(verticesX[0], 3);
                verticesY[0] = CPMath.Fix(verticesY[0], 3);
                verticesX[1] = CPMath.Fix(verticesX[1], 3);
                verticesY[1] = CPMath.Fix(verticesY[1], 3);
                verticesX[2] = CPMath.Fix(verticesX[2], 3);
                verticesY[2] = CPMath.Fix(verticesY[2], 3);
                nodeCount = listNgp[2 * i + 1];
                for (int k = 0; k < nodeCount; k++) {
                    int gridIndex = listIgp1[edgeCursor++];
                    int row = gridIndex / rectangularMesh.Columns;
                    int column = gridIndex - rectangularMesh.Columns * row;
                    double xs = CPMath.Fix(CXi(column), 3);
                    double ys = CPMath.Fix(CYi(row), 3);
                    double z, deltaZ, verticesDistance, distanceAlongEdge;
                    // The first edge whose line the node is Aligned with is used: 0-1, then 1-2,
                    // and otherwise edge 2-0 without a further test.
                    if (CPMath.Side(verticesX[0], verticesY[0], verticesX[1], verticesY[1], xs, ys) == PointPosition.Aligned) {
                        z = verticesZ[0];
                        deltaZ = verticesZ[1] - verticesZ[0];
                        verticesDistance = CPMath.Hypot(verticesX[0] - verticesX[1], verticesY[0] - verticesY[1]);
                        distanceAlongEdge = CPMath.Hypot(verticesX[0] - xs, verticesY[0] - ys);
                    }
                    else if (CPMath.Side(verticesX[1], verticesY[1], verticesX[2], verticesY[2], xs, ys) == PointPosition.Aligned) {
                        z = verticesZ[1];
                        deltaZ = verticesZ[2] - verticesZ[1];
                        verticesDistance = CPMath.Hypot(verticesX[1] - verticesX[2], verticesY[1] - verticesY[2]);
                        distanceAlongEdge = CPMath.Hypot(verticesX[1] - xs, verticesY[1] - ys);
                    }
                    else {
                        z = verticesZ[2];
                        deltaZ = verticesZ[0] - verticesZ[2];
                        verticesDistance = CPMath.Hypot(verticesX[2] - verticesX[0], verticesY[2] - verticesY[0]);
                        distanceAlongEdge = CPMath.Hypot(verticesX[2] - xs, verticesY[2] - ys);
                    }
                    // Linear interpolation by the fraction of the edge length covered from its
                    // start vertex. Example: edge from (0,0) at z 2 to (4,0) at z 10 and node
                    // (1,0): 2 + 8 * 1 / 4 = 4. A zero-length edge divides by zero.
                    z += deltaZ * distanceAlongEdge / verticesDistance;

                    if (z > rectangularMesh.MaximumElevation)
                        rectangularMesh.MaximumElevation = z;

                    if (z < rectangularMesh.MinimumElevation)
                        rectangularMesh.MinimumElevation = z;

                    rectangularMesh.PointElevations[gridIndex] = z;
                }
            }
        }

        /// <summary>
        /// Interpola no sistema a partir de um ponto informado (dXxii, dYyii). 
        /// </summary>
        /// <param name="nItt"></param>
        /// <param name="dXxii"></param>
        /// <param name="dYyii"></param>
        /// <param name="dZzii"></param>
        private void Idptip(int nItt, double dXxii, double dYyii, ref double dZzii) {

            // Coefficients are cached per triangle, so consecutive nodes of the same triangle
            // reuse them; this needs verticesX and verticesY untouched between calls, which holds
            // inside Idsfft.
            if (nItt != itpv) {
                CalcCoefInt(nItt);
            }

            // Offsets from vertex 0 are mapped to local (u, v), where vertex 1 is (1,0) and vertex
            // 2 is (0,1).
            double dx = dXxii - verticesX[0];
            double dy = dYyii - verticesY[0];
            double u = ap * dx + bp * dy;
            double v = cp * dx + dp * dy;
            // Horner evaluation: each cj gathers the terms in u^j as a polynomial in v, then the
            // result is a polynomial in u over c0..c4 and p50.
            double c0 = p00 + v * (p01 + v * (p02 + v * (p03 + v * (p04 + v * p05))));
            double c1 = p10 + v * (p11 + v * (p12 + v * (p13 + v * p14)));
            double c2 = p20 + v * (p21 + v * (p22 + v * p23));
            double c3 = p30 + v * (p31 + v * p32);
            double c4 = p40 + v * p41;
            dZzii = c0 + u * (c1 + u * (c2 + u * (c3 + u * (c4 + u * p50))));
        }

        /// <summary>
        /// Calcula o coeficiente de interpolação. 
        /// </summary>
        /// <param name="nItt"></param>
        private void CalcCoefInt(int nItt) {

            // Recupera os indices dos vertices do triangulo. 
            List<uint> tris = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(nItt);

            // Recupera os vertices do triângulo. 
            CPPoint3D vertex0 = triangleVertices[(int)tris[0]];
            // Builds the coefficients for triangle nItt in its local (u, v) frame, matching value,
            // gradient and second derivatives at the three vertices, and caches the triangle index
            // in itpv. It also reloads verticesX, verticesY and verticesZ, which Idptip then uses
            // for the offset from vertex 0.
            CPPoint3D vertex1 = triangleVertices[(int)tris[1]];
            CPPoint3D vertex2 = triangleVertices[(int)tris[2]];

            // Armazena as coordenadas X, Y e Z de cada um dos vertices. 
            verticesX[0] = vertex0.X;
            verticesY[0] = vertex0.Y;
            verticesZ[0] = vertex0.Z;
            verticesX[1] = vertex1.X;
            verticesY[1] = vertex1.Y;
            verticesZ[1] = vertex1.Z;
            verticesX[2] = vertex2.X;
            verticesY[2] = vertex2.Y;
            verticesZ[2] = vertex2.Z;

            // recupera as derivadas parciais em cada um dos vertices do triangulo. 
            double[] p = CopyPD(tris);

            // twiceArea is twice the signed area of the triangle. A zero value makes ap..dp
            // infinite or NaN.
            double edgeUX = verticesX[1] - verticesX[0];
            double edgeVX = verticesX[2] - verticesX[0];
            double edgeUY = verticesY[1] - verticesY[0];
            double edgeVY = verticesY[2] - verticesY[0];
            double num5 = edgeUX * edgeVY;
            double num6 = edgeVX * edgeUY;
            double twiceArea = num5 - num6;
            // Inverse of the 2 by 2 matrix whose columns are the edges 0-1 and 0-2; at vertex 1
            // this gives u = (edgeVY*edgeUX - edgeVX*edgeUY) / twiceArea = 1 and v = 0.
            ap = edgeVY / twiceArea;
            bp = -edgeVX / twiceArea;
            cp = -edgeUY / twiceArea;
            dp = edgeUX / twiceArea;
            // Products of the edge components used by the chain rule: with x = x0 + edgeUX*u +
            // edgeVX*v, zuu = edgeUX^2 r + 2 edgeUX edgeUY s + edgeUY^2 t, and likewise for zuv
            // and zvv.
            double num8 = edgeUX * edgeUX;
            double num9 = 2d * edgeUX * edgeUY;
            double num10 = edgeUY * edgeUY;
            double num11 = edgeUX * edgeVX;
            double num12 = num5 + num6;
            double num13 = edgeUY * edgeVY;
            double num14 = edgeVX * edgeVX;
            double num15 = 2d * edgeVX * edgeVY;
            double num16 = edgeVY * edgeVY;
            double[] zu = new double[3];
            double[] zv = new double[3];
            double[] zuu = new double[3];
            double[] zuv = new double[3];
            double[] zvv = new double[3];
            for (int k = 0; k < 3; k++) {
                int pdIndex = 5 * k;
                // The vertex gradients and Hessians are projected onto the edge directions. zu
                // and zv are the first derivatives along edges 0-1 and 0-2, and zuu, zuv and zvv
                // are the corresponding second derivatives.
                zu[k] = edgeUX * p[pdIndex] + edgeUY * p[pdIndex + 1];
                zv[k] = edgeVX * p[pdIndex] + edgeVY * p[pdIndex + 1];
                zuu[k] = num8 * p[pdIndex + 2] + num9 * p[pdIndex + 3] + num10 * p[pdIndex + 4];
                zuv[k] = num11 * p[pdIndex + 2] + num12 * p[pdIndex + 3] + num13 * p[pdIndex + 4];
                zvv[k] = num14 * p[pdIndex + 2] + num15 * p[pdIndex + 3] + num16 * p[pdIndex + 4];
            }
            // Terms of degree up to two come straight from vertex 0: the value, the first
            // derivatives and half of the second derivatives, as in a Taylor expansion.
            p00 = verticesZ[0];
            p10 = zu[0];
            p01 = zv[0];
            p20 = 0.5 * zuu[0];
            p11 = zuv[0];
            p02 = 0.5 * zvv[0];
            // Along v = 0 the surface is a quintic in u; p30, p40 and p50 make its value, slope
            // and curvature match vertex 1. Example: z1 = 1 with every derivative zero gives 10,
            // -15 and 6, so 10u^3 - 15u^4 + 6u^5 equals 1 at u = 1.
            double num18 = verticesZ[1] - p00 - p10 - p20;
            double num19 = zu[1] - p10 - zuu[0];
            double num20 = zuu[1] - zuu[0];
            p30 = 10d * num18 - 4d * num19 + 0.5 * num20;
            p40 = -15d * num18 + 7d * num19 - num20;
            p50 = 6d * num18 - 3d * num19 + 0.5 * num20;
            // The same three conditions along u = 0 match vertex 2 and give p03, p04 and p05.
            num18 = verticesZ[2] - p00 - p01 - p02;
            num19 = zv[2] - p01 - zvv[0];
            num20 = zvv[2] - zvv[0];
            p03 = 10d * num18 - 4d * num19 + 0.5 * num20;
            p04 = -15d * num18 + 7d * num19 - num20;
            p05 = 6d * num18 - 3d * num19 + 0.5 * num20;
            // Edge lengths and the angle between edges 0-1 and 0-2 tie p41 to p50 and p14 to p05
            // in the next two lines.
            double lengthU = Math.Sqrt(num8 + num10);
            double lengthV = Math.Sqrt(num14 + num16);
            double angleU = Math.Atan2(edgeUY, edgeUX);
            double angleUV = Math.Atan2(edgeVY, edgeVX) - angleU;
            double cosUV = Math.Cos(angleUV);
            p41 = 5d * lengthV * cosUV / lengthU * p50;
            p14 = 5d * lengthU * cosUV / lengthV * p05;
            // At vertex 1, zv = p01 + p11 + p21 + p31 + p41 and zuv = p11 + 2p21 + 3p31 + 4p41;
            // solving these two gives p21 and p31.
            num18 = zv[1] - p01 - p11 - p41;
            num19 = zuv[1] - p11 - 4d * p41;
            p21 = 3d * num18 - num19;
            p31 = -2d * num18 + num19;
            // The mirrored conditions at vertex 2, using zu and zuv there, give p12 and p13.
            num18 = zu[2] - p10 - p11 - p14;
            num19 = zuv[2] - p11 - 4d * p14;
            p12 = 3d * num18 - num19;
            p13 = -2d * num18 + num19;
            // Angle of edge 1-2 relative to edge 0-1; the sines and cosines below give the weights
            // of the condition along that third edge.
            double num26 = Math.Atan2(edgeVY - edgeUY, edgeVX - edgeUX) - angleU;
            double num27 = angleUV - num26;
            num8 = Math.Sin(num27) / lengthU;
            num14 = -Math.Cos(num27) / lengthU;
            num10 = Math.Sin(num26) / lengthV;
            num16 = Math.Cos(num26) / lengthV;
            double num28 = num8 * num10;
            num5 = num8 * num16;
            num6 = num14 * num10;
            double num29 = num8 * num28 * (3d * num6 + 2d * num5);
            double num30 = num10 * num28 * (3d * num5 + 2d * num6);
            num18 = -num8 * num8 * num8 * (5d * num8 * num14 * p50 + (4d * num6 + num5) * p41) - num10 * num10 * num10 * (5d * num10 * num16 * p05 + (4d * num5 + num6) * p14);
            // Half of zvv at vertex 1 equals p02 + p12 + p22 + p32 and half of zuu at vertex 2
            // equals p20 + p21 + p22 + p23, so each remainder is p22 plus one unknown.
            num19 = 0.5 * zvv[1] - p02 - p12;
            num20 = 0.5 * zuu[2] - p20 - p21;
            // p22 combines both remainders with weights from edge 1-2; p32 and p23 then follow
            // from those remainders.
            p22 = (num29 * num19 + num30 * num20 - num18) / (num29 + num30);
            p32 = num19 - p22;
            p23 = num20 - p22;
            // Recorded last, so the cache only names a triangle once all its coefficients are set.
            itpv = nItt;
        }

        /// <summary>
        /// Copia as derivadas parciais dos vertices do triangulo.  
        /// </summary>
        /// <param name="triIndexes"></param>
        /// <returns></returns>
        private double[] CopyPD(List<uint> triIndexes) {
            // Gathers the five derivative values of each of the three vertices in triangle order:
            // offsets 0, 5 and 10 hold vertex 0, 1 and 2.
            double[] derivatives = new double[15];
            int offset = 5 * (int)triIndexes[0];

            for (int i = 0; i < 5; i++) {
                derivatives[i] = listPd[offset + i];
            }
            offset = 5 * (int)triIndexes[1];

            for (int j = 0; j < 5; j++) {
                derivatives[5 + j] = listPd[offset + j];
            }
            offset = 5 * (int)triIndexes[2];

            for (int k = 0; k < 5; k++) {
                derivatives[10 + k] = listPd[offset + k];
            }
            return derivatives;
        }

        /// <summary>
        /// Calcula o X rotation. 
        /// </summary>
        /// <param name="nIxi"></param>
        /// <returns></returns>
        private double CXi(int nIxi) {
            // Column node x in the rotated frame; with rotatedOriginX 100 and Interval 5, column 3
            // lies at 115.
            return rotatedOriginX + rectangularMesh.Interval * nIxi;
        }

        /// <summary>
        /// Calcula o Y rotation. 
        /// </summary>
        /// <param name="nIyi"></param>
        /// <returns></returns>
        private double CYi(int nIyi) {
            // Row node y in the rotated frame, using the same Interval as columns, so grid cells
            // are square.
            return rotatedOriginY + rectangularMesh.Interval * nIyi;
        }
        #endregion

    }
}
