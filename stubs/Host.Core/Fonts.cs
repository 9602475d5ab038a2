// Stand-in for the host program's COM-style object model: the fonts of the design file, by name: a font the host
// loaded of that name (ignoring case), else the host's own (resource) font of that name, as the stand-in's design
// files carry no font table of their own.
using System;
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class Fonts
    {
        /// <summary>The font of that kind and name (ignoring case); null when the host has none.</summary>
        public Font Find (MsdFontType type, string name, ModelReference model = null)
        {
            List<Bentley.Internal.MicroStation.MstnFont> fonts = new List<Bentley.Internal.MicroStation.MstnFont> ();
            Bentley.Internal.MicroStation.MstnFonts.GetFontList (fonts, IntPtr.Zero);
            Bentley.Internal.MicroStation.MstnFont font = fonts.Find (f => f.Type == type && string.Equals (f.GetName (), name, StringComparison.OrdinalIgnoreCase));
            if (null == font && MsdFontType.msdFontTypeMicroStation == type && !string.IsNullOrEmpty (name))
                font = this[name];
            return null == font ? null : new Font (font.GetName (), font.GetType ());
        }

        public Font this[object index]
        {
            get
            {
                List<Bentley.Internal.MicroStation.MstnFont> fonts = new List<Bentley.Internal.MicroStation.MstnFont> ();
                Bentley.Internal.MicroStation.MstnFonts.GetFontList (fonts, IntPtr.Zero);
                string name = index.ToString ();
                Bentley.Internal.MicroStation.MstnFont font = fonts.Find (f => string.Equals (f.GetName (), name, StringComparison.OrdinalIgnoreCase));
                return null == font ? new Font (name, Bentley.Internal.MicroStation.MstnFontType.Rsc) : new Font (font.GetName (), font.GetType ());
            }
        }
    }
}
