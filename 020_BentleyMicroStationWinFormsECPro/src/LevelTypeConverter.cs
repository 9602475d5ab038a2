using System;
using System.Globalization;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;


using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// Provides an ECPropertyPane ECCustomFormatTypeConverter that formats LevelIDs for display and editing
    /// </summary>
    public class LevelTypeConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Converts the property value to a string representation holding the display name of the level identified by the value,
        /// looked up in the model of the instance's element or in the active model.
        /// </summary>
        /// <param name="propVal">IECPropertyValue being converted.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor descriptor describing the property.</param>
        /// <param name="coordinateIndex">Index for multi-valued properties.</param>
        /// <param name="culture">Culture information</param>
        /// <param name="value">value to convert from</param>
        /// <returns>Returns the display name of the level</returns>
        public override String ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            // An int is looked up as a level number in the element's model, or otherwise in the
            // active model. A string is shown as it is, and any other type gives null.
            if (value is int)
            {
                IECInstance instance;
                // An int value on a property with no instance falls through and returns null.
                if (null != (instance = propVal.Instance))
                {
                    int levelId = (int)value;

                    Element element;
                    Level level;
                    if (null != (element = instance.ReferenceObject as Element))
                    {
                        level = new Level(element.GetModelReference(), (LevelID)levelId);
                    }
                    else
                    {
                        level = new Level(ModelReference.Active, (LevelID)levelId);
                    }
                    // The constructor never yields null here, so a non-empty result depends only
                    // on Level.DisplayName.
                    if (null == level) 
                        return "";
                    return level.DisplayName;
                }
            }
            else if (value is String)
            {
                return value as String;
            }


            return null;
        }

        /// <summary>
        /// Converts the string that represents the property value to its actual value. Valid items can be selected from a list dropdown.
        /// </summary>
        /// <param name="propVal">IECPropertyValue being edited.</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor descriptor describing the property.</param>
        /// <param name="coordinateIndex">Index for multi-valued properties.</param>
        /// <param name="culture">Culture information</param>
        /// <param name="value">string representation to convert</param>
        /// <returns>Returns the number of the level with the given name, or null if none is found.</returns>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, String value)
        {
            // Maps a display name back to a level number. It searches every level in the model,
            // ignoring the active filter, so a name hidden by the filter still converts.
            IECInstance instance;
            if (null != (instance = propVal.Instance))
            {
                Element element;
                ModelReference modelRef;

                // A null name, or an instance that is null, yields null.
                string levelName = value;

                if (null != (element = instance.ReferenceObject as Element))
                {
                    modelRef = element.GetModelReference();
                }
                else
                {
                    modelRef = ModelReference.Active;
                }

                System.Collections.ArrayList levelArray = LevelEditor.GetLevelArray(modelRef, false);

                foreach (LevelEditor.LevelHolder level in levelArray)
                {
                    // The match is exact and case-sensitive, even though the drop-down sorts
                    // without regard to case. When two levels share a name, the first one in
                    // enumeration order wins.
                    if (level.Name.Equals(levelName))
                    {
                        return level.Number;
                    }
                }
            }
            return null;
        }
    }
}
