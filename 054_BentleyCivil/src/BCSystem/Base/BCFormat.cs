/*
 * Wraps a native formatting library so managed code can turn slopes, plain numbers, angles,
 * directions and stations into text, and parse angles, directions and stations back into doubles.
 * Most formatting wrappers convert string inputs with Base.StringToByteArray, hand the native call
 * a fresh 256-byte output array, decode it with Base.ByteArrayToString, and return the native
 * status code unchanged. Parsing wrappers go the other way: they encode the text and let the
 * native function fill an out double. FormatByNameStation and ParseByNameStation are plain managed
 * code with no native call. The class keeps no state of its own; the locale toggles only forward
 * to the library.
 */
using System;
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
    public class BCFormat
    {
        /// <summary>
        /// Every import below binds to this library. If the loader cannot find it, the first call
        /// to any import throws DllNotFoundException.
        /// </summary>
        private const string FORMATTINGDLL = "bcivilformatting.3.0.dll";

        /// <summary>
        /// Size in bytes of every output array given to the native formatters, and of the character
        /// count padded into SlopeToString's buffer.
        /// </summary>
        private const int MAXLINELENGTH = 256;

        /// <summary>
        /// The EntryPoint names the exported symbol explicitly. Unlike the other imports, this one
        /// takes a raw unmanaged pointer, so its caller must allocate and free the memory.
        /// </summary>
        [DllImport(FORMATTINGDLL, EntryPoint = "bcFormat_slopeToString", CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcFormat_slopeToString(IntPtr pszString, double dValue, int nBC_SLOPE_FORMAT, int nPrecision);

        /// <summary>
        /// Byte arrays are blittable, so the marshaler pins them for the call. Text the native side
        /// writes into the first array lands directly in the managed array the wrapper later
        /// decodes.
        /// </summary>
        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_doubleWithPrefixSuffix(Byte[] returnStringP, Byte[] prefixP, Byte[] suffixP, int decimalPlaces, ref Double number);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_doubleByDecimalDigits(Byte[] returnStringP, ref Double number, int decimalPlaces);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_doubleByDecimalDigitsNoTrunc(Byte[] returnStringP, ref Double number, int decimalPlaces);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_doubleBySignificantDigits(Byte[] returnStringP, ref Double number, int significantDigits);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedAngle
                    (Byte[] formattedAngle, ref Double angleInRadian, int angleFormat, int decimalDigits,
                    Byte[] degreeDelimiter, Byte[] minuteDelimiter, Byte[] secondDelimiter);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedAngleExt
                    (Byte[] formattedAngle, ref Double angleInRadian, int angleFormat, int decimalDigits, int options,
                    Byte[] degreeDelimiter, Byte[] minuteDelimiter, Byte[] secondDelimiter, Byte[] gradeDelimiter);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_doubleAngleToFormattedAngle
                    (Byte[] formattedAngle, ref Double angleInRadian, int angleFormat, int decimalDigits,
                    Byte[] degreeDelimiter, Byte[] minuteDelimiter, Byte[] secondDelimiter);

        /// <summary>
        /// The parsing imports take text in and return the angle through an out double, so they
        /// need no output buffer.
        /// </summary>
        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getDoubleAngle
                    (out Double angleInRadian, Byte[] formattedAngleP);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getDoubleAngleExt
                    (out Double angleInRadian, int angleUnit, Byte[] formattedAngleP);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedDirection
                    (Byte[] formattedDirectionP, ref Double angleInRadian, int angleFormat, int directionFormat, int decimalDigits,
                    Byte[] degreeDelimiter, Byte[] minuteDelimiter, Byte[] secondDelimiter);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getDoubleDirection
                    (out Double angleInRadian, Byte[] formattedDirectionP);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getDoubleDirectionExt
                    (out Double angleInRadian, int directionFormat, int angleUnit, Byte[] formattedDirectionP);

        /// <summary>
        /// Returns both the numeric station and a region number parsed from one formatted string.
        /// </summary>
        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getDoubleStationRegion(
            out double station,
            out int region,
            Byte[] formattedStation);

        /// <summary>
        /// Despite its managed name, this binds to the exported __bcFormat_getFormattedStationEx.
        /// The final allowNegativeStations flag is not exposed; GetFormattedStation fixes it.
        /// </summary>
        [DllImport(FORMATTINGDLL, EntryPoint = "__bcFormat_getFormattedStationEx", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedStation(
                    Byte[] formattedStationP,
                    ref Double station,
                    int decimalDigits,
                    int stationFormat,
                    int addPlusAhead,
                    int allowNegativeStations);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedStationExt(
                    Byte[] formattedStationP,
                    ref Double station,
                    int decimalDigits,
                    int stationFormat,
                    int aheadTruncation, int addPlusAhead);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcFormat_getFormattedStationRegion(
                    Byte[] formattedStationP,
                    ref Double station,
                    int region,
                    int decimalDigits,
                    int stationFormat);

        /// <summary>
        /// The quadrant formatters fill three separate text outputs. Only this variant also returns
        /// a quadrant number alongside the cardinal value.
        /// </summary>
        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __format_quadrantNumber(
            Byte[] level1StringP, Byte[] level2StringP, Byte[] level3StringP,
            out int quadrantP, out int cardinalP, ref double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __format_quadrantNumberConventional(
            Byte[] level1StringP, Byte[] level2StringP, Byte[] level3StringP,
            out int cardinalP, ref double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __format_quadrantNumberAzimuth(
            Byte[] level1StringP, Byte[] level2StringP, Byte[] level3StringP,
            out int cardinalP, ref double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __format_quadrantNumberBearing(
            Byte[] level1StringP, Byte[] level2StringP, Byte[] level3StringP,
            out int cardinalP, ref double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus);

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int __format_getAngleStrings(
            Byte[] level1StringP, Byte[] level2StringP, Byte[] level3StringP,
             ref double angle, int angleFormat, int directionFormat,
            int decimalDigits, int truncation, int leadingZeros, int zeroTo2pi, int addPlus);

        /// <summary>
        /// The two locale imports take no arguments and return nothing. Any effect exists only
        /// inside the native library.
        /// </summary>
        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcFormat_HonorMachineLocale();

        [DllImport(FORMATTINGDLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcFormat_RestoreDefaultLocale();

        /// <summary>
        /// Formats a slope through the pointer-based import, managing the unmanaged buffer by hand.
        /// </summary>
        public static string SlopeToString(double dValue, int nBC_SLOPE_FORMAT, int nPrecision)
        {
            // The buffer holds 256 UTF-16 spaces plus a terminating null, so the native code gets
            // writable memory of that length.
            IntPtr strStop = Marshal.StringToHGlobalUni("".PadRight(256));
            // The native status is discarded; the buffer is read whatever the call reports.
            bcFormat_slopeToString(strStop, dValue, nBC_SLOPE_FORMAT, nPrecision);
            // PtrToStringUni copies characters up to the first null. If the native side wrote
            // nothing, the result is the 256 padding spaces.
            string strReturnValue = Marshal.PtrToStringUni(strStop);
            // The returned string is an independent managed copy, so the unmanaged block can be
            // released before returning.
            Marshal.FreeHGlobal(strStop);
            return strReturnValue;
        }

        /// <summary>
        /// Formats number with decimalPlaces decimals between the given prefix and suffix,
        /// returning the native status as is.
        /// </summary>
        public static int DoubleWithPrefixSuffix(out String returnStringP, String prefixP, String suffixP, int decimalPlaces, Double number)
        {
            int status;
            // A new array starts zero-filled, so no text from an earlier call can leak into the
            // result.
            Byte[] returnStringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] prefixP_Byte = Base.StringToByteArray(prefixP);
            Byte[] suffixP_Byte = Base.StringToByteArray(suffixP);

            // number is the wrapper's own by-value parameter. Passing it by ref exposes only this
            // copy, so the caller's variable never changes.
            status = __bcFormat_doubleWithPrefixSuffix(returnStringP_Byte, prefixP_Byte, suffixP_Byte, decimalPlaces, ref number);

            returnStringP = Base.ByteArrayToString(returnStringP_Byte);
            return status;
        }

        /// <summary>
        /// Same buffer round trip as DoubleWithPrefixSuffix, without prefix or suffix.
        /// </summary>
        public static int DoubleByDecimalDigits(out String returnStringP, Double number, int decimalPlaces)
        {
            int status;
            Byte[] returnStringP_Byte = new Byte[MAXLINELENGTH];

            status = __bcFormat_doubleByDecimalDigits(returnStringP_Byte, ref number, decimalPlaces);

            returnStringP = Base.ByteArrayToString(returnStringP_Byte);
            return status;
        }

        /// <summary>
        /// Identical wrapper shape, bound to the NoTrunc native variant.
        /// </summary>
        public static int DoubleByDecimalDigitsNoTrunc(out String returnStringP, Double number, int decimalPlaces)
        {
            int status;
            Byte[] returnStringP_Byte = new Byte[MAXLINELENGTH];

            status = __bcFormat_doubleByDecimalDigitsNoTrunc(returnStringP_Byte, ref number, decimalPlaces);

            returnStringP = Base.ByteArrayToString(returnStringP_Byte);
            return status;
        }

        /// <summary>
        /// Precision here is a count of significant digits rather than decimal places.
        /// </summary>
        public static int DoubleBySignificantDigits(out String returnStringP, Double number, int significantDigits)
        {
            int status;
            Byte[] returnStringP_Byte = new Byte[MAXLINELENGTH];

            status = __bcFormat_doubleBySignificantDigits(returnStringP_Byte, ref number, significantDigits);

            returnStringP = Base.ByteArrayToString(returnStringP_Byte);
            return status;

        }

        /// <summary>
        /// Formats an angle given in radians using angleFormat, decimalDigits and the three
        /// caller-supplied delimiter strings. The native status is returned unchanged.
        /// </summary>
        public static int GetFormattedAngle
                    (out String formattedAngle, Double angleInRadian, int angleFormat, int decimalDigits,
                    String degreeDelimiter, String minuteDelimiter, String secondDelimiter)
        {
            int status;
            Byte[] formattedAngle_Byte = new Byte[MAXLINELENGTH];
            Byte[] degreeDelimiter_Byte = Base.StringToByteArray(degreeDelimiter);
            Byte[] minuteDelimiter_Byte = Base.StringToByteArray(minuteDelimiter);
            Byte[] secondDelimiter_Byte = Base.StringToByteArray(secondDelimiter);

            status = __bcFormat_getFormattedAngle(formattedAngle_Byte, ref angleInRadian, angleFormat, decimalDigits,
                degreeDelimiter_Byte, minuteDelimiter_Byte, secondDelimiter_Byte);

            formattedAngle = Base.ByteArrayToString(formattedAngle_Byte);
            return status;

        }

        /// <summary>
        /// Adds an options integer, passed straight through to the native Ext function.
        /// </summary>
        public static int GetFormattedAngleExt
                    (out String formattedAngle, Double angleInRadian, int angleFormat, int decimalDigits, int options,
                    String degreeDelimiter, String minuteDelimiter, String secondDelimiter)
        {
            int status;
            Byte[] formattedAngle_Byte = new Byte[MAXLINELENGTH];
            Byte[] degreeDelimiter_Byte = Base.StringToByteArray(degreeDelimiter);
            Byte[] minuteDelimiter_Byte = Base.StringToByteArray(minuteDelimiter);
            Byte[] secondDelimiter_Byte = Base.StringToByteArray(secondDelimiter);

            status = __bcFormat_getFormattedAngleExt(formattedAngle_Byte, ref angleInRadian, angleFormat, decimalDigits, options,
                degreeDelimiter_Byte, minuteDelimiter_Byte, secondDelimiter_Byte, degreeDelimiter_Byte);

            formattedAngle = Base.ByteArrayToString(formattedAngle_Byte);
            return status;

        }

        /// <summary>
        /// Same inputs and buffer handling as GetFormattedAngle, but routed to a different native
        /// entry point.
        /// </summary>
        public static int DoubleAngleToFormattedAngle
                    (out String formattedAngle, Double angleInRadian, int angleFormat, int decimalDigits,
                    String degreeDelimiter, String minuteDelimiter, String secondDelimiter)
        {
            int status;
            Byte[] formattedAngle_Byte = new Byte[MAXLINELENGTH];
            Byte[] degreeDelimiter_Byte = Base.StringToByteArray(degreeDelimiter);
            Byte[] minuteDelimiter_Byte = Base.StringToByteArray(minuteDelimiter);
            Byte[] secondDelimiter_Byte = Base.StringToByteArray(secondDelimiter);

            status = __bcFormat_doubleAngleToFormattedAngle(formattedAngle_Byte, ref angleInRadian, angleFormat, decimalDigits,
                degreeDelimiter_Byte, minuteDelimiter_Byte, secondDelimiter_Byte);

            formattedAngle = Base.ByteArrayToString(formattedAngle_Byte);
            return status;

        }

        /// <summary>
        /// Parses formatted angle text into radians. The out value is whatever the native call
        /// writes, and the status tells the caller whether to trust it.
        /// </summary>
        public static int GetDoubleAngle
                    (out Double angleInRadian, String formattedAngleP)
        {
            int status;

            Byte[] formattedAngleP_Byte = Base.StringToByteArray(formattedAngleP);

            status = __bcFormat_getDoubleAngle(out angleInRadian, formattedAngleP_Byte);

            return status;

        }

        /// <summary>
        /// angleUnit is forwarded before the text so the native parser can interpret the units.
        /// </summary>
        public static int GetDoubleAngleExt
                   (out Double angleInRadian, int angleUnit, String formattedAngleP)
        {
            int status;

            Byte[] formattedAngleP_Byte = Base.StringToByteArray(formattedAngleP);

            status = __bcFormat_getDoubleAngleExt(out angleInRadian, angleUnit, formattedAngleP_Byte);

            return status;

        }

        /// <summary>
        /// Formats a direction in radians, combining angleFormat with directionFormat and the three
        /// delimiters.
        /// </summary>
        public static int GetFormattedDirection
                    (out String formattedDirectionP, Double angleInRadian, int angleFormat, int directionFormat, int decimalDigits,
                    String degreeDelimiter, String minuteDelimiter, String secondDelimiter)
        {
            int status;

            Byte[] formattedDirectionP_Byte = new Byte[MAXLINELENGTH];
            Byte[] degreeDelimiter_Byte = Base.StringToByteArray(degreeDelimiter);
            Byte[] minuteDelimiter_Byte = Base.StringToByteArray(minuteDelimiter);
            Byte[] secondDelimiter_Byte = Base.StringToByteArray(secondDelimiter);

            status = __bcFormat_getFormattedDirection(formattedDirectionP_Byte, ref angleInRadian, angleFormat, directionFormat, decimalDigits,
                degreeDelimiter_Byte, minuteDelimiter_Byte, secondDelimiter_Byte);

            formattedDirectionP = Base.ByteArrayToString(formattedDirectionP_Byte);
            return status;
        }

        /// <summary>
        /// Inverse of GetFormattedDirection. It relies on the native parser to recognise the
        /// direction style from the text alone.
        /// </summary>
        public static int GetDoubleDirection
                    (out Double angleInRadian, String formattedDirectionP)
        {
            int status;

            Byte[] formattedDirectionP_Byte = Base.StringToByteArray(formattedDirectionP);

            status = __bcFormat_getDoubleDirection(out angleInRadian, formattedDirectionP_Byte);

            return status;

        }

        /// <summary>
        /// Supplies directionFormat and angleUnit explicitly instead of leaving the parser to infer
        /// them.
        /// </summary>
        public static int GetDoubleDirectionExt
                    (out Double angleInRadian, int directionFormat, int angleUnit, String formattedDirectionP)
        {
            int status;

            Byte[] formattedDirectionP_Byte = Base.StringToByteArray(formattedDirectionP);

            status = __bcFormat_getDoubleDirectionExt(out angleInRadian, directionFormat, angleUnit, formattedDirectionP_Byte);

            return status;

        }

        /// <summary>
        /// Both out values come from the native call, and the status is returned without
        /// inspection.
        /// </summary>
        public static int GetDoubleStationRegion(
            out double station,
            out int region,
            String formattedStation)
        {
            int status;
            Byte[] formattedStation_Byte = Base.StringToByteArray(formattedStation);

            status = __bcFormat_getDoubleStationRegion(out station, out region, formattedStation_Byte);

            return status;
        }

        /// <summary>
        /// Formats a station number; addPlusAhead is forwarded as an integer flag.
        /// </summary>
        public static int GetFormattedStation
                    (out String formattedStationP, double station, int decimalDigits, int stationFormat, int addPlusAhead)
        {
            int status;

            Byte[] formattedStationP_Byte = new Byte[MAXLINELENGTH];

            // The trailing 1 is the allowNegativeStations argument, so this wrapper always asks
            // the library to accept negative stations.
            status = __bcFormat_getFormattedStation(formattedStationP_Byte, ref station, decimalDigits, stationFormat, addPlusAhead, 1);

            formattedStationP = Base.ByteArrayToString(formattedStationP_Byte);
            return status;

        }

        /// <summary>
        /// Adds an aheadTruncation flag and calls the Ext entry, which takes no negative-station
        /// argument.
        /// </summary>
        public static int GetFormattedStationExt
                    (out String formattedStationP, double station, int decimalDigits, int stationFormat, int aheadTruncation, int addPlusAhead)
        {
            int status;

            Byte[] formattedStationP_Byte = new Byte[MAXLINELENGTH];

            status = __bcFormat_getFormattedStationExt(formattedStationP_Byte, ref station, decimalDigits, stationFormat, aheadTruncation, addPlusAhead);

            formattedStationP = Base.ByteArrayToString(formattedStationP_Byte);
            return status;

        }


        /// <summary>
        /// Formats a station tagged with a region number, the counterpart of
        /// GetDoubleStationRegion.
        /// </summary>
        public static int GetFormattedStationRegion
                    (out String formattedStationP, double station, int region, int decimalDigits, int stationFormat)
        {
            int status;

            Byte[] formattedStationP_Byte = new Byte[MAXLINELENGTH];

            status = __bcFormat_getFormattedStationRegion(formattedStationP_Byte, ref station, region, decimalDigits, stationFormat);

            formattedStationP = Base.ByteArrayToString(formattedStationP_Byte);
            return status;

        }

        /// <summary>
        /// Produces three text parts plus quadrant and cardinal numbers for one angle. All integer
        /// flags are passed through unchanged.
        /// </summary>
        public static int FormatQuadrantNumber(out String level1StringP, out String level2StringP, out String level3StringP,
            out int quadrantP, out int cardinalP, double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus)
        {
            int status;

            // Each text part gets its own zero-filled 256-byte array, so the native side fills
            // them independently.
            Byte[] level1StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level2StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level3StringP_Byte = new Byte[MAXLINELENGTH];

            status = __format_quadrantNumber(level1StringP_Byte, level2StringP_Byte, level3StringP_Byte,
                    out quadrantP, out cardinalP, ref angle, angleFormat, directionFormat, decimalDigits, truncation,
                    leadingZeros, zeroTo2pi, addPlus);

            // All three outputs are decoded even when the status reports failure.
            level1StringP = Base.ByteArrayToString(level1StringP_Byte);
            level2StringP = Base.ByteArrayToString(level2StringP_Byte);
            level3StringP = Base.ByteArrayToString(level3StringP_Byte);

            return status;
        }

        /// <summary>
        /// Same contract as FormatQuadrantNumber, minus the quadrant output, using the conventional
        /// native variant.
        /// </summary>
        public static int FormatQuadrantNumberConventional(out String level1StringP, out String level2StringP, out String level3StringP,
            out int cardinalP, double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus)
        {
            int status;

            Byte[] level1StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level2StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level3StringP_Byte = new Byte[MAXLINELENGTH];

            status = __format_quadrantNumberConventional(level1StringP_Byte, level2StringP_Byte, level3StringP_Byte,
                    out cardinalP, ref angle, angleFormat, directionFormat, decimalDigits, truncation,
                    leadingZeros, zeroTo2pi, addPlus);

            level1StringP = Base.ByteArrayToString(level1StringP_Byte);
            level2StringP = Base.ByteArrayToString(level2StringP_Byte);
            level3StringP = Base.ByteArrayToString(level3StringP_Byte);

            return status;

        }

        /// <summary>
        /// Azimuth variant with the same parameters and outputs as
        /// FormatQuadrantNumberConventional.
        /// </summary>
        public static int FormatQuadrantNumberAzimuth(out String level1StringP, out String level2StringP, out String level3StringP,
            out int cardinalP, double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus)
        {
            int status;

            Byte[] level1StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level2StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level3StringP_Byte = new Byte[MAXLINELENGTH];

            status = __format_quadrantNumberAzimuth(level1StringP_Byte, level2StringP_Byte, level3StringP_Byte,
                    out cardinalP, ref angle, angleFormat, directionFormat, decimalDigits, truncation,
                    leadingZeros, zeroTo2pi, addPlus);

            level1StringP = Base.ByteArrayToString(level1StringP_Byte);
            level2StringP = Base.ByteArrayToString(level2StringP_Byte);
            level3StringP = Base.ByteArrayToString(level3StringP_Byte);

            return status;

        }

        /// <summary>
        /// Bearing variant with the same parameters and outputs as
        /// FormatQuadrantNumberConventional.
        /// </summary>
        public static int FormatQuadrantNumberBearing(out String level1StringP, out String level2StringP, out String level3StringP,
            out int cardinalP, double angle,
            int angleFormat, int directionFormat, int decimalDigits, int truncation,
            int leadingZeros, int zeroTo2pi, int addPlus)
        {
            int status;

            Byte[] level1StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level2StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level3StringP_Byte = new Byte[MAXLINELENGTH];

            status = __format_quadrantNumberBearing(level1StringP_Byte, level2StringP_Byte, level3StringP_Byte,
                    out cardinalP, ref angle, angleFormat, directionFormat, decimalDigits, truncation,
                    leadingZeros, zeroTo2pi, addPlus);

            level1StringP = Base.ByteArrayToString(level1StringP_Byte);
            level2StringP = Base.ByteArrayToString(level2StringP_Byte);
            level3StringP = Base.ByteArrayToString(level3StringP_Byte);

            return status;

        }

        /// <summary>
        /// Returns only the three text parts, with no quadrant or cardinal values.
        /// </summary>
        public static int FormatGetAngleStrings(out String level1StringP, out String level2StringP, out String level3StringP,
             double angle, int angleFormat, int directionFormat,
            int decimalDigits, int truncation, int leadingZeros, int zeroTo2pi, int addPlus)
        {
            int status;


            Byte[] level1StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level2StringP_Byte = new Byte[MAXLINELENGTH];
            Byte[] level3StringP_Byte = new Byte[MAXLINELENGTH];

            status = __format_getAngleStrings(level1StringP_Byte, level2StringP_Byte, level3StringP_Byte,
                     ref angle, angleFormat, directionFormat,
                    decimalDigits, truncation, leadingZeros, zeroTo2pi, addPlus);

            level1StringP = Base.ByteArrayToString(level1StringP_Byte);
            level2StringP = Base.ByteArrayToString(level2StringP_Byte);
            level3StringP = Base.ByteArrayToString(level3StringP_Byte);

            return status;

        }

        /// <summary>
        /// Builds station text in managed code: the number is formatted with nPrecision decimals,
        /// then a "+" is inserted before the last two whole-number digits, optionally prefixed by a
        /// name.
        /// </summary>
        public static void FormatByNameStation(out String strStation, double dStation, string strEqName, int nPrecision)
        {
            strStation = "";

            // Builds the composite format, e.g. nPrecision 2 yields "{0:f2}". The string.Format
            // calls use the current culture's decimal separator.
            String strFormat = string.Format("{0}{1}{2}", "{0:f", nPrecision, "}");
            String strReturnValue = "";

            // Pads the whole part to at least three digits, so at least one digit always lands
            // left of the "+".
            if (Math.Abs(dStation) < 10)
            {
                if (dStation < 0)
                {
                    // Formatting the absolute value keeps the minus sign ahead of the zero
                    // padding: -5.25 becomes "-005.25", not "00-5.25".
                    strReturnValue = string.Format("-00" + strFormat, Math.Abs(dStation));
                }
                else
                {
                    strReturnValue = string.Format("00" + strFormat, dStation);
                }
            }
            else if (Math.Abs(dStation) < 100)
            {
                if (dStation < 0)
                {
                    strReturnValue = string.Format("-0" + strFormat, Math.Abs(dStation));
                }
                else
                {
                    strReturnValue = string.Format("0" + strFormat, dStation);
                }
            }
            else
            {
                // Values of 100 or more need no padding. For negatives, the formatter itself
                // supplies the minus sign.
                strReturnValue = string.Format(strFormat, dStation);
            }
            // The length check uses the untrimmed name, so an all-space name still adds one space.
            // A null name throws here.
            if (strEqName.Length > 0)
            {
                strStation = strEqName.Trim() + " ";
            }

            // With decimals, the tail after the "+" is two digits plus the separator (3
            // characters); without decimals it is just two digits.
            int in_before = nPrecision > 0 ? 3 : 2;
            // Example: 5.25 at precision 2 gives "005.25", split at 6-2-3=1 into "0+05.25". 1234.5
            // gives "12+34.50". Precision 0 with 1234 gives "12+34".
            strStation += strReturnValue.Substring(0, strReturnValue.Length - nPrecision - in_before);
            strStation += "+";
            strStation += strReturnValue.Substring(strReturnValue.Length - nPrecision - in_before);

        }

        /// <summary>
        /// Splits station text into an optional leading name and a number, the reverse of
        /// FormatByNameStation. "A 0+05.25" yields "A" and 5.25.
        /// </summary>
        public static void ParseByNameStation(out double dStation, out String strEqName, String strStation)
        {
            dStation = 0.0;
            strEqName = "";

            // Trimming first stops leading or trailing spaces from producing empty tokens at
            // either end.
            strStation = strStation.Trim();

            // String.Split always returns at least one element, so ss is never empty, even for "".
            String[] ss = strStation.Split(' ');
            int nSpace = ss.GetLength(0);

            if (ss.Length > 0)
            {
                char[] cs = ss[0].ToCharArray();
                String no = "";
                // A name is recognised only when the first token starts with a letter.
                if (cs.GetLength(0) > 0 && Char.IsLetter(cs[0]))
                {
                    if (nSpace == 1)
                    {
                        int nToken = cs.GetLength(0);
                        // With no space, the last letter ends the name: "AB12+34.5" gives name
                        // "AB" and number "12+34.5".
                        for (int i = nToken - 1; i > -1; i--)
                        {
                            if (Char.IsLetter(cs[i]))
                            {
                                strEqName = ss[0].Substring(0, i + 1);
                                no = ss[0].Substring(i + 1, nToken - i - 1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With spaces, the first token is the name and the rest are joined without
                        // separators, so "EQ  12+34" still yields "12+34".
                        strEqName = ss[0];
                        no = String.Join("", ss, 1, nSpace - 1);
                    }
                }
                else
                {
                    // Without a leading letter there is no name. Only the first token is parsed,
                    // and any later tokens are ignored.
                    strEqName = "";
                    no = ss[0];
                }

                // Removing every "+" turns "12+34.50" into "1234.50".
                String[] dSta = no.Split('+');
                no = String.Join("", dSta);

                // Double.Parse uses the current culture and throws FormatException on empty text,
                // such as input "" or a name-only token like "AB".
                dStation = Double.Parse(no);
            }
        }

        /// <summary>
        /// Only switches the native library's locale handling; it has no effect on the managed
        /// string.Format calls in this class.
        /// </summary>
        public static void HonorMachineLocale()
        {
            __bcFormat_HonorMachineLocale();
        }

        /// <summary>
        /// Forwards to the native library to undo HonorMachineLocale.
        /// </summary>
        public static void RestoreDefaultLocale()
        {
            __bcFormat_RestoreDefaultLocale();
        }
    }
}
