/*
 * Lists, looks up and creates text styles in a DesignFile. Name lookups ignore case and ID lookups
 * compare exactly, and both return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using static Bentley.MicroStation.InteropServices.Utilities;

namespace Bentley.topoGRAPH.Support
{
  public static class TextStyleHelper
    {
      public static TextStyle[] GetTextStyles(DesignFile designFile)
        {
        var result = new List<TextStyle>(designFile.TextStyles.Count);
        foreach (TextStyle style in designFile.TextStyles)
            {
            result.Add(style);
            }
        return result.ToArray();
        }
      public static TextStyle GetTextStyle(DesignFile designFile, string name)
        {
        foreach (TextStyle style in designFile.TextStyles)
            {
            if (String.Compare(style.Name, name, true) == 0)
                {
                return style;
                }
            }
        return null;
        }
      public static TextStyle GetTextStyle(DesignFile designFile, int id)
        {
        foreach (TextStyle style in designFile.TextStyles)
            {
            if (style.ID == id)
                {
                return style;
                }
            }
        return null;
        }

    public static TextStyle Add(DesignFile designFile, string textStyleName)
        {
        // An existing style with this name is returned untouched, and only a newly created style
        // gets the font change below.
        TextStyle result = designFile.TextStyles.Find(textStyleName, null);
        if (result == null)
            {
            // The new style is built from the active settings' text style, then fetched again by
            // name to get the stored instance.
            designFile.TextStyles.Add(ComApp.ActiveSettings.TextStyle, textStyleName);
            result = designFile.TextStyles.Find(textStyleName, null);
            // The font comes from the active design file's font table, not from designFile.
            result.Font = ComApp.ActiveDesignFile.Fonts["INTL_ENGINEERING"];
            }
        return result;
        }
	}
}
