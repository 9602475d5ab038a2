/*
 * Keeps one cross-section profile at a stake as a list of points, each a signed distance from the
 * axis (negative left, positive right) with an elevation, together with a type, name, measurement
 * number and geological category. The points can come from a point cloud in several ways:
 * projecting the cloud points of a strip onto the section line, sampling the cloud's triangular
 * mesh at the edges or at a fixed step, or intersecting the cloud along each side and adding
 * contour crossings. Most fillers append or insert without ordering, so SortPoints is what puts
 * the list in distance order, and FitPoints relies on that order. The header and points are
 * written to and read from a binary stream, with a format byte that decides which trailing fields
 * exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.PointCloud;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.BasicObjects;

using SysaNix;
using TortaTix.Roads.Super;

namespace TortaTix.Roads.Sections
{
  public class CPSectionProfile : CPObject
  {
    public ProfileType ProfileType { get; set; }
    public BindingList<CPSectionProfilePoint> Points { get; set; }
    public string Name { get; set; }
    public GeologicalCategory Category { get; set; }
    public int Measurement { get; set; }

    /// <summary>
    /// Graduation origins start at PositiveInfinity in every constructor, are not copied by the
    /// copy constructor and are not serialized.
    /// </summary>
    public double GraduationOriginX { get; set; }
    public double GraduationOriginZ { get; set; }

    public CPSectionProfile(ProfileType type) : base(ObjectType.Undefined, 1)
    {
      Guid = new Guid();

      Points = new BindingList<CPSectionProfilePoint>();
      ProfileType = type;
      Name = "";
      // Defaults when no values are given: a measurement number of -1 and the second geological
      // category.
      Measurement = -1;
      Category = GeologicalCategory.Second;
      GraduationOriginX = double.PositiveInfinity;
      GraduationOriginZ = double.PositiveInfinity;
    }

    public CPSectionProfile(Guid guid, ProfileType type, string name, int measurement, GeologicalCategory category) : base(ObjectType.Undefined, 1)
    {
      Guid = guid;

      Points = new BindingList<CPSectionProfilePoint>();
      ProfileType = type;
      Name = name;
      Measurement = measurement;
      Category = category;
      GraduationOriginX = double.PositiveInfinity;
      GraduationOriginZ = double.PositiveInfinity;
    }

    /// <summary>
    /// Deep copy: each point is cloned through its copy constructor, so editing the copy's points
    /// leaves the source intact, while the Guid is shared with the source.
    /// </summary>
    public CPSectionProfile(CPSectionProfile profile) : base(ObjectType.Undefined, 1)
    {
      Guid = profile.Guid;

      Points = new BindingList<CPSectionProfilePoint>();
      foreach (CPSectionProfilePoint pt in profile.Points)
        Points.Add(new CPSectionProfilePoint(pt));
      ProfileType = profile.ProfileType;
      Name = profile.Name;
      Measurement = profile.Measurement;
      Category = profile.Category;
      GraduationOriginX = double.PositiveInfinity;
      GraduationOriginZ = double.PositiveInfinity;
    }

    /// <summary>
    /// Returns the first point in list order whose code matches, or null when there is none.
    /// </summary>
    public CPSectionProfilePoint GetPoint(TemplateCode code)
    {
      foreach (CPSectionProfilePoint pt in Points)
      {
        if (pt.Code == code)
          return pt;
      }

      return null;
    }

    /// <summary>
    /// The side is taken from the sign of the distance: left needs a negative distance and right a
    /// positive one, so a point at distance 0 or with no distance never matches.
    /// </summary>
    public CPSectionProfilePoint GetPoint(TemplateCode code, Side side)
    {
      foreach (CPSectionProfilePoint pt in Points)
      {
        if (pt.Code == code)
        {
          if (pt.Distance != null)
          {
            if (side == Side.Left && pt.Distance < 0.0)
              return pt;
            if (side == Side.Right && pt.Distance > 0.0)
              return pt;
          }
        }
      }

      return null;
    }

    public CPSectionProfilePoint FirstPoint()
    {
      if (Points.Count > 0)
        return Points[0];

      return null;
    }

    public CPSectionProfilePoint LastPoint()
    {
      if (Points.Count > 0)
        return Points[Points.Count - 1];

      return null;
    }

    /// <summary>
    /// Returns the pair of points that brackets a distance and assumes Points is sorted by
    /// distance. With distances -4, -1, 2, 5 and distance 0, the first loop stops at 2 and takes
    /// -1, the second stops at -1 and takes 2, giving (-1, 2). A distance equal to an existing
    /// point returns that point in both slots, but at the first point the second slot stays null,
    /// and at the last point the first slot stays null. Fewer than two points, or a distance
    /// outside the range, gives null.
    /// </summary>
    public CPSectionProfilePoint[] FitPoints(double distance)
    {
      CPSectionProfilePoint[] pts;
      int i, j;

      if (Points.Count < 2)
        return null;

      if (distance < FirstPoint().Distance || distance > LastPoint().Distance)
        return null;

      pts = new CPSectionProfilePoint[2];

      // search the first point with distance > $distance
      for (i = 1; i <= Points.Count - 1; i++)
      {
        if (Points[i].Distance > distance)
        {
          pts[0] = Points[i - 1];
          break;
        }
      }

      // search the last point with distance < $distance
      for (j = Points.Count - 2; j >= 0; j--)
      {
        if (Points[j].Distance < distance)
        {
          pts[1] = Points[j + 1];
          break;
        }
      }

      return pts;
    }

    // This function projects the points of the PointCloud lying inside a
    //    strip around the stake onto the section line, and sets the
    //    profile points with their distance to the stake. If pointsPerMeter
    //    is greater than 0 the strip points are filtered first.
    public CPPointsCloud InterpolateProjection(CPStake stake,
                                               double leftSide, double rightSide,
                                               CPPointsCloud pointsCloud,
                                               double stripWidth,
                                               double pointsDistance,
                                               int pointsPerMeter)
    {
      CPPointsCloud strip = GetStripPoints(stake, leftSide, rightSide, pointsCloud, stripWidth);

      if (strip == null) return null;

      if (pointsPerMeter > 0)
        strip = strip.Filter(pointsPerMeter);

      // The section line runs from leftSide + stripWidth along the stake azimuth to rightSide +
      // stripWidth in the opposite direction, the same ends GetStripPoints uses to build the
      // strip.
      CPPoint3D lastPoint = new CPPoint3D(stake.Position, stake.Azimuth, leftSide + stripWidth);
      CPPoint3D firstPoint = new CPPoint3D(stake.Position, stake.Azimuth + Math.PI, rightSide + stripWidth);
      CPLine line = new CPLine(lastPoint, firstPoint);

      // The profile is rebuilt from scratch, so any earlier points are lost.
      Points.Clear();

      double x0 = stake.Position.X, y0 = stake.Position.Y;
      double alfa0 = stake.Azimuth.Radian;

      for (int i = 0; i < strip.Count; i++)
      {
        double x = strip.GetX(i), y = strip.GetY(i + 1);
        CPPoint3D projection = PointProjection(line, x, y);
        projection.Z = strip.GetZ(i + 2);
        // The distance is rounded to 3 decimals, so projections closer than a millimetre share a
        // distance and AddPoint keeps only the first.
        double dist = CPMath.Fix(CPMath.Hypot(projection.X - x0, projection.Y - y0), 3);
        CPAzimuth azimuth = new CPAzimuth(stake.Position, projection);
        // Points on the left lie in the stake azimuth direction, so a projection whose azimuth
        // from the stake matches it (to 5 decimals) gets a negative distance; the opposite
        // direction stays positive.
        if (CPMath.Fix(azimuth.Radian - alfa0, 5) == 0) dist *= -1;
        AddPoint(projection, dist, (i + 1).ToString());
      }

      // The thinning step assumes the points are in order of distance, so they are sorted first.
      SortPoints();
      ClearPoints(pointsDistance);

      // Returns the filtered strip used, not the profile, and returns null when no strip with at
      // least 5 points was found.
      return strip;
    }

    /// <summary>
    /// Adds up to three points: the axis at distance 0, the left edge inserted at the front at
    /// -leftSide, and the right edge appended at rightSide. Each point is added only when the cloud
    /// yields an elevation there; PositiveInfinity from the mesh means no elevation.
    /// </summary>
    public void InterpolateMainPoints(CPStake stakePoint, double leftSide, double rightSide, CPPointsCloud pointsCloud, double pointsDistance)
    {
      double z = double.PositiveInfinity;
      if (pointsCloud.InterpolateZ(stakePoint.Position.X, stakePoint.Position.Y, out z))
      {
        Points.Add(new CPSectionProfilePoint(0, z, TemplateCode.None, 0, stakePoint.Name, TortaTixStringTable.Axis));
      }

      // leftSide
      CPPoint3D pt = new CPPoint3D(stakePoint.Position, stakePoint.Azimuth.Radian, leftSide);
      z = pointsCloud.TriangularMesh.InterpolateZ(pt.X, pt.Y);
      if (z != double.PositiveInfinity)
      {
        pt.Z = z;
        Points.Insert(0, new CPSectionProfilePoint(-leftSide, pt.Z, TemplateCode.None, 0, "*"));
      }

      // rightSide
      pt = new CPPoint3D(stakePoint.Position, stakePoint.Azimuth.Radian + Math.PI, rightSide);
      z = pointsCloud.TriangularMesh.InterpolateZ(pt.X, pt.Y);
      if (z != double.PositiveInfinity)
      {
        pt.Z = z;
        Points.Add(new CPSectionProfilePoint(rightSide, pt.Z, TemplateCode.None, 0, "*"));
      }
    }

    /// <summary>
    /// Samples the mesh every pointsDistance strictly inside each side. With pointsDistance 1 and
    /// leftSide 3, distances 1 and 2 are inserted at the front, giving -2, -1 in ascending order.
    /// When called after InterpolateMainPoints, the left samples end up ahead of the -leftSide edge
    /// point, so SortPoints is needed for distance order.
    /// </summary>
    public void InterpolateDistance(CPStake stakePoint, double leftSide, double rightSide, CPPointsCloud pointsCloud, double pointsDistance)
    {
      double z = double.PositiveInfinity;

      // left
      for (double dist = pointsDistance; dist < leftSide; dist += pointsDistance)
      {
        CPPoint3D pt = new CPPoint3D(stakePoint.Position, stakePoint.Azimuth.Radian, dist);
        z = pointsCloud.TriangularMesh.InterpolateZ(pt.X, pt.Y);
        if (z != double.PositiveInfinity)
        {
          pt.Z = z;
          Points.Insert(0, new CPSectionProfilePoint(-dist, pt.Z, TemplateCode.None, 0, "*"));
        }
      }

      // right
      for (double dist = pointsDistance; dist < rightSide; dist += pointsDistance)
      {
        CPPoint3D pt = new CPPoint3D(stakePoint.Position, stakePoint.Azimuth.Radian + Math.PI, dist);
        z = pointsCloud.TriangularMesh.InterpolateZ(pt.X, pt.Y);
        if (z != double.PositiveInfinity)
        {
          pt.Z = z;
          Points.Add(new CPSectionProfilePoint(dist, pt.Z, TemplateCode.None, 0, "*"));
        }
      }
    }

    /// <summary>
    /// The side intersections are appended as they come, without sorting or duplicate checks.
    /// </summary>
    public void InterpolateSides(CPPointsCloud pc, CPStake stake, double leftSide, double rightSide)
    {
      BindingList<CPSectionProfilePoint> pts = null;
      if (InterpolateSidesInternal(pc, stake, leftSide, rightSide, out pts))
      {
        foreach (CPSectionProfilePoint pt in pts)
          Points.Add(pt);
      }
    }

    /// <summary>
    /// Collects points along the left and right lines from the axis without touching Points, and
    /// returns true only when at least one was found.
    /// </summary>
    private Boolean InterpolateSidesInternal(CPPointsCloud pc, CPStake stake, double leftSide, double rightSide, out BindingList<CPSectionProfilePoint> points)
    {
      points = new BindingList<CPSectionProfilePoint>();

      CPPoint3D center = stake.Position;

      // leftSide
      CPPoint3D pt = new CPPoint3D(center, stake.Azimuth, leftSide);
      List<CPPoint3D> ptsi = null;

      if (pc.InterpolateSides(center, pt, out ptsi))
      {
        foreach (CPPoint3D p in ptsi)
        {
          double dist = center.GetDistance(p);

          // Left side points get negative distances to match the sign convention of the profile.
          points.Add(new CPSectionProfilePoint(-dist, p.Z, TemplateCode.None, 0, "*"));
        }
      }

      // rightSide
      pt = new CPPoint3D(center, stake.Azimuth.CounterAzimuth(), rightSide);
      ptsi = null;

      if (pc.InterpolateSides(center, pt, out ptsi))
      {
        foreach (CPPoint3D p in ptsi)
        {
          double dist = center.GetDistance(p);

          points.Add(new CPSectionProfilePoint(dist, p.Z, TemplateCode.None, 0, "*"));
        }
      }

      return (points.Count > 0) ? true : false;
    }

    /// <summary>
    /// The side intersections only serve as a sorted guide: they are not added themselves, only the
    /// contour crossings between each adjacent pair are appended to Points.
    /// </summary>
    public void InterpolateContours(CPPointsCloud pc, CPStake stake, double leftSide, double rightSide)
    {
      double interval = pc.ContourLines.Interval;

      BindingList<CPSectionProfilePoint> points = null;
      if (InterpolateSidesInternal(pc, stake, leftSide, rightSide, out points))
      {
        Quicksort(points, 0, points.Count - 1);
        InterpolateContoursInternal(points, interval);
      }
    }

    /// <summary>
    /// Walks adjacent pairs and adds a point at each contour level between their elevations,
    /// stepping down from the top level to the lower elevation. Distance is interpolated linearly:
    /// for points at (0, 10) and (4, 12) and level 11, elevDif is 1, deltaDist 4 and deltaElev 2,
    /// so distDif is 2, and because the left point is lower the crossing is at 0 + 2 = 2.
    /// </summary>
    private void InterpolateContoursInternal(BindingList<CPSectionProfilePoint> points, double contourInterval)
    {
      for (int i = 0, j = points.Count; i < j; i++)
      {
        if (i + 1 >= j)
        {
          break;
        }

        CPSectionProfilePoint pEsq = points[i];
        CPSectionProfilePoint pDir = points[i + 1];

        double minElev = CPMath.Fix(Math.Min(pEsq.Elevation.Value, pDir.Elevation.Value), 3);
        double maxElev = CPMath.Fix(Math.Max(pEsq.Elevation.Value, pDir.Elevation.Value), 3);
        double deltaElev = Math.Abs(maxElev - minElev);
        double minDist = CPMath.Fix(pEsq.Distance.Value, 3);
        double maxDist = CPMath.Fix(pDir.Distance.Value, 3);
        double deltaDist = Math.Abs(minDist - maxDist);
        // initElev is the offset of maxElev above the first contour level tried; a value equal to
        // the whole interval is treated as 0, so maxElev itself is the first level.
        double initElev = CPMath.Fix(CPMath.Remainder(maxElev, contourInterval), 3);
        if (initElev == contourInterval)
        {
          initElev = 0;
        }

        for (double elev = maxElev - initElev; elev >= minElev; elev -= contourInterval)
        {
          double elevDif = Math.Abs(elev - minElev);
          double distDif = (elevDif * deltaDist) / deltaElev;
          double distInt = 0.0;
          if (pEsq.Elevation > pDir.Elevation)
          {
            distInt = maxDist - distDif;
          }
          else
          {
            distInt = minDist + distDif;
          }
          distInt = CPMath.Fix(distInt, 5);
          // A crossing that rounds to the axis distance is not added; the added points carry no
          // name or code.
          if (distInt != 0.0)
          {
            CPSectionProfilePoint auxPt = new CPSectionProfilePoint();

            auxPt.Distance = distInt;
            auxPt.Elevation = elev;

            Points.Add(auxPt);
          }
        }
      }
    }

    // This function sorts the points using their distances to the stake
    public void SortPoints()
    {
      Quicksort(Points, 0, Points.Count - 1);
    }

    /// <summary>
    /// Names points 1, 2, ... in list order, so it should follow SortPoints when names are to run
    /// by distance.
    /// </summary>
    public void RenumeratePoints()
    {
      int cont = 1;

      foreach (CPSectionProfilePoint pt in Points)
      {
        pt.Name = cont.ToString();
        ++cont;
      }
    }

    // auxiliary function to delete points with the same distance and elevation values
    public int RemoveDuplicated()
    {
      if (Points.Count > 1)
      {
        for (int i = Points.Count - 1; i > 0; i--)
        {
          for (int j = i - 1; j >= 0; j--)
          {
            if (CPMath.Fix(Points[i].Distance.Value, 5) == CPMath.Fix(Points[j].Distance.Value, 5))
            {
              if (CPMath.Fix(Points[i].Elevation.Value, 5) == CPMath.Fix(Points[j].Elevation.Value, 5))
              {
                Points.RemoveAt(i);
                break;
              }
            }
          }
        }
      }

      return Points.Count;
    }

    // This function sorts, from smallest to largest, an array of projections
    private void Quicksort(BindingList<CPSectionProfilePoint> elements, int left, int right)
    {
      int i, j;

      if (right <= left) return;

      i = left;
      j = right;
      double? pivot = elements[(left + right) / 2].Distance;

      do
      {
        while (elements[i].Distance < pivot) ++i;
        while (elements[j].Distance > pivot) --j;

        if (i <= j)
        {
          CPSectionProfilePoint aux = elements[i];

          elements[i] = elements[j];
          elements[j] = aux;

          ++i;
          --j;
        }
      }
      while (i <= j);

      if (left < j) Quicksort(elements, left, j);
      if (i < right) Quicksort(elements, i, right);
    }

    // This function returns an element from the profile point array
    private CPSectionProfilePoint GetPoint(int idx)
    {
      return Points[idx];
    }

    // This function appends an element to the profile point array
    private void AddPoint(CPSectionProfilePoint pt)
    {
      Points.Add(pt);
    }

    // This function appends an element to the profile point array
    private void AddPoint(CPPoint3D pt, double dist, string name = "#undef", string desc = "")
    {
      if (pt.Z == double.PositiveInfinity) return;

      foreach (CPSectionProfilePoint aux in Points)
      {
        if (aux.Distance == dist) return;
      }

      AddPoint(new CPSectionProfilePoint(dist, pt.Z, TemplateCode.None, 0, name, desc));
    }

    // This function appends an element to the profile point array
    private void AddPoint(double dist, double elevation, string name = "#undef", string desc = "")
    {
      if (elevation == double.PositiveInfinity) return;

      foreach (CPSectionProfilePoint aux in Points)
      {
        if (aux.Distance == dist) return;
      }

      AddPoint(new CPSectionProfilePoint(dist, elevation, TemplateCode.None, 0, name, desc));
    }

    // This function is intended to eliminate those points that are closer than
    //    pointsDistance
    private void ClearPoints(double pointsDistance)
    {
      for (int i = 0; i < Points.Count; i++)
      {
        CPSectionProfilePoint dst = GetPoint(i);

        if (dst.Distance != null)
        {
          for (int j = i + 2; j < Points.Count; j++)
          {
            CPSectionProfilePoint pt1 = GetPoint(j);

            if (!(pt1.Distance - dst.Distance < pointsDistance))
              break;

            GetPoint(j - 1).Distance = null;
          }
        }
      }

      for (int i = Points.Count - 1; i >= 0; i--)
      {
        if (GetPoint(i).Distance == null)
          Points.RemoveAt(i);
      }
    }

    // This function calculate the rectangle coordinates using the close line and the delta
    private CPRectangle CalculateRectangle(CPPoint3D start, CPPoint3D end, double delta)
    {
      CPLine l = new CPLine(start, end);

      double longitud = l.Length2D;
      double ancho = 2 * delta;

      CPAzimuth alfa = l.Azimuth + Math.PI / 2;

      CPPoint3D esq = new CPPoint3D(l.StartPoint, alfa.Radian, delta);

      CPRectangle rect = new CPRectangle(esq, ancho, longitud, l.Azimuth.ToAngle().Radian);

      return rect;
    }

    // This function returns the point of projection
    private CPPoint3D PointProjection(CPLine line, double x, double y)
    {
      double aux1 = line.StartPoint.X - line.EndPoint.X, aux2 = line.StartPoint.Y - line.EndPoint.Y;

      double x2, y2;
      //if the line is vertical
      if (CPMath.Fix(aux1, 6) == 0)
      {
        x2 = line.StartPoint.X;
        y2 = y;
      }
      else if (CPMath.Fix(aux2, 6) == 0)
      {
        x2 = x;
        y2 = line.StartPoint.Y;
      }
      else
      {
        double m1 = aux2 / aux1;
        double m2 = -1 / m1;
        // This x2 solves the line through the start point with slope m1 against the perpendicular
        // through (x, y) with slope m2.
        x2 = (m2 * x - m1 * line.StartPoint.X + line.StartPoint.Y - y) / (m2 - m1);
        y2 = m1 * (x2 - line.StartPoint.X) + line.StartPoint.Y;
      }

      return new CPPoint3D(x2, y2);
    }

    // This function calculates the strip points widening the strip until it
    //    holds, at least, 5 points
    private CPPointsCloud GetStripPoints(CPStake stake, double leftSide, double rightSide, CPPointsCloud pointsCloud, double stripWidth)
    {
      CPPointsCloud ret = null;
      int n = 1;

      do
      {
        CPPoint3D lastPt = new CPPoint3D(stake.Position, stake.Azimuth, leftSide + stripWidth);
        CPPoint3D firstPt = new CPPoint3D(stake.Position, stake.Azimuth + Math.PI, rightSide + stripWidth);
        CPRectangle rect = CalculateRectangle(lastPt, firstPt, n * stripWidth);
        ret = pointsCloud.GetSubCloud(rect);
        n += 1;
      }
      while (ret.Count < 5 && n < 5);

      if (ret == null || ret.Count < 5) return null;

      return ret;
    }

    /// <summary>
    /// The base header gives Version: 101 means format 2 without a format byte, 102 or later reads
    /// the format byte, and anything else is format 1, which has no measurement or category, so
    /// those keep their earlier values.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      byte version = 1;

      if (Version == 101)
      {
        version = 2;
      }
      else if (Version >= 102)
      {
        version = binStream.ReadByte();
      }

      if (version >= 1)
      {
        ProfileType = (ProfileType)binStream.ReadInt32();
        Points.Clear();
        for (int i = binStream.ReadInt32(); i > 0; i--)
        {
          var pt = new CPSectionProfilePoint();
          pt.SerializeIn(binStream);
          Points.Add(pt);
        }
        Name = binStream.ReadString();
        if (version >= 2)
        {
          Measurement = binStream.ReadInt32();
          Category = (GeologicalCategory)binStream.ReadInt32();
        }
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      // Version must be set before the base header is written so that readers take the path that
      // reads the format byte that follows.
      Version = 102;
      base.SerializeOut(binStream);
      binStream.Write((byte)2); // save format version

      binStream.Write((int)ProfileType);
      binStream.Write(Points.Count);
      foreach (CPSectionProfilePoint pt in Points)
      {
        pt.SerializeOut(binStream);
      }
      
      binStream.Write(Name);
      binStream.Write(Measurement);
      binStream.Write((int)Category);
    }
  }
}
