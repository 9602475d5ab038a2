using System.Drawing;
using System.Runtime.InteropServices;

namespace Bentley.Civil.UI.Controls
{
    /// <summary>
    /// Provides access to the icon settings of the host application.
    /// </summary>
    public class Mdl
    {
        [DllImport("ustation.dll", EntryPoint = "mdlWindow_getCommonIconSize", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlWindow_getCommonIconSize(ref int width, ref int height);

        [DllImport("ustation.dll", EntryPoint = "mdlWindow_useLargeIcons", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlWindow_useLargeIcons();

        /// <summary>
        /// Gets the common icon size of the host application.
        /// </summary>
        /// <returns>
        /// If error, default is 24x24.
        /// </returns>
        public static Size GetCommonIconSize()
        {
            // The defaults are set before the call so the values are defined even if the host
            // leaves them untouched.
            int width = 24;
            int height = 24;
            // The host reports success with zero; any other result discards whatever was written
            // and falls back to 24x24.
            if (0 == mdlWindow_getCommonIconSize(ref width, ref height))
                return new Size(width, height);
            return new Size(24, 24);
        }

        /// <summary>
        /// Gets whether the host application uses large icons.
        /// </summary>
        public static bool UseLargeIcons()
        {
            // Any non-zero result from the host counts as true.
            return 0 != mdlWindow_useLargeIcons();
        }
    }
}
