// Stand-in for the host program: a text style of the design file (native block), and the file's table of them.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct DgnTextStyle
    {
        /// <summary>Character height and width, in master units; 0 takes the default.</summary>
        public double Height;
        public double Width;

        private static readonly Dictionary<string, DgnTextStyle> s_fileStyles = new Dictionary<string, DgnTextStyle> (System.StringComparer.OrdinalIgnoreCase);

        /// <summary>Adds (or replaces) a text style of the active design file.</summary>
        public static void Add (string name, double height, double width)
        {
            lock (s_fileStyles)
                s_fileStyles[name] = new DgnTextStyle { Height = height, Width = width };
        }

        /// <summary>A native copy of the file's style of that name; null when the file has none.</summary>
        internal static DgnTextStyle* FromName (string name)
        {
            DgnTextStyle style;
            lock (s_fileStyles)
                if (null == name || !s_fileStyles.TryGetValue (name, out style))
                    return null;
            DgnTextStyle* copy = (DgnTextStyle*) Marshal.AllocHGlobal (sizeof (DgnTextStyle));
            *copy = style;
            return copy;
        }

        /// <summary>Frees the style holder block itself (after NativeStyle.Destroy).</summary>
        public static void Delete (NativeStyle* style)
        {
            if (null != style)
                Marshal.FreeHGlobal ((System.IntPtr) style);
        }
    }
}
