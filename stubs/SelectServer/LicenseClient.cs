// Stand-in for the licensing client library: no licence server is here, so every request is refused.
using System;
using System.Runtime.InteropServices;

namespace Bentley.SelectServer.Client
{
    public static class LicenseClient
    {
        public const int LICCLIENT_DURATION_Desktop = 1;

        public static void InitClientAttributesStruct (ref IntPtr attributes)
        {
            attributes = Marshal.AllocHGlobal (IntPtr.Size);
        }

        public static void FreeClientAttributesStruct (ref IntPtr attributes)
        {
            Marshal.FreeHGlobal (attributes);
            attributes = IntPtr.Zero;
        }

        /// <summary>Always refuses: there is no licence to grant.</summary>
        public static LicenseStatus StartDesktopLicense3 (int productId, string productVersion, int duration, string featureString, IntPtr attributes)
        {
            return LicenseStatus.ERROR;
        }

        public static int GetDaysUntilDisabled (int productId)
        {
            return 0;
        }
    }
}
