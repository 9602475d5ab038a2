/*
 * Converts printer driver values between the Driver property of a printer configuration instance,
 * the PrinterDriver enum, localized long names, and comment text keyed by the enum's integer
 * value.
 */
using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.Print
    {
    public  sealed partial class PrinterConfigurationUtil
        {
        public static PrinterDriver GetDriverFromInstance (IECInstance prnCfgInstance)
            {
            IECPropertyValue propValue= prnCfgInstance.GetPropertyValue ("Driver");
            // A missing or null Driver property gives Unknown.
            if ((null != propValue) && (!propValue.IsNull))
                {
                return GetDriverEnumFromString (propValue.StringValue);
                }

            return PrinterDriver.Unknown;
            }

        public static string GetDriverLongNameFromEnum (PrinterDriver driver)
            {
            switch (driver)
                {
                case PrinterDriver.CALS:
                    return PrintFoundation.GetLocalizedString ("DriverLongCALS");

                case PrinterDriver.DPR:
                    return PrintFoundation.GetLocalizedString ("DriverLongDPR");

                case PrinterDriver.HPGL2:
                    return PrintFoundation.GetLocalizedString ("DriverLongHPGL2");

                case PrinterDriver.HPGL:
                    // HPGL maps to the HPGLRTL long-name key, not to an HPGL key.
                    return PrintFoundation.GetLocalizedString ("DriverLongHPGLRTL");

                case PrinterDriver.LORIP:
                    return PrintFoundation.GetLocalizedString ("DriverLongLORIP");

                case PrinterDriver.PDF:
                    return PrintFoundation.GetLocalizedString ("DriverLongPDF");

                case PrinterDriver.PostScript:
                    return PrintFoundation.GetLocalizedString ("DriverLongPSCRIPT");

                case PrinterDriver.SystemPrinter:
                    return PrintFoundation.GetLocalizedString ("DriverLongSYSPRINTER");

                case PrinterDriver.TIFF:
                    return PrintFoundation.GetLocalizedString ("DriverLongTIFF");

                default:
                // Values without a case of their own fall through to the Unknown text.
                case PrinterDriver.Unknown:
                    return PrintFoundation.GetLocalizedString ("DriverLongUnknown");
                }
            }


        /// <summary>
        /// The driver whose enum name matches the string, ignoring case; an empty or unknown name gives Unknown.
        /// </summary>
        public static PrinterDriver GetDriverEnumFromString (string driverString)
            {
            // The trimmed string must equal an enum name, ignoring case; for example, " pdf "
            // matches PDF, and a numeric string such as "3" matches no name and gives Unknown.
            if (String.IsNullOrEmpty (driverString) || !Enum.IsDefined (typeof (PrinterDriver), driverString.Trim ()) &&
                Array.FindIndex (Enum.GetNames (typeof (PrinterDriver)), n => 0 == String.Compare (n, driverString.Trim (), true)) < 0)
                return PrinterDriver.Unknown;

            return (PrinterDriver) Enum.Parse (typeof (PrinterDriver), driverString.Trim (), true);
            }

        public static string GetDriverCommentsFromEnum (PrinterDriver driver)
            {
            // The key is built from the enum's integer value: a driver whose value is 3 looks up
            // "DriverComments3", and missing text gives an empty string.
            string strRes=PrintFoundation.GetPrinterConfigurationText (String.Format("DriverComments{0}",(int)driver));
            return strRes!=null?strRes:String.Empty;
            }
        }   // class PrinterConfigurationUtil
    }  // namespace Bentley.MicroStation.Print
