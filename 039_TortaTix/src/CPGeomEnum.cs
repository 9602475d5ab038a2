/*
 * Builds lookup tables that pair each value of a geometry enum with its localized display text
 * from TortaTixStringTable. Every method creates a new dictionary on each call and adds one pair
 * per enum value. It then compares the dictionary's count with the number of values Enum.GetValues
 * reports, and throws if they differ. Callers therefore get either a complete table or an
 * exception, and the tables share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaTix
{
  /// <summary>Geometric enums with localized strings.</summary>
  public static class CPGeomEnum
  {
    /// <summary>Fill the list of circular parameter types.</summary>
    public static Dictionary<CircularPhiParameterType, string> FillCircularPhiParameterTypeList()
    {
      Dictionary<CircularPhiParameterType, string> dic = new Dictionary<CircularPhiParameterType, string>();
      // Add throws ArgumentException if a key is repeated, so a duplicated line fails here before
      // the count check runs.
      dic.Add(CircularPhiParameterType.Chord, TortaTixStringTable.Chord);
      dic.Add(CircularPhiParameterType.ExternalDistance, TortaTixStringTable.ExternalDistance);
      dic.Add(CircularPhiParameterType.Length, TortaTixStringTable.Length);
      dic.Add(CircularPhiParameterType.Radius, TortaTixStringTable.Radius);
      dic.Add(CircularPhiParameterType.Tangent, TortaTixStringTable.Tangent);
      // The Degree value is shown with the DegreeOfCurve text, so key names and string names need
      // not match.
      dic.Add(CircularPhiParameterType.Degree, TortaTixStringTable.DegreeOfCurve);
      // With six pairs added, this passes only when CircularPhiParameterType has six values; a
      // seventh enum value without a line here gives 7 != 6 and throws.
      if (Enum.GetValues(typeof(CircularPhiParameterType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>Fill the list of cirucular pivot parameter types.</summary>
    public static Dictionary<CircularPivParameterType, string> FillCircularPivParameterTypeList()
    {
      Dictionary<CircularPivParameterType, string> dic = new Dictionary<CircularPivParameterType, string>();
      // The Radius and Length texts repeat those of the phi list; values may repeat, only keys
      // must be unique.
      dic.Add(CircularPivParameterType.Radius, TortaTixStringTable.Radius);
      dic.Add(CircularPivParameterType.Length, TortaTixStringTable.Length);
      dic.Add(CircularPivParameterType.HorizontalLength, TortaTixStringTable.HorizontalLength);
      if (Enum.GetValues(typeof(CircularPivParameterType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>Fill the list of parabola parameter types.</summary>
    public static Dictionary<ParabolaParamType, string> FillParabolaParameterTypeList()
    {
      Dictionary<ParabolaParamType, string> dic = new Dictionary<ParabolaParamType, string>();
      dic.Add(ParabolaParamType.HorizontalLength, TortaTixStringTable.HorizontalLength);
      dic.Add(ParabolaParamType.Radius, TortaTixStringTable.Radius);
      dic.Add(ParabolaParamType.MaximumElevation, TortaTixStringTable.MaximumElevation);
      dic.Add(ParabolaParamType.MinimumElevation, TortaTixStringTable.MinimumElevation);
      // StationMaxMin and MandatoryPoint use differently named strings, MaxMinPoint and
      // ObliguedPoint.
      dic.Add(ParabolaParamType.StationMaxMin, TortaTixStringTable.MaxMinPoint);
      dic.Add(ParabolaParamType.MandatoryPoint, TortaTixStringTable.ObliguedPoint);
      dic.Add(ParabolaParamType.KValue, TortaTixStringTable.KValue);
      // Seven pairs were added, so ParabolaParamType must have exactly seven values.
      if (Enum.GetValues(typeof(ParabolaParamType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>Fill the list of arc sense.</summary>
    public static Dictionary<ArcSense, string> FillArcSenseList()
    {
      Dictionary<ArcSense, string> dic = new Dictionary<ArcSense, string>();
      dic.Add(ArcSense.Clockwise, TortaTixStringTable.Clockwise);
      dic.Add(ArcSense.CounterClockwise, TortaTixStringTable.CounterClockwise);
      if (Enum.GetValues(typeof(ArcSense)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }


    /// <summary>
    /// Clothoid direction types follow the same pattern: two pairs, so the enum must have exactly
    /// two values.
    /// </summary>
    public static Dictionary<ClothoidType, string> FillClothoidTypeList()
    {
      Dictionary<ClothoidType, string> dic = new Dictionary<ClothoidType, string>();
      dic.Add(ClothoidType.Incoming, TortaTixStringTable.Incoming);
      dic.Add(ClothoidType.Outgoing, TortaTixStringTable.Outgoing);
      if (Enum.GetValues(typeof(ClothoidType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>
    /// Right and Left clothoid senses; any enum value beyond these two makes the check below throw.
    /// </summary>
    public static Dictionary<ClothoidSense, string> FillClothoidSenseList()
    {
      Dictionary<ClothoidSense, string> dic = new Dictionary<ClothoidSense, string>();
      dic.Add(ClothoidSense.Right, TortaTixStringTable.Right);
      dic.Add(ClothoidSense.Left, TortaTixStringTable.Left);
      if (Enum.GetValues(typeof(ClothoidSense)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>
    /// Continuity types follow the same add-then-count rule, with two expected values.
    /// </summary>
    public static Dictionary<ContinuityType, string> FillContinuityTypeList()
    {
      Dictionary<ContinuityType, string> dic = new Dictionary<ContinuityType, string>();
      dic.Add(ContinuityType.OvalShape, TortaTixStringTable.OvalShaped);
      dic.Add(ContinuityType.Reverse, TortaTixStringTable.Reverse);
      if (Enum.GetValues(typeof(ContinuityType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
    /// <summary>
    /// Three pairs for line, multiline and polyline; any further PolylineType value makes the final
    /// check throw.
    /// </summary>
    public static Dictionary<PolylineType, string> FillPolylineTypeList()
    {
      Dictionary<PolylineType, string> dic = new Dictionary<PolylineType, string>();
      dic.Add(PolylineType.Line, TortaTixStringTable.Line);
      dic.Add(PolylineType.Multiline, TortaTixStringTable.Multiline);
      dic.Add(PolylineType.Polyline, TortaTixStringTable.Polyline);
      if (Enum.GetValues(typeof(PolylineType)).Length != dic.Count)
        throw new Exception("A string is missing in the dictionary");
      return dic;
    }
  }
}
