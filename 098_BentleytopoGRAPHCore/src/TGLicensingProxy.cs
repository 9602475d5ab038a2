/*
 * Reads licensing state once from process environment variables in the static constructor and
 * exposes it through static properties, only one of which can be set. The status variable selects
 * a LICENSE_STATUS value and, for some statuses, the day count. IsTgTrialExpired is derived from
 * that count alone, and TgLicenseStatus maps the enum back to its member name. EndFeature passes
 * an instance id straight to the native license client call and returns its result.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
    {
    /// <summary>
    /// Manage access with tg.Core native licensing interface.
    /// </summary>
    public partial class TGLicensingProxy
        {
        /// <summary>
        /// IsProjectLicense is true only when PRODUCT_ID_IN_USE parses to exactly this value.
        /// </summary>
        private const int ProjectProductID = 2296;

        /// <summary>
        /// Stays 0 when PRODUCT_ID_IN_USE is missing or not an integer.
        /// </summary>
        private static int ProductID = 0;

        private static LICENSE_STATUS _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Ok;
        /// <summary>
        /// Stays 0 unless the status is Trial, Offline or OK, so Expired, Crippled and unrecognised
        /// statuses all report IsTgTrialExpired as true.
        /// </summary>
        private static int _DaysUntilDisabled = 0;
        private static string _Hostname;
        private static bool _IsAcademicLicense;

        /// <summary>
        /// Runs once, before the first static member is used, so environment changes made later in
        /// the process are not seen.
        /// </summary>
        static TGLicensingProxy()
            {
            // Load product id in use.
            String ProductIDString = System.Environment.GetEnvironmentVariable("PRODUCT_ID_IN_USE");
            int i;

            if (ProductIDString != null && int.TryParse(ProductIDString, out i) == true)
                ProductID = i;

            String LicenseStatus = System.Environment.GetEnvironmentVariable("TG_LICENSE_STATUS");
            String DaysUntilExpiryString = System.Environment.GetEnvironmentVariable("DAYS_UNTIL_DISABLED");
            _Hostname = System.Environment.GetEnvironmentVariable("TG_HOSTANAME");

            // Status text is compared case-sensitively. A missing or unrecognised value, such as
            // "ok", falls through to LICENSE_STATUS_Error.
            if (LicenseStatus == "Trial")
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Trial;
                // Convert.ToInt32 turns a missing variable into 0, so a trial with no day count
                // reads as expired. A non-numeric value throws, and the type fails to initialise.
                _DaysUntilDisabled = Convert.ToInt32(DaysUntilExpiryString);
                }
            else if (LicenseStatus == "Offline")
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Offline;
                _DaysUntilDisabled = Convert.ToInt32(DaysUntilExpiryString);
                }
            else if (LicenseStatus == "Expired")
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Expired;
                }
            else if (LicenseStatus == "Crippled")
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Crippled;
                }
            else if (LicenseStatus == "OK")
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Ok;
                _DaysUntilDisabled = 255;  // really, forever
                }
            else
                {
                _TgLicenseStatus = LICENSE_STATUS.LICENSE_STATUS_Error;
                }

            String LicenseType = System.Environment.GetEnvironmentVariable("TG_LICENSE_TYPE");

            // Only the exact text "Academic" sets the flag.
            if (LicenseType == "Academic")
                _IsAcademicLicense = true;
            else
                _IsAcademicLicense = false;
            }

        public static bool IsProjectLicense
            {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
                {
                return ProductID == ProjectProductID;
                }
            }

        public static bool IsTgTrialExpired
            {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
                {
                // With 5 days left this is false; at 0 or below it is true. The setter on
                // DaysUntilDisabled can change the outcome after start-up.
                return _DaysUntilDisabled <= 0 ? true : false;
                }
            }

        public static string Hostname
            {
            get { return _Hostname; }
            }

        public static int DaysUntilDisabled
            {
            get { return _DaysUntilDisabled; }
            set { _DaysUntilDisabled = value; }
            }

        public static bool IsAcademicLicense
            {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get
                {
                return _IsAcademicLicense;
                }
            }

        public static string TgLicenseStatus
            {
            get
                {
                switch (_TgLicenseStatus)
                    {
                    case LICENSE_STATUS.LICENSE_STATUS_Error:
                        return "LICENSE_STATUS_Error";
                    case LICENSE_STATUS.LICENSE_STATUS_Offline:
                        return "LICENSE_STATUS_Offline";
                    case LICENSE_STATUS.LICENSE_STATUS_Crippled:
                        return "LICENSE_STATUS_Crippled";
                    case LICENSE_STATUS.LICENSE_STATUS_Trial:
                        return "LICENSE_STATUS_Trial";
                    case LICENSE_STATUS.LICENSE_STATUS_Expired:
                        return "LICENSE_STATUS_Expired";
                    // LICENSE_STATUS_Ok and any value not listed above both map to
                    // "LICENSE_STATUS_Ok".
                    default:
                        return "LICENSE_STATUS_Ok";
                    }
                }
            }

        /// <summary>
        /// Manually release locked license.
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        public static int EndFeature(int instanceId)
            {
            return LicenseClient_EndFeature(instanceId);
            }
        }
    }
