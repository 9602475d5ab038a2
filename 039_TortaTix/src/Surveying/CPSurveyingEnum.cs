/*
 * Builds lookup tables from equipment types and vertical angle origins to their display strings.
 * Each method adds one entry per enum member and then compares the count with Enum.GetValues,
 * throwing when they differ. Adding an enum member without a string therefore fails at the first
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TortaTix.Surveying
{
  public static class CPSurveyingEnum
  {
    public static Dictionary<EquipmentType, String> FillTypeOfEquipmentList()
    {
      Dictionary<EquipmentType, String> typeTxt = new Dictionary<EquipmentType, String>();
      typeTxt.Add(EquipmentType.TotalStation, CPSurveyingStringTable.TotalStation);
      typeTxt.Add(EquipmentType.Theodolite, CPSurveyingStringTable.Theodolite);
      typeTxt.Add(EquipmentType.DistanceMeter, CPSurveyingStringTable.DistanceMeter);
      typeTxt.Add(EquipmentType.GNSS, CPSurveyingStringTable.GNSS);
      typeTxt.Add(EquipmentType.Unknown, CPSurveyingStringTable.Unknown);
      typeTxt.Add(EquipmentType.ExternalEquipment, CPSurveyingStringTable.ExternalEquipment);
      // Six entries are added; if EquipmentType gains a seventh member, GetValues returns seven
      // values and the mismatch throws.
      if (System.Enum.GetValues(typeof(EquipmentType)).Length != (typeTxt.Count))
        throw new Exception("A string is missing in the dictionary");
      return typeTxt;
    }

    public static Dictionary<VerticalAngleOrigin, String> FillVerticalAngleOriginList()
    {
      Dictionary<VerticalAngleOrigin, String> zenNad = new Dictionary<VerticalAngleOrigin, String>();
      zenNad.Add(VerticalAngleOrigin.Zenithal, CPSurveyingStringTable.Zenithal);
      zenNad.Add(VerticalAngleOrigin.Nadiral, CPSurveyingStringTable.Nadiral);
      if (System.Enum.GetValues(typeof(VerticalAngleOrigin)).Length != (zenNad.Count))
        throw new Exception("A string is missing in the dictionary");
      return zenNad;
    }
  }
}
