/*
 * Calls three Module1 registration routines in Startup and undoes them in Terminate, unregistering
 * the session monitor last; ForceRedraw does nothing.
 */
namespace Bentley.topoGRAPH.Core
{
    public class MDLAccessor
    {
        public static void Startup()
        {
            Module1.RegisterSessionMonitor();
            Module1.RegisterTransientView();
            Module1.RegisterViewMonitor();
        }

        public static void Terminate()
        {
            Module1.UnregisterTransientView();
            Module1.UnregisterViewMonitor();
            Module1.UnregisterSessionMonitor();
        }

        public static void ForceRedraw()
        {
        }
    }
}
