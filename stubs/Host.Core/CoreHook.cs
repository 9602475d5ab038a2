// Stand-in for the host program: the entry its native side calls managed code through. Here the hook hands the
// host's keyin dispatch out as a function pointer.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
    public static class CoreHook
    {
        [UnmanagedFunctionPointer (CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public delegate int KeyinDelegate ([MarshalAs (UnmanagedType.LPWStr)] string keyin);

        private static KeyinDelegate s_delegate;

        /// <summary>The function pointer of the dispatch delegate; created on the first call, or anew when asked.</summary>
        public static IntPtr get_InstanceDelegateAsFunctionPtr (bool createNew)
        {
            if (createNew || null == s_delegate)
                s_delegate = keyin => HostSession.ProcessKeyin (keyin) ? 1 : 0;
            return Marshal.GetFunctionPointerForDelegate (s_delegate);
        }
    }
}
