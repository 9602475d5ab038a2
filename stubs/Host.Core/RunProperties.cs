// Stand-in for the host program: the run properties (character size, master units) of text, a native block.
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct RunProperties
    {
        public double Height;
        public double Width;

        /// <summary>The style's sizes, each unset (0) one taken from the settings.</summary>
        public static RunProperties* FromDgnTextStyle (DgnTextStyle* style, RunPropertiesSettings settings)
        {
            RunProperties* properties = (RunProperties*) Marshal.AllocHGlobal (sizeof (RunProperties));
            properties->Height = null != style && style->Height > 0.0 ? style->Height : settings.Height;
            properties->Width = null != style && style->Width > 0.0 ? style->Width : settings.Width;
            return properties;
        }

        public static void Delete (RunProperties* properties)
        {
            if (null != properties)
                Marshal.FreeHGlobal ((System.IntPtr) properties);
        }
    }
}
