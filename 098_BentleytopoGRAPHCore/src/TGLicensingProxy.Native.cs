using System;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
    {
    /// <summary>
    /// The calls into the host's native licensing client: feature usage is tracked by the feature's GUID.
    /// </summary>
    public partial class TGLicensingProxy
        {
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int LicenseClient_MarkFeature(ref Guid featureId);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int LicenseClient_StartFeature(ref Guid featureId, out int instanceId);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int LicenseClient_EndFeature(int instanceId);

        /// <summary>
        /// Records one use of a feature; returns the client's status (0 when it was recorded).
        /// </summary>
        public static int MarkFeature(Guid featureId)
            {
            return LicenseClient_MarkFeature(ref featureId);
            }

        /// <summary>
        /// Starts tracking a feature that stays in use until EndFeature is called with the instance id given back.
        /// </summary>
        public static int StartFeature(Guid featureId, out int instanceId)
            {
            return LicenseClient_StartFeature(ref featureId, out instanceId);
            }
        }
    }
