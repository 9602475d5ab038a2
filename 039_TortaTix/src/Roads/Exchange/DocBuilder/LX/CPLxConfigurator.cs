/*
 * Writes attributes and inner text onto XmlElement nodes for a LandXML export, turning numbers,
 * points and enum values into the strings it stores. The Set methods are the base layer: by
 * default SetAttr leaves out empty strings, ToString(double) formats every number, and points are
 * flattened into a list of doubles joined by a separator. The ToString overloads map each enum to
 * a keyword through a 1-based table lookup, so a value with no entry yields an empty string and
 * its attribute is dropped. Each Config method fills one kind of element by chaining these
 * setters; the caller supplies the element.
 */
using System;
using System.Globalization;
using System.Xml;

using TortaTix.Point;
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocBuilder.LX
{
    /// <summary>
    /// 
    /// </summary>
    public static class CPLxConfigurator
    {
        #region DEFAULT VALUES

        /// <summary>
        /// 
        /// </summary>
        public const string DEFAULT_SEPARATOR = " ";

        #endregion

        #region METHODS

        #region SET METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="ignoreEmptyValue"></param>
        public static void SetAttr(XmlElement element, string name, string value, bool ignoreEmptyValue = true)
        {
            // By default an empty value skips the attribute entirely instead of writing name="".
            // With the default flag a null value throws at value.Length.
            if (!ignoreEmptyValue || value.Length > 0)
            {
                element.SetAttribute(name, value);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void SetAttr(XmlElement element, string name, double value)
        {
            // The number goes through ToString(double), so 2.5 is written as "2.500000" and
            // infinity as INF. Because that text is never empty, a numeric attribute is always
            // written.
            SetAttr(element, name, ToString(value));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        public static void SetName(XmlElement element, string name)
        {
            // An empty name therefore leaves the element without a name attribute, which
            // ConfigLine relies on for its default name of "".
            SetAttr(element, "name", name, true); //ignoreEmptyValue must be true
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetValue(XmlElement element, string value)
        {
            // Unlike SetListValue, this always overwrites InnerText, even with an empty string,
            // and that replaces any child nodes the element had.
            element.InnerText = value;
        }

        #region SET POINT METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="point2D"></param>
        /// <param name="separator"></param>
        public static void SetPoint2D(XmlElement element, CPPoint2D point2D, string separator = DEFAULT_SEPARATOR)
        {
            // The point becomes a one-element array so it shares the list formatting. The point
            // (1, 2.5) with the default separator becomes "1.000000 2.500000".
            SetListValue(element, new[] { point2D }, separator);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="separator"></param>
        public static void SetPoint2D(XmlElement element, double x, double y, string separator = DEFAULT_SEPARATOR)
        {
            SetPoint2D(element, new CPPoint2D(x, y), separator);
        }

        #endregion

        #region SET LIST VALUES METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="values"></param>
        /// <param name="separator"></param>
        public static void SetListValue(XmlElement element, string[] values, string separator = DEFAULT_SEPARATOR)
        {
            // Each value is appended followed by the separator, and the trailing separator is cut
            // off afterwards. For {"a", "b"} and " " the loop builds "a b ". LastIndexOf finds
            // position 3, and 3 + 1 equals the length 4, so the result is "a b".
            string strValue = string.Empty;
            foreach (string value in values)
            {
                strValue += value;
                strValue += separator;
            }

            int pos = strValue.LastIndexOf(separator);
            if (pos > 0 && strValue.Length == pos + separator.Length)
            {
                strValue = strValue.Substring(0, pos);
            }
            // An empty array leaves strValue empty, so the element keeps its existing inner text
            // instead of having it cleared.
            if (strValue.Length > 0)
            {
                element.InnerText = strValue;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="values"></param>
        /// <param name="separator"></param>
        public static void SetListValue(XmlElement element, double[] values, string separator = DEFAULT_SEPARATOR)
        {
            // This joins the values the same way as the string overload, but each number is
            // formatted by ToString(double) first, so {1, 2} gives "1.000000 2.000000".
            string strValue = string.Empty;
            foreach (double value in values)
            {
                strValue += ToString(value);
                strValue += separator;
            }

            int pos = strValue.LastIndexOf(separator);
            if (pos > 0 && strValue.Length == pos + separator.Length)
            {
                strValue = strValue.Substring(0, pos);
            }
            if (strValue.Length > 0)
            {
                element.InnerText = strValue;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="points2D"></param>
        /// <param name="separator"></param>
        public static void SetListValue(XmlElement element, CPPoint2D[] points2D, string separator = DEFAULT_SEPARATOR)
        {
            // Points are flattened to X, Y, X, Y and so on through the running index, so n points
            // give 2n numbers in array order.
            ulong index = 0;
            var list = new double[points2D.Length*2];
            foreach (CPPoint2D point in points2D)
            {
                list[index++] = point.X;
                list[index++] = point.Y;
            }

            SetListValue(element, list, separator);
        }

        #endregion

        #region SET MISC VALUES METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="length"></param>
        public static void SetLength(XmlElement element, double length)
        {
            // A negative length counts as no length and the attribute is left out; ConfigLine's
            // default of -1 uses this. A length of zero is still written.
            if (length >= 0)
            {
                SetAttr(element, "length", length);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="staStart"></param>
        public static void SetStaStart(XmlElement element, double staStart)
        {
            // Unlike SetLength, staStart has no range check, so negative stations are written and
            // infinity is written as INF.
            SetAttr(element, "staStart", staStart);
        }

        #endregion

        #endregion

        #region TOSTRING METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(double value)
        {
            // Infinite values are written as the keyword INF, the same text that GetDoubleValue in
            // the parser treats as infinity.
            if (double.IsInfinity(value))
            {
                return "INF";
            }

            // The fixed en-US culture keeps a dot as the decimal mark whatever the machine's
            // culture is. F6 rounds to six decimals without grouping, so 0.1234567 becomes
            // "0.123457" and 1234.5 becomes "1234.500000".
            return value.ToString("F6", CultureInfo.CreateSpecificCulture("en-us"));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxCurveType param)
        {
            // Each overload of this kind casts the enum to int and looks it up in its own table,
            // counting from 1. Here 1 gives "arc" and 2 gives "chord".
            string[] options = { "arc", "chord" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(ArcSense param)
        {
            string[] options = { "cw", "ccw" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxSpiralType param)
        {
            // This table must keep the same order as the one in CPLxHSpiral.Parse, because the
            // parser turns a keyword back into the same 1-based position.
            string[] options =
            {
                "biquadratic", "bloss", "clothoid", "cosine", "cubic", "sinusoid", "revBiquadratic",
                "revBloss", "revCosine", "revSinusoid", "sineHalfWave", "biquadraticParabola",
                "cubicParabola", "japaneseCubic", "radioid", "weinerBogen"
            };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxStateType param)
        {
            string[] options = { "abandoned", "destroyed", "existing", "proposed" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetArea param)
        {
            string[] options = { "hectare", "squareMeter", "squareMillimeter", "squareCentimeter" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetLinear param)
        {
            string[] options = { "millimeter", "centimeter", "meter", "kilometer" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetVolume param)
        {
            string[] options = { "cubicMeter", "liter", "hectareMeter" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetTemperature param)
        {
            string[] options = { "celsius", "kelvin" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetPressure param)
        {
            string[] options = { "HPA", "milliBars", "mmHG", "millimeterHG" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetDiameter param)
        {
            string[] options = { "millimeter", "centimeter", "meter", "kilometer" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetWidth param)
        {
            string[] options = { "millimeter", "centimeter", "meter", "kilometer" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetHeight param)
        {
            string[] options = { "millimeter", "centimeter", "meter", "kilometer" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetVelocity param)
        {
            string[] options = { "metersPerSecond", "kilometersPerHour" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxMetFlow param)
        {
            string[] options = { "cubicMeterSecond", "literPerSecond", "literPerMinute" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxAngularType param)
        {
            // ConfigMetricOrImperial uses this overload for both angularUnit and directionUnit.
            // The keywords that contain spaces are written exactly as they are.
            string[] options = { "radians", "grads", "decimal degrees", "decimal dd.mm.ss" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxLatLongAngularType param)
        {
            string[] options = { "radians", "grads", "decimal degrees", "decimal dd.mm.ss" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(CPLxElevationType param)
        {
            string[] options = { "meter", "kilometer", "feet", "miles" };
            return ToString(options, (int)param);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="options"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string ToString(string[] options, int param)
        {
            int index = param;
            var value = string.Empty;
            // param counts from 1. With options {"cw", "ccw"}, 1 gives "cw" and 2 gives "ccw",
            // while 0, a negative number or 3 gives an empty string, which SetAttr then leaves
            // out.
            if (param > 0 && param <= options.Length)
            {
                value = options[index - 1];
            }
            return value;
        }

        #endregion

        #region CONFIG METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="length"></param>
        /// <param name="staStart"></param>
        public static void ConfigAlignment(XmlElement element, string name, double length, double staStart)
        {
            // Name and length may be left out (an empty name, a negative length), but staStart is
            // always written.
            SetName(element, name);
            SetLength(element, length);
            SetStaStart(element, staStart);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="spiType"></param>
        public static void ConfigAlignments(XmlElement element, string name,
            CPLxSpiralType spiType = CPLxSpiralType.Clothoid)
        {
            // spiType defaults to Clothoid. Its keyword comes from the 1-based table, so a spiral
            // type without an entry leaves spiType out.
            SetName(element, name);
            SetAttr(element, "spiType", ToString(spiType));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        public static void ConfigAlignmentToolKitTemplates(XmlElement element, string name)
        {
            SetName(element, name);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="version"></param>
        /// <param name="manufacturer"></param>
        /// <param name="manufacturerURL"></param>
        public static void ConfigApplication(XmlElement element, string name, string version = "", string manufacturer = "", string manufacturerURL = "")
        {
            // Every attribute uses SetAttr's default, so an empty name, version, manufacturer or
            // URL is simply not written.
            SetAttr(element, "name", name);
            SetAttr(element, "version", version);
            SetAttr(element, "manufacturer", manufacturer);
            SetAttr(element, "manufacturerURL", manufacturerURL);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="createdBy"></param>
        /// <param name="createdByEmail"></param>
        /// <param name="company"></param>
        public static void ConfigAuthor(XmlElement element, string createdBy, string createdByEmail = "", string company = "")
        {
            // The clock is read once, so the date part and the time part of timeStamp come from
            // the same instant. This is local time with no zone offset.
            var now = DateTime.Now;
            string time = now.ToString("HH:mm:ss");
            string date = now.ToString("yyyy-MM-dd");

            // Because of the false flag, createdBy appears even when it is empty, while the
            // optional email and company are dropped when empty.
            SetAttr(element, "createdBy", createdBy, false); //ignoreEmptyValue MUST Be false
            SetAttr(element, "createdByEmail", createdByEmail);
            SetAttr(element, "company", company);
            // The two parts are joined with a T, giving a value in the form yyyy-MM-ddTHH:mm:ss.
            SetAttr(element, "timeStamp", $"{date}T{time}");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="length"></param>
        /// <param name="radius"></param>
        public static void ConfigCircCurve(XmlElement element, double length, double radius)
        {
            // The length is omitted when negative, while radius is always written, as INF if it is
            // infinite.
            SetLength(element, length);
            SetAttr(element, "radius", radius);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="sta"></param>
        public static void ConfigCrossSect(XmlElement element, string name, double sta)
        {
            SetName(element, name);
            SetAttr(element, "sta", sta);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        public static void ConfigCrossSectSurf(XmlElement element, string name)
        {
            SetName(element, name);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="staStart"></param>
        /// <param name="radius"></param>
        /// <param name="rot"></param>
        /// <param name="crvType"></param>
        public static void ConfigCurve(XmlElement element, double staStart, double radius, ArcSense rot, CPLxCurveType crvType = CPLxCurveType.Arc)
        {
            SetStaStart(element, staStart);
            SetAttr(element, "radius", radius);
            // rot and crvType go through the enum tables, so a value with no table entry drops
            // that attribute. staStart and radius are always written.
            SetAttr(element, "rot", ToString(rot));
            SetAttr(element, "crvType", ToString(crvType));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="code"></param>
        /// <param name="source"></param>
        public static void ConfigFeature(XmlElement element, string code, string source = "")
        {
            // An empty source, which is the default, leaves the source attribute out.
            SetAttr(element, "code", code);
            SetAttr(element, "source", source);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="code"></param>
        /// <param name="values"></param>
        /// <param name="separator"></param>
        public static void ConfigFeature(XmlElement element, string code, string[] values, string separator = DEFAULT_SEPARATOR)
        {
            // This call uses the default empty source, so this overload never writes source. The
            // values become the element's inner text.
            ConfigFeature(element, code);
            SetListValue(element, values, separator);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="dateTime"></param>
        /// <param name="version"></param>
        /// <param name="readOnly"></param>
        /// <param name="language"></param>
        /// <param name="schemeLocation"></param>
        public static void ConfigLandXML(XmlElement element, DateTime dateTime, string version, bool readOnly = false,
            string language = "english", string schemeLocation = null)
        {
            // A null or empty schema location falls back to a fixed value of two space-separated
            // parts: a namespace followed by the location of its schema file.
            if (schemeLocation == null || schemeLocation.Length == 0)
            {
                schemeLocation = $"{"http://www.landxml.org/schema/LandXML-1.0"} {"http://www.landxml.org/schema/LandXML-1.0/LandXML-1.0.xsd"}";
            }
            SetAttr(element, "xsi:schemaLocation", schemeLocation);
            SetAttr(element, "version", version);
            // Date and time are written as separate attributes taken from the same DateTime
            // argument, whereas ConfigAuthor reads the clock itself.
            SetAttr(element, "date", dateTime.ToString("yyyy-MM-dd"));
            SetAttr(element, "time", dateTime.ToString("HH:mm:ss"));
            // bool.ToString gives "True" or "False", so the result is lowercased to the "true" or
            // "false" form used in XML.
            SetAttr(element, "readOnly", readOnly.ToString().ToLower());
            SetAttr(element, "language", language);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="staStart"></param>
        /// <param name="length"></param>
        /// <param name="name"></param>
        public static void ConfigLine(XmlElement element, double staStart, double length = -1, string name = "")
        {
            // With the default arguments, length -1 and an empty name, only staStart is written.
            SetStaStart(element, staStart);
            SetLength(element, length);
            SetName(element, name);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="unitsConfig"></param>
        public static void ConfigMetricOrImperial(XmlElement element, CPLxUnitsConfig unitsConfig)
        {
            // Fourteen unit attributes are written, and each is mapped through its own enum table,
            // so any unit whose value has no entry is omitted.
            SetAttr(element, "areaUnit", ToString(unitsConfig.AreaUnit));
            SetAttr(element, "linearUnit", ToString(unitsConfig.LinearUnit));
            SetAttr(element, "volumeUnit", ToString(unitsConfig.VolumeUnit));
            SetAttr(element, "temperatureUnit", ToString(unitsConfig.TemperatureUnit));
            SetAttr(element, "pressureUnit", ToString(unitsConfig.PressureUnit));
            SetAttr(element, "diameterUnit", ToString(unitsConfig.DiameterUnit));
            SetAttr(element, "widthUnit", ToString(unitsConfig.WidthUnit));
            SetAttr(element, "heightUnit", ToString(unitsConfig.HeightUnit));
            SetAttr(element, "velocityUnit", ToString(unitsConfig.VelocityUnit));
            SetAttr(element, "flowUnit", ToString(unitsConfig.FlowUnit));
            SetAttr(element, "angularUnit", ToString(unitsConfig.AngularUnit));
            // directionUnit is looked up in the same CPLxAngularType table as angularUnit.
            SetAttr(element, "directionUnit", ToString(unitsConfig.DirectionUnit));
            SetAttr(element, "latLongAngularUnit", ToString(unitsConfig.LatLongAngularUnit));
            SetAttr(element, "elevationUnit", ToString(unitsConfig.ElevationUnit));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="length"></param>
        public static void ConfigParaCurve(XmlElement element, double length)
        {
            SetLength(element, length);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="pntList2D"></param>
        public static void ConfigPntList2D(XmlElement element, CPPoint2D[] pntList2D)
        {
            // The default separator is used, so the text reads "x1 y1 x2 y2 ..." with six decimals
            // per number.
            SetListValue(element, pntList2D);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="desc"></param>
        public static void ConfigProject(XmlElement element, string name, string desc = "")
        {
            SetName(element, name);
            // An empty desc is left out.
            SetAttr(element, "desc", desc);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="staStart"></param>
        /// <param name="length"></param>
        /// <param name="radiusStart"></param>
        /// <param name="radiusEnd"></param>
        /// <param name="rot"></param>
        /// <param name="spiType"></param>
        public static void ConfigSpiral(XmlElement element, double staStart, double length, double radiusStart, double radiusEnd, ArcSense rot,
            CPLxSpiralType spiType = CPLxSpiralType.Clothoid)
        {
            // As in ConfigCurve, staStart and both radii are always written, as INF when infinite.
            // length is dropped if negative, and rot or spiType is dropped if its value has no
            // table entry.
            SetStaStart(element, staStart);
            SetLength(element, length);
            SetAttr(element, "radiusStart", radiusStart);
            SetAttr(element, "radiusEnd", radiusEnd);
            SetAttr(element, "rot", ToString(rot));
            SetAttr(element, "spiType", ToString(spiType));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        public static void ConfigTemplate(XmlElement element, string name)
        {
            SetName(element, name);
        }

        #endregion

        #endregion
    }
}
