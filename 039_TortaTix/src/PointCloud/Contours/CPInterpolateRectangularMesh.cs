/*
 * Builds contour lines from a grid of elevations stored row by row, where +Infinity marks a node
 * without data. Interpolate runs three stages on a fresh instance. InitRectTerrainCountourLines
 * finds the elevation range and makes one empty point list per level, highest first.
 * InterpolateSides visits every grid edge and files each level crossing under its level, tagged
 * with a signed side number. GenerateRectLevelCurves then chains each level's points cell by cell,
 * using SearchSidesH/V and NextPinH/V to step to the next crossing and TryTriangleH/V for a corner
 * end point; points stay in grid units until RotatePoint turns them into world coordinates.
 */
using System.Collections.Generic;
using SysaNix;
using TortaTix.General;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class for contourn-line interpolation in rectangular meshes
    /// </summary>
    internal class CPInterpolateRectangularMesh
    {
        #region Private fields
        /// <summary>
        /// Spacing between levels, copied from the target collection before any stage runs; every
        /// level and index computation divides by it.
        /// </summary>
        private double interval;
        /// <summary>
        /// One point list per level, index 0 holding the highest level; IdxCota maps an elevation
        /// to its index.
        /// </summary>
        List<CPRectContourPointCollection> contourPointsCollection;
        /// <summary>
        /// Crossings of the current level on the three other sides of the cell being entered,
        /// filled by SearchSidesH/V: [1] is the side opposite the entry side, [0] the cross side at
        /// the higher row or column index and [2] the one at the lower; null where a side has no
        /// crossing.
        /// </summary>
        private CPRectContourPoint[] ma_pQuad = new CPRectContourPoint[3];
        /// <summary>
        /// The level being traced; its points stay in the list, marked Used, until the line in
        /// progress is finished.
        /// </summary>
        CPRectContourPointCollection currentContourPoints;
        /// <summary>
        /// Corner end points from TryTriangleH/V: ma_pCurI is found in the forward pass and
        /// appended to the line's end, ma_pCurF in the backward pass and inserted at its start.
        /// </summary>
        CPRectContourPoint ma_pCurI;
        CPRectContourPoint ma_pCurF;
        /// <summary>
        /// Which neighbouring cell to step into: on a horizontal side +1 means the cell toward the
        /// next row, on a vertical side the cell toward the next column; NextPinH/V re-express it
        /// whenever the trace turns onto a side of the other orientation.
        /// </summary>
        private int direction;
        /// <summary>
        /// 1 while the line is extended forward from its first point, -1 while it is extended
        /// backward from that same point.
        /// </summary>
        private int initialDirection;
        private CPRectangularMesh rectangularMesh;
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="rectangularMesh">Rectangular mesh</param>
        private CPInterpolateRectangularMesh(CPRectangularMesh rectangularMesh)
        {
            this.rectangularMesh = rectangularMesh;
        }

        /// <summary>
        /// Calculates and generates the contour-lines from a rectangular mesh
        /// </summary>
        /// <param name="rectangularMesh">Rectangular mesh</param>
        /// <param name="contourCollection">Contour-lines</param>
        /// <returns>true if was successful, false if it failed</returns>
        public static bool Interpolate(CPRectangularMesh rectangularMesh, CPContourLineCollection contourCollection)
        {
            CPInterpolateRectangularMesh contourInterpolator = new CPInterpolateRectangularMesh(rectangularMesh);

            contourInterpolator.interval = contourCollection.Interval;

            contourInterpolator.InitRectTerrainCountourLines();
            // InterpolateSides returns true at its end, so this guard does not skip generation,
            // and Interpolate reports true in every case.
            if(contourInterpolator.InterpolateSides())
                contourInterpolator.GenerateRectLevelCurves(contourCollection);

            return true;
        }

        #region Levels curves using a Rect
        /// <summary>
        /// Recomputes the mesh's maximum and minimum over all nodes, skipping +Infinity, and writes
        /// them back to the mesh before the level lists are built.
        /// </summary>
        private void InitRectTerrainCountourLines()
        {
            rectangularMesh.MaximumElevation = double.NegativeInfinity;
            rectangularMesh.MinimumElevation = double.PositiveInfinity;

            int n = rectangularMesh.Columns * rectangularMesh.Rows;
            for(int k = 0; k < n; k++)
            {
                double dElev = rectangularMesh.PointElevations[k];
                if(dElev != double.PositiveInfinity)
                {
                    if(dElev > rectangularMesh.MaximumElevation)
                        rectangularMesh.MaximumElevation = dElev;
                    if(dElev < rectangularMesh.MinimumElevation)
                        rectangularMesh.MinimumElevation = dElev;
                }
            }
            contourPointsCollection = new List<CPRectContourPointCollection>();

            // The first level is the maximum minus its remainder over the interval; taking the
            // remainder of 107.3 over 5 as 2.3 gives 105, then 100, 95 and so on down to the last
            // level not below the minimum. Index i thus holds dIniCota - i * interval, which
            // IdxCota relies on.
            double dIniCota = rectangularMesh.MaximumElevation - CPMath.Remainder(rectangularMesh.MaximumElevation, interval);
            double tmpCota = dIniCota;
            while(tmpCota >= rectangularMesh.MinimumElevation)
            {
                CPRectContourPointCollection contourPoints = new CPRectContourPointCollection(tmpCota);
                contourPointsCollection.Add(contourPoints);
                tmpCota -= interval;
            }
        }
        /// <summary>
        /// For each node with data, finds where each level crosses the edge to its right neighbour
        /// and the edge to the node in the next row, by linear interpolation along the edge.
        /// </summary>
        private bool InterpolateSides()
        {
            int cotaMin = (int)(rectangularMesh.MinimumElevation / interval);
            // Base one interval below the minimum level: minimum 12 and interval 5 give cotaMin 2
            // and Cota 5. Subtracting it makes every shifted elevation positive, so the int casts
            // below round down.
            double Cota = (cotaMin - 1) * interval;

            int n = rectangularMesh.Columns * rectangularMesh.Rows;
            for(int k = 0; k < n; k++)
            {
                // Row and column of node k in the row-major elevation array.
                int nHilera = k / rectangularMesh.Columns;
                int nColumna = k - nHilera * rectangularMesh.Columns;
                double dElev = rectangularMesh.PointElevations[k];
                if(dElev != double.PositiveInfinity)
                {
                    // A node lying exactly on a level (to 5 decimals) is raised by 0.0001 so no
                    // crossing sits exactly on a grid node.
                    if(CPMath.Fix(CPMath.Remainder(dElev, interval), 5) == 0)
                        dElev += 0.0001;

                    dElev -= Cota;
                    // Horizontal edge to the next node in the same row; nodes in the last column
                    // have none.
                    if(nColumna < rectangularMesh.Columns - 1)
                    {
                        double dElevVec;
                        if((dElevVec = rectangularMesh.PointElevations[k + 1]) != double.PositiveInfinity)
                        {
                            if(CPMath.Fix(CPMath.Remainder(dElevVec, interval), 5) == 0)
                                dElevVec += 0.0001;

                            dElevVec -= Cota;

                            // Equal ends are skipped because the interpolation below divides by
                            // their difference.
                            if(dElev != dElevVec)
                            {
                                double min = System.Math.Min(dElev, dElevVec);
                                double max = System.Math.Max(dElev, dElevVec);
                                // Walks levels from the highest at or below the higher end down to
                                // the lower end, in shifted units. With Cota 5 and interval 5,
                                // ends 13 and 22 shift to 8 and 17: maxcota 3 gives 15 then 10,
                                // the real levels 20 and 15, at fractions 7/9 and 2/9 of the way
                                // from this node.
                                int maxcota = (int)(max / interval);
                                double dTmpCota = maxcota * interval;
                                while(dTmpCota >= min)
                                {
                                    CPRectContourPoint contourPoint = new CPRectContourPoint();
                                    // Offset along the edge in grid units: the fraction of the way
                                    // to the neighbour times the mesh cell size.
                                    double dY = (dTmpCota - dElev) / (dElevVec - dElev) * rectangularMesh.Interval;
                                    contourPoint.X = nColumna * rectangularMesh.Interval + dY;
                                    contourPoint.Y = nHilera * rectangularMesh.Interval;
                                    // Horizontal sides are numbered k + 1, so they are positive
                                    // and never zero; SearchSidesH decodes row and column from
                                    // this number.
                                    contourPoint.SideNumber = k + 1;
                                    // Cota is added back to get the real level before its list is
                                    // looked up.
                                    int nIdxCota = IdxCota(dTmpCota + Cota);
                                    contourPointsCollection[nIdxCota].Add(contourPoint);
                                    dTmpCota -= interval;
                                }
                            }
                        }
                    }
                    // Vertical edge to the node in the next row; nodes in the last row have none.
                    if(nHilera < rectangularMesh.Rows - 1)
                    {
                        double dElevVec;
                        if((dElevVec = rectangularMesh.PointElevations[k + rectangularMesh.Columns]) != double.PositiveInfinity)
                        {
                            if(CPMath.Fix(CPMath.Remainder(dElevVec, interval), 5) == 0)
                                dElevVec += 0.0001;

                            dElevVec -= Cota;

                            if(dElev != dElevVec)
                            {
                                double min = System.Math.Min(dElev, dElevVec);
                                double max = System.Math.Max(dElev, dElevVec);
                                int maxcota = (int)(max / interval);
                                double dTmpCota = maxcota * interval;
                                while(dTmpCota >= min)
                                {
                                    CPRectContourPoint contourPoint = new CPRectContourPoint();
                                    double dY = (dTmpCota - dElev) / (dElevVec - dElev) * rectangularMesh.Interval;
                                    contourPoint.X = nColumna * rectangularMesh.Interval;
                                    contourPoint.Y = nHilera * rectangularMesh.Interval + dY;
                                    // Vertical sides get the negative, column-major number
                                    // -(column * Rows + row + 1), so the sign alone tells a side's
                                    // orientation.
                                    contourPoint.SideNumber = -(nColumna * rectangularMesh.Rows + nHilera + 1);
                                    int nIdxCota = IdxCota(dTmpCota + Cota);
                                    contourPointsCollection[nIdxCota].Add(contourPoint);
                                    dTmpCota -= interval;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Position of a level in contourPointsCollection: maximum 107.3, interval 5 and level 95
        /// give 12.3 / 5 truncated to 2, the third list after 105 and 100.
        /// </summary>
        private int IdxCota(double dCota)
        {
            return (int)((rectangularMesh.MaximumElevation - dCota) / interval);
        }
        /// <summary>
        /// Rotates a grid-unit point by the mesh's azimuth sine and cosine and adds the mesh origin
        /// to get world coordinates.
        /// </summary>
        void RotatePoint(CPRectContourPoint point, out double x, out double y)
        {
            x = (point.X * rectangularMesh.sinAzimuth) - (point.Y * rectangularMesh.cosAzimuth) + rectangularMesh.OriginX;
            y = (point.Y * rectangularMesh.sinAzimuth) + (point.X * rectangularMesh.cosAzimuth) + rectangularMesh.OriginY;
        }

        /// <summary>
        /// Generate the rect level curves
        /// </summary>
        /// <param name="contourCollection">Collection of level curve objects</param>
        private void GenerateRectLevelCurves(CPContourLineCollection contourCollection)
        {
            // Levels are handled highest first. Each pass of the inner loop builds one line from
            // the first point left in the level's list and then removes every point it used; that
            // start point is always marked Used, so each pass shrinks the list and the loop ends.
            for(int i = 0; i < contourPointsCollection.Count; i++)
            {
                currentContourPoints = contourPointsCollection[i];
                // The loop needs at least one point left to start from.
                while(currentContourPoints.Count > 0)
                {
                    // The level reaches the line as an int; the points themselves carry the exact
                    // level as Z.
                    CPContourLine line = new CPContourLine((int)currentContourPoints.Elevation,
                        CPContourLineCollection.IsMasterContour(currentContourPoints.Elevation, interval), ContoursInterpolationMethod.Normal);

                    CPRectContourPoint ma_pPI = currentContourPoints[0];
                    double x, y;
                    RotatePoint(ma_pPI, out x, out y);

                    line.Points.Add(new TortaTix.Point.CPPoint3D(x, y, currentContourPoints.Elevation));
                    ma_pPI.Used = true;

                    // The forward pass traces from the start point and appends; when it dead-ends,
                    // the backward pass restarts at the same point with direction -1 and prepends.
                    direction = initialDirection = 1;
                    // 0 keeps tracing, 1 means both passes dead-ended (an open line), 2 means the
                    // trace reached a point already used in this line (a closed line).
                    int ceroUno = 0;
                    while(ceroUno == 0)
                    {
                        // Positive side numbers are horizontal sides, negative ones vertical.
                        int nLado = ma_pPI.SideNumber;
                        if(nLado > 0)
                        {
                            // SearchSidesH returns false when no cell lies in the current
                            // direction (the mesh border), which ends the pass.
                            if(SearchSidesH(nLado))
                                ma_pPI = NextPinH(nLado, ma_pPI.X);
                            else
                                ma_pPI = null;
                        }
                        else
                        {
                            if(SearchSidesV(nLado))
                                ma_pPI = NextPinV(nLado, ma_pPI.Y);
                            else
                                ma_pPI = null;
                        }

                        if(ma_pPI == null)
                        {
                            if(initialDirection == 1)
                            {
                                direction = initialDirection = -1;
                                // currentContourPoints[0] is still the line's start point, because
                                // nothing is removed until the line is finished.
                                ma_pPI = currentContourPoints[0];

                            }
                            else
                                ceroUno = 1;
                        }
                        else
                        {
                            RotatePoint(ma_pPI, out x, out y);
                            TortaTix.Point.CPPoint3D p1 = new TortaTix.Point.CPPoint3D(x, y, currentContourPoints.Elevation);
                            if(initialDirection == 1)
                                line.Points.Add(p1);
                            else
                                line.Points.Insert(0, p1);

                            // The used point has already been added above, so a line that closes
                            // on its start repeats that position at its end.
                            if(ma_pPI.Used)
                                ceroUno = 2;
                            ma_pPI.Used = true;
                        }
                    }

                    // Corner points from TryTriangleH/V are added only after tracing, forward one
                    // at the end and backward one at the start, then cleared for the next line.
                    if(ma_pCurI != null)
                    {
                        RotatePoint(ma_pCurI, out x, out y);

                        line.Points.Add(new TortaTix.Point.CPPoint3D(x, y, currentContourPoints.Elevation));
                        ma_pCurI = null;
                    }
                    if(ma_pCurF != null)
                    {
                        RotatePoint(ma_pCurF, out x, out y);
                        line.Points.Insert(0, new TortaTix.Point.CPPoint3D(x, y, currentContourPoints.Elevation));
                        ma_pCurF = null;
                    }
                    // Lines with fewer than two points are dropped, but their points are still
                    // removed below.
                    if(line.Points.Count >= 2)
                        contourCollection.Contours.AddGeomObject(line);

                    // Runs backwards so RemoveAt does not shift indices still to be visited.
                    for(int k = currentContourPoints.Count - 1; k >= 0; k--)
                    {
                        ma_pPI = currentContourPoints[k];
                        if(ma_pPI.Used)
                            currentContourPoints.RemoveAt(k);
                    }
                }
            }
        }
        /// <summary>
        /// Searches for points on horizontal sides
        /// </summary>
        /// <param name="sideNumber">Side number</param>
        /// <returns>true if there are more sides to search, false if not</returns>
        private bool SearchSidesH(int sideNumber)
        {
            // Decodes side k + 1 back to its left node; a horizontal side never starts in the last
            // column, so sideNumber / Columns is still the row. With 4 columns, side 7 is node 6:
            // row 1, column 2.
            int nHilera = sideNumber / rectangularMesh.Columns;
            int nColumna = sideNumber - nHilera * rectangularMesh.Columns - 1;
            // Direction 1 enters the cell between this row and the next, -1 the cell between the
            // previous row and this one; at the border no such cell exists.
            if(direction == 1)
            {
                if(nHilera == rectangularMesh.Rows - 1)
                    return false;

                // [0] is the vertical side at column + 1, [1] the horizontal side in the next row,
                // [2] the vertical side at this column, each encoded as in InterpolateSides.
                ma_pQuad[0] = SearchContourPoint(-((nColumna + 1) * rectangularMesh.Rows + nHilera + 1));
                ma_pQuad[1] = SearchContourPoint(sideNumber + rectangularMesh.Columns);
                ma_pQuad[2] = SearchContourPoint(-(nColumna * rectangularMesh.Rows + nHilera + 1));
            }
            else
            {
                if(nHilera == 0)
                    return false;

                ma_pQuad[0] = SearchContourPoint(-((nColumna + 1) * rectangularMesh.Rows + nHilera));
                ma_pQuad[1] = SearchContourPoint(sideNumber - rectangularMesh.Columns);
                ma_pQuad[2] = SearchContourPoint(-(nColumna * rectangularMesh.Rows + nHilera));
            }

            return true;

        }
        /// <summary>
        /// Searches for points on vertical sides
        /// </summary>
        /// <param name="sideNumber">Side number</param>
        /// <returns>true if there are more sides to search, false if not</returns>
        private bool SearchSidesV(int sideNumber)
        {
            // Decodes -(column * Rows + row + 1); a vertical side never starts in the last row, so
            // the division gives the column. With 5 rows, side -8 is column 1, row 2.
            int nColumna = -sideNumber / rectangularMesh.Rows;
            int nHilera = -sideNumber - nColumna * rectangularMesh.Rows - 1;
            if(direction == 1)
            {
                if(nColumna == rectangularMesh.Columns - 1)
                    return false;

                // [0] is the horizontal side in the next row, [1] the vertical side in the next
                // column, [2] the horizontal side in this row.
                ma_pQuad[0] = SearchContourPoint((nHilera + 1) * rectangularMesh.Columns + nColumna + 1);
                ma_pQuad[1] = SearchContourPoint(sideNumber - rectangularMesh.Rows);
                ma_pQuad[2] = SearchContourPoint(nHilera * rectangularMesh.Columns + nColumna + 1);
            }
            else
            {
                if(nColumna == 0)
                    return false;

                ma_pQuad[0] = SearchContourPoint((nHilera + 1) * rectangularMesh.Columns + nColumna);
                ma_pQuad[1] = SearchContourPoint(sideNumber + rectangularMesh.Rows);
                ma_pQuad[2] = SearchContourPoint(nHilera * rectangularMesh.Columns + nColumna);
            }

            return true;

        }
        /// <summary>
        /// Searches for contour limit point
        /// </summary>
        /// <param name="sideNumber">Side number</param>
        /// <returns>Contour limit point</returns>
        private CPRectContourPoint SearchContourPoint(int sideNumber)
        {
            // Linear scan of the whole level list, used points included, returning the first point
            // with that side number or null.
            foreach(CPRectContourPoint point in currentContourPoints)
            {
                if(point.SideNumber == sideNumber)
                    return point;
            }

            return null;
        }
        /// <summary>
        /// Calculates the next point on an horizontal side
        /// </summary>
        /// <param name="nLado">Side</param>
        /// <param name="dXp">X coordinate of last point</param>
        /// <returns>Next point</returns>
        private CPRectContourPoint NextPinH(int nLado, double dXp)
        {
            // count ends as 0, as 1 for a single candidate (its slot kept in which), or as 3 for
            // two or more.
            int count = 0;
            int which = 0;
            int i;
            for(i = 0; i < 3; i++)
            {
                if(ma_pQuad[i] != null)
                {
                    if(count == 0)
                    {
                        count = 1;
                        which = i;
                    }
                    else if(count == 1)
                        count = 3;
                }
            }

            if(count == 0)
            {
                // No crossing on the other three sides: TryTriangleH looks on the cell's diagonals
                // for an end point, and this pass ends.
                TryTriangleH(nLado);
                return null;
            }
            else if(count == 1)
            {
                // Moving onto side [0] or [2] changes orientation, so direction is re-expressed
                // for the new side: [0] lies at the higher index, so the next cell is at +1, and
                // [2] at -1; side [1] keeps the current direction.
                if(which == 0)
                    direction = 1;
                else if(which == 2)
                    direction = -1;

                return ma_pQuad[which];
            }
            else
            {
                // Two or more candidates: the entry point's X offset from the cell's left column
                // is compared with that of the opposite-side point. With cell size 10, an entry at
                // offset 7 and an opposite point at 3 turn to [0]; otherwise the trace turns to
                // [2].
                int nHilera = nLado / rectangularMesh.Columns;
                int nColumna = nLado - nHilera * rectangularMesh.Columns - 1;
                double dX = nColumna * rectangularMesh.Interval;

                double dist1 = dXp - dX;
                double dist2 = ma_pQuad[1].X - dX;

                if(dist1 > dist2)
                {
                    which = 0;
                    direction = 1;
                }
                else
                {
                    which = 2;
                    direction = -1;
                }

                return ma_pQuad[which];
            }
        }
        /// <summary>
        /// Calculates the next point on a vertical side
        /// </summary>
        /// <param name="nLado">Side</param>
        /// <param name="dYp">Y coordinate of last point</param>
        /// <returns>Next point</returns>
        private CPRectContourPoint NextPinV(int nLado, double dYp)
        {
            int count = 0;
            int which = 0;
            int i;
            for(i = 0; i < 3; i++)
            {
                if(ma_pQuad[i] != null)
                {
                    if(count == 0)
                    {
                        count = 1;
                        which = i;
                    }
                    else if(count == 1)
                        count = 3;
                }
            }

            if(count == 0)
            {
                TryTriangleV(nLado);
                return null;
            }
            else if(count == 1)
            {
                if(which == 0)
                    direction = 1;
                else if(which == 2)
                    direction = -1;

                return ma_pQuad[which];
            }
            else
            {
                // The same choice as in NextPinH, measured in Y from the cell's lower row: an
                // entry with the larger offset turns to [0], otherwise to [2].
                int nColumna = -nLado / rectangularMesh.Rows;
                int nHilera = -nLado - nColumna * rectangularMesh.Rows - 1;
                double dY = nHilera * rectangularMesh.Interval;
                double dist1 = dYp - dY;
                double dist2 = ma_pQuad[1].Y - dY;

                if(dist1 > dist2)
                {
                    which = 0;
                    direction = 1;
                }
                else
                {
                    which = 2;
                    direction = -1;
                }

                return ma_pQuad[which];
            }
        }
        /// <summary>
        /// Tries to move by corners triangles (disregards zero slopes)
        /// </summary>
        /// <param name="nLado">Side</param>
        private void TryTriangleH(int nLado)
        {
            // Node 1 is the side's left node (nLado - 1) and node 2 its right node; nodes 3 and 4
            // are the diagonally opposite corners in the row chosen by direction, giving diagonals
            // 1→3 and 2→4.
            int nHilera = nLado / rectangularMesh.Columns;
            int nColumna = nLado - nHilera * rectangularMesh.Columns - 1;
            int nLada = nLado - 1;
            double dElev1 = rectangularMesh.PointElevations[nLada];
            double dElev2 = rectangularMesh.PointElevations[nLada + 1];
            double dElev3, dElev4;
            if(direction == 1)
            {
                dElev3 = rectangularMesh.PointElevations[nLada + rectangularMesh.Columns + 1];
                dElev4 = rectangularMesh.PointElevations[nLada + rectangularMesh.Columns];
            }
            else
            {
                dElev3 = rectangularMesh.PointElevations[nLada - rectangularMesh.Columns + 1];
                dElev4 = rectangularMesh.PointElevations[nLada - rectangularMesh.Columns];
            }
            double dCota = currentContourPoints.Elevation;
            // Diagonal 1→3 is used if its far node has data, its ends differ to 3 decimals and the
            // level lies between them; a hit becomes the corner end point and the second diagonal
            // is not tried.
            if(dElev3 != double.PositiveInfinity)
            {
                if(CPMath.Fix(dElev3, 3) != CPMath.Fix(dElev1, 3))
                {
                    if(dElev3 >= dCota && dElev1 < dCota || dElev3 <= dCota && dElev1 > dCota)
                    {
                        // dY is the X distance from node 1, and because the diagonal crosses a
                        // square cell it is also the Y distance toward the entered row. With cell
                        // 10, elevations 100 and 110 and level 105, dY is 5, the diagonal's
                        // midpoint.
                        double dY = rectangularMesh.Interval * (dCota - dElev1) / (dElev3 - dElev1);
                        double dX = direction * dY;
                        if(initialDirection == 1)
                        {
                            ma_pCurI = new CPRectContourPoint();
                            ma_pCurI.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurI.Y = nHilera * rectangularMesh.Interval + dX;
                        }
                        else
                        {
                            ma_pCurF = new CPRectContourPoint();
                            ma_pCurF.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurF.Y = nHilera * rectangularMesh.Interval + dX;
                        }

                        return;
                    }
                }
            }

            if(dElev4 != double.PositiveInfinity)
            {
                if(CPMath.Fix(dElev4, 3) != CPMath.Fix(dElev2, 3))
                {
                    if(dElev4 >= dCota && dElev2 < dCota || dElev4 <= dCota && dElev2 > dCota)
                    {
                        // Diagonal 2→4 runs back from node 2: dY is the crossing's X offset from
                        // the left column, and dX (cell minus dY, signed by direction) is its Y
                        // offset from this row.
                        double dY = rectangularMesh.Interval - rectangularMesh.Interval * (dCota - dElev2) / (dElev4 - dElev2);
                        double dX = direction * (rectangularMesh.Interval - dY);
                        if(initialDirection == 1)
                        {
                            ma_pCurI = new CPRectContourPoint();
                            ma_pCurI.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurI.Y = nHilera * rectangularMesh.Interval + dX;
                        }
                        else
                        {
                            ma_pCurF = new CPRectContourPoint();
                            ma_pCurF.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurF.Y = nHilera * rectangularMesh.Interval + dX;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tries to move by corners triangles (disregards zero slopes)
        /// </summary>
        /// <param name="nLado">Side</param>
        private void TryTriangleV(int nLado)
        {
            // Node 1 is the side's lower node and node 2 the node in the next row; nodes 3 and 4
            // are diagonally opposite them in the column chosen by direction.
            int nColumna = -nLado / rectangularMesh.Rows;
            int nHilera = -nLado - nColumna * rectangularMesh.Rows - 1;
            int nTriangulo = nHilera * rectangularMesh.Columns + nColumna;
            double dElev1 = rectangularMesh.PointElevations[nTriangulo];
            double dElev2 = rectangularMesh.PointElevations[nTriangulo + rectangularMesh.Columns];
            double dElev3, dElev4;
            if(direction == 1)
            {
                dElev3 = rectangularMesh.PointElevations[nTriangulo + rectangularMesh.Columns + 1];
                dElev4 = rectangularMesh.PointElevations[nTriangulo + 1];
            }
            else
            {
                dElev3 = rectangularMesh.PointElevations[nTriangulo + rectangularMesh.Columns - 1];
                dElev4 = rectangularMesh.PointElevations[nTriangulo - 1];
            }
            double dCota = currentContourPoints.Elevation;
            if(dElev3 != double.PositiveInfinity)
            {
                if(CPMath.Fix(dElev3, 3) != CPMath.Fix(dElev1, 3))
                {
                    if(dElev3 >= dCota && dElev1 < dCota || dElev3 <= dCota && dElev1 > dCota)
                    {
                        // Along diagonal 1→3 the crossing lies dX in Y and direction * dX in X
                        // from node 1.
                        double dX = rectangularMesh.Interval * (dCota - dElev1) / (dElev3 - dElev1);
                        double dY = direction * dX;
                        if(initialDirection == 1)
                        {
                            ma_pCurI = new CPRectContourPoint();
                            ma_pCurI.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurI.Y = nHilera * rectangularMesh.Interval + dX;
                        }
                        else
                        {
                            ma_pCurF = new CPRectContourPoint();
                            ma_pCurF.X = nColumna * rectangularMesh.Interval + dY;
                            ma_pCurF.Y = nHilera * rectangularMesh.Interval + dX;
                        }

                        return;
                    }
                }
            }

            if(dElev4 != double.PositiveInfinity)
            {
                if(CPMath.Fix(dElev4, 3) != CPMath.Fix(dElev2, 3))
                {
                    if(dElev4 >= dCota && dElev2 < dCota || dElev4 <= dCota && dElev2 > dCota)
                    {
                        // Along diagonal 2→4 the crossing lies direction * (cell - dY) in X and dY
                        // in Y from node 1's column and row.
                        double dY = rectangularMesh.Interval - rectangularMesh.Interval * (dCota - dElev2) / (dElev4 - dElev2);
                        double dX = direction * (rectangularMesh.Interval - dY);
                        if(initialDirection == 1)
                        {
                            ma_pCurI = new CPRectContourPoint();
                            ma_pCurI.X = nColumna * rectangularMesh.Interval + dX;
                            ma_pCurI.Y = nHilera * rectangularMesh.Interval + dY;
                        }
                        else
                        {
                            ma_pCurF = new CPRectContourPoint();
                            ma_pCurF.X = nColumna * rectangularMesh.Interval + dX;
                            ma_pCurF.Y = nHilera * rectangularMesh.Interval + dY;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
