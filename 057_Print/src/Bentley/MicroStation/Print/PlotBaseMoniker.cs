/*
 * Wraps an MSBaseMoniker and decides which display name to show for it. When the native
 * PrintFoundation library reports that names are forced, the name is derived natively from the
 * moniker string. If names are not forced, or that native lookup yields nothing, the wrapped
 * moniker's own display name is used. The moniker string itself is passed through unchanged. Both
 * native entry points are Cdecl calls into Bentley.MicroStation.PrintFoundation.dll.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Wrapper class around Bentley.Internal.MicroStation.MSBaseMoniker that provides the plot presentation logic
    /// </summary>
    public sealed class PlotBaseMoniker
    {
        /// <summary>
        /// The wrapped moniker set by the constructor. Every instance method reads it, so it must
        /// not be null.
        /// </summary>
        private MSBaseMoniker m_baseMoniker;

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "PlotBaseMoniker_ForceNames", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        static extern bool PlotBaseMoniker_ForceNames();
 
        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "PlotBaseMoniker_GetDisplayNameFromMonikerString", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        static extern void PlotBaseMoniker_GetDisplayNameFromMonikerString(
            string monikerString,
            StringBuilder displayName,
            int numChars);

        #region Contructors

        public PlotBaseMoniker(MSBaseMoniker baseMoniker)
        {
            m_baseMoniker = baseMoniker;
        }

        #endregion Contructors

        #region IPlotBaseMoniker Members

        /// <summary>
        /// ForceNames is asked on every call rather than cached, so a change in the native setting
        /// takes effect on the next call. A null or empty native name falls back to the wrapped
        /// moniker's own display name.
        /// </summary>
        public string GetDisplayName()
        {
            if (!ForceNames())
                return m_baseMoniker.GetDisplayName();

            string displayName = PlotBaseMoniker.GetDisplayNameFromMonikerString(m_baseMoniker.GetMonikerString());

            if (String.IsNullOrEmpty(displayName))
                return m_baseMoniker.GetDisplayName();

            return displayName;
        }

        public string GetMonikerString()
        {
            return m_baseMoniker.GetMonikerString();
        }

        #endregion IPlotBaseMoniker Members


        #region Static Methods

        public static bool ForceNames()
        {
            return PlotBaseMoniker_ForceNames();
        }
 
        public static string GetDisplayNameFromMonikerString(string monikerString)
        {
            // The buffer's capacity, 512, is passed as numChars so the native side knows how many
            // characters it may write into the builder.
            StringBuilder sb = new StringBuilder(512);
            PlotBaseMoniker_GetDisplayNameFromMonikerString(monikerString, sb, sb.Capacity);
            return sb.ToString();
        }

        #endregion Static Methods

    }
}
