/*
 * Computes the cross-section points of a road platform for one grade elevation and stores and
 * loads its settings in binary form. CalculatePoints probes the terrain at each side through
 * CheckUse to choose cut or fill, which selects the half-width. It builds the left border, center
 * and right border from the slope or superelevation and pivots them according to PlatformTurn and
 * the curve sense. Optional shoulders are added through CalculateShoulderPoints. Each call
 * overwrites SurfacePoints, the shoulder point lists and Points. SerializeOut and SerializeIn must
 * read and write the same field order.
 */
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace TortaTix.Roads.Sections.Template
{
  /// <summary>
  /// Elements of the super-structure of the template.
  /// </summary>
  public class CPPlatform : CPTemplateObject
  {
    #region  Enumeratos
    /// <summary>
    /// Way to allocate a re-entrancy in relation to the centerline.
    /// </summary>
    public PlatformCamber PlatformCamber { get; set; }

    /// <summary>
    /// Way to project the superelevation rotation of the platform.
    /// </summary>
    public PlatformTurn PlatformTurn { get; set; }
    #endregion

    #region  Propriedades

    /// <summary>
    /// Width of he cut inside the platform.
    /// </summary>
    public double WidthCut { get; set; }

    /// <summary>
    /// Width of the fill inside the platform.
    /// </summary>
    public double WidthFill { get; set; }

    /// <summary>
    /// Slope of the surface of the platform.
    /// </summary>
    public double Slope { get; set; }

    /// <summary>
    /// Distance of the centerline.
    /// </summary>
    public double DistanceToBaseLine { get; set; }

    /// <summary>
    /// Height related to grade.
    /// </summary>
    public double HeightRelatedToGrade { get; set; }

    /// <summary>
    /// Number of pavement of the left border.
    /// </summary>
    public int LeftNumber { get; set; }

    /// <summary>
    /// Number of pavement of the central point.
    /// </summary>
    public int CenterNumber { get; set; }

    /// <summary>
    /// Number of pavement of the right border.
    /// </summary>
    public int RightNumber { get; set; }

    /// <summary>
    /// Instance of shoulder representing the left shoulder.
    /// </summary>
    public CPShoulder LeftShoulder { get; set; }

    /// <summary>
    /// Instance of shoulder representing the rigth shoulder.
    /// </summary>
    public CPShoulder RightShoulder { get; set; }

    /// <summary>
    /// Instance of pavement representing the platform surface type and height.
    /// </summary>
    public CPPavement Pavement { get; set; }

    /// <summary>
    /// Points of the platform surface.
    /// </summary>
    public List<CPPoint2D> SurfacePoints { get; set; }

    /// <summary>
    /// Points of left shoulder.
    /// </summary>
    public List<CPPoint2D> LeftShoulderPoints { set; get; }

    /// <summary>
    /// Points of right shoulder.
    /// </summary>
    public List<CPPoint2D> RightShoulderPoints { get; set; }
    #endregion

    #region  Contrutores
    /// <summary>
    /// Pavement starts null while both shoulders are created unused; the point numbers start at -1.
    /// </summary>
    public CPPlatform() : base(TemplateObject.Platform)
    {
      Pavement = null;
      LeftShoulder = new CPShoulder();
      RightShoulder = new CPShoulder();
      LeftNumber = -1;
      CenterNumber = -1;
      RightNumber = -1;
      PlatformCamber = PlatformCamber.Straight;
      PlatformTurn = PlatformTurn.Axis;
      DistanceToBaseLine = 0;
      HeightRelatedToGrade = 0;
      // Widths and slope start at positive infinity, so CalculatePoints needs them assigned before
      // it yields finite coordinates.
      WidthCut = Double.PositiveInfinity;
      WidthFill = Double.PositiveInfinity;
      Slope = Double.PositiveInfinity;
      SurfacePoints = null;
      RightShoulderPoints = null;
      LeftShoulderPoints = null;
    }

    /// <summary>
    /// Pavement and shoulders are copied into new objects, while computed point lists are left
    /// null, so the copy must run CalculatePoints again.
    /// </summary>
    public CPPlatform(CPPlatform platform) : base(platform)
    {
      Pavement = (platform.Pavement is null) ? null : new CPPavement(platform.Pavement);
      LeftShoulder = new CPShoulder(platform.LeftShoulder);
      RightShoulder = new CPShoulder(platform.RightShoulder);
      LeftNumber = platform.LeftNumber;
      CenterNumber = platform.CenterNumber;
      RightNumber = platform.RightNumber;
      PlatformCamber = platform.PlatformCamber;
      PlatformTurn = platform.PlatformTurn;
      DistanceToBaseLine = platform.DistanceToBaseLine;
      HeightRelatedToGrade = platform.HeightRelatedToGrade;
      WidthCut = platform.WidthCut;
      WidthFill = platform.WidthFill;
      Slope = platform.Slope;
      SurfacePoints = null;
      RightShoulderPoints = null;
      LeftShoulderPoints = null;
    }
    #endregion

    #region  Metodos
    /// <summary>
    /// Returns a copy of the pivot point the surface rotates about, sets leftPoint and rightPoint
    /// to the outermost points and rebuilds the point lists; side 0 selects the SingleLeft template
    /// codes, any other value the Right codes.
    /// </summary>
    public CPPoint2D CalculatePoints(double? elevation, ref CPPoint2D leftPoint, ref CPPoint2D rightPoint, double? leftSuperelevation, double? rightSuperelevation,
      double? leftWidening, double? rightWidening, CPSectionProfile terrain, CPShoulderData shoulderData, CurveHSense curveSense, int side)
    {
      // Without an elevation no geometry is built, and the ref points and lists keep their
      // previous values.
      if (elevation == null)
        return null;
      // Slots 0-1 hold the left shoulder, 2-4 the surface (left border, center, right border) and
      // 5-6 the right shoulder; unused slots stay at positive infinity.
      CPPoint2D[] points = new CPPoint2D[7];
      for (int i = 0; i < 7; ++i)
        points[i] = new CPPoint2D(Double.PositiveInfinity, Double.PositiveInfinity);

      // side1, the smaller half-width, is the distance used to probe the terrain before the side's
      // real half-width is known.
      double totalCut = WidthCut / 2;
      double totalFill = WidthFill / 2;
      double side1 = (totalCut < totalFill) ? totalCut : totalFill;

      // On the left a positive auxSlope lowers the border; leftSuperelevation is negated so it
      // follows that same sign convention.
      double s = ((PlatformCamber == PlatformCamber.Crowned) ? -Slope : Slope);
      double auxSlope = (leftSuperelevation == null) ? s : -(double)leftSuperelevation;
      double height = (leftWidening == null) ? 0 : (double)leftWidening;
      double localHeight = Math.Abs(auxSlope * side1);
      localHeight = (auxSlope < 0) ? localHeight : -localHeight;

      ObjectUse localUse;
      // The probe point sits at the centerline offset minus side1, at grade plus the trial height.
      localUse = CheckUse(-side1 + DistanceToBaseLine, localHeight + HeightRelatedToGrade + (double)elevation, terrain);

      // An undefined result falls back to Cut on the left, while the right side falls back to
      // Fill.
      localUse = ((localUse == ObjectUse.Undefined) ? ObjectUse.Cut : localUse);

      // Example: WidthCut 8, WidthFill 10 and Slope 0.02 give side1 4; if the left probe finds
      // fill, localHeight becomes -(0.02*5) = -0.1 and distanceL becomes -5 minus widening.
      localHeight = ((localUse == ObjectUse.Fill) ? Math.Abs(auxSlope * totalFill) : Math.Abs(auxSlope * totalCut));
      localHeight = (auxSlope < 0) ? localHeight : -localHeight;

      double distanceL = (localUse == ObjectUse.Fill) ? -totalFill - height : -totalCut - height;

      // The right side starts from Slope or rightSuperelevation without negation, and a positive
      // value raises the right border.
      double auxSlopeRight = Slope;
      auxSlopeRight = (rightSuperelevation == null) ? auxSlopeRight : (double)rightSuperelevation;
      double heightRight = (rightWidening == null) ? 0 : (double)rightWidening;
      double localHeightRight = Math.Abs(auxSlopeRight * side1);
      localHeightRight = (auxSlopeRight < 0) ? -localHeightRight : localHeightRight;

      ObjectUse localUse2;
      localUse2 = CheckUse(side1 + DistanceToBaseLine, localHeightRight + HeightRelatedToGrade + (double)elevation, terrain);
      localUse2 = ((localUse2 == ObjectUse.Undefined) ? ObjectUse.Fill : localUse2);

      localHeightRight = ((localUse2 == ObjectUse.Fill) ? Math.Abs(auxSlopeRight * totalFill) : Math.Abs(auxSlopeRight * totalCut));
      localHeightRight = (auxSlopeRight < 0) ? -localHeightRight : localHeightRight;

      double distanceR = (localUse2 == ObjectUse.Fill) ? totalFill + heightRight : totalCut + heightRight;

      // X values are offsets from the baseline, so the center always sits at DistanceToBaseLine.
      points[2].X = distanceL + DistanceToBaseLine;
      points[3].X = (DistanceToBaseLine);
      points[4].X = (distanceR + DistanceToBaseLine);

      CPPoint2D aux = null;
      // The grade elevation plus HeightRelatedToGrade is the height held fixed at the pivot.
      double auxHeight = HeightRelatedToGrade + (double)elevation;
      // Axis rotation keeps the center at auxHeight; with the example above the borders land at
      // auxHeight-0.1 and auxHeight+0.1.
      if (PlatformTurn == PlatformTurn.Axis)
      {
        points[2].Y = auxHeight + localHeight;
        points[3].Y = auxHeight;
        points[4].Y = auxHeight + localHeightRight;
        aux = new CPPoint2D(points[3], GeometricType.Point2D);
      }
      else if (curveSense == CurveHSense.Right)
      {
        // Here the left border stays at auxHeight and the center and right border are derived from
        // it, keeping the same relative heights as the axis case.
        if ((PlatformTurn == PlatformTurn.External) || (PlatformTurn == PlatformTurn.Left))
        {
          points[2].Y = auxHeight;
          points[3].Y = auxHeight + (localHeight) * -1;
          points[4].Y = points[3].Y + localHeightRight;
          aux = new CPPoint2D(points[2], GeometricType.Point2D);
        }
        else if ((PlatformTurn == PlatformTurn.Internal) || (PlatformTurn == PlatformTurn.Right))
        {
          // Here the right border stays at auxHeight and the center and left border are derived
          // from it.
          points[4].Y = auxHeight;
          points[3].Y = auxHeight + localHeightRight * -1;
          points[2].Y = points[3].Y + localHeight;
          aux = new CPPoint2D(points[4], GeometricType.Point2D);
        }
      }
      else if (curveSense == CurveHSense.Left)
      {
        if ((PlatformTurn == PlatformTurn.External) || (PlatformTurn == PlatformTurn.Right))
        {
          points[4].Y = auxHeight;
          points[3].Y = auxHeight + localHeightRight * -1;
          points[2].Y = points[3].Y + localHeight;
          aux = new CPPoint2D(points[4], GeometricType.Point2D);
        }
        else if ((PlatformTurn == PlatformTurn.Internal) || (PlatformTurn == PlatformTurn.Left))
        {
          points[2].Y = auxHeight;
          points[3].Y = auxHeight + (localHeight) * -1;
          points[4].Y = points[3].Y + localHeightRight;
          aux = new CPPoint2D(points[2], GeometricType.Point2D);
        }
      }
      else if (curveSense == CurveHSense.Aligned)
      {
        // On a straight section with no superelevation, or one equal to the plain slope, the pivot
        // edge follows the sign of Slope.
        if (leftSuperelevation == null || (leftSuperelevation == -Slope && rightSuperelevation == Slope))
        {
          if (Slope < 0)
          {
            points[4].Y = auxHeight;
            points[3].Y = auxHeight + localHeightRight * -1;
            points[2].Y = points[3].Y + localHeight;
            aux = new CPPoint2D(points[4], GeometricType.Point2D);
          }
          else
          {
            points[2].Y = auxHeight;
            points[3].Y = auxHeight + (localHeight) * -1;
            points[4].Y = points[3].Y + localHeightRight;
            aux = new CPPoint2D(points[2], GeometricType.Point2D);
          }
        }
        else if (leftSuperelevation > 0 || PlatformTurn == PlatformTurn.Right)
        {
          points[4].Y = auxHeight;
          points[3].Y = auxHeight + localHeightRight * -1;
          points[2].Y = points[3].Y + localHeight;
          aux = new CPPoint2D(points[4], GeometricType.Point2D);
        }
        else if (leftSuperelevation < 0 || PlatformTurn == PlatformTurn.Left)
        {
          points[2].Y = auxHeight;
          points[3].Y = auxHeight + (localHeight) * -1;
          points[4].Y = points[3].Y + localHeightRight;
          aux = new CPPoint2D(points[2], GeometricType.Point2D);
        }
      }
      // If no branch above matched, the surface Y values stay at positive infinity and the
      // returned aux is null.
      leftPoint = new CPPoint2D(points[2], GeometricType.Point2D);
      rightPoint = new CPPoint2D(points[4], GeometricType.Point2D);
      SurfacePoints = new List<CPPoint2D>();
      SurfacePoints.Add(points[2]);
      SurfacePoints.Add(points[3]);
      SurfacePoints.Add(points[4]);

      // The left shoulder starts at the left border and extends outward by its Width, so leftPoint
      // moves to its outer end.
      if (LeftShoulder.UseIt)
      {
        points[1].X = points[2].X;
        points[1].Y = points[2].Y;
        points[0].X = points[1].X - LeftShoulder.Width;

        // The shoulder drop is computed from the left surface slope auxSlope and is added to the
        // border height.
        points[0].Y = points[1].Y + CalculateShoulderPoints(LeftShoulder, shoulderData, curveSense, auxSlope, false);

        leftPoint = new CPPoint2D(points[0], GeometricType.Point2D);
        LeftShoulderPoints = new List<CPPoint2D>();
        LeftShoulderPoints.Add(points[0]);
        LeftShoulderPoints.Add(points[1]);
      }
      else
        LeftShoulderPoints = null;

      // The right shoulder mirrors the left one, using auxSlopeRight and extending to larger X.
      if (RightShoulder.UseIt)
      {
        points[5].X = points[4].X;
        points[5].Y = points[4].Y;

        points[6].X = points[5].X + RightShoulder.Width;
        points[6].Y = points[5].Y + CalculateShoulderPoints(RightShoulder, shoulderData, curveSense, auxSlopeRight, true);
        rightPoint = new CPPoint2D(points[6], GeometricType.Point2D);
        RightShoulderPoints = new List<CPPoint2D>();
        RightShoulderPoints.Add(points[5]);
        RightShoulderPoints.Add(points[6]);
      }
      else
        RightShoulderPoints = null;
      // Points is rebuilt from left to right: left shoulder, surface, then right shoulder.
      Points = new BindingList<CPSectionProfilePoint>();

      if (LeftShoulderPoints != null)
      {
        // Only the outer shoulder point gets a template code and the shoulder Number; the inner
        // point shares the border position and is tagged None with "-1".
        if (side == 0)
        {
          Points.Add(new CPSectionProfilePoint(LeftShoulderPoints[0].X, LeftShoulderPoints[0].Y, TemplateCode.LeftBorderSingleLeftShoulder, 0,
            LeftShoulder.Number.ToString(), TortaTixStringTable.LeftShoulderEqual + Name));
          Points.Add(new CPSectionProfilePoint(LeftShoulderPoints[1].X, LeftShoulderPoints[1].Y, TemplateCode.None, 0,
            "-1", TortaTixStringTable.LeftShoulderEqual + Name));
        }
        else
        {
          Points.Add(new CPSectionProfilePoint(LeftShoulderPoints[0].X, LeftShoulderPoints[0].Y, TemplateCode.LeftBorderRightShoulder, 0,
            LeftShoulder.Number.ToString(), TortaTixStringTable.LeftShoulderEqual + Name));
          Points.Add(new CPSectionProfilePoint(LeftShoulderPoints[1].X, LeftShoulderPoints[1].Y, TemplateCode.None, 0,
            "-1", TortaTixStringTable.LeftShoulderEqual + Name));
        }
      }

      // The three surface points always go in, labeled with LeftNumber, CenterNumber and
      // RightNumber.
      if (side == 0)
      {
        Points.Add(new CPSectionProfilePoint(SurfacePoints[0].X, SurfacePoints[0].Y, TemplateCode.LeftBorderSingleLeftPlatform, 0, LeftNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._LeftBorder));
        Points.Add(new CPSectionProfilePoint(SurfacePoints[1].X, SurfacePoints[1].Y, TemplateCode.CenterSingleLeftPlatform, 0, CenterNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._Center));
        Points.Add(new CPSectionProfilePoint(SurfacePoints[2].X, SurfacePoints[2].Y, TemplateCode.RightBorderSingleLeftPlatform, 0, RightNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._RightBorder));
      }
      else
      {
        Points.Add(new CPSectionProfilePoint(SurfacePoints[0].X, SurfacePoints[0].Y, TemplateCode.LeftBorderRightPlatform, 0, LeftNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._LeftBorder));
        Points.Add(new CPSectionProfilePoint(SurfacePoints[1].X, SurfacePoints[1].Y, TemplateCode.CenterRightPlatform, 0, CenterNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._Center));
        Points.Add(new CPSectionProfilePoint(SurfacePoints[2].X, SurfacePoints[2].Y, TemplateCode.RightBorderRightPlatform, 0, RightNumber.ToString(),
          TortaTixStringTable.PlatformEqual + Name + TortaTixStringTable._RightBorder));
      }

      // The right shoulder order is inner point first, so its outer point carries the code and
      // number.
      if (RightShoulderPoints != null)
      {
        if(side == 0)
        {
          Points.Add(new CPSectionProfilePoint(RightShoulderPoints[0].X, RightShoulderPoints[0].Y, TemplateCode.None, 0, "-1",
            TortaTixStringTable.RightShoulderEqual + Name));
          Points.Add(new CPSectionProfilePoint(RightShoulderPoints[1].X, RightShoulderPoints[1].Y, TemplateCode.RightBorderSingleLeftShoulder, 0,
            RightShoulder.Number.ToString(), TortaTixStringTable.RightShoulderEqual + Name));
        }
        else
        {
          Points.Add(new CPSectionProfilePoint(RightShoulderPoints[0].X, RightShoulderPoints[0].Y, TemplateCode.None, 0, "-1",
            TortaTixStringTable.RightShoulderEqual + Name));
          Points.Add(new CPSectionProfilePoint(RightShoulderPoints[1].X, RightShoulderPoints[1].Y, TemplateCode.RightBorderRightShoulder, 0,
            RightShoulder.Number.ToString(), TortaTixStringTable.RightShoulderEqual + Name));
        }
        
      }

        // aux is an independent copy, so callers cannot move the stored surface points through it.
        return aux;

    }

    /// <summary>
    /// Returns the vertical offset from a platform border to the shoulder's outer edge; isRight
    /// selects the side's sign rules and which curve side counts as internal.
    /// </summary>
    private double CalculateShoulderPoints(CPShoulder shoulder, CPShoulderData shoulderData, CurveHSense curveSense, double surfaceSlope, bool isRight)
    {
      double auxHeight = 0;
      // Platform mode copies the surface slope. Example: Width 2 and slope 0.02 on the left of a
      // straight platform give -0.04; crowned camber always gives a negative offset.
      if (shoulderData is null || shoulder.Slope == ShoulderSlope.Platform)
      {
        auxHeight = Math.Abs(surfaceSlope * shoulder.Width);
        auxHeight = (PlatformCamber == PlatformCamber.Straight && surfaceSlope > 0 && !isRight) ||
          (PlatformCamber == PlatformCamber.Straight && surfaceSlope < 0 && isRight) ||
          (PlatformCamber == PlatformCamber.Crowned) ? auxHeight * -1 : auxHeight;
      }
      else if (shoulder.Slope == ShoulderSlope.Table)
      {
        // The table index is the slope in whole percent, truncated, so slope 0.065 gives index 6,
        // and anything at 9% or more uses the last entry.
        int si = (int)Math.Abs(surfaceSlope * 100);
        // The internal table covers the inner side of a curve and both sides of an aligned
        // section. Example: InternalTable[6] = 0.06 with Width 2 gives -0.12.
        if ((curveSense == CurveHSense.Right && isRight) ||
            (curveSense == CurveHSense.Left && !isRight) ||
            (curveSense == CurveHSense.Aligned))
        {
          auxHeight = Math.Abs(surfaceSlope * shoulder.Width) * -1;
          if (si < 9)
            auxHeight = Math.Abs(shoulderData.InternalTable[si] * shoulder.Width) * -1;
          else
            auxHeight = Math.Abs(shoulderData.InternalTable[8] * shoulder.Width) * -1;
        }
        else
        {
          auxHeight = Math.Abs(surfaceSlope * shoulder.Width) * -1;
          if (si < 9)
            auxHeight = Math.Abs(shoulderData.ExternalTable[si] * shoulder.Width) * -1;
          else
            auxHeight = Math.Abs(shoulderData.ExternalTable[8] * shoulder.Width) * -1;
        }
      }
      else
      {
        // Formula mode uses only the first entry of each formula list.
        if ((curveSense == CurveHSense.Right && isRight) ||
        (curveSense == CurveHSense.Left && !isRight) ||
        (curveSense == CurveHSense.Aligned))
        {
          // On the internal side the slope is raised to at least InternalFormula[0]; slope 0.02
          // with limit 0.04 and Width 2 gives -0.08.
          if (Math.Abs(surfaceSlope) <= shoulderData.InternalFormula[0])
            auxHeight = Math.Abs(shoulderData.InternalFormula[0] * shoulder.Width) * -1;
          else
            auxHeight = Math.Abs(surfaceSlope * shoulder.Width) * -1;
        }
        else
        {
          // On the external side the slope is capped at ExternalFormula[0]; slope 0.08 with limit
          // 0.03 and Width 2 gives -0.06.
          if (Math.Abs(surfaceSlope) >= shoulderData.ExternalFormula[0])
            auxHeight = Math.Abs(shoulderData.ExternalFormula[0] * shoulder.Width) * -1;
          else
            auxHeight = Math.Abs(surfaceSlope * shoulder.Width) * -1;
        }
      }
      return auxHeight;
    }

    /// <summary>
    /// Data written with Version below 100 has no version byte and is read as version 1. Fields
    /// follow the order written by SerializeOut.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      byte version = 1;
      if (Version >= 100)
        version = binStream.ReadByte();
      if (version >= 1)
      {
        WidthCut = binStream.ReadDouble();
        WidthFill = binStream.ReadDouble();
        Slope = binStream.ReadDouble();
        DistanceToBaseLine = binStream.ReadDouble();
        HeightRelatedToGrade = binStream.ReadDouble();
        LeftNumber = binStream.ReadInt32();
        CenterNumber = binStream.ReadInt32();
        RightNumber = binStream.ReadInt32();
        PlatformCamber = (PlatformCamber)binStream.ReadInt32();
        PlatformTurn = (PlatformTurn)binStream.ReadInt32();

        // Fresh shoulders are created so each one's own SerializeIn reads its part of the stream
        // in place.
        LeftShoulder = new CPShoulder();
        LeftShoulder.SerializeIn(binStream);
        RightShoulder = new CPShoulder();
        RightShoulder.SerializeIn(binStream);

        // The pavement is stored only as a flag plus its Guid string, so the loaded CPPavement
        // carries nothing but that Guid.
        bool temp = binStream.ReadBoolean();
        if (temp)
        {
          Pavement = new CPPavement();
          Pavement.Guid = new Guid(binStream.ReadString());
        }
        else
          Pavement = null;
      }
    }

    /// <summary>
    /// Version is set to 100 before the base writes, so SerializeIn will expect the version byte
    /// that follows.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      Version = 100;
      base.SerializeOut(binStream);
      binStream.Write((byte)2);
      binStream.Write(WidthCut);
      binStream.Write(WidthFill);
      binStream.Write(Slope);
      binStream.Write(DistanceToBaseLine);
      binStream.Write(HeightRelatedToGrade);
      binStream.Write(LeftNumber);
      binStream.Write(CenterNumber);
      binStream.Write(RightNumber);
      binStream.Write((int)PlatformCamber);
      binStream.Write((int)PlatformTurn);

      LeftShoulder.SerializeOut(binStream);
      RightShoulder.SerializeOut(binStream);

      // A boolean flag precedes the Guid so a missing pavement can be read back as null.
      if (Pavement != null)
      {
        binStream.Write(true);
        binStream.Write(Pavement.Guid.ToString());
      }
      else
        binStream.Write(false);
    }
    #endregion
  }
}
