/*
 * Converts between a stored integer line weight and its text in a property grid cell. Weights from
 * 0 to Weight.MaximumLineWeights are shown as digits. The By Level and By Cell codes are shown
 * with the LineStyle strings, and By Level also gets the shared level's weight when all selected
 * elements lie on one level. ConvertFromString reverses this, parsing digits or matching those two
 * strings.
 */
using System;
using System.Collections;
using System.Globalization;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Attributes;
using Bentley.Internal.MicroStation.Interop;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class WeightTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            string s = "";
            if (value is int)
            {
                if (null != propVal.Instance)
                {
                    int lineWeight = (int)value;
                    // The range is inclusive at both ends, so a weight of 0 shows as "0" and the
                    // maximum also shows as digits.
                    if (0 <= lineWeight && lineWeight <= (int)Bentley.Internal.MicroStation.Weight.MaximumLineWeights)
                        s = lineWeight.ToString();
                    else
                    {
                        // By Level is resolved through the level. Every selected value is scanned,
                        // and the level's weight is used only if all element-backed values share
                        // the first element's LevelID.
                        if (lineWeight == (int)Bentley.Internal.MicroStation.Weight.WeightByLevel)
                        {
                            // Get Level Weight. We need to check that all selected elements are from the same level
                            IEnumerator valueEnumerator = propertyDescriptor.GetEnumerator();
                            Bentley.Internal.MicroStation.Elements.Element firstElement = null;
                            bool sameLevels = true;
                            while (valueEnumerator.MoveNext())
                            {
                                IECPropertyValue propertyValue;
                                if (null != (propertyValue = (valueEnumerator.Current as IECPropertyValue)))
                                {
                                    Bentley.Internal.MicroStation.Elements.Element element;
                                    if (null != (element = (propertyValue.Instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element)))
                                    {
                                        if (null == firstElement)
                                        {
                                            firstElement = element;
                                        }
                                        else if (firstElement.LevelID != element.LevelID)
                                        {
                                            sameLevels = false;
                                        }
                                    }
                                }
                            }
                            // For example, with all elements on one level whose weight is 2, the
                            // text is the By Level string followed by " (2)". Mixed levels, or no
                            // elements, give the plain By Level string.
                            if (sameLevels && (null != firstElement))
                                return String.Format("{0} ({1})", LineStyle.ByLevelString,
                                    firstElement.Level.ElementWeight.ToString());
                            else
                                return LineStyle.ByLevelString;
                        }
                        else if (lineWeight == (int)Bentley.Internal.MicroStation.Weight.WeightByCell)
                            s = LineStyle.ByCellString;
                    }
                    // Out-of-range weights that are neither By Level nor By Cell keep the empty
                    // initial text.
                    return s;
                }
            }
            else if ((s = (value as string)) != null)
            {
                return s;
            }
            return null;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            int lineWeight = 0;

            if (null != propVal.Instance)
            {
                String str = value;
                try
                {
                    // Digit text is parsed directly and is not checked against the weight range.
                    lineWeight = Int32.Parse(str);
                }
                catch (FormatException)
                {
                    // Text that is not a number is compared exactly, including case, with the By
                    // Level and By Cell strings. Anything else leaves the weight at 0.
                    if (str.Equals(LineStyle.ByLevelString))
                        lineWeight = (int)Bentley.Internal.MicroStation.Weight.WeightByLevel;
                    else if (str.Equals(LineStyle.ByCellString))
                        lineWeight = (int)Bentley.Internal.MicroStation.Weight.WeightByCell;
                }

                // The result is boxed as an int when an instance exists. Without an instance it is
                // null, whatever the text was.
                return lineWeight;
            }
            return null;
        }
    }
}
