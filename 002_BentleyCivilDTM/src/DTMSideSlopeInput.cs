/*
 * Gathers side slope inputs for native DTM code and packs them into unmanaged memory. Each
 * DTMSideSlopeInputPoint holds one start point with its cut and fill slopes and target settings.
 * DTMSideSlopeInput collects these points together with settings shared by the whole collection,
 * and its Add methods pick the DTMSideSlopeOption and fill the matching target field.
 * CreateSideSlopeInputTable then copies every point, in list order, into a block from
 * NativeMethods.bcMem_calloc. DTMSlopeTable does the same for elevation ranges, writing three
 * doubles per range.
 */
using System.Collections;
using System.Runtime.InteropServices;
using Bentley.DTM;
using Bentley.Geometry;

namespace Bentley.Civil.DTM
{
   /// <summary>
   /// Single side slope start point with its slope settings
   /// </summary>
   public class DTMSideSlopeInputPoint
   {
      /// <summary>
      /// Fields that the chosen constructor or Add method leaves unset keep their defaults: null
      /// for the DTMs, 0 for numbers and enums, and false for the forced flag. The packing code
      /// writes them into the native record as they are.
      /// </summary>
      private DPoint3d m_startPoint;
      private DTMSideSlopeRadialOption m_radialOption;
      private DTMSideSlopeOption m_option;
      /// <summary>
      /// Surface the slope runs to. It stays null for the elevation constructor, and then no handle
      /// is written for it.
      /// </summary>
      private DTM m_slopeToDTM;
      private double m_toElevation;
      private double m_toDeltaElevation;
      private double m_toHorizontalDistance;
      private double m_cutSlope;
      private double m_fillSlope;
      private DTMSideSlopeCutFillOption m_cutFillOption;
      private DTM m_cutFillDTM;
      private bool m_isSlopeForced;
      private double m_forcedSlope;

      /// <summary>
      /// Elevation target. m_slopeToDTM stays null, and m_option stays 0 until a caller sets
      /// SideSlopeOption, as AddRadialToElevation does.
      /// </summary>
      internal DTMSideSlopeInputPoint(DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, double elevation, double cutSlope, double fillSlope)
      {
         m_startPoint = startPoint;
         m_radialOption = radialOption;
         m_cutSlope = cutSlope;
         m_fillSlope = fillSlope;
         m_toElevation = elevation;
      }

      internal DTMSideSlopeInputPoint(DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, DTM slopeToDTM, double cutSlope, double fillSlope)
      {
         m_startPoint = startPoint;
         m_radialOption = radialOption;
         m_slopeToDTM = slopeToDTM;
         m_cutSlope = cutSlope;
         m_fillSlope = fillSlope;
      }

      /// <summary>
      /// No radial option is taken here, so RadialOption keeps its default value 0 unless it is set
      /// later through the property.
      /// </summary>
      internal DTMSideSlopeInputPoint(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
      {
         m_startPoint = startPoint;
         m_slopeToDTM = slopeToDTM;
         m_cutSlope = cutSlope;
         m_fillSlope = fillSlope;
      }

      public DPoint3d StartPoint
      {
         get { return m_startPoint; }
      }

      public DTM SlopeToDTM
      {
         get { return m_slopeToDTM; }
      }

      public DTM CutFillDTM
      {
         get { return m_cutFillDTM; }
         set { m_cutFillDTM = value; }
      }

      public DTMSideSlopeRadialOption RadialOption
      {
         get { return m_radialOption; }
         set { m_radialOption = value; }
      }

      public DTMSideSlopeOption SideSlopeOption
      {
         get { return m_option; }
         set { m_option = value; }
      }

      public double ToElevation
      {
         get { return m_toElevation; }
         set { m_toElevation = value; }
      }

      public double ToDeltaElevation
      {
         get { return m_toDeltaElevation; }
         set { m_toDeltaElevation = value; }
      }

      public double ToHorizontalDistance
      {
         get { return m_toHorizontalDistance; }
         set { m_toHorizontalDistance = value; }
      }

      public double CutSlope
      {
         get { return m_cutSlope; }
      }

      public double FillSlope
      {
         get { return m_fillSlope; }
      }

      public DTMSideSlopeCutFillOption CutFillSlopeOption
      {
         get { return m_cutFillOption; }
         set { m_cutFillOption = value; }
      }

      /// <summary>
      /// Marshalled as a one-byte value. The table packing does not use this layout; it writes the
      /// flag as an int 1 or 0.
      /// </summary>
      public bool IsSlopeForced
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get { return m_isSlopeForced; }
         [param: MarshalAs(UnmanagedType.U1)]
         set { m_isSlopeForced = value; }
      }

      public double ForcedSlope
      {
         get { return m_forcedSlope; }
         set { m_forcedSlope = value; }
      }
   }

   /// <summary>
   /// Slope value applied within an elevation range
   /// </summary>
   public class DTMSlopeTableRange
   {
      /// <summary>
      /// Values are kept exactly as passed to the constructor. The table stores ranges in the order
      /// they were added.
      /// </summary>
      private double m_lowElevation;
      private double m_highElevation;
      private double m_slopeValue;

      public DTMSlopeTableRange(double low, double high, double slope)
      {
         m_lowElevation = low;
         m_highElevation = high;
         m_slopeValue = slope;
      }

      public double LowElevation
      {
         get { return m_lowElevation; }
      }

      public double HighElevation
      {
         get { return m_highElevation; }
      }

      public double SlopeValue
      {
         get { return m_slopeValue; }
      }
   }

   /// <summary>
   /// Table of slope ranges by elevation
   /// </summary>
   public class DTMSlopeTable : CollectionBase
   {
      public DTMSlopeTable()
      {
      }

      /// <summary>
      /// Appends to the end, so ranges reach the native table in call order. Returns the new range.
      /// </summary>
      public DTMSlopeTableRange AddSlopeRange(double lowRangeValue, double highRangeValue, double slopeValue)
      {
         DTMSlopeTableRange range = new DTMSlopeTableRange(lowRangeValue, highRangeValue, slopeValue);
         InnerList.Add(range);
         return range;
      }

      /// <summary>
      /// Allocates one zeroed 24-byte record per range and fills each record with low, high and
      /// slope as three consecutive doubles. For the ranges (0,10,1.5) and (10,20,2.0), the buffer
      /// holds 0,10,1.5,10,20,2.0. Returns null when the allocation fails. The caller gets the
      /// pointer and can read the record count from GetSlopeTableSize.
      /// </summary>
      public unsafe DTM_SLOPE_TABLE* CreateSlopeTable()
      {
         int count = InnerList.Count;
         DTM_SLOPE_TABLE* table = (DTM_SLOPE_TABLE*)NativeMethods.bcMem_calloc((uint)count, 24u);
         if (table == null)
            return null;

         // The pointer walks the buffer one double at a time. It advances by three per range to
         // reach the next 24-byte record.
         double* entry = (double*)table;
         for (int i = 0; i < count; i++)
         {
            DTMSlopeTableRange range = InnerList[i] as DTMSlopeTableRange;
            entry[0] = range.LowElevation;
            entry[1] = range.HighElevation;
            entry[2] = range.SlopeValue;
            entry += 3;
         }
         return table;
      }

      /// <summary>
      /// Record count for the buffer from CreateSlopeTable, equal to the number of ranges added.
      /// </summary>
      public int GetSlopeTableSize()
      {
         return InnerList.Count;
      }
   }

   /// <summary>
   /// Collection of side slope input points with the common side slope settings
   /// </summary>
   public class DTMSideSlopeInput : CollectionBase
   {
      /// <summary>
      /// Settings shared by the whole collection. None of them is written into the per-point
      /// records built by CreateSideSlopeInputTable.
      /// </summary>
      private DTMSideSlopeDirection m_direction;
      private DTMSideSlopeCornerOption m_cornerOption;
      private DTMSideSlopeStrokeCornerOption m_strokeCornerOption;
      private double m_cornerStrokeTolearance;
      private double m_pointToPointTolerance;
      private long m_breakLineUserTag;
      private long m_sideSlopeElementUserTag;
      /// <summary>
      /// Null when the collection is built with the constructor that takes no table.
      /// </summary>
      private DTMSlopeTable m_slopeTable;

      public DTMSideSlopeInput(DTMSideSlopeDirection direction, DTMSideSlopeCornerOption cornerOption, DTMSideSlopeStrokeCornerOption strokeCornerOption, double cornerStrokeTolearance, double pointToPointTolerance, long breakTag, long sideSlopeTag)
      {
         m_slopeTable = null;
         m_direction = direction;
         m_cornerOption = cornerOption;
         m_strokeCornerOption = strokeCornerOption;
         m_cornerStrokeTolearance = cornerStrokeTolearance;
         m_pointToPointTolerance = pointToPointTolerance;
         m_breakLineUserTag = breakTag;
         m_sideSlopeElementUserTag = sideSlopeTag;
      }

      public DTMSideSlopeInput(DTMSlopeTable slopeTable, DTMSideSlopeDirection direction, DTMSideSlopeCornerOption cornerOption, DTMSideSlopeStrokeCornerOption strokeCornerOption, double cornerStrokeTolearance, double pointToPointTolerance, long breakTag, long sideSlopeTag)
      {
         m_slopeTable = slopeTable;
         m_direction = direction;
         m_cornerOption = cornerOption;
         m_strokeCornerOption = strokeCornerOption;
         m_cornerStrokeTolearance = cornerStrokeTolearance;
         m_pointToPointTolerance = pointToPointTolerance;
         m_breakLineUserTag = breakTag;
         m_sideSlopeElementUserTag = sideSlopeTag;
      }

      /// <summary>
      /// Adds a point without setting SideSlopeOption or RadialOption. Both stay 0 unless the
      /// caller sets them on the returned point.
      /// </summary>
      public DTMSideSlopeInputPoint AddPoint(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// Works like AddPoint but inserts at index. This shifts later points and so changes their
      /// order in the native table. ArrayList rejects an index below 0 or above Count.
      /// </summary>
      public DTMSideSlopeInputPoint InsertPoint(int index, DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         InnerList.Insert(index, point);
         return point;
      }

      /// <summary>
      /// Removes the first entry equal to the given point. Nothing happens if the point is not in
      /// the collection.
      /// </summary>
      public void RemovePoint(DTMSideSlopeInputPoint sideSlopePoint)
      {
         InnerList.Remove(sideSlopePoint);
      }

      public DTMSideSlopeInputPoint AddRadialToSurface(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToTin;
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// The same surface is stored both as SlopeToDTM and as CutFillDTM, so the native record gets
      /// its handle in both the slope-to slot and the cut-fill slot.
      /// </summary>
      public DTMSideSlopeInputPoint AddRadialToCutFillSurface(DPoint3d startPoint, DTM cutFillDTM, DTMSideSlopeCutFillOption cutFillOption, double cutSlope, double fillSlope)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, cutFillDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToTin;
         point.CutFillDTM = cutFillDTM;
         point.CutFillSlopeOption = cutFillOption;
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// The only Add method that uses the elevation constructor. The target elevation goes into
      /// ToElevation, and SlopeToDTM stays null.
      /// </summary>
      public DTMSideSlopeInputPoint AddRadialToElevation(DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, double cutSlope, double fillSlope, double elevation)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, radialOption, elevation, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToElevation;
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// This method and the vertical distance limit method both fill ToDeltaElevation. The
      /// SideSlopeOption value set on the point tells the two cases apart.
      /// </summary>
      public DTMSideSlopeInputPoint AddRadialToDeltaElevation(DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, DTM slopeToDTM, double cutSlope, double fillSlope, double deltaElevation)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, radialOption, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.UpDownVerticalDistance;
         point.ToDeltaElevation = deltaElevation;
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// This method and the surface-with-horizontal-limit method both store their distance in
      /// ToHorizontalDistance. They differ only in the option value.
      /// </summary>
      public DTMSideSlopeInputPoint AddRadialOutHorizontalDistance(DPoint3d startPoint, DTMSideSlopeRadialOption radialOption, DTM slopeToDTM, double cutSlope, double fillSlope, double horizontalDistance)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, radialOption, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.OutHorizontalDistance;
         point.ToHorizontalDistance = horizontalDistance;
         InnerList.Add(point);
         return point;
      }

      public DTMSideSlopeInputPoint AddRadialToSurfaceWithHorizontalLimit(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope, double horizontalDistance)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToTinOrHorizontalDistance;
         point.ToHorizontalDistance = horizontalDistance;
         InnerList.Add(point);
         return point;
      }

      public DTMSideSlopeInputPoint AddRadialToSurfaceWithElevationLimit(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope, double elevation)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToTinOrElevation;
         point.ToElevation = elevation;
         InnerList.Add(point);
         return point;
      }

      public DTMSideSlopeInputPoint AddRadialToSurfaceWithVerticalDistanceLimit(DPoint3d startPoint, DTM slopeToDTM, double cutSlope, double fillSlope, double verticalDistance)
      {
         DTMSideSlopeInputPoint point = new DTMSideSlopeInputPoint(startPoint, slopeToDTM, cutSlope, fillSlope);
         point.SideSlopeOption = DTMSideSlopeOption.ToTinOrVerticalDistance;
         point.ToDeltaElevation = verticalDistance;
         InnerList.Add(point);
         return point;
      }

      /// <summary>
      /// Packs every point into its own zeroed 272-byte record, writing the point data starting 72
      /// bytes into the record. The first 72 bytes keep the zeros from the allocation. For the
      /// third point (i = 2), writes begin at byte 2 * 272 + 72 = 616. Returns null when the
      /// allocation fails.
      /// </summary>
      private unsafe DTM_SIDE_SLOPE_TABLE* CreateSideSlopeInputTable()
      {
         const int entrySize = 272;
         const int inputOffset = 72;

         int count = InnerList.Count;
         DTM_SIDE_SLOPE_TABLE* table = (DTM_SIDE_SLOPE_TABLE*)NativeMethods.bcMem_calloc((uint)count, entrySize);
         if (table == null)
            return null;

         for (int i = 0; i < count; i++)
         {
            DTMSideSlopeInputPoint point = InnerList[i] as DTMSideSlopeInputPoint;
            byte* entry = (byte*)table + i * entrySize + inputOffset;

            *(int*)(entry + 88) = 0;
            // Within each record, the start point comes first as three doubles, then the radial
            // and side slope options as ints, then the targets and the cut and fill slopes as
            // doubles.
            DPoint3d startPoint = point.StartPoint;
            *(double*)(entry + 0) = startPoint.X;
            *(double*)(entry + 8) = startPoint.Y;
            *(double*)(entry + 16) = startPoint.Z;
            *(int*)(entry + 24) = (int)point.RadialOption;
            *(int*)(entry + 28) = (int)point.SideSlopeOption;
            // When there is no surface, the handle slot at offset 32 is skipped and keeps the zero
            // from the allocation. The cut-fill handle at offset 84 is handled the same way.
            if (point.SlopeToDTM != null)
               *(int*)(entry + 32) = NativeMethods.GetDtmHandle(point.SlopeToDTM.BcDTM);
            *(double*)(entry + 40) = point.ToElevation;
            *(double*)(entry + 48) = point.ToDeltaElevation;
            *(double*)(entry + 56) = point.ToHorizontalDistance;
            *(double*)(entry + 64) = point.CutSlope;
            *(double*)(entry + 72) = point.FillSlope;
            *(int*)(entry + 80) = (int)point.CutFillSlopeOption;
            if (point.CutFillDTM != null)
               *(int*)(entry + 84) = NativeMethods.GetDtmHandle(point.CutFillDTM.BcDTM);
            *(int*)(entry + 92) = point.IsSlopeForced ? 1 : 0;
            *(double*)(entry + 96) = point.ForcedSlope;
            *(int*)(entry + 104) = 0;
            *(double*)(entry + 112) = 0d;
            *(int*)(entry + 120) = 0;
            *(int*)(entry + 124) = 0;
            *(double*)(entry + 128) = 0d;
            *(int*)(entry + 136) = 0;
            *(double*)(entry + 144) = 0d;
            *(int*)(entry + 152) = 0;
            *(double*)(entry + 160) = 0d;
            *(double*)(entry + 168) = 0d;
            *(int*)(entry + 176) = 0;
            *(double*)(entry + 184) = 0d;
            *(double*)(entry + 192) = 0d;
         }
         // The caller gets the pointer; the record count is InnerList.Count at the time of the
         // call.
         return table;
      }
   }
}
