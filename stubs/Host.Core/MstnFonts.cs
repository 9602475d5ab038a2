// Stand-in for the host program: the fonts a design file may use (the font files the font manager loaded).
using System;
using System.Collections.Generic;
using System.IO;

namespace Bentley.Internal.MicroStation
{
    public static class MstnFonts
    {
        public static void GetFontList (List<MstnFont> fonts, IntPtr dgnFile)
        {
            foreach (string file in DgnFontManager.GetUsedFontFiles (null))
            {
                string extension = Path.GetExtension (file).ToLowerInvariant ();
                MstnFontType type = ".rsc" == extension ? MstnFontType.Rsc : ".shx" == extension ? MstnFontType.Shx : MstnFontType.TrueType;
                fonts.Add (new MstnFont (Path.GetFileNameWithoutExtension (file), type));
            }
        }
    }
}
