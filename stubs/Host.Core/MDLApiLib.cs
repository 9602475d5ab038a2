// Stand-in for the host program's C API as managed code calls it directly: dialog and window focus. The stand-in has
// no tool settings window.
namespace Bentley.Internal.MicroStation.Interop
{
    public static unsafe class MDLApiLib
    {
        /// <summary>The tool settings window; null, as the stand-in has none.</summary>
        public static void* mdlDialog_getToolSettings ()
        {
            return null;
        }

        /// <summary>Gives the window the input focus; nonzero when there is no window.</summary>
        public static int mdlWindow_setInputFocus (void* window, int setFocus, int reserved)
        {
            return null == window ? 32768 : 0;
        }
    }
}
