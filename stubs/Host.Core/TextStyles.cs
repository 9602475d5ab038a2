// Stand-in for the host program's COM-style object model: the text styles of the design file, in the order added.
using System;
using System.Collections;

namespace Bentley.Interop.MicroStationDGN
{
    public class TextStyles : IEnumerable
    {
        public int Count
        {
            get { return Bentley.Internal.MicroStation.TextStyle.GetAll (false).Count; }
        }

        public IEnumerator GetEnumerator ()
        {
            foreach (Bentley.Internal.MicroStation.TextStyle style in Bentley.Internal.MicroStation.TextStyle.GetAll (false))
                yield return new TextStyle (style);
        }

        /// <summary>The file's style at that place (from 1).</summary>
        public TextStyle this[int index]
        {
            get { return new TextStyle (Bentley.Internal.MicroStation.TextStyle.GetAll (false)[index - 1]); }
        }

        /// <summary>The style of that name (style names ignore case); null when there is none.</summary>
        public TextStyle Find (string name, object library)
        {
            foreach (Bentley.Internal.MicroStation.TextStyle style in Bentley.Internal.MicroStation.TextStyle.GetAll (false))
            {
                if (string.Equals (style.Name, name, StringComparison.OrdinalIgnoreCase))
                    return new TextStyle (style);
            }
            return null;
        }

        /// <summary>Adds a style of that name with the settings (font) of another.</summary>
        public TextStyle Add (TextStyle settings, string name)
        {
            Bentley.Internal.MicroStation.TextStyle style = new Bentley.Internal.MicroStation.TextStyle (name);
            style.FontName = null == settings ? null : settings.Style.FontName;
            style.Add ();
            return new TextStyle (style);
        }
    }
}
