using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("017_Bentley.Tests")]

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// The host's C functions the licence timer calls.
    /// </summary>
    internal static class MicroStationDLLInterop
    {
        [DllImport("ustation.dll")]
        public static extern void mdlDialog_cmdNumberQueue(int atFront, int cmdNumber, System.IntPtr taskId, int fromKeyin);

        [DllImport("ustation.dll")]
        public static extern System.IntPtr mdlSystem_getCurrTaskID();
    }
}
