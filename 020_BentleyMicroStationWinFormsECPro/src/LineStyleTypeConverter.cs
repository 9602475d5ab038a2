/*
 * Converts between a line-style number and the text shown in a property grid cell. Names are
 * looked up in the model of the element behind the property, or in the model from
 * LineStyleEditor.GetModelRefFromInstance, or in the active model. For By Level on elements, the
 * text also shows the level's style when all selected elements share one level. Parsing goes the
 * other way, turning a style name into its number.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Collections;


using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Attributes;
using Bentley.Internal.MicroStation.Interop;

using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;


namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class LineStyleTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            string s;
            // Only boxed int values are looked up. Strings are passed through as they are, and any
            // other type gives null.
            if (value is int)
            {
                Element element;
                IECInstance instance;
                // An int value with no backing instance falls through to the final return and
                // gives null.
                if (null != (instance = propVal.Instance))
                {
                    if (null != (element = (instance.ReferenceObject as Element)))
                    {
                        IntPtr model = element.ModelRef;
                        LineStyleID id = (LineStyleID)(int)value;
                        // The style is resolved in the element's own model, so the same number can
                        // produce different names in different models.
                        LineStyle s1 = new LineStyle(model, id);
                        if (LineStyleID.StyleByLevel == id)
                        {
                            IEnumerator valueEnumerator = propertyDescriptor.GetEnumerator();
                            Element firstElement = null;
                            bool sameLevels = true;
                            // The scan covers every selected value. It stops counting only on
                            // elements, remembers the first one and clears sameLevels as soon as
                            // another element's LevelID differs.
                            while (valueEnumerator.MoveNext())
                            {
                                IECPropertyValue propertyValue;
                                if (null != (propertyValue = (valueEnumerator.Current as IECPropertyValue)))
                                {
                                    Element e;
                                    if (null != (e = (propertyValue.Instance.ReferenceObject as Element)))
                                    {
                                        if (null == firstElement)
                                        {
                                            firstElement = e;
                                        }
                                        else if (firstElement.LevelID != e.LevelID)
                                        {
                                            sameLevels = false;
                                        }
                                    }
                                }
                            }
                            // For example, three selected elements on one level give the By Level
                            // style's name followed by the level's style name in parentheses.
                            // Mixed levels, or no elements at all, give just
                            // LineStyle.ByLevelString.
                            if (sameLevels && (null != firstElement))
                            {
                                LineStyle levelLineStyle = new LineStyle(model, firstElement.Level);
                                return String.Format("{0} ({1})", s1.Name, levelLineStyle.Name);
                            }
                            else
                                return LineStyle.ByLevelString;
                        }
                        else
                            return s1.Name;
                    }
                    // This is reached when the instance is not backed by an element. The model
                    // then comes from the fallback chain in LineStyleEditor, which ends with the
                    // active model.
                    ModelReference modRef = LineStyleEditor.GetModelRefFromInstance(propVal.Instance);
                    LineStyleID id1;
                    if (value is Int32)
                        id1 = (LineStyleID)(int)value;
                    else
                        id1 = (LineStyleID)value;
                    LineStyle s2 = new LineStyle(modRef, id1);
                    return s2.Name;
                }
            }
            else if ((s = (value as string)) != null)
            {
                return s;
            }
            // Reached for non-int, non-string values and for an int value with no instance.
            return null;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            Element element;
            IECInstance instance;
            if (null != (instance = propVal.Instance))
            {
                // The name is looked up in the element's model when there is one, and otherwise in
                // the active model.
                LineStyle lineStyle = null;
                if (null != (element = (instance.ReferenceObject as Element)))
                {
                    ModelReference modRef = element.GetModelReference();
                    String str = value;
                    lineStyle = new LineStyle(modRef, str);
                }
                else
                {
                    String str = value;
                    ModelReference modRef = ModelReference.Active;
                    lineStyle = new LineStyle(modRef, str);
                }
                // The number is returned as a plain int, the same form that ConvertToString and
                // the editors expect. Without an instance the result is null.
                return (int)lineStyle.GetNumber(true);
            }
            return null;
        }
    }
}
