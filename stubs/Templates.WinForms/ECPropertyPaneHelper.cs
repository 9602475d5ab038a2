// Stand-in for the host program's template library: readies the property pane before a dialog shows one; the
// stand-in's pane needs no preparation beyond its first use.
namespace Bentley.MicroStation.Templates
{
    public static class ECPropertyPaneHelper
    {
        private static bool s_initialized;

        public static bool IsInitialized
        {
            get { return s_initialized; }
        }

        public static void FastInit ()
        {
            s_initialized = true;
        }
    }
}
