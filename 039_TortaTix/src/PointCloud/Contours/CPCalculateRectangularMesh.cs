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
        /// Coefficients of the quintic patch for the triangle cached in itpv, named pIJ for the
        /// term u^I * v^J. CalcCoefInt fills them and Idptip evaluates them, where u and v are the
        /// triangle's own affine coordinates.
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
        /// ap, bp, cp and dp form the inverse of the triangle's edge matrix. They map an offset
        /// from vertex 0 to (u, v), so that vertex 1 is at (1, 0) and vertex 2 is at (0, 1).
        /// </summary>
        private double ap;
        private double bp;
        private double cp;
        private double dp;
        private double rotatedOriginX;
        private double rotatedOriginY;
        /// <summary>
        /// Index of the triangle whose coefficients are cached. It starts at -1 so that the first
        /// call to Idptip always computes coefficients.
        /// </summary>
        private int itpv;
        /// <summary>
        /// Per point, the number of distinct neighbour vertices. The neighbour indices themselves
        /// are stored one block after another in listIvz, in point order.
        /// </summary>
        private List<uint> listNvz;
        private List<uint> listIvz;
        private double[] verticesX = new double[3];
        private double[] verticesY = new double[3];
        private double[] verticesZ = new double[3];
        /// <summary>
        /// Five values per point: the first partials p and q, followed by the second partials r, s
        /// and t.
        /// </summary>
        private double[] listPd;
        /// <summary>
        /// Grid indices that fall strictly inside a triangle, grouped by triangle in the same order
        /// as the entries in listNgp.
        /// </summary>
        private List<int> listIgp0;
        /// <summary>
        /// Grid indices that lie on a triangle edge. Each one is stored only once, so a node shared
        /// by neighbouring triangles is interpolated from the first triangle that claimed it.
        /// </summary>
        private List<int> listIgp1;
        /// <summary>
        /// Two counts per triangle, holding the interior count and then the edge count. The
        /// interpolators walk this list in step with listIgp0 and listIgp1.
        /// </summary>
        private List<int> listNgp;
        private List<CPPoint3D> triangleVertices;
        private double cosAzimuth;
        private double sinAzimuth;
        private CPRectangularMesh rectangularMesh;
        #endregion


        #region Constructor.     
        /// <summary>
        /// Every point is rotated by the azimuth, and so is the origin. Grid nodes can then be
        /// generated axis-aligned in this rotated frame using only origin + Interval * index.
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
                // This maps (x, y) to (x sin a + y cos a, y sin a - x cos a). With a = 90 degrees
                // the map is the identity, so the frame is measured from a 90 degree azimuth.
                pointRotated.X = x * sinAzimuth + y * cosAzimuth;
                pointRotated.Y = y * sinAzimuth - x * cosAzimuth;
                triangleVertices.Add(pointRotated);
            }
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

            // The elevations are stored row-major, with index = Columns * row + column.
            int numberOfPoints = rectangularMesh.Columns * rectangularMesh.Rows;
            rectangularMesh.PointElevations = new double[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++) {
                // A node covered by no triangle keeps positive infinity. The min/max tracking
                // ignores that value only on the bivariate path.
                rectangularMesh.PointElevations[i] = double.PositiveInfinity;
            }

            CPCalculateRectangularMesh calculateRectangularMesh = new CPCalculateRectangularMesh(rectangularMesh);
            bool flag = calculateRectangularMesh.Calculate();
            if (!flag) {
                // On failure the grid is emptied, so callers never see a partly filled elevation
                // array.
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

            try {
                listNvz = new List<uint>();
                listIvz = new List<uint>();
                listIgp0 = new List<int>();
                listIgp1 = new List<int>();
                listNgp = new List<int>();
                // The bivariate path needs vertex adjacency and the partial derivatives before the
                // grid is scanned. Linear interpolation needs only the vertex coordinates.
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
                listIgp0.Clear();
                listIgp1.Clear();
                listNgp.Clear();
            }
            catch (Exception) {
                // Any exception, including an index fault from a malformed mesh, is reported as a
                // plain failure.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculate the triangles adjacent to each vertice. 
        /// </summary>
        private void Idvzvr() {
            // listIvz is appended across all points. [beforeStartIndex, startIndex) is the block
            // owned by the current point k, and duplicate checks only look inside that block.
            int beforeStartIndex = 0;
            int startIndex = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            int countPoints = rectangularMesh.PointsCloud.Count;

            for (int k = 0; k < countPoints; k++) {
                uint num4 = 0u;
                beforeStartIndex = startIndex;
                List<uint> listVerts = new List<uint>();
                uint PtA = 0u;
                uint PtB = 0u;

                // Every triangle is scanned for every point, so the cost is points times
                // triangles.
                for (int j = 0; j < triangleCount; j++) {

                    listVerts = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(j);
                    // When GetTriangleVertices returns null, PtA and PtB keep their values from
                    // the previous match and are checked again.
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
                    bool flag4 = false;
                    bool flag5 = false;
                    // Only one flag is set per existing entry, so when PtA equals PtB the second
                    // one is still appended.
                    for (int l = beforeStartIndex; l < startIndex; l++) {
                        uint num6 = listIvz[l];
                        if (num6 == PtA) {
                            flag4 = true;
                        }
                        else if (num6 == PtB) {
                            flag5 = true;
                        }
                    }
                    if (!flag4) {
                        startIndex++;
                        listIvz.Add(PtA);
                        num4++;
                    }
                    if (!flag5) {
                        startIndex++;
                        listIvz.Add(PtB);
                        num4++;
                    }
                }
                listNvz.Add(num4);
            }
        }

        /// <summary>
        /// Calculate the p, q, r, s and t coeficients for each vertice. 
        /// </summary>
        private void Idpder() {
            int countPoints = rectangularMesh.PointsCloud.Count;
            // Five slots are reserved per point. This pass fills p and q, and the second pass
            // fills r, s and t.
            listPd = new double[5 * countPoints];
            uint startIndex = 0u;
            for (int i = 0; i < countPoints; i++) {
                CPPoint3D point3D = triangleVertices[i];
                double num2 = 0d;
                double num3 = 0d;
                double num4 = 0d;
                uint num5 = startIndex;
                uint num6 = listNvz[i];
                startIndex += num6;
                // Every pair of neighbours forms a triangle with point i. The normal of each
                // triangle is accumulated with its sign flipped toward positive z, and the slope
                // is taken as minus the normal x and y components over the summed z component.
                // Larger triangles therefore weigh more.
                for (uint j = num5; j + 1u < startIndex; j++) {
                    uint num7 = listIvz[(int)j];
                    CPPoint3D triangleVertice = triangleVertices[(int)num7];
                    double num8 = triangleVertice.X - point3D.X;
                    double num9 = triangleVertice.Y - point3D.Y;
                    double num10 = triangleVertice.Z - point3D.Z;
                    for (uint k = j + 1u; k < startIndex; k++) {
                        num7 = listIvz[(int)k];
                        triangleVertice = triangleVertices[(int)num7];
                        double num11 = triangleVertice.X - point3D.X;
                        double num12 = triangleVertice.Y - point3D.Y;
                        double num13 = num8 * num12 - num9 * num11;
                        if (num13 != 0d) {
                            double num14 = triangleVertice.Z - point3D.Z;
                            double num15 = num9 * num14 - num12 * num10;
                            double num16 = num10 * num11 - num14 * num8;
                            if (num13 < 0d) {
                                num15 = -num15;
                                num16 = -num16;
                                num13 = -num13;
                            }
                            num2 += num15;
                            num3 += num16;
                            num4 += num13;
                        }
                    }
                }
                // Guards against division by zero when all neighbour pairs are collinear or fewer
                // than two neighbours exist. The gradient then becomes 0/1E-138, which is 0 when
                // the sums are zero.
                if (num4 == 0d) {
                    num4 = 1E-138;
                }
                listPd[5 * i] = -num2 / num4;
                listPd[5 * i + 1] = -num3 / num4;
            }
            startIndex = 0u;
            // The same estimator is applied to the fields p and q to get the second derivatives. r
            // = d(p)/dx, t = d(q)/dy, and s averages d(p)/dy with d(q)/dx.
            for (int @as = 0; @as < countPoints; @as++) {
                CPPoint3D triangleVertice = triangleVertices[@as];
                double num17 = listPd[5 * @as];
                double num18 = listPd[5 * @as + 1];
                double num19 = 0d;
                double num20 = 0d;
                double num21 = 0d;
                double num22 = 0d;
                double num23 = 0d;
                uint num24 = startIndex;
                uint num25 = listNvz[@as];
                startIndex += num25;
                for (uint num26 = num24; num26 + 1u < startIndex; num26++) {
                    uint num7 = listIvz[(int)num26];
                    CPPoint3D point3D = triangleVertices[(int)num7];
                    double num8 = point3D.X - triangleVertice.X;
                    double num9 = point3D.Y - triangleVertice.Y;
                    double num27 = listPd[5u * num7] - num17;
                    double num28 = listPd[5u * num7 + 1u] - num18;
                    for (uint num29 = num26 + 1u; num29 < startIndex; num29++) {
                        num7 = listIvz[(int)num29];
                        point3D = triangleVertices[(int)num7];
                        double num10 = point3D.X - triangleVertice.X;
                        double num11 = point3D.Y - triangleVertice.Y;
                        double num30 = num8 * num11 - num10 * num9;
                        if (num30 != 0d) {
                            double num31 = listPd[5u * num7] - num17;
                            double num32 = listPd[5u * num7 + 1u] - num18;
                            double num33 = num9 * num31 - num27 * num11;
                            double num34 = num27 * num10 - num8 * num31;
                            double num35 = num9 * num32 - num28 * num11;
                            double num36 = num28 * num10 - num8 * num32;
                            if (num30 < 0d) {
                                num33 = -num33;
                                num34 = -num34;
                                num35 = -num35;
                                num36 = -num36;
                                num30 = -num30;
                            }
                            num19 += num33;
                            num20 += num34;
                            num21 += num35;
                            num22 += num36;
                            num23 += num30;
                        }
                    }
                }
                if (num23 == 0d) {
                    num23 = 1E-138;
                }
                listPd[5 * @as + 2] = -num19 / num23;
                listPd[5 * @as + 3] = -(num20 + num21) / (2d * num23);
                listPd[5 * @as + 4] = -num22 / num23;
            }
            // The adjacency is released because only listPd is needed from here on.
            listIvz = null;
            listNvz = null;
        }

        /// <summary>
        /// Identifies the position of the sample grip. 
        /// </summary>
        private void Idgrid() {
            int num = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            for (int i = 0; i < triangleCount; i++) {
                int num2 = 0;
                int num3 = 0;
                List<uint> triangleVertices = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(i);
                CPPoint3D point = this.triangleVertices[(int)triangleVertices[0]];
                CPPoint3D point2 = this.triangleVertices[(int)triangleVertices[1]];
                CPPoint3D point3 = this.triangleVertices[(int)triangleVertices[2]];
                verticesX[0] = point.X;
                verticesY[0] = point.Y;
                verticesX[1] = point2.X;
                verticesY[1] = point2.Y;
                verticesX[2] = point3.X;
                verticesY[2] = point3.Y;
                // The triangle's x and y bounds are rounded to six places so that nodes lying on
                // the boundary are not lost to floating-point noise.
                double num4 = CPMath.Fix((((verticesX[0] < ((verticesX[1] < verticesX[2]) ? verticesX[1] : verticesX[2])) ? verticesX[0] : ((verticesX[1] < verticesX[2]) ? verticesX[1] : verticesX[2]))), 6);
                double num5 = CPMath.Fix((((verticesX[0] > ((verticesX[1] > verticesX[2]) ? verticesX[1] : verticesX[2])) ? verticesX[0] : ((verticesX[1] > verticesX[2]) ? verticesX[1] : verticesX[2]))), 6);
                double num6 = CPMath.Fix((((verticesY[0] < ((verticesY[1] < verticesY[2]) ? verticesY[1] : verticesY[2])) ? verticesY[0] : ((verticesY[1] < verticesY[2]) ? verticesY[1] : verticesY[2]))), 6);
                double num7 = CPMath.Fix((((verticesY[0] > ((verticesY[1] > verticesY[2]) ? verticesY[1] : verticesY[2])) ? verticesY[0] : ((verticesY[1] > verticesY[2]) ? verticesY[1] : verticesY[2]))), 6);
                int num8 = 0;
                int num9 = rectangularMesh.Columns - 1;
                int num10 = 0;
                for (int j = 0; j < rectangularMesh.Columns; j++) {
                    double num11 = CXi(j);
                    // Grid columns increase in x, so once a column falls past the span the
                    // remaining ones cannot be inside. num8..num9 becomes the contiguous run of
                    // candidate columns.
                    if (num11 < num4 || num11 > num5) {
                        if (num10 == 0) {
                            continue;
                        }
                        num9 = j - 1;
                        break;
                    }
                    if (num10 == 0) {
                        num10 = 1;
                        num8 = j;
                    }
                }
                // The vertices are rounded to three places to match the rounding of the node
                // coordinates passed to TrianglePos, so the edge test sees consistent values.
                verticesX[0] = CPMath.Fix(verticesX[0], 3);
                verticesY[0] = CPMath.Fix(verticesY[0], 3);
                verticesX[1] = CPMath.Fix(verticesX[1], 3);
                verticesY[1] = CPMath.Fix(verticesY[1], 3);
                verticesX[2] = CPMath.Fix(verticesX[2], 3);
                verticesY[2] = CPMath.Fix(verticesY[2], 3);
                if (num10 != 0) {
                    for (int k = 0; k < rectangularMesh.Rows; k++) {
                        double num12 = CYi(k);
                        if (num12 < num6 || num12 > num7) {
                            continue;
                        }
                        for (int l = num8; l <= num9; l++) {
                            double num13 = CXi(l);
                            int num14 = TrianglePos(CPMath.Fix(num13, 3), CPMath.Fix(num12, 3));
                            if (num14 < 0) {
                                continue;
                            }
                            int num15 = rectangularMesh.Columns * k + l;
                            // Interior nodes belong to exactly one triangle. Only edge nodes,
                            // which can be shared, need the duplicate search below.
                            if (num14 == 0) {
                                num2++;
                                listIgp0.Add(num15);
                                continue;
                            }
                            bool flag = false;
                            // This is a linear search over all edge nodes collected so far, which
                            // makes edge-node collection quadratic.
                            for (int m = 0; m < num; m++) {
                                if (listIgp1[m] == num15) {
                                    flag = true;
                                    break;
                                }
                            }
                            if (!flag) {
                                num3++;
                                listIgp1.Add(num15);
                                num++;
                            }
                        }
                    }
                }
                listNgp.Add(num2);
                listNgp.Add(num3);
            }
        }

        /// <summary>
        /// Determines the position of the sample grid triangle. 
        /// </summary>
        /// <param name="dXii"></param>
        /// <param name="dYii"></param>
        /// <returns></returns>
        private int TrianglePos(double dXii, double dYii) {
            // Returns -1 when the point is outside, 0 when it is strictly inside, and 1 when it
            // lies on any edge. An Outside result from any edge ends the test early.
            int num = 0;
            PointPosition pointPosition = CPMath.Side(verticesX[0], verticesY[0], verticesX[1], verticesY[1], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            if (pointPosition == PointPosition.Aligned) {
                num = 1;
            }
            pointPosition = CPMath.Side(verticesX[1], verticesY[1], verticesX[2], verticesY[2], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            if (pointPosition == PointPosition.Aligned) {
                num = 1;
            }
            pointPosition = CPMath.Side(verticesX[2], verticesY[2], verticesX[0], verticesY[0], dXii, dYii);
            if (pointPosition == PointPosition.Right) {
                return -1;
            }
            if (pointPosition == PointPosition.Aligned) {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// Interpolate using the surface splines method. 
        /// </summary>
        private void Idsfft() {
            // Infinity sentinels let the first finite elevation set both bounds.
            rectangularMesh.MaximumElevation = double.NegativeInfinity;
            rectangularMesh.MinimumElevation = double.PositiveInfinity;
            itpv = -1;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;
            int num = 0;
            int num2 = 0;
            // num and num2 are running cursors into listIgp0 and listIgp1. They only stay aligned
            // if triangles are visited in the same order as in Idgrid.
            for (int i = 0; i < triangleCount; i++) {
                int num3 = listNgp[2 * i];
                if (num3 != 0) {
                    for (int j = 0; j < num3; j++) {

                        // Pega o indice da grid. 
                        int idxGrid = listIgp0[num++];

                        // Calcula os indices i e j.
                        int ii = idxGrid / rectangularMesh.Columns;
                        int jj = idxGrid - rectangularMesh.Columns * ii;

                        // Obtém o x e y do indice calculado na grid. 
                        double x = CXi(jj);
                        double y = CYi(ii);

                        // Interpolação das estruturas de superfície. 
                        double z = 0d;
                        // Consecutive nodes of the same triangle reuse the cached coefficients,
                        // because Idptip recomputes them only when the triangle index changes.
                        Idptip(i, x, y, ref z);
                        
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
                int num4 = listNgp[2 * i + 1];
                if (num4 != 0) {
                    for (int k = 0; k < num4; k++) {

                        // Pega o indice da grid. 
                        int idxGrid = listIgp1[num2++];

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
            // The derivatives are released once the last triangle has been interpolated.
            listPd = null;
        }

        /// <summary>
        /// Interpolação linear. 
        /// </summary>
        private void Idlinr() {
            rectangularMesh.MinimumElevation = double.PositiveInfinity;
            rectangularMesh.MaximumElevation = double.NegativeInfinity;
            int num = 0;
            int num2 = 0;
            int triangleCount = rectangularMesh.PointsCloud.TriangularMesh.TriangleCount;

            for (int i = 0; i < triangleCount; i++) {

                // Recupera os indices dos vertices do triangulo. 
                List<uint> tris = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(i);

                CPPoint3D point = triangleVertices[(int)tris[0]];
                CPPoint3D point2 = triangleVertices[(int)tris[1]];
                CPPoint3D point3 = triangleVertices[(int)tris[2]];

                verticesX[0] = point.X;
                verticesY[0] = point.Y;
                verticesZ[0] = point.Z;
                verticesX[1] = point2.X;
                verticesY[1] = point2.Y;
                verticesZ[1] = point2.Z;
                verticesX[2] = point3.X;
                verticesY[2] = point3.Y;
                verticesZ[2] = point3.Z;

                int num3 = listNgp[2 * i];

                for (int j = 0; j < num3; j++) {
                    int num4 = listIgp0[num++];
                    int num5 = num4 / rectangularMesh.Columns;
                    int num6 = num4 - rectangularMesh.Columns * num5;
                    double num7 = CXi(num6);
                    double num8 = CYi(num5);
                    // Planar interpolation through the three vertices, written as z0 minus a ratio
                    // of determinants. The denominator is zero for a degenerate triangle.
                    double num9 = verticesZ[0] - ((verticesZ[0] - verticesZ[1]) * ((verticesX[0] - verticesX[2]) * (num8 - verticesY[0]) - (num7 - verticesX[0]) * (verticesY[0] - verticesY[2])) + (verticesZ[0] - verticesZ[2]) * ((num7 - verticesX[0]) * (verticesY[0] - verticesY[1]) - (verticesX[0] - verticesX[1]) * (num8 - verticesY[0]))) / ((verticesX[0] - verticesX[1]) * (verticesY[0] - verticesY[2]) - (verticesX[0] - verticesX[2]) * (verticesY[0] - verticesY[1]));

                    if (num9 > rectangularMesh.MaximumElevation)
                        rectangularMesh.MaximumElevation = num9;

                    if (num9 < rectangularMesh.MinimumElevation)
                        rectangularMesh.MinimumElevation = num9;

                    rectangularMesh.PointElevations[num4] = num9;
                }
                // Rounded to three places so that the Side tests below agree with how Idgrid
                // classified these edge nodes.
                verticesX[0] = CPMath.Fix(verticesX[0], 3);
                verticesY[0] = CPMath.Fix(verticesY[0], 3);
                verticesX[1] = CPMath.Fix(verticesX[1], 3);
                verticesY[1] = CPMath.Fix(verticesY[1], 3);
                verticesX[2] = CPMath.Fix(verticesX[2], 3);
                verticesY[2] = CPMath.Fix(verticesY[2], 3);
                num3 = listNgp[2 * i + 1];
                for (int k = 0; k < num3; k++) {
                    int num10 = listIgp1[num2++];
                    int num11 = num10 / rectangularMesh.Columns;
                    int num12 = num10 - rectangularMesh.Columns * num11;
                    double xs = CPMath.Fix(CXi(num12), 3);
                    double ys = CPMath.Fix(CYi(num11), 3);
                    double z, num13, verticesDistance, num14;
                    // An edge node is interpolated along the edge it lies on, as a fraction of
                    // that edge's length. For example, z0 = 10, z1 = 20, an edge length of 4 and a
                    // distance of 1 from vertex 0 give 12.5.
                    if (CPMath.Side(verticesX[0], verticesY[0], verticesX[1], verticesY[1], xs, ys) == PointPosition.Aligned) {
                        z = verticesZ[0];
                        num13 = verticesZ[1] - verticesZ[0];
                        verticesDistance = CPMath.Hypot(verticesX[0] - verticesX[1], verticesY[0] - verticesY[1]);
                        num14 = CPMath.Hypot(verticesX[0] - xs, verticesY[0] - ys);
                    }
                    else if (CPMath.Side(verticesX[1], verticesY[1], verticesX[2], verticesY[2], xs, ys) == PointPosition.Aligned) {
                        z = verticesZ[1];
                        num13 = verticesZ[2] - verticesZ[1];
                        verticesDistance = CPMath.Hypot(verticesX[1] - verticesX[2], verticesY[1] - verticesY[2]);
                        num14 = CPMath.Hypot(verticesX[1] - xs, verticesY[1] - ys);
                    }
                    else {
                        z = verticesZ[2];
                        num13 = verticesZ[0] - verticesZ[2];
                        verticesDistance = CPMath.Hypot(verticesX[2] - verticesX[0], verticesY[2] - verticesY[0]);
                        num14 = CPMath.Hypot(verticesX[2] - xs, verticesY[2] - ys);
                    }
                    z += num13 * num14 / verticesDistance;

                    if (z > rectangularMesh.MaximumElevation)
                        rectangularMesh.MaximumElevation = z;

                    if (z < rectangularMesh.MinimumElevation)
                        rectangularMesh.MinimumElevation = z;

                    rectangularMesh.PointElevations[num10] = z;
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

            if (nItt != itpv) {
                CalcCoefInt(nItt);
            }

            // The offset is taken from vertex 0 and mapped to (u, v). The quintic is then
            // evaluated by Horner's scheme, first in v for each power of u and then in u.
            double num = dXxii - verticesX[0];
            double num2 = dYyii - verticesY[0];
            double num3 = ap * num + bp * num2;
            double num4 = cp * num + dp * num2;
            double num5 = p00 + num4 * (p01 + num4 * (p02 + num4 * (p03 + num4 * (p04 + num4 * p05))));
            double num6 = p10 + num4 * (p11 + num4 * (p12 + num4 * (p13 + num4 * p14)));
            double num7 = p20 + num4 * (p21 + num4 * (p22 + num4 * p23));
            double num8 = p30 + num4 * (p31 + num4 * p32);
            double num9 = p40 + num4 * p41;
            dZzii = num5 + num3 * (num6 + num3 * (num7 + num3 * (num8 + num3 * (num9 + num3 * p50))));
        }

        /// <summary>
        /// Calcula o coeficiente de interpolação. 
        /// </summary>
        /// <param name="nItt"></param>
        private void CalcCoefInt(int nItt) {

            // Recupera os indices dos vertices do triangulo. 
            List<uint> tris = rectangularMesh.PointsCloud.TriangularMesh.GetTriangleVertices(nItt);

            // Recupera os vertices do triângulo. 
            CPPoint3D point = triangleVertices[(int)tris[0]];
            CPPoint3D point2 = triangleVertices[(int)tris[1]];
            CPPoint3D point3 = triangleVertices[(int)tris[2]];

            // Armazena as coordenadas X, Y e Z de cada um dos vertices. 
            verticesX[0] = point.X;
            verticesY[0] = point.Y;
            verticesZ[0] = point.Z;
            verticesX[1] = point2.X;
            verticesY[1] = point2.Y;
            verticesZ[1] = point2.Z;
            verticesX[2] = point3.X;
            verticesY[2] = point3.Y;
            verticesZ[2] = point3.Z;

            // recupera as derivadas parciais em cada um dos vertices do triangulo. 
            double[] p = CopyPD(tris);

            // num7 is twice the signed area of the triangle. A zero value makes ap..dp infinite or
            // NaN.
            double num = verticesX[1] - verticesX[0];
            double num2 = verticesX[2] - verticesX[0];
            double num3 = verticesY[1] - verticesY[0];
            double num4 = verticesY[2] - verticesY[0];
            double num5 = num * num4;
            double num6 = num2 * num3;
            double num7 = num5 - num6;
            ap = num4 / num7;
            bp = -num2 / num7;
            cp = -num3 / num7;
            dp = num / num7;
            double num8 = num * num;
            double num9 = 2d * num * num3;
            double num10 = num3 * num3;
            double num11 = num * num2;
            double num12 = num5 + num6;
            double num13 = num3 * num4;
            double num14 = num2 * num2;
            double num15 = 2d * num2 * num4;
            double num16 = num4 * num4;
            double[] array = new double[3];
            double[] array2 = new double[3];
            double[] array3 = new double[3];
            double[] array4 = new double[3];
            double[] array5 = new double[3];
            for (int k = 0; k < 3; k++) {
                int num17 = 5 * k;
                // The vertex gradients and Hessians are projected onto the edge directions. array
                // and array2 are the first derivatives along edges 0-1 and 0-2, and array3, array4
                // and array5 are the corresponding second derivatives.
                array[k] = num * p[num17] + num3 * p[num17 + 1];
                array2[k] = num2 * p[num17] + num4 * p[num17 + 1];
                array3[k] = num8 * p[num17 + 2] + num9 * p[num17 + 3] + num10 * p[num17 + 4];
                array4[k] = num11 * p[num17 + 2] + num12 * p[num17 + 3] + num13 * p[num17 + 4];
                array5[k] = num14 * p[num17 + 2] + num15 * p[num17 + 3] + num16 * p[num17 + 4];
            }
            p00 = verticesZ[0];
            p10 = array[0];
            p01 = array2[0];
            p20 = 0.5 * array3[0];
            p11 = array4[0];
            p02 = 0.5 * array5[0];
            // The coefficients along v = 0 are solved so that the quintic meets vertex 1's value
            // and its first and second derivatives along that edge. The v coefficients below do
            // the same for vertex 2.
            double num18 = verticesZ[1] - p00 - p10 - p20;
            double num19 = array[1] - p10 - array3[0];
            double num20 = array3[1] - array3[0];
            p30 = 10d * num18 - 4d * num19 + 0.5 * num20;
            p40 = -15d * num18 + 7d * num19 - num20;
            p50 = 6d * num18 - 3d * num19 + 0.5 * num20;
            num18 = verticesZ[2] - p00 - p01 - p02;
            num19 = array2[2] - p01 - array5[0];
            num20 = array5[2] - array5[0];
            p03 = 10d * num18 - 4d * num19 + 0.5 * num20;
            p04 = -15d * num18 + 7d * num19 - num20;
            p05 = 6d * num18 - 3d * num19 + 0.5 * num20;
            double num21 = Math.Sqrt(num8 + num10);
            double num22 = Math.Sqrt(num14 + num16);
            double num23 = Math.Atan2(num3, num);
            double num24 = Math.Atan2(num4, num2) - num23;
            double num25 = Math.Cos(num24);
            // p41 and p14 are tied to p50 and p05 through the edge lengths and the angle between
            // the edges, which holds the cross-boundary derivative along edges 0-1 and 0-2 to a
            // lower degree.
            p41 = 5d * num22 * num25 / num21 * p50;
            p14 = 5d * num21 * num25 / num22 * p05;
            num18 = array2[1] - p01 - p11 - p41;
            num19 = array4[1] - p11 - 4d * p41;
            p21 = 3d * num18 - num19;
            p31 = -2d * num18 + num19;
            num18 = array[2] - p10 - p11 - p14;
            num19 = array4[2] - p11 - 4d * p14;
            p12 = 3d * num18 - num19;
            p13 = -2d * num18 + num19;
            // num26 and num27 are angles at the third edge, used to set p22 so that the
            // cross-boundary derivative on edge 1-2 also stays of lower degree.
            double num26 = Math.Atan2(num4 - num3, num2 - num) - num23;
            double num27 = num24 - num26;
            num8 = Math.Sin(num27) / num21;
            num14 = -Math.Cos(num27) / num21;
            num10 = Math.Sin(num26) / num22;
            num16 = Math.Cos(num26) / num22;
            double num28 = num8 * num10;
            num5 = num8 * num16;
            num6 = num14 * num10;
            double num29 = num8 * num28 * (3d * num6 + 2d * num5);
            double num30 = num10 * num28 * (3d * num5 + 2d * num6);
            num18 = -num8 * num8 * num8 * (5d * num8 * num14 * p50 + (4d * num6 + num5) * p41) - num10 * num10 * num10 * (5d * num10 * num16 * p05 + (4d * num5 + num6) * p14);
            num19 = 0.5 * array5[1] - p02 - p12;
            num20 = 0.5 * array3[2] - p20 - p21;
            p22 = (num29 * num19 + num30 * num20 - num18) / (num29 + num30);
            p32 = num19 - p22;
            p23 = num20 - p22;
            // This is recorded last, so a failure partway through does not leave a stale triangle
            // marked as cached.
            itpv = nItt;
        }

        /// <summary>
        /// Copia as derivadas parciais dos vertices do triangulo.  
        /// </summary>
        /// <param name="triIndexes"></param>
        /// <returns></returns>
        private double[] CopyPD(List<uint> triIndexes) {
            double[] array = new double[15];
            // Each vertex's five derivatives are laid out as 15 values in triangle vertex order,
            // which is the layout CalcCoefInt reads with stride 5.
            int num = 5 * (int)triIndexes[0];

            for (int i = 0; i < 5; i++) {
                array[i] = listPd[num + i];
            }
            num = 5 * (int)triIndexes[1];

            for (int j = 0; j < 5; j++) {
                array[5 + j] = listPd[num + j];
            }
            num = 5 * (int)triIndexes[2];

            for (int k = 0; k < 5; k++) {
                array[10 + k] = listPd[num + k];
            }
            return array;
        }

        /// <summary>
        /// Calcula o X rotation. 
        /// </summary>
        /// <param name="nIxi"></param>
        /// <returns></returns>
        private double CXi(int nIxi) {
            // This is an x position in the rotated frame. Nodes are spaced Interval apart, for
            // example an origin of 100 and an Interval of 5 give column 3 at 115.
            return rotatedOriginX + rectangularMesh.Interval * nIxi;
        }

        /// <summary>
        /// Calcula o Y rotation. 
        /// </summary>
        /// <param name="nIyi"></param>
        /// <returns></returns>
        private double CYi(int nIyi) {
            return rotatedOriginY + rectangularMesh.Interval * nIyi;
        }
        #endregion

    }
}
