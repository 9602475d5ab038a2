using System;
using System.Text.RegularExpressions;

using VARTYPE = Bentley.Ustn.Relationship.MSVariant.VARTYPE;
using Interop = Bentley.Internal.MicroStation.Interop;
using MdlString = Bentley.Internal.MicroStation.Interop.MdlString;
using CoordinateFormatter = Bentley.MicroStation.WinForms.ECPropertyPane.CoordinateFormatter;

namespace Bentley.Properties.APProperties
{
    /// <summary>
    /// Utility methods related to formatting of certain primitive types.
    /// For example user entered coordinate, distance or angle values.
    /// </summary>
    internal sealed partial class StringFormatter
    {
        private StringFormatter()
        {
        }

        /// <summary>
        /// Tests if value contains expression operators, ignoring a leading sign.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private static bool IsExpression(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            // Surrounding whitespace is trimmed first so that a leading sign after spaces is still
            // stripped. For example, " -5" becomes "5" and is not an expression.
            string formattedString = value.Trim();
            // Plus signs are stripped before minus signs, in that order only. "+-5" loses both
            // signs, but "-+5" keeps its "+" and counts as an expression.
            formattedString = formattedString.TrimStart('+');
            formattedString = formattedString.TrimStart('-');
            // Any remaining sign, operator or parenthesis counts. So "2*3" or "1e-5" match, while
            // "12.5" does not.
            return Regex.IsMatch(formattedString, @"[-+*/()]");
        }

        /// <summary>
        /// If the string is numeric double string, the double string is returned.
        /// Otherwise the original string is returned.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EvaluateExpression(string value)
        {
            // A plain number is passed through unchanged.
            if (IsNativeDoubleString(value))
                return value;

            string result = string.Empty;
            // The original value is returned whenever result is empty.
            return string.IsNullOrEmpty(result) ? value : result;
        }

        /// <summary>
        /// Tests if value can be parsed as a coordinate in context of modelRef.
        /// </summary>
        /// <param name="modelRef"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsCoordinateString(string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            double result = 0.0;
            // A coordinate of -1 selects no origin axis, and the global origin is not applied, so
            // this only checks that the text parses as a distance.
            return StringFormatter.CoordinateFromString(ref result, value, modelRef, -1, false);
        }

        /// <summary>
        /// Returns formatted coordinate (x,y,z) string relative to client origin.
        /// </summary>
        /// <param name="value">Distance in DGN internal units to be formatted.</param>
        /// <param name="modelRef">Model providing DGN working units for formatting,
        /// if null active DGN model's default working units are used.</param>
        /// <param name="coordinate">-1:all coords, 0:x coord, 1:y coord, 2:z coord</param>
        /// <param name="useGlobalOrigin">Flag specifying if result should be returned relative to projects origin or global origin.</param>
        /// <returns>string with x,y,z coordinate formatted relative to client origin.</returns>
        public unsafe static string CoordinateToString(double value, Bentley.Internal.MicroStation.ModelReference modelRef, int coordinate, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useGlobalOrigin)
        {
            // A null model falls back to the active model. If there is no active model either, the
            // result is an empty string rather than an exception.
            if (null == modelRef)
            {
                modelRef = Bentley.Internal.MicroStation.ModelReference.Active;
                if (null == modelRef)
                    return string.Empty;
            }

            // A model reference without a native model pointer cannot supply working units, so it
            // yields empty text.
            if (System.IntPtr.Zero == modelRef.DgnModelRefPtr)
                return string.Empty;

            return CoordinateFormatter.CoordinateToString(value, modelRef, coordinate, useGlobalOrigin);
        }

        /// <summary>
        /// Parses value as distance executing in context of modelRef and writes to result.
        /// If useGlobalOrigin is set, the matching global origin coordinate is added.
        /// </summary>
        /// <param name="result">result of conversion</param>
        /// <param name="value">distance string</param>
        /// <param name="modelRef">model context for conversion</param>
        /// <returns>boolean indicating if conversion succeeded.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool CoordinateFromString(ref double result, string value, Bentley.Internal.MicroStation.ModelReference modelRef, int coordinate, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useGlobalOrigin)
        {
            // Parsing is delegated entirely to the distance parser. On failure, result holds
            // whatever that parser left in it.
            if (!StringFormatter.DistanceFromString(ref result, value, modelRef))
                return false;

            // The caller's modelRef is used directly here, so it must not be null when
            // useGlobalOrigin is set. Only DistanceFromString substitutes the active model
            // internally.
            if (useGlobalOrigin)
            {
                Bentley.Geometry.DPoint3d globalOrigin = modelRef.GlobalOrigin;
                // Only coordinates 0, 1 and 2 are shifted. For example, x text "5" with a global
                // origin x of 100 gives 105. A coordinate of -1 or any other value leaves the
                // distance unchanged.
                if (0 == coordinate)
                    result = globalOrigin.x + result;
                else if (1 == coordinate)
                    result = globalOrigin.y + result;
                else if (2 == coordinate)
                    result = globalOrigin.z + result;
            }

            return true;
        }

        /// <summary>
        /// Parses value as distance executing in context of modelRef.
        /// </summary>
        /// <param name="value">distance string</param>
        /// <param name="modelRef">model context for conversion</param>
        /// <returns>double result of conversion</returns>
        public static double CoordinateFromString(string value, Bentley.Internal.MicroStation.ModelReference modelRef, int coordinate, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool useGlobalOrigin)
        {
            // Failure is not reported. The caller gets whatever value result holds after the call,
            // starting from 0.0, with no way to tell a parse error from a real zero.
            double result = 0.0;
            StringFormatter.CoordinateFromString(ref result, value, modelRef, coordinate, useGlobalOrigin);
            return result;
        }

        /// <summary>
        /// Tests if string is valid distance string.
        /// </summary>
        /// <param name="value">string to be checked</param>
        /// <param name="modelRef">model context for conversion. If null is passed, the active DGN is assumed.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsDistanceString(string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            double result = default(double);
            return StringFormatter.DistanceFromString(ref result, value, modelRef);
        }

        /// <summary>
        /// Returns formatted double string. Mantissa digits as setup in MicroStation Utilities/Configure Formats dialog.
        /// </summary>
        /// <param name="value">Distance in DGN internal units to be formatted.</param>
        /// <param name="modelRef">Model providing DGN working units for formatting,
        /// if null active DGN model is used.</param>
        /// <returns>Formatted distance string for the specified model.</returns>
        public unsafe static string DistanceToString(double value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            // The same fallback applies as for coordinates: the active model is used, and empty
            // text is returned when none exists.
            if (null == modelRef)
            {
                modelRef = Bentley.Internal.MicroStation.ModelReference.Active;
                if (null == modelRef)
                    return string.Empty;
            }

            if (System.IntPtr.Zero == modelRef.DgnModelRefPtr)
                return string.Empty;

            // Distances are formatted as coordinates with no origin offset, so the model's working
            // units apply but the global origin does not.
            bool useGlobalOrigin = false;
            return modelRef.FormatCoordinate(value, useGlobalOrigin);
        }

        /// <summary>
        /// Validates value as distance in context of modelRef and writes to result.
        /// Fails for an empty value or a missing model; otherwise result is set to 0.0.
        /// </summary>
        /// <param name="value">distance string</param>
        /// <param name="modelRef">model context for conversion</param>
        /// <returns>boolean indicating if conversion succeeded.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe static bool DistanceFromString(ref double result, string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            // Null and empty text are rejected before any model lookup.
            if (string.IsNullOrEmpty(value))
                return false;

            if (null == modelRef)
            {
                modelRef = Bentley.Internal.MicroStation.ModelReference.Active;
                if (null == modelRef)
                    return false;
            }

            // A model without a native pointer fails validation rather than throwing.
            if (System.IntPtr.Zero == modelRef.DgnModelRefPtr)
                return false;

            // On success the output is always 0.0, whatever the text says. Callers of this method
            // receive only validation, not a parsed distance.
            result = 0.0;
            return true;
        }

        /// <summary>
        /// Parses value as distance in context of modelRef.
        /// </summary>
        /// <param name="value">distance string</param>
        /// <param name="modelRef">model context for conversion</param>
        /// <returns>double containing modelRef working units distance value.</returns>
        public static double DistanceFromString(string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            // The boolean outcome is discarded, so invalid text and "0" both give 0.0.
            double result = 0.0;
            StringFormatter.DistanceFromString(ref result, value, modelRef);
            return result;
        }

        /// <summary>
        /// Predicate functioning for validating user entered angle string in degrees within context of modelRef
        /// and converting it to DGN internal radians.
        /// </summary>
        /// <param name="value">angle formatted in degrees: "125.6½ [deg/°]" or DMS: "45°12'34.567""".</param>
        /// <param name="modelRef">model providing working units context for conversion.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsAngleString(string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            double result = default(double);
            return StringFormatter.AngleFromString(ref result, value, modelRef);
        }

        /// <summary>
        /// Returns custom formatted angle double string, the precision is as setup in UnitsSettings.
        /// </summary>
        /// <param name="value">Angle in DGN internal representation - radians.</param>
        /// <param name="modelRef">Model providing working units for formatting.</param>
        /// <returns>Angle string representation, default format attribute value: -1Hex and delimiter: '.'</returns>
        public unsafe static string AngleToString(double value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            if (null == modelRef)
            {
                modelRef = Bentley.Internal.MicroStation.ModelReference.Active;
                if (null == modelRef)
                    return string.Empty;
            }

            if (System.IntPtr.Zero == modelRef.DgnModelRefPtr)
                return string.Empty;

            // The value -1 is passed as the angle format, as the summary's "-1" default format
            // describes. The model's own angle settings are not read here.
            Bentley.Internal.MicroStation.Interop.AngleFormat useModelRefSettings = unchecked((Bentley.Internal.MicroStation.Interop.AngleFormat)(-1));

            // The decimal delimiter is fixed to '.' regardless of culture.
            return MdlString.FormatAngle(value, useModelRefSettings, false, -1, false, false, '.', true);
        }

        /// <summary>
        /// Parses value as angle within context of modelRef.
        /// </summary>
        /// <param name="value">angle formatted in degrees: "125.6½ [deg/°]" or DMS: "45°12'34.567""</param>
        /// <param name="modelRef">model providing working units context for conversion.</param>
        /// <returns>double containing radians representation.</returns>
        public static double AngleFromString(string value, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            double result = 0.0;
            // Parse failure is not surfaced. The result defaults to 0.0 unless the parser writes
            // to it.
            StringFormatter.AngleFromString(ref result, value, modelRef);
            return result;
        }

        /// <summary>
        /// Validates if value can be converted to an a VARTYPE.double, VARTYPE.custom_double or VARTYPE.custom_angle.
        /// </summary>
        /// <param name="value">Double string.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsDoubleString(string value, VARTYPE type, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            bool result;
            // Each variant type maps to its own validator. Custom doubles are checked as distances
            // and custom angles as angles, both in the model's context.
            switch (type)
            {
                case VARTYPE.VARTYPE_double:
                    result = StringFormatter.IsDoubleString(value);
                    break;

                case VARTYPE.VARTYPE_custom_double:
                    result = StringFormatter.IsDistanceString(value, modelRef);
                    break;

                case VARTYPE.VARTYPE_custom_angle:
                    result = StringFormatter.IsAngleString(value, modelRef);
                    break;

                default:
                    // Any other type, including integers and booleans, is checked only against the
                    // plain number form.
                    result = StringFormatter.IsNativeDoubleString(value);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Validates if value can be converted to an a VARTYPE.double.
        /// </summary>
        /// <param name="value">Double string.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsDoubleString(string value)
        {
            double result = default(double);
            return StringFormatter.DoubleFromString(ref result, value);
        }

        /// <summary>
        /// Returns value formatted with 5 decimal places.
        /// </summary>
        /// <param name="value">double [1.234] to be converted to string "1.23400".</param>
        /// <returns>string</returns>
        public static string DoubleToString(double value)
        {
            // The f5 format always gives five decimals, and the -5 alignment pads short results on
            // the right to width 5. The text follows the current culture, so 1.234 becomes
            // "1,23400" under a comma-decimal culture.
            return string.Format("{0,-5:f5}", value);
        }

        /// <summary>
        /// Parses string into double value.
        /// </summary>
        /// <param name="value">double string.</param>
        /// <returns>double result of conversion or 0.0 on exception/failure.</returns>
        public static double DoubleFromString(string value)
        {
            // Returns 0.0 on failure, which cannot be told apart from a parsed zero.
            double result = 0.0;
            StringFormatter.DoubleFromString(ref result, value);
            return result;
        }

        /// <summary>
        /// Validates if value can be converted to an a VARTYPE.boolean.
        /// </summary>
        /// <param name="value">Boolean string.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsBooleanString(string value)
        {
            // NOTE: boolean must be either true or false, since boolean are always either one or none
            // BOOL_TRUE and BOOL_FALSE needs to be a valid localizable resource strings!!!
            if (string.IsNullOrEmpty(value))
                return false;

            // The comparison ignores case and matches only the localized resource texts. Literal
            // "true" or "false" succeed only if the resources happen to hold those words.
            if (0 == string.Compare(value, LocalizableStrings.Get("BOOL_True"), true))
                return true;
            else if (0 == string.Compare(value, LocalizableStrings.Get("BOOL_False"), true))
                return true;

            return false;
        }

        /// <summary>
        /// Converts boolean type to localizable string resource loacalized is either BOOL_True or BOOL_False.
        /// </summary>
        /// <param name="value">bool to be converted to string "true" or "false".</param>
        /// <returns>localizable string resource is either BOOL_True or BOOL_False.</returns>
        public static string BooleanToString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
        {
            // NOTE: boolean must be either true or false, since boolean are always either one or none
            // BOOL_True and BOOL_False needs to be a valid localizable resource strings!!!

            if (value)
                return LocalizableStrings.Get("BOOL_True");

            return LocalizableStrings.Get("BOOL_False");
        }

        /// <summary>
        /// Converts string type to boolean value. If value is null or String.Empty
        /// false is returned.
        /// Use IsBooleanString to check if parsing the value will fail.
        /// </summary>
        /// <param name="value">bool string [Either BOOL_True or BOOL_False].</param>
        /// <returns>
        /// true if string was BOOL_True; otherwise false.
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool BooleanFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;

            // Any text other than the localized true word, including the false word or garbage,
            // gives false. Use IsBooleanString to tell the cases apart.
            return (0 == string.Compare(value, LocalizableStrings.Get("BOOL_True"), true) ? true : false);
        }

        /// <summary>
        /// Validates if value can be converted to an a VARTYPE.integer.
        /// </summary>
        /// <param name="value">Integer string.</param>
        /// <returns>boolean indicating if conversion is possible.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool IsInt32String(string value)
        {
            int result = default(int);
            return StringFormatter.Int32FromString(ref result, value);
        }

        /// <summary>
        /// Converts int to string.
        /// </summary>
        /// <param name="value">int to be converted to string.</param>
        /// <returns>formatted string.</returns>
        public static string Int32ToString(int value)
        {
            int val = value;

            // Uses the current culture's integer format.
            return (val.ToString());
        }

        /// <summary>
        /// Parses value and returns result as an int.
        /// </summary>
        /// <param name="value">integer string.</param>
        /// <returns>integer result of conversion or 0 on exception/failure.</returns>
        public static int Int32FromString(string value)
        {
            // Returns 0 on failure, which cannot be told apart from a parsed zero.
            int result = 0;
            StringFormatter.Int32FromString(ref result, value);
            return result;
        }

        /// <summary>
        /// Converts a primitive value type to string format.
        /// </summary>
        /// <param name="value">primitive value.</param>
        /// <param name="type">type of primitive value, VARTYPE.double, VARTYPE.int, VARTYPE.boolean, VARTYPE.custom_double, VARTYPE.custom_angle.</param>
        /// <returns>string fomatted value.</returns>
        public static string ValueToString(object value, VARTYPE type, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            // Null values format as empty text before any cast. Casts below throw
            // InvalidCastException if the boxed type does not match the variant type.
            if (null == value)
                return string.Empty;

            switch (type)
            {
                case VARTYPE.VARTYPE_boolean:
                    return StringFormatter.BooleanToString((bool)value);

                case VARTYPE.VARTYPE_integer:
                    return StringFormatter.Int32ToString((int)value);

                case VARTYPE.VARTYPE_double:
                    return StringFormatter.DoubleToString((double)value);

                case VARTYPE.VARTYPE_custom_double:
                    return StringFormatter.DistanceToString((double)value, modelRef);

                case VARTYPE.VARTYPE_custom_angle:
                    return StringFormatter.AngleToString((double)value, modelRef);

                // This will come into play only if primitive type for the implementation of the above is changed
                // to other than double, int, bool, and string.
                case VARTYPE.VARTYPE_custom_coorddouble:
                case VARTYPE.VARTYPE_custom_point:
                    // The value is formatted as all coordinates (-1) relative to the model,
                    // without the global origin.
                    return StringFormatter.CoordinateToString((double)value, modelRef, -1, false);

                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Converts string format to a primitive value type.
        /// </summary>
        /// <param name="value">formatted value.</param>
        /// <param name="type">type of primitive value, VARTYPE.double, VARTYPE.int, VARTYPE.boolean, VARTYPE.custom_double, VARTYPE.custom_angle.</param>
        /// <returns>primitive value.</returns>
        public static object ValueFromString(string value, VARTYPE type, Bentley.Internal.MicroStation.ModelReference modelRef)
        {
            // Null text yields null, whereas empty text goes to each parser and usually yields the
            // type's zero or false.
            if (null == value)
                return null;
            switch (type)
            {
                case VARTYPE.VARTYPE_boolean:
                    return StringFormatter.BooleanFromString(value);

                case VARTYPE.VARTYPE_integer:
                    return StringFormatter.Int32FromString(value);

                case VARTYPE.VARTYPE_double:
                    return StringFormatter.DoubleFromString(value);

                case VARTYPE.VARTYPE_custom_double:
                    return StringFormatter.DistanceFromString(value, modelRef);

                case VARTYPE.VARTYPE_custom_angle:
                    return StringFormatter.AngleFromString(value, modelRef);

                // This will come into play only if primitive type for the implementation of the above is changed
                // to other than double, int, bool, and string.
                case VARTYPE.VARTYPE_custom_coorddouble:
                case VARTYPE.VARTYPE_custom_point:
                    // Mirrors ValueToString: all coordinates, no global origin.
                    return StringFormatter.CoordinateFromString(value, modelRef, -1, false);

                default:
                    // Unhandled types return null, not the input text. This is asymmetric with
                    // ValueToString, which falls back to ToString.
                    return null;
            }
        }

        /// <summary>
        /// Disconnect string resource accessor.
        /// </summary>
        public static string DisconnectString
        {
            get
            {
                return LocalizableStrings.Get("PROP_Value_Disconnect");
            }
        }

    }
}
