// Stand-in for the host program: a named text style of the open design file.
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class TextStyle
    {
        private static readonly List<TextStyle> s_styles = new List<TextStyle> ();
        private static TextStyle s_active;

        public TextStyle (string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>The name of the style's font; null: none set.</summary>
        public string FontName { get; set; }

        /// <summary>The text size the style gives, in master units.</summary>
        public double Height { get; set; } = 1;

        public double Width { get; set; } = 1;

        /// <summary>Changes are written to the file at once; the stand-in's styles live in the file already.</summary>
        public bool AutoCommitChanges { get; set; }

        /// <summary>The native design file (DgnFile*) of the style: the active model's.</summary>
        public System.IntPtr DgnFile
        {
            get { return ModelReference.Active.MSDgnFileIntPtr; }
        }

        /// <summary>Adds the style to the design file.</summary>
        public void Add ()
        {
            s_styles.Add (this);
        }

        /// <summary>The styles of the design file.</summary>
        public static List<TextStyle> GetAll (bool includeLibraries)
        {
            return new List<TextStyle> (s_styles);
        }

        /// <summary>The active text settings as a style: the active style, else an unnamed one.</summary>
        public static TextStyle ActiveSetting ()
        {
            return s_active ?? new TextStyle ("");
        }

        public static void SetActive (TextStyle style)
        {
            s_active = style;
        }
    }
}
