/*
 * Represents a polyline as an ordered list of 3D points and supports measuring it, querying it and
 * editing it. Its PolylineType selects one of three behaviours: a plain chain (Polyline), a Line
 * that has no perimeter and is never closed, or a Multiline in which only every other segment is
 * real. Distance queries, intersections, trimming and breaking all work on the segments from
 * GetLineAt, where segment i runs from Points[i] to Points[i+1]. Trimming and breaking first place
 * vertices, cut points and the cursor projection along the path in one sorted list, then rebuild
 * the point list from it. Binary serialization writes and reads the type, three flags and the
 * points, in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;



using TortaTix.General;
using TortaTix.Point;


namespace TortaTix.BasicObjects
    {
    /// <summary>
    /// In Multiline mode segments with even i, such as (0,1) and (2,3), are drawn, and segments
    /// with odd i, such as (1,2) and (3,4), are gaps. Perimeter, nearest-segment and intersection
    /// code skip the gaps; PointProjection, PointOnPolyline, Normal and Divide do not.
    /// </summary>
    public class CPPolyline : CPGeomObject
        {
        /// <summary>
        /// Passed to the base constructor; SerializeIn reads this class's fields only when the
        /// stored Version equals 1.
        /// </summary>
        private const byte myVERSION = 1;

        // propriedades
        //

        public PolylineType     PolylineType
            {
            get;
            set;
            }

        /// <summary>
        /// Ordered vertices that every segment method indexes as pairs Points[i], Points[i+1].
        /// TrimObject may assign a new collection here, while BreakObject clears and refills the
        /// existing one.
        /// </summary>
        public CPPoint3DCollection Points
            {
            get;
            set;
            }

        /// <summary>
        /// Returns positive infinity for an open or self-intersecting outline; otherwise it returns
        /// the shoelace area of the XY projection, ignoring Z.
        /// </summary>
        public double Area
            {
            get
                {
                // Uses the collection's own IsClosed, not this class's IsClosed, so the
                // PolylineType check in the latter does not apply here.
                if (!Points.IsClosed())
                    return double.PositiveInfinity;

                // The final point is left out because in a closed ring it repeats the first one;
                // if it were kept, that exact repeat would trip the duplicate-vertex check in
                // SelfIntersectTest.
                List<OpenTK.Vector2d> vertices = new List<OpenTK.Vector2d>();

                for (int i = 0; i < this.Points.Count - 1; i++)
                    vertices.Add(new OpenTK.Vector2d(this.Points[i].X, this.Points[i].Y));
                    

                if (SelfIntersectTest(vertices) == false)
                    {
                    double area = 0;

                    // The last pair wraps from the second-to-last point back to the closing point,
                    // which equals the first, so every edge is counted. For the square
                    // (0,0),(1,0),(1,1),(0,1),(0,0) the terms are 0, 1, 1 and 0, giving 2 and an
                    // area of 1.
                    for (int i = 0; i < this.Points.Count - 1; i++)
                        area += this.Points[i].X * this.Points[i + 1].Y - this.Points[i + 1].X * this.Points[i].Y;

                    // Abs makes the result the same for clockwise and counter-clockwise point
                    // order.
                    return Math.Abs(area / 2);
                    }
                else
                    return double.PositiveInfinity;
                
                }
            }

        /// <summary>
        /// Sums the 3D segment lengths. It returns 0 for Line type or fewer than two points, and a
        /// partial sum if a null point is met.
        /// </summary>
        public double Perimeter
            {
            get
                {
                double perimeter = 0;
                if (PolylineType == PolylineType.Line || Points.Count < 2)
                    return perimeter;

                CPPoint3D prevPoint = Points[0];
                if (prevPoint == null)
                    return 0;

                for (int i = 1; i < Points.Count; i++)
                    {
                    CPPoint3D curPoint = Points[i];
                    if (curPoint == null)
                        return perimeter;

                    perimeter += curPoint.GetDistance(prevPoint);
                    // For a Multiline, the start of the next segment jumps to the point after the
                    // current one, and i is advanced an extra step. With P0..P3 this adds only
                    // |P0P1| and |P2P3|, skipping the gap P1P2.
                    if (PolylineType == PolylineType.Multiline)
                        prevPoint = (++i < Points.Count) ? Points[i] : null;
                    else
                        prevPoint = curPoint;
                    }
                return perimeter;
                }
            }

        /// <summary>
        /// IsBreakLine, IsBoundaryLine and IsMandatoryLine are plain flags. No geometry here reads
        /// them; they are copied by the copy constructor and persisted by serialization.
        /// </summary>
        public bool IsBreakLine
            {
            set;
            get;
            }

        public bool IsBoundaryLine
            {
            set;
            get;
            }

        public bool IsMandatoryLine
            {
            set;
            get;
            }

        // construtores
        //
        public CPPolyline()
            : this(PolylineType.Polyline)
            {
            }

        /// <summary>
        /// Starts with an empty point list and all three flags cleared. The parameterless
        /// constructor routes here with Polyline type.
        /// </summary>
        public CPPolyline(PolylineType polyType)
            : base(GeometricType.Polyline, myVERSION)
            {
            PolylineType = polyType;

            Points = new CPPoint3DCollection();

            IsBreakLine = false;
            IsBoundaryLine = false;
            IsMandatoryLine = false;
            }

        /// <summary>
        /// Passes the given geometric type to the base and always starts as Line type. The copy
        /// constructor chains here and then overwrites the type.
        /// </summary>
        public CPPolyline(GeometricType geomType)
            : base(geomType, myVERSION)
            {
            PolylineType = PolylineType.Line;

            Points = new CPPoint3DCollection();

            IsBreakLine = false;
            IsBoundaryLine = false;
            IsMandatoryLine = false;
            }

        /// <summary>
        /// Builds the point collection through CPPoint3DCollection's copy constructor.
        /// </summary>
        public CPPolyline(PolylineType polyType, CPPoint3DCollection col)
            : base(GeometricType.Polyline, myVERSION)
            {
            PolylineType = polyType;

            Points = new CPPoint3DCollection(col);

            IsBreakLine = false;
            IsBoundaryLine = false;
            IsMandatoryLine = false;
            }

        /// <summary>
        /// Each point is duplicated with new CPPoint3D, so the copy and the source do not share
        /// point objects. PolylineType is taken from pl, replacing the Line type set by the chained
        /// constructor.
        /// </summary>
        public CPPolyline(CPPolyline pl)
            : this(GeometricType.Polyline)
            {
            if (this != pl)
                {
                Points.Clear();

                if (pl != null)
                    {
                    CPPoint3DCollection collection = pl.Points;
                    foreach (CPPoint3D p in collection)
                        Points.Add(new CPPoint3D(p));

                    PolylineType = pl.PolylineType;
                    }
                }
            IsBreakLine = pl.IsBreakLine;
            IsBoundaryLine = pl.IsBoundaryLine;
            IsMandatoryLine = pl.IsMandatoryLine;
            }

        /// <summary>
        /// Returns true if any two vertices coincide exactly, or if any edge properly crosses a
        /// non-adjacent edge. The vertex list is treated as a ring, so the last vertex connects
        /// back to the first.
        /// </summary>
        private bool SelfIntersectTest(List<OpenTK.Vector2d> vertices)
            {
            for (int i = 0; i < vertices.Count; i++)
                {
                if (i < (vertices.Count - 1))
                    {
                    for (int j = (i + 1); j < vertices.Count; j++)
                        {

                        // Exact Vector2d equality, so two vertices that differ only by rounding
                        // are not caught by this check.
                        if (vertices[i] == vertices[j])
                            return true;
                        }
                    }

                int vertex0;
                vertex0 = (i + 1) % vertices.Count;

                OpenTK.Vector2d edge0;
                OpenTK.Vector2d pseudoNormal;

                edge0 = vertices[vertex0] - vertices[i];
                // The vector (y, -x) is perpendicular to edge0. The sign of a dot product with it
                // tells on which side of edge0's line a point lies.
                pseudoNormal = new OpenTK.Vector2d(edge0.Y, -edge0.X);

                int vertex1;
                int vertex2;

                // The walk covers vertices i+2 through i-1, wrapping around, so it skips the two
                // edges that share a vertex with edge0. Adding Count to vertex2 keeps the range
                // increasing, and the modulo inside the loop maps indices back into the list.
                vertex1 = (vertex0 + 1) % vertices.Count;
                vertex2 = (i + vertices.Count - 1) % vertices.Count;

                if (vertex1 >= vertex2)
                    vertex2 += vertices.Count;

                int vertexIndex = vertex1;
                OpenTK.Vector2d edgeToVertex = vertices[vertexIndex] - vertices[i];

                bool innerAngle0 = OpenTK.Vector2d.Dot(edgeToVertex, pseudoNormal) >= 0d;
                OpenTK.Vector2d vertexPos = vertices[vertexIndex++];

                for (; vertexIndex <= vertex2; ++vertexIndex)
                    {
                    int vertexIndexR = vertexIndex % vertices.Count;
                    edgeToVertex = vertices[vertexIndexR] - vertices[i];

                    // When consecutive vertices fall on opposite sides of edge0's line, the edge
                    // between them crosses that line. The test below then checks whether edge0's
                    // own endpoints straddle that edge's line; if they do, the two edges
                    // intersect. For the bowtie (0,0),(1,1),(1,0),(0,1), edge (0,0)-(1,1) and edge
                    // (1,0)-(0,1) pass both tests, so the method returns true.
                    if (innerAngle0 != (OpenTK.Vector2d.Dot(edgeToVertex, pseudoNormal) >= 0d))
                        {
                        OpenTK.Vector2d edge1 = vertices[vertexIndexR] - vertexPos;
                        OpenTK.Vector2d pseudoNormal1 = new OpenTK.Vector2d(edge1.Y, -edge1.X);

                        if ((OpenTK.Vector2d.Dot(vertices[i] - vertexPos, pseudoNormal1) >= 0d) !=
                            (OpenTK.Vector2d.Dot(vertices[vertex0] - vertexPos, pseudoNormal1) >= 0d))
                            {
                            return true;
                            }
                        }

                    innerAngle0 = OpenTK.Vector2d.Dot(edgeToVertex, pseudoNormal) > 0d;
                    vertexPos = vertices[vertexIndexR];
                    }
                }
            return false;
            }

        /// <summary>
        /// Produces an independent copy through the copy constructor, which duplicates every point.
        /// </summary>
        public override CPGeomObject Copy()
            {
            return new CPPolyline(this);
            }

        #region Handling

        /// <summary>
        /// Returns null when index is the last point or beyond. The line is built from the stored
        /// point objects themselves.
        /// </summary>
        public virtual CPLine GetLineAt(int index)
            {
            if (index + 1 >= Points.Count)
                return null;

            return new CPLine(Points[index], Points[index + 1]);
            }

        /// <summary>
        /// Only Polyline type can be closed. This requires exact equality of the X, Y and Z of the
        /// first and last points.
        /// </summary>
        public virtual bool IsClosed()
            {
            if (PolylineType == PolylineType.Polyline)
                if ((Points[0].X == Points[Points.Count - 1].X) &&
                    (Points[0].Y == Points[Points.Count - 1].Y) &&
                    (Points[0].Z == Points[Points.Count - 1].Z))
                    return true;

            return false;
            }

        /// <summary>
        /// Picks the segment with the smallest AbsDistance to pt and returns CPLine's projection
        /// onto that segment. Gap segments of a Multiline are included, and on a tie the first
        /// segment wins because the comparison is strict.
        /// </summary>
        public CPPoint3D PointProjection(CPPoint3D pt)
            {
             int index = -1;
            double min_dist = double.PositiveInfinity;
            
            for(int i=0; i < Points.Count-1;++i)
                {
                CPLine line = GetLineAt(i);
                double dist = line.AbsDistance(pt);
                if(dist < min_dist)
                    {
                    index = i;
                    min_dist = dist;
                    }
                }

            CPLine segment = GetLineAt(index);
            return segment.PointProjection(pt, true);
            }

        /// <summary>
        /// Returns the closest drawn segment, or null if there is none. Multiline gap segments are
        /// skipped, and on a tie the earliest segment wins.
        /// </summary>
        public CPLine GetNearestSegment(CPPoint3D pt)
            {
            CPLine nearest = null;
            double min_dist = Double.MaxValue;

            // With exactly two points the only segment is returned directly, whatever the type.
            if (Points.Count == 2)
                return new CPLine(Points[0], Points[1]);

            for(int i=0; i < Points.Count-1;++i)
                {
                if (PolylineType == PolylineType.Multiline)
                    {
                    if (i % 2 != 0)
                        continue;
                    }

                CPLine segment = new CPLine(Points[i], Points[i + 1]);
                double dist = segment.AbsDistance(pt);
                if(dist < min_dist)
                {
                    min_dist = dist;
                    nearest = segment;
                }
                }
            return nearest;
            }

        /// <summary>
        /// Same search, also reporting the start index of the chosen segment. In the two-point
        /// shortcut index is left as passed in, which is why TrimObject presets it to 0.
        /// </summary>
        public CPLine GetNearestSegment(CPPoint3D pt, ref int index)
            {
            CPLine nearest = null;
            double min_dist = Double.MaxValue;

            if (Points.Count == 2)
                return new CPLine(Points[0], Points[1]);

            for (int i = 0; i < Points.Count - 1; ++i)
                {
                if (PolylineType == PolylineType.Multiline)
                    {
                    if (i % 2 != 0)
                        continue;
                    }

                CPLine segment = new CPLine(Points[i], Points[i + 1]);
                double dist = segment.AbsDistance(pt);
                if (dist < min_dist)
                    {
                    min_dist = dist;
                    nearest = segment;
                    index = i;
                    }
                }
            return nearest;
            }

        public virtual void Intersection(CPLine line, Collection<CPPoint3D> intersections)
            {
            // The output collection is cleared first, so results from an earlier call never
            // remain.
            intersections.Clear();

            for (int i = 0; i < Points.Count - 1; i++)
                {
                // em Multiline, pula os segmentos que nao deveriam ser desenhados
                //
                if (PolylineType == PolylineType.Multiline)
                    {
                    if (i % 2 != 0)
                        continue;
                    }

                CPLine line_p = GetLineAt(i);
                CPPoint3D intersection_point = line_p.Intersection(line);

                if (intersection_point != null)
                    {
                    bool is_valid = true;
                    // Z is forced to 0. The overload taking a polyline does not do this.
                    intersection_point.Z = 0;

                    // se for Multiline, garante que a intersection esta em um segmento valido
                    if (PolylineType == PolylineType.Multiline)
                        {
                        // A point on a drawn segment is still rejected if it also lies on a gap
                        // segment.
                        is_valid = MultilinePointLocationIsValid(intersection_point);
                        }

                    if (is_valid == true)
                        intersections.Add(intersection_point);
                    }
                }
            }

        /// <summary>
        /// Crosses each drawn segment of this polyline with every segment of otherPoly. Gap
        /// segments of otherPoly are not skipped in the loop; points on them are filtered out
        /// afterwards by otherPoly's own validity check.
        /// </summary>
        public virtual void Intersection(CPPolyline otherPoly, Collection<CPPoint3D> intersections)
            {
            intersections.Clear();

            for (int i = 0; i < Points.Count - 1; ++i)
                {
                CPLine this_line = GetLineAt(i);

                // em Multiline, pula os segmentos que nao deveriam ser desenhados
                //
                if (PolylineType == PolylineType.Multiline)
                    {
                    if (i % 2 != 0)
                        continue;
                    }

                for (int j = 0; j < otherPoly.Points.Count - 1; ++j)
                    {
                    CPLine other_line = otherPoly.GetLineAt(j);

                    // interseciona...
                    // se for o caso, ele vai adicionar a interseccao a lista
                    CPPoint3D intersection_point = this_line.Intersection(other_line);
                    if (intersection_point != null)
                        {
                        // The point goes through this segment's InterpolateElevation, rather than
                        // having Z zeroed as in the line overload.
                        this_line.InterpolateElevation(intersection_point);
                        bool is_valid = true;

                        // se a interseccao foi calculada, checa se eh necessario recusa-la (caso dos Multilines)
                        if (PolylineType == PolylineType.Multiline)
                            {
                            is_valid = MultilinePointLocationIsValid(intersection_point);
                            }

                        if (is_valid == true && otherPoly.PolylineType == PolylineType.Multiline)
                            {
                            is_valid = otherPoly.MultilinePointLocationIsValid(intersection_point);
                            }

                        if (is_valid)
                            intersections.Add(intersection_point);
                        }
                    }
                }
            }

        /// <summary>
        /// Returns false when pt lies on any gap segment, that is, from an odd index to the next
        /// point. A two-point polyline has no gaps and always passes.
        /// </summary>
        public bool MultilinePointLocationIsValid(CPPoint3D pt)
            {
            // se possui apenas 2 pontos nao eh Multiline (ou sera um multiline pre-editado)
            if (Points.Count == 2)
                return true;

            bool is_valid = true;

            for (int j = 1; j < Points.Count - 1; j += 2)
                {
                CPLine multiline_line = new CPLine(Points[j], Points[j + 1]);

                if (multiline_line.CheckPointIsOverSegment(pt))
                    {
                    is_valid = false;
                    break;
                    }
                }

            return is_valid;
            }

        public void Extent(CPGeomObject extensible)
            {
            }

        /// <summary>
        /// Trims this object at its intersections with geomBaseObjects, keeping or removing parts
        /// according to where the projected cursor falls. It returns false when nothing is cut.
        /// newObj is set only when the cursor lies between two cuts, and that piece becomes the
        /// second polyline.
        /// </summary>
        public bool TrimObject(Collection<CPGeomObject> geomBaseObjects, ref CPGeomObject newObj, CPPoint3D ptCursor)
            {
            if (this.PolylineType == PolylineType.Multiline)
                {
                int segIndex = 0;
                // A Multiline is trimmed one drawn segment at a time: the segment nearest the
                // cursor is trimmed as a CPLine, and its new endpoints are written back into the
                // two matching entries of Points.
                CPLine line = GetNearestSegment(ptCursor, ref segIndex);
                CPGeomObject newLine = null;

                if (line.TrimObject(geomBaseObjects, ref newLine, ptCursor))
                    {
                    Points[segIndex] = line.StartPoint;
                    Points[segIndex + 1] = line.EndPoint;

                    return true;
                    }
                else
                    return false;
                }


            // constroi a lista de intersecoes
            Collection<CPPoint3D> intPoints = new Collection<CPPoint3D>();
            // Each base object computes its intersection against this polyline through its own
            // type's Intersection method. Types other than the four checked contribute nothing.
            foreach (CPGeomObject geomObj in geomBaseObjects)
                {
                Collection<CPPoint3D> ints = new Collection<CPPoint3D>();
                if (geomObj.GeometricType == GeometricType.Polyline)
                    ((CPPolyline)geomObj).Intersection(this, ints);

                if (geomObj.GeometricType == GeometricType.Arc)
                    ((CPArc)geomObj).Intersection(this, ints);

                if (geomObj.GeometricType == GeometricType.Clothoid)
                    ((CPClothoid)geomObj).Intersection(this, ints);

                if (geomObj.GeometricType == GeometricType.Parabola)
                    ((CPParabola)geomObj).Intersection(this, ints);

                foreach (CPPoint3D point in ints)
                    {
                    if (this.PolylineType == PolylineType.Multiline)
                        {
                        bool isValid = true;
                        foreach(CPPoint3D inter in Points)
                            {
                            if(point.GetDistance(inter) < 0.00015)
                                {
                                isValid = false;
                                break; 
                                }
                            }

                        if(isValid)
                            intPoints.Add(point);
                        }
                    else
                        {
                        // Points within 0.00015 of either end of this polyline are discarded, so
                        // touching an existing end does not count as a cut.
                        if (point.GetDistance(Points[0]) > 0.00015 && point.GetDistance(Points[Points.Count - 1]) > 0.00015)
                            intPoints.Add(point);
                        }
                    }
                }

            // se nao tiver intersections, n temos o que fazer aqui
            if (intPoints.Count == 0)
                return false;

            // The cursor is replaced by its projection onto the nearest segment, so it can be
            // placed along the path like the other points.
            ptCursor = PointProjection(ptCursor);

            // pointType 1 marks original vertices, 2 marks intersections and 3 marks the cursor
            // projection. Only type 1 points and the chosen cut points are copied into the
            // resulting polylines.
            List<TrimmingPoint> listPi = new List<TrimmingPoint>();

            // trabalha primeiro os pi1s
            foreach (CPPoint3D point in Points)
                listPi.Add(new TrimmingPoint(point, 0, 1));

            // computa as distancias de cada ponto aos primeiros pis
            for (int i = 0; i < listPi.Count; ++i)
                {
                // Cumulative chord length from the first vertex. For (0,0),(3,4),(3,10) the values
                // are 0, 5 and 11.
                double dist = 0;
                for (int j = 0; j < i; ++j)
                    dist += listPi[j].pi.GetDistance(listPi[j + 1].pi);

                listPi[i].distFromBegin = dist;
                }

            // adiciona as intersecoes com o segundo pi
            foreach (CPPoint3D point in intPoints)
                listPi.Add(new TrimmingPoint(point, 0, 2));

            // adiciona a projecao do cursor sobre o objeto
            listPi.Add(new TrimmingPoint(ptCursor, 0, 3));

            // computa de novo as distancias, agora com todos os pontos
            for (int i = 0; i < listPi.Count; ++i)
                {
                TrimmingPoint trimP = listPi[i];

                // Vertices already have their distance, so only intersections and the cursor are
                // located here.
                if (trimP.pointType == 1)
                    continue;

                double dist = 0;
                int j;
                for (j = 0; j < Points.Count; ++j)
                    {
                    CPLine line = GetLineAt(j);
                    // The first segment containing the point decides its distance: the lengths of
                    // all earlier segments plus the distance from that segment's start.
                    if (line.CheckPointIsOverSegment(trimP.pi))
                        {
                        for (int k = 0; k < j; ++k)
                            dist += Points[k].GetDistance(Points[k + 1]);

                        dist += Points[j].GetDistance(trimP.pi);

                        break;
                        }
                    }

                listPi[i].distFromBegin = dist;
                }

            // The list is sorted with TrimmingPoint's own comparison. The distances set above are
            // the only per-point values computed for it.
            listPi.Sort();

            int cursor_index = -1;
            int index = -1;
            int break_index = -1;

            TrimmingPoint.GetTheIndices(listPi, ref index, ref break_index, ref cursor_index);

            // With no index found the trim is abandoned and the object is left unchanged.
            if (index == -1)
                return false;

            // resolve os pi1s visitados
            CPPolyline line1 = new CPPolyline();
            CPPolyline line2 = new CPPolyline();

            // If the cursor comes before the first cut, the part up to that cut is removed: the
            // new points are the cut point followed by every later vertex.
            if (cursor_index < index)
                {
                line1.Points.Add(listPi[index].pi);
  
                for (int j = index + 1; j < listPi.Count; j++)
                    {
                    TrimmingPoint trimP = listPi[j];

                    if (trimP.pointType == 1)
                        line1.Points.Add(trimP.pi);
                    }

                Points = line1.Points;
                }
            else if (break_index == -1 || cursor_index > break_index)
                {
                // If no second index was found, or the cursor lies past it, the tail is removed.
                // The result keeps the vertices before the cut plus the cut point. When
                // break_index is -1, the index found above is used as the cut.
                if(break_index == -1)
                    break_index = index;

                for (int i = 0; i < break_index; ++i)
                    {
                    TrimmingPoint trimP = listPi[i];

                    if (trimP.pointType == 1)
                        line2.Points.Add(trimP.pi);
                    }

                line2.Points.Add(listPi[break_index].pi);

                Points = line2.Points;
                }
            else
                {
                // resolve os pi2s visitados
                int begin_index = -1, end_index = -1;

                // The cursor lies between cuts. The nearest intersection at or before it and the
                // nearest at or after it bound the piece to remove.
                for (int i = cursor_index; i >= 0; --i)
                    {
                    TrimmingPoint trimP = listPi[i];
                    if (trimP.pointType == 2)
                        {
                        begin_index = i;
                        break;
                        }
                    }

                for (int i = cursor_index; i < listPi.Count; ++i)
                    {
                    TrimmingPoint trimP = listPi[i];
                    if (trimP.pointType == 2)
                        {
                        end_index = i;
                        break;
                        }
                    }

                for (int j = 0; j < begin_index; ++j)
                    {
                    TrimmingPoint trimP = listPi[j];

                    if (trimP.pointType == 1)
                        line1.Points.Add(trimP.pi);
                    }

                line1.Points.Add(listPi[begin_index].pi);
                Points = line1.Points;

                // primeiro elementos da segunda polylinha
                line2.Points.Add(listPi[end_index].pi);
                for (int i = end_index + 1; i < listPi.Count; ++i)
                    {
                    TrimmingPoint trimP = listPi[i];

                    if (trimP.pointType == 1)
                        line2.Points.Add(trimP.pi);
                    }
                // This object keeps the part up to begin_index, and the part from end_index onward
                // is handed back as a new polyline.
                newObj = line2;                
                }

                return true;
            }

        /// <summary>
        /// Splits this polyline at the given points near the cursor. This object keeps the first
        /// piece, newGeomObject1 receives the next, and newGeomObject2 is set only when the cursor
        /// lies between two break points. It returns false when no split can be made.
        /// </summary>
        public bool BreakObject(Collection<CPPoint3D> listPi, ref CPGeomObject newGeomObject1, ref CPGeomObject newGeomObject2, CPPoint3D ptCursor)
            {
            ptCursor = PointProjection(ptCursor);
            List<TrimmingPoint> tpListIn = new List<TrimmingPoint>();

            // trabalha primeiro os pi1s
            foreach (CPPoint3D point in Points)
                tpListIn.Add(new TrimmingPoint(point, 0, 1));

            // computa as distancias de cada ponto aos primeiros pis
            for (int i = 0; i < tpListIn.Count; ++i)
                {
                double dist = 0;
                for (int j = 0; j < i; ++j)
                    dist += tpListIn[j].pi.GetDistance(tpListIn[j + 1].pi);

                tpListIn[i].distFromBegin = dist;
                }

            // adiciona as intersecoes com o segundo pi
            foreach (CPPoint3D point in listPi)
                tpListIn.Add(new TrimmingPoint(point, 0, 2));

            // adiciona a projecao do cursor sobre o objeto
            tpListIn.Add(new TrimmingPoint(ptCursor, 0, 3));

            // computa de novo as distancias, agora com todos os pontos
            for (int i = 0; i < tpListIn.Count; ++i)
                {
                TrimmingPoint trimP = tpListIn[i];

                if (trimP.pointType == 1)
                    continue;

                double dist = 0;
                int j;
                for (j = 0; j < Points.Count; ++j)
                    {
                    CPLine line = GetLineAt(j);
                    if (line.CheckPointIsOverSegment(trimP.pi))
                        {
                        for (int k = 0; k < j; ++k)
                            dist += Points[k].GetDistance(Points[k + 1]);

                        dist += Points[j].GetDistance(trimP.pi);

                        break;
                        }
                    }

                tpListIn[i].distFromBegin = dist;
                }

            tpListIn.Sort();

            int index = -1;
            int tpS = -1;
            int tpE = -1;

            // The argument order matches TrimObject: two bounding indices, then the cursor index.
            TrimmingPoint.GetTheIndices(tpListIn, ref tpS, ref tpE, ref index);

            if (tpS == -1)
                {
                if (tpE == -1)
                    {
                    // With neither index found, a two-point polyline cannot be split and the
                    // method returns false.
                    if (this.Points.Count == 2)
                        return false;

                    //break pt
                    int minj = -1;
                    double mind = Double.PositiveInfinity;

                    // The cursor's own entry is removed before searching, so it cannot be picked
                    // as its own nearest point. The nearest remaining point of any type, including
                    // a vertex, becomes the break.
                    tpListIn.RemoveAt(index);

                    for (int i = 0; i < tpListIn.Count; ++i)
                        {
                        CPPoint3D point_i = tpListIn[i].pi;
                        double d = point_i.GetDistance(ptCursor);

                        if (d < mind)
                            {
                            mind = d;
                            minj = i;
                            }
                        }
                    // Setting index equal to tpS, with tpE still -1, sends control into the first
                    // branch below.
                    index = tpS = minj;
                    }
                else
                    return false;
                }

            // resolve os pi1s visitados
            if (index < tpS || tpE == -1)
                {
                // This object keeps everything up to tpS, and the new polyline starts at that same
                // point, so the two pieces share the break point.
                this.Points.Clear();

                for (int j = 0; j < tpS; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        Points.Add(trimP.pi);
                    }
                Points.Add(tpListIn[tpS].pi);

                CPPolyline l = new CPPolyline();
                l.Points.Add(tpListIn[tpS].pi);
                for (int j = tpS + 1; j < tpListIn.Count; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        l.Points.Add(trimP.pi);
                    }

                newGeomObject1 = l;
                }
            else if (index > tpE)
                {
                // Same split at tpE when the cursor lies after it.
                this.Points.Clear();

                for (int j = 0; j < tpE; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        Points.Add(trimP.pi);
                    }
                Points.Add(tpListIn[tpE].pi);

                CPPolyline l = new CPPolyline();
                l.Points.Add(tpListIn[tpE].pi);

                for (int j = tpE + 1; j < tpListIn.Count; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        l.Points.Add(trimP.pi);
                    }

                newGeomObject1 = l;
                }
            else
                {
                // resolve os pi2s visitados
                int begin_break_index = -1, end_break_index = -1;

                // GetTrimIndexes chooses the type-2 points around the cursor. The result is three
                // pieces: start to the first break, between the two breaks, and the second break
                // to the end.
                TrimmingPoint.GetTrimIndexes(tpListIn, index, ref begin_break_index, ref end_break_index, 2);

                this.Points.Clear();

                for (int j = 0; j < begin_break_index; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        Points.Add(trimP.pi);
                    }
                Points.Add(tpListIn[begin_break_index].pi);

                CPPolyline l1 = new CPPolyline();
                l1.Points.Add(tpListIn[begin_break_index].pi);
                for (int j = begin_break_index + 1; j < end_break_index; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        l1.Points.Add(trimP.pi);
                    }
                l1.Points.Add(tpListIn[end_break_index].pi);

                CPPolyline l2 = new CPPolyline();
                l2.Points.Add(tpListIn[end_break_index].pi);
                for (int j = end_break_index + 1; j < tpListIn.Count; j++)
                    {
                    TrimmingPoint trimP = tpListIn[j];

                    if (trimP.pointType == 1)
                        l2.Points.Add(trimP.pi);
                    }

                newGeomObject1 = l1;
                newGeomObject2 = l2;
                }
            return true;
            }


        /// <summary>
        /// Chooses a walking direction from startPoint: the walk is inverted when startPoint is
        /// closer to the last point than to the first.
        /// </summary>
        public double Divide(CPPoint3D startPoint, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
            {
            CPPoint3D firstPoint = this.Points[0];
            CPPoint3D lastPoint = this.Points[this.Points.Count - 1];

            bool inverted = startPoint.GetDistance(lastPoint) < startPoint.GetDistance(firstPoint);

            return this.Divide(inverted, firstDist, interval, divisionPoints);
            }

        /// <summary>
        /// Divides each segment in turn, forward or backward, collecting points into
        /// divisionPoints. It returns the last value given by CPLine.Divide, or 0 when there are
        /// fewer than two points. Multiline gaps are divided too.
        /// </summary>
        public double Divide(bool bInverted, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
            {
            double offset = firstDist;
            double rest = 0;

            // desenhando em ordem
            if (bInverted == false)
                {
                for (int i = 0; i < Points.Count - 1; i++)
                    {
                    CPLine line = GetLineAt(i);
                    rest = line.Divide(false, offset, interval, divisionPoints);
                    // Carries the spacing across vertices: each segment after the first starts at
                    // interval minus the value the previous segment returned. With an interval of
                    // 10 and a returned rest of 3, the next segment starts at 7.
                    offset = interval - rest;
                    }
                }
            // desenhando invertido
            else
                {
                for (int i = Points.Count - 2; i >= 0; i--)
                    {
                    CPLine line = GetLineAt(i);
                    rest = line.Divide(true, offset, interval, divisionPoints);
                    offset = interval - rest;
                    }
                }

            return rest;
            }

        /// <summary>
        /// True if pt lies on any segment, gaps included.
        /// </summary>
        public bool PointOnPolyline(CPPoint3D pt)
            {
            bool retVal = false;
            for (int i = 0; i < Points.Count - 1; ++i)
                {
                CPLine curLine = GetLineAt(i);
                if (curLine.CheckPointIsOverSegment(pt))
                    {
                    retVal = true;
                    break;
                    }
                }
            return retVal;
            }

        /// <summary>
        /// Uses the first segment containing point: the normal is that segment's azimuth plus π/2,
        /// and baseObject becomes that segment. If no segment matches, normal stays null,
        /// baseObject is left unchanged and the method returns false.
        /// </summary>
        public bool Normal(CPPoint3D point, ref CPGeomObject baseObject, ref CPAzimuth normal)
            {
            normal = null;

            for (int i = 0; i < Points.Count - 1; ++i)
                {
                CPLine currentline = GetLineAt(i);
                if (currentline.CheckPointIsOverSegment(point))
                    {
                    normal = new CPAzimuth(currentline.Azimuth + Math.PI / 2);
                    baseObject = currentline;
                    break;
                    }
                }

            return normal != null;
            }
        #endregion

        #region Debug

        /// <summary>
        /// Debug text with the base description, the class name and the point count.
        /// </summary>
        public override String ToString()
            {
            string newLine = Environment.NewLine;
            string strBuild = "Base " + base.ToString() + newLine;
            strBuild += "Class: CPPolyline " + newLine;

            strBuild += "Points: " + this.Points.Count.ToString() + newLine;

            return strBuild;
            }

        #endregion

        #region SERIALIZATION

        public override GeometricObjectStatus GetGeomStatus()
            {
            // Even a single point counts as ready. Only a missing or empty list makes the object
            // NotReady.
            if (this.Points == null || this.Points.Count < 1)
                return GeometricObjectStatus.NotReady;
            return GeometricObjectStatus.ObjectOk;
            }

        public override void SerializeIn(BinaryReader binStream)
            {
            // The base reads its part first, which sets the Version checked below. For any other
            // version, these fields keep their current values.
            base.SerializeIn(binStream);

            if (Version == 1)
                {
                // The order is int32 type, three booleans, then points. It must match SerializeOut
                // exactly.
                PolylineType = (PolylineType)binStream.ReadInt32();
                IsBreakLine = binStream.ReadBoolean();
                IsBoundaryLine = binStream.ReadBoolean();
                IsMandatoryLine = binStream.ReadBoolean();

                Points = new CPPoint3DCollection();
                Points.SerializeIn(binStream);
                }
            }

        /// <summary>
        /// Writes in the same order SerializeIn reads: the base part, the type as int32,
        /// IsBreakLine, IsBoundaryLine, IsMandatoryLine, then the points.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
            {
            base.SerializeOut(binStream);

            binStream.Write((int)PolylineType);
            binStream.Write(IsBreakLine);
            binStream.Write(IsBoundaryLine);
            binStream.Write(IsMandatoryLine);

            Points.SerializeOut(binStream);
            }

        #endregion
        }
    }
