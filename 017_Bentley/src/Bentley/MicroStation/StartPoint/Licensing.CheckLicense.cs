using System;
using Bentley.SelectServer.Client;

namespace Bentley.MicroStation.StartPoint
{
    partial class Licensing
    {
        // The licence of the document library add-in, asked of the licensing client.
        const int StartPointProductId = 1000;
        const string StartPointProductVersion = "08.11";

        /// <summary>
        /// Start point licence check out for the session: true only when the licensing client grants the licence.
        /// A refusal is logged with its status text.
        /// </summary>
        public static bool CheckLicense(Bentley.ECSystem.Session.ECSession session)
        {
            IntPtr attributes = IntPtr.Zero;
            LicenseClient.InitClientAttributesStruct(ref attributes);
            try
            {
                LicenseStatus status = LicenseClient.StartDesktopLicense3(StartPointProductId, StartPointProductVersion,
                    LicenseClient.LICCLIENT_DURATION_Desktop, null, attributes);
                if (LicenseStatus.ON == status)
                    return true;
                Log.Error("CheckLicense: " + licStatusToString(-1) + " (" + status + ")");
                return false;
            }
            finally
            {
                LicenseClient.FreeClientAttributesStruct(ref attributes);
            }
        }
    }
}
