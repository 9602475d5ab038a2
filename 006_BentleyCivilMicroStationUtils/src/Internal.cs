using System.Runtime.InteropServices;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// The host program's C functions that the utilities call.
    /// </summary>
    internal static class Internal
    {
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlDependency_processAffected();
    }
}
