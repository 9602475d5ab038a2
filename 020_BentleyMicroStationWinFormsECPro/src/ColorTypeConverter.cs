#region Using
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Metadata;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Profiles = Bentley.MicroStation.WinForms.ECPropertyPane;

#endregion

namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// TypeConverter that converts element colors to and from strings
    /// </summary>
    public class ColorTypeConverter : ECCustomFormatTypeConverter
        {
        #region Public Members

        /// <summary>
        /// Converts a color value into its string representation 
        /// </summary>
        /// <returns>the string representation of the color</returns>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
            {
            string retStr;

            retStr = value as string;

            // Text that is already a string passes through unchanged, and any value that is not an
            // ElementColor, including null, becomes an empty string.
            if (null != retStr)
                {
                return retStr;
                }

            ElementColor ec = value as ElementColor;
            if (null == ec)
                {
                return string.Empty;
                }

            retStr = ec.ToString();

            // For elements check if all elements are on the same level, if so, return the colordefinition of the level as well
            if (ColorSource.Level == ec.Source)
                {
                // Walks every selected value so that the level color is appended only when all
                // referenced elements share one level.
                System.Collections.IEnumerator ie = propertyDescriptor.GetEnumerator();
                Element element = null;
                bool matchedLevels = true;

                while (ie.MoveNext())
                    {
                    IECPropertyValue currentPropVal = ie.Current as IECPropertyValue;

                    if (null != currentPropVal)
                        {
                        // Values whose reference object is not an Element are skipped and do not
                        // affect the level match.
                        Element currentElement = currentPropVal.Instance.ReferenceObject as Element;

                        if (null != currentElement)
                            {
                            if (null == element)
                                {
                                element = currentElement;
                                }
                            else if (element.LevelID != currentElement.LevelID)
                                {
                                matchedLevels = false;
                                }
                            }
                        }
                    }

                // If no Element is found, the plain color text is returned even for a by-level
                // color.
                if (matchedLevels && (null != element))
                    {
                    // Produces "<color> (<level color>)", e.g. a by-level color on a level whose
                    // color is 3 shows the color text followed by "(3)"-style text from the level
                    // color.
                    retStr = string.Format("{0} ({1})", retStr, element.Level.ElementColor);
                    }
                }

            return retStr;
            }

        /// <summary>
        /// Converts a string value into an element color
        /// </summary>
        /// <returns>the parsed color, or null if the property holds no color</returns>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
            {
            // Parsing starts from a clone of the current color, so properties of it that the text
            // leaves out keep their current values, and the stored color is not mutated.
            ElementColor origColor = propVal.NativeValue as ElementColor;

            if (null == origColor)
                {
                return null;
                }

            ElementColor newColor = origColor.Clone() as ElementColor;

            ModelReference modelRef = ColorEditor.GetModelRefFromInstance( propVal.Instance );

            // The model reference supplies the context the text is parsed against, such as the
            // model's color table.
            newColor.Parse(value, modelRef);

            return newColor;
            }
        #endregion Public Members
        }
    }
