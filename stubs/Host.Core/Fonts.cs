// Stand-in for the host program's COM-style object model: the fonts of the design file, by name: a font the host
// loaded of that name (ignoring case), else the host's own (resource) font of that name, as the stand-in's design
// files carry no font table of their own.
using System;
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class Fonts
    {
        public Bentley.Internal.MicroStation.MstnFont this[object index]
        {
            get
            {
                List<Bentley.Internal.MicroStation.MstnFont> fonts = new List<Bentley.Internal.MicroStation.MstnFont> ();
                Bentley.Internal.MicroStation.MstnFonts.GetFontList (fonts, IntPtr.Zero);
                string name = index.ToString ();
                return fonts.Find (f => string.Equals (f.GetName (), name, StringComparison.OrdinalIgnoreCase)) ?? new Bentley.Internal.MicroStation.MstnFont (name, Bentley.Internal.MicroStation.MstnFontType.Rsc);
            }
        }
    }
}
