namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using System;
    using Bentley.Geometry;
    using Bentley.ECObjects.Instance;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Interop;

    /// <summary>
    /// CoordinateFormatter provides utilities for converting raw
    ///   engine units to and from user-inputted formats.  Coordinates,
    ///   angles and areas are supported.
    /// </summary>
    /// <remarks>
    ///   Most of the functions take a ModelReference to know how to
    ///   interpret the non-storage format numbers.
    /// </remarks>
    public class CoordinateFormatter
    {
        private CoordinateFormatter()
        {
        }

        #region Coordinate overloads

        /// <summary>
        ///   Formats a single coordinate value, given in UORs, into a displayable string.
        /// </summary>
        /// <param name="uors">Coordinate value to translate into a formatted string.</param>
        /// <param name="modelRef">Model whose settings are used for the formatting.</param>
        /// <param name="coordinateIndex">0, 1 or 2 for the x, y or z coordinate.</param>
        /// <param name="useGlobalOrigin">Whether the value is made relative to the model's global origin.</param>
        /// <returns>A <b>formatted</b> string.</returns>
        public static string CoordinateToString(double uors, ModelReference modelRef, int coordinateIndex, bool useGlobalOrigin)
        {
            // Subtracting the global origin turns an absolute UOR into one relative to the origin;
            // an index other than 0, 1 or 2 leaves the value unchanged.
            if (useGlobalOrigin)
            {
                DPoint3d globalOrigin = modelRef.GlobalOrigin;

                if (0 == coordinateIndex)
                    uors -= globalOrigin.x;
                else if (1 == coordinateIndex)
                    uors -= globalOrigin.y;
                else if (2 == coordinateIndex)
                    uors -= globalOrigin.z;
            }

            // The false argument is passed to the model's formatter unchanged; the parse in
            // CoordinateFromString passes the same value so the two stay symmetric.
            return modelRef.FormatCoordinate(uors, false);
        }

        /// <summary>
        ///   Converts the specified coordinate string to a .DGN UOR value.
        /// </summary>
        /// <param name="value">String to convert.</param>
        /// <param name="modelRef">Model whose settings are used for the interpretation.</param>
        /// <param name="coordinateIndex">0, 1 or 2 for the x, y or z coordinate.</param>
        /// <param name="useGlobalOrigin">Whether the value is relative to the model's global origin.</param>
        /// <returns>a appropriate double value in UORs</returns>
        public static double CoordinateFromString(string value, ModelReference modelRef, int coordinateIndex, bool useGlobalOrigin)
        {
            // Parsing happens first and the origin is then added back, the exact reverse of
            // CoordinateToString, so x = 10 with origin x = 4 displays as 6 and parses back to 10.
            double uor = modelRef.ParseCoordinate(value, false);

            if (useGlobalOrigin)
            {
                DPoint3d globalOrigin = modelRef.GlobalOrigin;

                if (0 == coordinateIndex)
                    uor += globalOrigin.x;
                else if (1 == coordinateIndex)
                    uor += globalOrigin.y;
                else if (2 == coordinateIndex)
                    uor += globalOrigin.z;
            }

            return uor;
        }

        #endregion

        #region Angle overloads

        /// <summary>
        ///   Formats the specified angle into a displayable string, using the
        ///   format overrides where they are given.
        /// </summary>
        /// <remarks>
        ///   The results of this method are a <i>formatted</i> string.  Use the
        ///   version of AngleFromString that takes the <i>out</i> parameter
        ///   when translating back to a double.
        /// </remarks>
        /// <param name="angle">Angle to translate.</param>
        /// <returns>A formatted string representation.  Use the 
        ///   <see cref="AngleFromString(out double, string, ModelReference)">AngleFromString</see>
        ///   method that takes an <i>out</i> parameter to translate it back.</returns>
        public static string AngleToString(double angle, IECInstance formatOverrides, ModelReference modelRef)
        {
            // Casting -1 marks the format as unknown so the native formatter falls back to its own
            // setting when no override is given.
            AngleFormat format = (AngleFormat)(-1);        // unknown
            bool angleOption = false;
            bool leadingZero = false;
            // -1 for precision, like the AngleFormatProvider "(Default)" choice, leaves precision
            // to the native formatter.
            int precision = -1;
            bool trailingZeros = false;
            bool allowNeg = false;
            int decimalSep = '.';

            if (null != formatOverrides)
            {
                IECPropertyValue propValue;

                // Each override is read only when the property exists; otherwise the defaults
                // above stay in force.
                if (null != (propValue = formatOverrides.GetPropertyValue("Format")))
                    format = (AngleFormat)propValue.IntValue;

                // The mode is read but not passed to FormatAngle.
                if (null != (propValue = formatOverrides.GetPropertyValue("Mode")))
                {
                    AngleMeasureMode mode = (AngleMeasureMode)propValue.IntValue;
                }
                if (null != (propValue = formatOverrides.GetPropertyValue("Precision")))
                {
                    int localPrecision = propValue.IntValue;

                    // Negative values mean "(Default)" and keep the initial setting rather than
                    // overriding it.
                    if (localPrecision >= 0)
                        precision = localPrecision;
                }

                if (null != (propValue = formatOverrides.GetPropertyValue("LeadingZero")))
                {
                    int localLeadingZero = propValue.IntValue;

                    // A stored -1 is treated as "not set", while 0 and 1 map to false and true.
                    if (localLeadingZero >= 0)
                        leadingZero = (0 != localLeadingZero);
                }

                if (null != (propValue = formatOverrides.GetPropertyValue("TrailingZeros")))
                {
                    int localTrailingZeros = propValue.IntValue;

                    if (localTrailingZeros >= 0)
                        trailingZeros = (0 != localTrailingZeros);
                }

                if (null != (propValue = formatOverrides.GetPropertyValue("AllowNegative")))
                {
                    int localAllowNegative = propValue.IntValue;

                    if (localAllowNegative >= 0)
                        allowNeg = (0 != localAllowNegative);
                }

                // The decimal separator is stored as a character code, so '.' is 46 and ',' is 44;
                // the cast assumes a boxed int.
                decimalSep = (int)BaseFormatProvider.GetOptionalPropertyValue(formatOverrides, "DecimalSeparator", decimalSep);
            }

            return MdlString.FormatAngle(angle, format, angleOption, precision, leadingZero, trailingZeros, decimalSep, allowNeg);
        }

        /// <summary>
        ///   Translates the string to an angle reference in radians.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        public static double AngleFromString(string value, ModelReference modelRef)
        {
            // The model reference is accepted for symmetry with the other conversions but is not
            // used when parsing.
            return MdlString.ParseAngle(value);
        }

        /// <summary>
        ///   Translates the angle, replacing the <c>(ref) double</c> parameter in the
        ///   native interop.
        /// </summary>
        /// <param name="angle">Resulting in angle value in radians.</param>
        /// <param name="value">Value to parse.</param>
        /// <returns>Status of the parse.</returns>
        public static int AngleFromString(out double angle, string value, ModelReference modelRef)
        {
            // Assigned before the call so the out parameter is defined even though ParseAngle also
            // writes it.
            angle = 0.0;

            return MdlString.ParseAngle(out angle, value);
        }

        #endregion

        #region Area overloads

        /// <summary>
        ///   Formats a DGN UOR area format into a displayable string.
        /// </summary>
        /// <param name="area">Value to format in UORs.</param>
        /// <param name="modelRef">Model whose settings are used for the formatting.</param>
        /// <returns>Formatted results.  Use
        ///   <see cref="AreaFromString(string, ModelReference)">AreaFromString</see>
        ///   to translate it back.</returns>
        public static string AreaToString(double area, ModelReference modelRef)
        {
             // Area formatting uses the model's own settings; no format overrides are applied
             // here.
             return modelRef.FormatArea(area, false);
        }

        /// <summary>
        ///   Converts the area into a reference double value.
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="modelRef">Model whose settings are used for the interpretation.</param>
        /// <returns>double of the result</returns>
        public static double AreaFromString(string value, ModelReference modelRef)
        {
            return modelRef.ParseArea(value, false);
        }

        #endregion
    }
}
