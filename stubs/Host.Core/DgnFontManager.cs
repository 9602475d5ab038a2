// Stand-in for the host program: its font manager. The host loads the font files in the folders MS_FONTPATH lists
// (separated by ';'); the stand-in's design files carry no font table of their own, so each loaded font file is one
// a file may use.
using System;
using System.Collections.Generic;
using System.IO;

namespace Bentley.Internal.MicroStation
{
    public static class DgnFontManager
    {
        private static readonly string[] s_fontExtensions = { ".rsc", ".shx", ".ttf" };

        /// <summary>The full names of the font files the host has loaded for the design file, in folder order.</summary>
        public static IList<string> GetUsedFontFiles (string dgnFileName)
        {
            List<string> files = new List<string> ();
            string fontPath = Interop.MdlConfigVar.GetExpandedConfigVar ("MS_FONTPATH");
            if (string.IsNullOrEmpty (fontPath))
                return files;
            foreach (string entry in fontPath.Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string folder = entry.Trim ();
                if (!Directory.Exists (folder))
                    continue;
                string[] names = Directory.GetFiles (folder);
                Array.Sort (names, StringComparer.OrdinalIgnoreCase);
                foreach (string name in names)
                {
                    if (Array.IndexOf (s_fontExtensions, Path.GetExtension (name).ToLowerInvariant ()) >= 0)
                        files.Add (Path.GetFullPath (name));
                }
            }
            return files;
        }
    }
}
