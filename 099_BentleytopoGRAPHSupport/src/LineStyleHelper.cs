/*
 * Copies every line style of a DesignFile into a new array, presizing the list from the
 * collection's Count.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.topoGRAPH.Support
{
	public static class LineStyleHelper
    {
      public static LineStyle[] GetLineStyles(DesignFile designFile)
        {
        var result = new List<LineStyle>(designFile.LineStyles.Count);
        foreach (LineStyle lineStyle in designFile.LineStyles)
            {
            result.Add(lineStyle);
            }
        return result.ToArray();
        }
    }
}
