using System;

using System.Resources;
using System.Reflection;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Shared infrastructure for loading localized resources.  Delegates down to LocalizableStrings.resx
    /// </summary>
    public sealed class PrintFoundationResources
    {
        /// <summary>
        /// Property-pane priority of a CAD definition's paper properties, below the print definition's own (300480-300505).
        /// </summary>
        public const int BrowsablePriorityPaperDefinition = 300000;

        private static ResourceManager s_localizableStringsRscManager = null;

        private static ResourceManager s_printerConfigurationTextRscManager = null;

        /// <summary>
        /// Get the localized string. Returns a marked-up key if the resource is not found.
        /// </summary>
        /// <param name="key">resource key</param>
        /// <returns>the localizable resource string</returns>
        public static string GetLocalizedString(string key)
        {
            return GetLocalizedString(key, true);
        }

        /// <summary>
        /// Get the localized string and replace key if not found
        /// </summary>
        /// <param name="key">resource key</param>
        /// <param name="useDefaultIfNotFound">use default string in place of key</param>
        /// <returns>the localized resource string</returns>
        public static string GetLocalizedString(string key, bool useDefaultIfNotFound)
        {
            if (key == null)
                return null;

            string gxValue = null;

            // provide some isolation by catching any problems loading the resource dll
            try
            {
                // The manager is created lazily on first use and then reused; a failed load leaves
                // it null so the next call retries.
                if (s_localizableStringsRscManager == null)
                {
                    s_localizableStringsRscManager = new ResourceManager("Bentley.MicroStation.Print.LocalizableStrings", Assembly.GetExecutingAssembly());
                }

                if (s_localizableStringsRscManager != null)
                {
                    gxValue = s_localizableStringsRscManager.GetString(key);
                }
            }
            catch
            {
                gxValue = null;
            }

            // A missing key becomes "XX-key-XX" so untranslated text is visible in the UI rather
            // than blank.
            if (gxValue == null && useDefaultIfNotFound)
            {
                gxValue = string.Format("XX-{0}-XX", key);
            }
            return gxValue;
        }

        /// <summary>
        /// Get the localized Printer Configuration help string
        /// </summary>
        /// <param name="key">key to the object</param>
        /// <returns></returns>
        public static string GetPrinterConfigurationText(string key)
        {
            if (key == null)
                return null;

            string gxValue = null;

            // provide some isolation by catching any problems loading the resource dll
            try
            {
                if (s_printerConfigurationTextRscManager == null)
                {
                    s_printerConfigurationTextRscManager = new ResourceManager("Bentley.MicroStation.Print.PrinterConfigurationText", Assembly.GetExecutingAssembly());
                }

                if (s_printerConfigurationTextRscManager != null)
                {
                    gxValue = s_printerConfigurationTextRscManager.GetString(key);
                }
            }
            catch
            {
                gxValue = null;
            }

            // remove line wrap, add in proper return types, trim
            if (gxValue != null)
            {
                gxValue = gxValue.Replace("\r\n", " ");
                gxValue = gxValue.Replace("\n", " ");
                gxValue = gxValue.Replace("\\n ", "\n");
                gxValue = gxValue.Replace("\\n", "\n");
                gxValue = gxValue.TrimStart();
                gxValue = gxValue.TrimEnd();
            }

            return gxValue;
        }

        /// <summary>
        /// Formats the localizable string with the supplied parameters
        /// </summary>
        /// <param name="key"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static string FormatString(string key, params object[] args)
        {
            return String.Format(GetLocalizedString(key), args);
        }

        /// <summary>
        /// Gets a field display label
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetDisplayLabel(string key)
        {
            // Passes false, so a missing label gives null rather than a marked-up key.
            return GetLocalizedString("Display" + key, false);
        }

        public static string GetSymbolDescription(string set, string symbolName)
        {
            return GetLocalizedString(set + "SymDesc" + symbolName, false);
        }
    }
}
