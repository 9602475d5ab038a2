/*
 * Converts user-entered text into numbers for civil quantities (plain numbers, lengths, areas,
 * volumes, times, speeds, angles, directions, slopes, curve radii and stations) by handing each
 * string to a native formatting library through P/Invoke. Each value-returning method starts its
 * result at zero and passes it by reference to the matching native routine, along with the
 * caller's unit settings. Any nonzero native status becomes a FormatException. Only the
 * plain-number and linear methods first strip the current culture's digit-group separator. The
 * station methods return through ref parameters instead, and the by-name variant manages an
 * unmanaged buffer for the returned name.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
    public class Parser
    {
        /// <summary>
        /// Every import here uses Unicode marshalling, so string arguments reach native code as
        /// UTF-16, and Cdecl, so the caller clears the stack; each wrapper below treats a zero
        /// return as success and reads the value written through the first ref argument.
        /// </summary>
        [ DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToDouble(ref double dValue, string szString);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToLinear(ref double dValue, string szString, double dDefaultUnitsToMeters);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToArea(ref double dValue, string szString, double dDefaultUnitsToMeters);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToVolume(ref double dValue, string szString, double dDefaultUnitsToMeters);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToTime(ref double dValue, string szString, double dDefaultUnitsToSeconds);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToVelocity(ref double dValue, string szString, double dDefaultUnitsToMetersPerSecond);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToAngle(ref double dValue, string szString, int nBC_UNIT_ANGLE);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToDirection(ref double dValue, string szString, int nBC_UNIT_ANGLE, int bSouthAzimuth);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToDirection2(ref double dValue, string szString, int nBC_UNIT_ANGLE, int bSouthAzimuth, double azimuthAngle, bool azimuthDirectionClockwise);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToSlope(ref double dValue, string szString, int nBC_UNIT_SLOPE, double dTrackGauge);
        [DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToRadius(ref double dValue, string szString, double dDefaultUnitsToMeters, int nBC_UNIT_CURVERADIUS, double dUnitDegreeOfCurvature, int nBC_UNIT_ANGLE);
        [ DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToStationByName(ref double dValue, IntPtr pszName, string szString, double dDefaultUnitsToMeters);
        [ DllImportAttribute("bcivilformatting.3.0.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcParse_stringToStationByIndex(ref double dValue, ref int nIndex, string szString, double dDefaultUnitsToMeters);

        /// <summary>
        /// Group separators are stripped before parsing, so under a culture whose separator is a
        /// comma, "1,234.5" reaches the native parser as "1234.5"; any nonzero status becomes a
        /// FormatException with no message.
        /// </summary>
        public static double StringToDouble(string sString)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToDouble(ref retVal, RemoveThosandsSeparators(sString));
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToLinear(string sString, double dDefaultUnitsToMeters)
        {
            double retVal = 0;
            // An empty string returns zero without calling native code, so a blank length field
            // reads as 0 instead of failing; the other parsers have no such check and leave blank
            // input to the native routine.
            if (sString == string.Empty)
                return retVal;
            int intRetVal = bcParse_stringToLinear(ref retVal, RemoveThosandsSeparators(sString), dDefaultUnitsToMeters);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToArea(string sString, double dDefaultUnitsToMeters)
        {
            double retVal = 0;
            // Unlike the linear parser, area text is passed as typed, so any group separators
            // reach the native routine unchanged.
            int intRetVal = bcParse_stringToArea(ref retVal, sString, dDefaultUnitsToMeters);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToVolume(string sString, double dDefaultUnitsToMeters)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToVolume(ref retVal, sString, dDefaultUnitsToMeters);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }

        public static double StringToTime(string sString, double dDefaultUnitsToSeconds)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToTime(ref retVal, sString, dDefaultUnitsToSeconds);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToVelocity(string sString, double dDefaultUnitsToMetersPerSecond)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToVelocity(ref retVal, sString, dDefaultUnitsToMetersPerSecond);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToAngle(string sString, int nBC_UNIT_ANGLE)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToAngle(ref retVal, sString, nBC_UNIT_ANGLE);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static double StringToDirection(string sString, int nBC_UNIT_ANGLE, int nBC_UNIT_DIRMODE)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToDirection(ref retVal, sString, nBC_UNIT_ANGLE, nBC_UNIT_DIRMODE);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        /// <summary>
        /// Besides the angle unit and direction mode, the caller supplies a reference azimuth angle
        /// and whether azimuths run clockwise; the bool is marshalled with the default P/Invoke
        /// rule, as a 4-byte BOOL.
        /// </summary>
        public static double StringToDirection2(string sString, int nBC_UNIT_ANGLE, int nBC_UNIT_DIRMODE, double azimuthAngle, bool azimuthDirectionClockwise)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToDirection2(ref retVal, sString, nBC_UNIT_ANGLE, nBC_UNIT_DIRMODE, azimuthAngle, azimuthDirectionClockwise);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        /// <summary>
        /// The track gauge is forwarded with the slope unit code; this wrapper adds no checks on
        /// either value.
        /// </summary>
        public static double StringToSlope(string sString, int nBC_UNIT_SLOPE, double dTrackGauge)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToSlope(ref retVal, sString, nBC_UNIT_SLOPE, dTrackGauge);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        /// <summary>
        /// The length factor, curve-radius unit code, degree-of-curvature unit and angle unit are
        /// all forwarded together, leaving the choice among them to the native routine.
        /// </summary>
        public static double StringToRadius(string sString, double dDefaultUnitsToMeters, int nBC_UNIT_CURVERADIUS, double dUnitDegreeOfCurvature, int nBC_UNIT_ANGLE)
        {
            double retVal = 0;
            int intRetVal = bcParse_stringToRadius(ref retVal, sString, dDefaultUnitsToMeters, nBC_UNIT_CURVERADIUS, dUnitDegreeOfCurvature, nBC_UNIT_ANGLE);
            if (intRetVal != 0)
                throw new FormatException();
            return retVal;
        }
        public static void StringToStationByName(ref double dValue, ref string szName, string sString, double dDefaultUnitsToMeters)
        {
            // Allocates a space-padded 64-character UTF-16 buffer, plus terminator, in unmanaged
            // memory for the native routine to write the station name into; the name it returns
            // has to fit this buffer.
            IntPtr name = Marshal.StringToHGlobalUni("".PadRight(64));
            int intRetVal = bcParse_stringToStationByName(ref dValue, name, sString, dDefaultUnitsToMeters);
            // The name is read back only on success, so on failure szName keeps the value the
            // caller passed in.
            if (intRetVal == 0)
                szName = Marshal.PtrToStringUni(name);
            // The buffer is freed before the status is checked, so the FormatException path does
            // not leak it.
            Marshal.FreeHGlobal(name);
            if (intRetVal != 0)
                throw new FormatException();
        }
        public static void StringToStationByIndex(ref double dValue, ref int nIndex, string sString, double dDefaultUnitsToMeters)
        {
            // Both the station value and the index are in/out: the native routine receives the
            // caller's current values and writes its results back into the same variables.
            int intRetVal = bcParse_stringToStationByIndex(ref dValue, ref nIndex, sString, dDefaultUnitsToMeters);
            if (intRetVal != 0)
                throw new FormatException();
        }

        /// <summary>
        /// Returns the input unchanged when the current culture's group separator does not occur in
        /// it; otherwise removes every occurrence, so "12,345,678" becomes "12345678" under a
        /// comma-separator culture. The result depends on the thread's current culture at the
        /// moment of the call.
        /// </summary>
        private static string RemoveThosandsSeparators(string value)
        {
            if (value.Contains(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator))
            {
                return value.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, string.Empty);
            }
            return value;
        }
    } 
}
