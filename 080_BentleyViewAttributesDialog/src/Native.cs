// The host C API functions the module's C++ glue called in the host's native namespace.
using System.Runtime.InteropServices;

namespace Bentley.Ustn
{
    internal static class Native
    {
        [DllImport("ustation.dll", EntryPoint = "mdlView_isValidIndex", CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlView_isValidIndex(int viewIndex);
    }
}
