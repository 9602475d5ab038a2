// Stand-in for the host program: the native manager of the fonts held in .rsc resource files (stubs/native/ustation.c).
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct RscManager
    {
        /// <summary>The host's one font manager.</summary>
        [DllImport ("ustation.dll", EntryPoint = "rscManager_get")]
        public static extern RscManager* Get ();

        /// <summary>The font of that name (case ignored) in an open resource file; null when the file holds none.</summary>
        [DllImport ("ustation.dll", EntryPoint = "rscManager_findFont")]
        public static extern RscFont* FindFont (RscManager* mgr, uint fileHandle, string name);
    }
}
