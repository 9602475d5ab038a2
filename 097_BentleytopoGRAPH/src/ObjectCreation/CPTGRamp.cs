/*
 * Builds the stroke lines of a ramp symbol in MicroStation from two chains of elements, and keeps
 * its settings in a binary stream and an EC instance. The constructor copies the settings and
 * calls InitRampElements. That method breaks the header and footer chains into straight segments
 * and loads them into the head and foot segment managers, swapping the two chains when the ramp
 * type is not Head. CalculateRampElement then walks the head segments at a fixed spacing and casts
 * a perpendicular at each station. It cuts each perpendicular at the nearest foot crossing, and
 * DrawLines shortens alternate lines to the major and minor percentages. Serialization writes the
 * settings and then the header and footer element IDs, and SerializeIn reads them back in that
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TortaTix;
using TortaTix.Point;
using SysaNix;
using System.IO;
using Bentley.Interop.MicroStationDGN;
using CPGraphic.Document;
using CPGraphic.Style;
using Bentley.topoGRAPH.Core;
using TortaTix.General;
using TortaTix.BasicObjects;
using Bentley.EC.Persistence;
using Bentley.MicroStation;
using Bentley.MicroStation.InteropServices;
using Bentley.ECObjects.Instance;
using Utilities = Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.ObjectCreation
{
  public class CPTGRamp : CPTGMicrostationObject
  {
    private List<ChainableElement> HeaderElements = null; //Head lines
    private List<ChainableElement> FooterElements = null;   //Foot lines
    /// <summary>
    /// Start and end points of each major (even-indexed) line, filled by DrawLines and cleared at
    /// the start of every calculation.
    /// </summary>
    private Collection<Point3d> LinePoints = new Collection<Point3d>();
    /// <summary>
    /// Perpendiculars already cut at the foot chain, in station order along the head chain;
    /// DrawLines relies on this order to alternate major and minor lines.
    /// </summary>
    private Collection<LineElement> FinalLines = new Collection<LineElement>(); 
    /// <summary>
    /// Segments that stations are spaced along; which input chain feeds it depends on RampType.
    /// </summary>
    private SegmentLineManager HeadSegmentManager; 
    /// <summary>
    /// Segments each perpendicular is cut against; it is a separate manager from the head one, so
    /// the footer walk for each station restarts here without touching the head walk.
    /// </summary>
    private SegmentLineManager FootSegmentManager;
    private int idxStartFoot;

    public override topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
    {
      get { return topoGRAPH_CONSTRUCTIONDATATYPE.Ramp; }
    }

    private CPStyleRampStyle RampStyle
    {
      // Looked up by StyleName on every read, so StyleName must be set before this property is
      // used.
      get { return AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc.GetStyle(StyleType.Ramp, StyleName) as CPStyleRampStyle; }
    }

    public CPRamp GeomRamp { get; set; }

    public GeomRampType RampType
    {
      // Forwards to GeomRamp, so GeomRamp must be assigned before RampType is read or set.
      get { return GeomRamp.RampType; }
      set { GeomRamp.RampType = value; }
    }

    public double MajorTracePercent { get; set; }

    public double MinorTracePercent { get; set; }

    public double Distance { get; set; }

    public bool FixCrossLines { get; set; }

    public bool FixBigSpaces { get; set; }

    public bool InvertFooter { get { return GeomRamp.InvertFooter; } }

    public string LineTemplateName { get; set; }

    /// <summary>
    /// Constructor to create ramp...
    /// </summary>
    /// <param name="graphDoc"></param>
    /// <param name="geomRamp"></param>
    /// <param name="head"></param>
    /// <param name="foot"></param>
    /// <param name="majorTracePercent"></param>
    /// <param name="minorTracePercent"></param>
    /// <param name="distance"></param>
    /// <param name="fixCrossLines"></param>
    /// <param name="fixBigSpaces"></param>
    /// <param name="styleName"></param>
    /// <param name="lineTemplateName"></param>
    public CPTGRamp(CPGraphDoc graphDoc, CPRamp geomRamp,
      List<ChainableElement> head, List<ChainableElement> foot,
      double majorTracePercent, double minorTracePercent, double distance,
      bool fixCrossLines, bool fixBigSpaces, string styleName, string lineTemplateName)
      : base(styleName, graphDoc)
    {
      // Works on a copy of the ramp passed in, made with the CPRamp copy constructor.
      GeomRamp = new CPRamp(geomRamp);

      // Draw Elements
      HeaderElements = head;
      FooterElements = foot;
      MajorTracePercent = majorTracePercent;
      MinorTracePercent = minorTracePercent;
      Distance = distance;
      FixCrossLines = fixCrossLines;
      FixBigSpaces = fixBigSpaces;

      //At the beginning these will still disabled
      FixCrossLines = false;
      FixBigSpaces = false;

      LineTemplateName = lineTemplateName;

      // Builds the segment managers now, so CalculateRampElement can run right after construction.
      InitRampElements();
    }

    public CPTGRamp() { }

    /// <summary>
    /// Ramps require special ordering of the elements
    /// </summary>
    public void InitRampElements()
    {
      FinalLines.Clear();
      LinePoints.Clear();

      // With a Head ramp, header segments are sampled and footer segments cut the lines; otherwise
      // the roles swap, so stations always run along HeadSegmentManager.
      if (RampType == GeomRampType.Head)
      {
        if (HeaderElements != null && HeaderElements.Count > 0)
        {
          List<ChainableElement> lstLinesSegmentsAux = ToLineSegments(HeaderElements);

          // A manager is created only when segmenting produced something, so an empty or
          // unsupported chain leaves it null and CalculateRampElement returns null.
          if (lstLinesSegmentsAux.Count > 0)
          {
            idxStartFoot = lstLinesSegmentsAux.Count;
            HeadSegmentManager = new SegmentLineManager(lstLinesSegmentsAux);
          }
        }

        if (FooterElements != null && FooterElements.Count > 0)
        {
          List<ChainableElement> lstLinesSegmentsAux = ToLineSegments(FooterElements);

          if (lstLinesSegmentsAux.Count > 0)
            FootSegmentManager = new SegmentLineManager(lstLinesSegmentsAux);
        }
      }
      else
      {
        if (HeaderElements != null && HeaderElements.Count > 0)
        {
          List<ChainableElement> lstLinesSegmentsAux = ToLineSegments(HeaderElements);

          if (lstLinesSegmentsAux.Count > 0)
          {
            idxStartFoot = lstLinesSegmentsAux.Count;
            FootSegmentManager = new SegmentLineManager(lstLinesSegmentsAux);
          }
        }

        if (FooterElements != null && FooterElements.Count > 0)
        {
          List<ChainableElement> lstLinesSegmentsAux = ToLineSegments(FooterElements);

          if (lstLinesSegmentsAux.Count > 0)
            HeadSegmentManager = new SegmentLineManager(lstLinesSegmentsAux);
        }
      }
    }

    private void ResetCollections()
    {
      LinePoints.Clear();
      FinalLines.Clear();
    }

    public void SetFromECInstance(IECInstance instance)
    {
      // Reads only the style, type, spacing, percentages and template; the two fix flags are not
      // taken from the instance.
      StyleName = instance.GetPropertyValue("Style").StringValue;
      RampType = TGApplicationBase.Instance.ElementFactory.GetRampType(instance.GetPropertyValue("Type").StringValue);
      MinorTracePercent = instance.GetPropertyValue("MinorLine").DoubleValue;
      MajorTracePercent = instance.GetPropertyValue("MajorLine").DoubleValue;
      Distance = instance.GetPropertyValue("Space").DoubleValue;
      LineTemplateName = instance.GetPropertyValue("LineTemplate").StringValue;
    }

    public bool StyleHasChanged(IECInstance instance)
    {
      // Compares the upper-cased names, so a change in letter case alone does not count as a style
      // change.
      string strAux = instance.GetPropertyValue("Style").StringValue.ToUpper();
      if (strAux.CompareTo(StyleName.ToUpper()) == 0)
        return false;
      else
        return true;
    }

    public void UpdateFromStyle(IECInstance instance, ITGModel model)
    {
      // StyleName is set first because every RampStyle read below looks the style up by this name.
      StyleName = instance.GetPropertyValue("Style").StringValue;
      RampType = (GeomRampType)RampStyle.RampType;
      MinorTracePercent = RampStyle.MinorTracePercent;
      MajorTracePercent = RampStyle.MajorTracePercent;
      Distance = RampStyle.Distance;
      FixBigSpaces = RampStyle.FixBigSpaces;
      FixCrossLines = RampStyle.FixCrossLines;
      LineTemplateName = RampStyle.LineTemplateName;

      instance.SetAsString("Type", TGApplicationBase.Instance.ElementFactory.GetRampTypeString(RampType));
      // Invariant culture keeps the decimal separator as '.' whatever the user's locale is.
      instance.SetAsString("Space", Distance.ToString(System.Globalization.CultureInfo.InvariantCulture));
      instance.SetAsString("MajorLine", MajorTracePercent.ToString(System.Globalization.CultureInfo.InvariantCulture));
      instance.SetAsString("MinorLine", MinorTracePercent.ToString(System.Globalization.CultureInfo.InvariantCulture));
      instance.SetAsString("LineTemplate", LineTemplateName);

      PersistenceService polyService = PersistenceServiceFactory.GetService();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      // Writes the updated instance back through the model's EC connection as a single modified
      // entry.
      ChangeSet changeSet = new ChangeSet();
      changeSet.Add(instance, ChangeSetElementState.Modified);
      polyService.CommitChangeSet((model).ECConnection, changeSet);
    }

    #region ToLineSegments && FinalSettings

    /// <summary>
    /// Turns each multi-vertex line into one straight line per consecutive vertex pair (get_Vertex
    /// is 1-based, hence Vertex(1) then j+1). B-splines and arcs are chopped by
    /// ElementToLineSegments, and any other element type is skipped.
    /// </summary>
    private List<ChainableElement> ToLineSegments(List<ChainableElement> chainableList)
    {
      List<ChainableElement> retList = new List<ChainableElement>();
      LineElement line;
      Point3d oldPoint, point;
      LineElement perpLine;
      foreach (ChainableElement obj in chainableList)
      {
        if (obj is LineElement)
        {
          line = obj as LineElement;
          oldPoint = line.get_Vertex(1);
          for (int j = 1; j < line.VerticesCount; j++)
          {
            point = line.get_Vertex(j + 1);
            perpLine = Utilities.ComApp.CreateLineElement2(null, oldPoint, point);
            retList.Add(perpLine);
            oldPoint = point;
          }
        }
        else
        {
          if (obj is BsplineCurveElement || obj is ArcElement)
          {
            ElementToLineSegments(obj, ref retList);
          }
        }
      }
      return retList;
    }

    private void ElementToLineSegments(ChainableElement obj, ref List<ChainableElement> retList)
    {
      // Steps along the element by the raw Distance value (unscaled here), stopping once the next
      // step would pass the chord length minus one step. Example: chord 10 and Distance 3 give
      // finalDist 7, points at 3, 6 and 9, and then a last piece from 9 to EndPoint.
      double dCurLength = 0;
      Point3d oldPoint = obj.StartPoint;
      Point3d point;
      double distance = Distance;
      // This is the straight XY distance between the end points, not the curve length.
      double lineLength = Math.Sqrt(Math.Pow(obj.EndPoint.X - obj.StartPoint.X, 2) +
                                    Math.Pow(obj.EndPoint.Y - obj.StartPoint.Y, 2));
      double finalDist = lineLength - distance;
      while (dCurLength < finalDist)
      {
        dCurLength += distance;
        point = obj.PointAtDistance(dCurLength);
        retList.Add(Utilities.ComApp.CreateLineElement2(null, oldPoint, point));
        oldPoint = point;
      }
      point = obj.EndPoint;
      retList.Add(Utilities.ComApp.CreateLineElement2(null, oldPoint, point));
    }
    #endregion

    #region CalculateRampElement

    public List<LineElement> CalculateRampElement()
    {
      // Both chains must have produced segments, otherwise there is nothing to stroke.
      if (HeadSegmentManager == null || FootSegmentManager == null)
      {
        return null;
      }

      ResetCollections();
      InsertPerpendicularLines();
      List<LineElement> ElemList = DrawLines();
      return ElemList;
    }

    private void InsertPerpendicularLines()
    {
      // Station spacing in drawing units. For example, Distance 5 at CurrentScale 1000 gives Space
      // 5.
      double Space = Distance / 1000.0 * CurrentScale;

      double diferenca = 0; //diferença para acertar prox
      double distance = 0; //distancia em ralação ao ponto inicial da polyline
      LineElement perpLine = null;

      LineElement segment = HeadSegmentManager.GetFirstSegment();
      if (segment != null)
      {
        // The first perpendicular is placed at the very start of the head chain; later ones follow
        // at every Space.
        InsertLineIfInterceptFooter(segment.StartPoint, GetPerpendicular(segment, segment.StartPoint));
        while (segment != null)
        {
          // diferenca is always positive after the first segment, since the inner loop exits only
          // when distance exceeds comp, so the zero branch applies only to the first segment.
          if (diferenca == 0)
          {
            distance = Space;
          }
          else
          {
            distance = diferenca;
            diferenca = 0;
          }

          double comp = Math.Sqrt(Math.Pow(segment.EndPoint.X - segment.StartPoint.X, 2) +
            Math.Pow(segment.EndPoint.Y - segment.StartPoint.Y, 2));
          // Ratio of the element's Length to its XY length, so the planar offset is scaled before
          // PointAtDistance measures along the element.
          double diffAzimuth = (segment.Length) / comp;

          // Example: Space 5 on a segment whose XY length is 12 puts stations at 5 and 10. The
          // loop ends at 15, so diferenca is 3 and the next segment's first station is 3 into it,
          // keeping the 5-unit rhythm across segment joints.
          while (comp >= distance)
          {
            perpLine = Utilities.ComApp.CreateLineElement2(null, segment.StartPoint,
                                                    segment.PointAtDistance(distance * diffAzimuth));

            InsertLineIfInterceptFooter(perpLine.EndPoint, GetPerpendicular(segment, perpLine.EndPoint));

            distance += Space;
          }
          // Carries the unused part of the spacing into the next segment.
          diferenca = distance - comp;

          segment = HeadSegmentManager.GetNextSegment();
        }
      }
    }

    private void InsertLineIfInterceptFooter(Point3d StartPoint, LineElement line)
    {
      Point3d interceptionPoint = Utilities.ComApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
      // A station whose perpendicular crosses no foot segment adds no line.
      if (VerifyFootIntercept(StartPoint, line, ref interceptionPoint))
      {
        LineElement interceptedLine = Utilities.ComApp.CreateLineElement2(null, StartPoint, interceptionPoint);
        SaveLinesIntercept(interceptedLine);
      }
    }

    private LineElement GetPerpendicular(LineElement line, Point3d point)
    {
      CPAzimuth lineAzimuth = new CPAzimuth(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y);
      CPPoint3D stpPoint = point.ToCPPoint3D();
      // The perpendicular reaches 100000 units to each side of the point, at the segment's azimuth
      // turned a quarter turn each way.
      CPPoint3D P1 = new CPPoint3D(stpPoint, lineAzimuth.Radian - Math.PI / 2, 100000);
      CPPoint3D P2 = new CPPoint3D(stpPoint, lineAzimuth.Radian + Math.PI / 2, 100000);
      LineElement perpLine = Utilities.ComApp.CreateLineElement2(null, P1.ToPoint3D(), P2.ToPoint3D());
      return perpLine;
    }

    private bool VerifyFootIntercept(Point3d StartPoint, LineElement line, ref Point3d interceptionPoint)
    {
      double shortestLength = double.MaxValue;
      bool isSomeoneIntercepting = false;
      Point3d tempInterceptionPoint = Utilities.ComApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);

      // Every foot segment is tested, and the crossing nearest StartPoint in XY wins; on a tie
      // (<=) the later segment wins.
      LineElement lineFooter = FootSegmentManager.GetFirstSegment();
      while (lineFooter != null)
      {
        if (CPTGmStationUtil.GetIntersectionPoint(line, lineFooter, ref tempInterceptionPoint))
        {
          double dist_A, dist_B;
          // Z is interpolated along the footer segment by planar distance. For example, start Z
          // 10, end Z 20, dist_B 50 and dist_A 20 give 10 + (10/50)*20 = 14, then passed to
          // CPMath.Fix with 3.
          if (lineFooter.StartPoint.Z != double.PositiveInfinity && lineFooter.EndPoint.Z != double.PositiveInfinity)
          {
            dist_A = Math.Sqrt(Math.Pow((tempInterceptionPoint.X - lineFooter.StartPoint.X), 2) + Math.Pow((tempInterceptionPoint.Y - lineFooter.StartPoint.Y), 2));
            dist_B = Math.Sqrt(Math.Pow((lineFooter.EndPoint.X - lineFooter.StartPoint.X), 2) + Math.Pow((lineFooter.EndPoint.Y - lineFooter.StartPoint.Y), 2));
            tempInterceptionPoint.Z = CPMath.Fix(lineFooter.StartPoint.Z + ((lineFooter.EndPoint.Z - lineFooter.StartPoint.Z) / dist_B) * dist_A, 3);
            // Magnitudes under 0.001 are forced to exactly 0.
            if (Math.Abs(tempInterceptionPoint.Z) < 0.001)
              tempInterceptionPoint.Z = 0;
          }
          else
          {
            // When either footer end has an infinite Z, the crossing takes the start Z instead of
            // interpolating.
            tempInterceptionPoint.Z = lineFooter.StartPoint.Z; 
          }
          isSomeoneIntercepting = true;
          LineElement line2 = Utilities.ComApp.CreateLineElement2(null, StartPoint, tempInterceptionPoint);
          double length2D = CPMath.Hypot(line2.EndPoint.X - line2.StartPoint.X, line2.EndPoint.Y - line2.StartPoint.Y);
          if (length2D <= shortestLength)
          {
            interceptionPoint = tempInterceptionPoint;
            shortestLength = length2D;
          }
        }
        lineFooter = FootSegmentManager.GetNextSegment();
      }

      // Returns true if at least one footer segment crossed; interceptionPoint then holds the
      // nearest crossing.
      if (isSomeoneIntercepting)
      {
        return true;
      }
      return false;
    }

    private void SaveLinesIntercept(LineElement lineToBeChecked)
    {
      Point3d pt = Utilities.ComApp.Point3dFromXYZ(double.PositiveInfinity, double.PositiveInfinity, 0);
      FinalLines.Add(lineToBeChecked);
    }

    private List<LineElement> DrawLines()
    {
      // Lines alternate: index 0, 2, 4 use MajorTracePercent and index 1, 3, 5 use
      // MinorTracePercent.
      bool swich = false;
      List<LineElement> FinalList = new List<LineElement>();
      LineElement newLine;
      foreach (LineElement line in FinalLines)
      {
        newLine = null;
        double dist = Math.Sqrt(Math.Pow(line.EndPoint.X - line.StartPoint.X, 2) +
            Math.Pow(line.EndPoint.Y - line.StartPoint.Y, 2));
        double len = line.Length;
        // Since length equals diffAzimuth * dist * p / 100, it works out to Length * p / 100 along
        // the element.
        double diffAzimuth = len / dist;
        double length = 0;
        if (swich)
        {
          // A Head ramp keeps the part starting at the head end. Otherwise the part ending at the
          // foot end is kept. Example: length 20 and 60% give 0 to 12 for Head, or 8 to 20
          // otherwise.
          if (RampType == GeomRampType.Head)
          {
            length = diffAzimuth * dist * MinorTracePercent / 100;
            newLine = Utilities.ComApp.CreateLineElement2(null, line.StartPoint, line.PointAtDistance(length));
          }
          else
          {
            length = diffAzimuth * dist * (100.0 - MinorTracePercent) / 100;
            newLine = Utilities.ComApp.CreateLineElement2(null, line.PointAtDistance(length), line.EndPoint);
          }
        }
        else
        {
          // At 100% or more a major line is kept whole, running end to start for non-Head ramps.
          // Minor lines have no such branch.
          if (MajorTracePercent < 100.0)
          {
            if (RampType == GeomRampType.Head)
            {
              length = diffAzimuth * dist * MajorTracePercent / 100;
              newLine = Utilities.ComApp.CreateLineElement2(null, line.StartPoint, line.PointAtDistance(length));
            }
            else
            {
              length = diffAzimuth * dist * (100.0 - MajorTracePercent) / 100;
              newLine = Utilities.ComApp.CreateLineElement2(null, line.PointAtDistance(length), line.EndPoint);
            }
          }
          else
          {
            if (RampType == GeomRampType.Head)
            {
              newLine = Utilities.ComApp.CreateLineElement2(null, line.StartPoint, line.EndPoint);
            }
            else
            {
              newLine = Utilities.ComApp.CreateLineElement2(null, line.EndPoint, line.StartPoint);
            }
          }
        }
        // Only major lines record their end points in LinePoints.
        if(!swich)
        {
          LinePoints.Add(line.StartPoint);
          LinePoints.Add(line.EndPoint);
        }
        FinalList.Add(newLine);
        swich = !swich;
      }
      return FinalList;
    }

    #endregion

    /// <summary>
    /// Element IDs are cast to ulong. SerializeOut writes them in list order, so the stream order
    /// matches HeaderElements.
    /// </summary>
    public List<ulong> GetHeaderIds()
    {
      List<ulong> idList = new List<ulong>();
      foreach (var obj in HeaderElements)
      {
        Element elem = obj;
        idList.Add((ulong)elem.ID);
      }

      return idList;
    }

    public List<ulong> GetFooterIds()
    {
      List<ulong> idList = new List<ulong>();
      foreach (var obj in FooterElements)
      {
        Element elem = obj;
        idList.Add((ulong)elem.ID);
      }

      return idList;
    }

    #region Serialize Members

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Fields are read only for the version 1 layout; other versions leave everything after the
      // base data unread.
      if (Version == 1)
      {
        GeomRamp = new CPRamp();
        GeomRamp.SerializeIn(binStream);
        MajorTracePercent = binStream.ReadDouble();
        MinorTracePercent = binStream.ReadDouble();
        Distance = binStream.ReadDouble();
        FixCrossLines = binStream.ReadBoolean();
        FixBigSpaces = binStream.ReadBoolean();
        LineTemplateName = binStream.ReadString();

        Bentley.Interop.MicroStationDGN.Application comApp = Utilities.ComApp;
        List<ulong> idList = new List<ulong>();
        HeaderElements = new List<ChainableElement>();
        // The count and the 8-byte IDs mirror the ulong writes in SerializeOut. Each ID is
        // resolved against the active model at read time.
        Int32 count = binStream.ReadInt32();
        for (Int32 i = 0; i < count; i++)
        {
          // Segment managers are not rebuilt here; InitRampElements must run before
          // CalculateRampElement can return lines.
          ulong id = (ulong)binStream.ReadInt64();
          idList.Add(id);
          long elemId = (long)id;
          Element elem = comApp.ActiveModelReference.GetElementByID(ref elemId);
          HeaderElements.Add(elem as ChainableElement);
        }

        idList = new List<ulong>();
        FooterElements = new List<ChainableElement>();
        count = binStream.ReadInt32();
        for (Int32 i = 0; i < count; i++)
        {
          ulong id = (ulong)binStream.ReadInt64();
          idList.Add(id);
          long elemId = (long)id;
          Element elem = comApp.ActiveModelReference.GetElementByID(ref elemId);
          FooterElements.Add(elem as ChainableElement);
        }
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // The write order here must match the read order in SerializeIn: ramp, the two percentages,
      // Distance, the two flags, the template, then the header IDs and the footer IDs, each with a
      // count first.
      GeomRamp.SerializeOut(binStream);
      binStream.Write(MajorTracePercent);
      binStream.Write(MinorTracePercent);
      binStream.Write(Distance);
      binStream.Write(FixCrossLines);
      binStream.Write(FixBigSpaces);
      binStream.Write(LineTemplateName);

      List<ulong> idList = GetHeaderIds();
      binStream.Write(idList.Count);
      for (Int32 i = 0; i < idList.Count; i++)
      {
        binStream.Write(idList[i]);
      }

      idList = GetFooterIds();
      binStream.Write(idList.Count);
      for (Int32 i = 0; i < idList.Count; i++)
      {
        binStream.Write(idList[i]);
      }
    }

    #endregion
  }
}
