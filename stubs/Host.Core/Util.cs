// Stand-in for the host program: its utility object, through which view monitors of a design file are added to and
// dropped from the host's view manager (stubs/native/ustation.c).
using System.Runtime.InteropServices;

namespace Bentley.Ustn
{
    public class Util
    {
        private static readonly Util s_instance = new Util ();

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int viewManager_addViewMonitor (System.IntPtr viewManager, IViewMonitor* monitor);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int viewManager_dropViewMonitor (System.IntPtr viewManager, IViewMonitor* monitor);

        public static Util Instance
        {
            get { return s_instance; }
        }

        public unsafe void AddViewMonitor (Bentley.DgnFile* dgnFile, IViewMonitor* monitor)
        {
            viewManager_addViewMonitor (System.IntPtr.Zero, monitor);
        }

        public unsafe void DropViewMonitor (Bentley.DgnFile* dgnFile, IViewMonitor* monitor)
        {
            viewManager_dropViewMonitor (System.IntPtr.Zero, monitor);
        }
    }
}
