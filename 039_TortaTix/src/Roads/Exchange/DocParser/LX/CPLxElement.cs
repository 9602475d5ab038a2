/*
 * Base for wrappers around one LandXML XmlElement, with static helpers that read attribute values
 * and point text into numbers, points and curve senses. Subclasses implement Parse to fill their
 * own properties from Element, usually through these helpers. A missing attribute or child reads
 * as positive infinity for numbers, as a default CPPoint2D for points and as Aligned for rotation.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

using TortaTix.Point;
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
    /// <summary>
    /// 
    /// </summary>
    abstract class CPLxElement
    {
        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        protected abstract void Parse();

        #endregion

        #region FIELDS

        /// <summary>
        /// 
        /// </summary>
        protected static double ConvertToDouble(string value)
        {
            //Remove illegal characters
            value = System.Text.RegularExpressions.Regex.Replace(value, @"[^\d\.\-]", "");
            // Only digits, dots and minus signs survive, so "12.5 m" reads as 12.5 and an empty or
            // fully stripped string reads as 0. A leftover such as "1.2.3" still makes
            // double.Parse throw a FormatException. The invariant culture keeps the dot as the
            // decimal mark.
            return (value.Length <= 0) ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        protected static CurveHSense GetClockwiseValue(XmlElement element)
        {
            // GetAttribute returns an empty string when rot is missing, so a missing or unknown
            // value keeps Aligned. "cw" maps to Right and "ccw" to Left, ignoring case.
            var hSense = CurveHSense.Aligned;
            var rot = element.GetAttribute("rot");
            var sc = StringComparison.InvariantCultureIgnoreCase;

            if (rot.Equals("cw", sc))
            {
                hSense = CurveHSense.Right;
            }
            else if (rot.Equals("ccw", sc))
            {
                hSense = CurveHSense.Left;
            }

            return hSense;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="attrName"></param>
        /// <returns></returns>
        protected static double GetDoubleValue(XmlElement element, string attrName)
        {
            double value = double.PositiveInfinity;

            var attrNameValue = element.GetAttribute(attrName);
            // A missing attribute and the INF keyword written by CPLxConfigurator.ToString both
            // leave the value at positive infinity. The INF check is case-sensitive.
            if (attrNameValue.Length > 0 && !attrNameValue.Equals("INF"))
            {
                value = ConvertToDouble(attrNameValue);
            }

            return value;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected static CPPoint2D GetPoint2DValue(XmlElement element)
        {
            // A null element gives the default point; the XmlElement indexer returns null when a
            // child such as Start is absent.
            var point2D = new CPPoint2D();
            if (element != null)
            {
                // Numbers match with or without a decimal point, so an integer token such as "5"
                // is read too. The first two matches become X and Y, and any further values are
                // ignored.
                var regex = new Regex(@"(\-?\d+(\.\d+)?)\s*");
                // For inner text " 10.5 -3 " the matches are "10.5 " and "-3". ConvertToDouble
                // strips the trailing space, so X is 10.5 and Y is -3.
                var innerText = element.InnerText.Trim(new[] {' ', '\t'});
                var matches = regex.Matches(innerText);
                if (matches.Count >= 1)
                {
                    point2D.X = ConvertToDouble(matches[0].Value);
                    if (matches.Count >= 2)
                    {
                        point2D.Y = ConvertToDouble(matches[1].Value);
                    }
                }
            }
            return point2D;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public XmlElement Element
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public object Object
        {
            get;
            set;
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        protected CPLxElement(XmlElement element)
        {
            Object = null;
            Element = element;
        }

        #endregion
    }
}
