/*
 * Describes the distance formatting options shown in the property pane as an ECClass, and creates
 * instances filled with starting values. GetFormatControllerClass builds the class once from the
 * BaseFormatProvider helpers plus a unit list read from the engine. It groups every property under
 * one category and caches the result in a static field. CreateFormatControllerInstance takes that
 * class and sets starting values. Each choice property stores an integer standard value rather
 * than text.
 */
namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using System;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;

    /// <summary>
    /// Provide specific formatting for Distance data types
    /// </summary>
    public class DistanceFormatProvider : BaseFormatProvider
    {
        /// <summary>
        /// Null until the first build completes; after that, every call returns it.
        /// </summary>
        private static IECClass s_distanceClass;

        private DistanceFormatProvider()
        {
        }

        // Offers every known unit as a choice
        private static IECProperty AddUnitsInfo(IECClass theClass, string name, string displayLabel, FormatterSortPriority priority)
        {
            // Each choice shows the unit's plural name and stores its UnitNumber, so the stored
            // value names a unit rather than a list position.
            Bentley.Internal.MicroStation.Unit[] units = Bentley.Internal.MicroStation.Unit.GetAll(0);

            int[] intChoices = new int[units.Length];
            string[] displayChoices = new string[units.Length];

            for (int index = 0; index < units.Length; index++)
            {
                displayChoices[index] = units[index].Plural;
                intChoices[index] = units[index].UnitNumber;
            }

            // The list is fixed when the class is first built and cached, because later calls
            // return the cached class without reading units again.
            return AddProperty(theClass, name, displayLabel, ECObjects.IntegerType, priority, true, displayChoices, intChoices);
        }

        /// <summary>
        /// Get an ECClass that describes a Distance Controller
        /// </summary>
        public static IECClass GetFormatControllerClass()
        {
            // We only need one copy for show and the controller class can be reused by different grids.
            if (null != s_distanceClass)
                return s_distanceClass;

            IECClass foc = new ECClass("DistanceFormat");

            AddStandardProperties(foc);
            // NotDisplayed makes AddProperty hide Type, and CreateFormatControllerInstance gives
            // it no starting value.
            AddProperty(foc, "Type", "Type", ECObjects.IntegerType, FormatterSortPriority.NotDisplayed);
            // Stored as 1 or 0; the default instance sets 1.
            AddBooleanProperty(foc, "UseWorkingUnits", "Use Active Settings", false, FormatterSortPriority.FormatterSortPriority);

            // Label Format Choices
            int[] labelIntChoices = new int[] { 0, 1, 2, 3, 4, 5 };
            // Labels pair with labelIntChoices by position, so "MU SU" stores 4.
            string[] labelFormatChoices = new string[] { Localization.GetLocalizedString("MU"), Localization.GetLocalizedString("MU label"), Localization.GetLocalizedString("SU"), Localization.GetLocalizedString("SU label"), Localization.GetLocalizedString("MU SU"), Localization.GetLocalizedString("MU label SU label") };
            AddProperty(foc, "LabelFormat", "Label Format", ECObjects.IntegerType, FormatterSortPriority.DistanceLabelFormat, true, labelFormatChoices, labelIntChoices);

            // Master and secondary units both draw on the same full unit list.
            AddUnitsInfo(foc, "MasterUnits", "Master Units", FormatterSortPriority.MasterUnitsSpec);
            AddUnitsInfo(foc, "SecondaryUnits", "Secondary Units", FormatterSortPriority.AngleMode);

            // The codes fall into three groups: 0 to 8 give that many decimal places, 11 to 16
            // give fractions from 1/2 to 1/64, and 21 to 28 give scientific notation with 1 to 8
            // decimals. The values 9, 10 and 17 to 20 are not offered.
            int[] accuracyIntChoices = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 11, 12, 13, 14, 15, 16, 21, 22, 23, 24, 25, 26, 27, 28 };
            string[] accuracyChoices = new string[] { "0", "0.1", "0.12", "0.123", "0.1234", "0.12345", "0.123456", "0.1234567", "0.12345678", "1/2", "1/4", "1/8", "1/16", "1/32", "1/64", "1.1E+01", "1.12E+01", "1.123E+01", "1.1234E+01", "1.12345E+01", "1.123456E+01", "1.1234567E+01", "1.12345678E+01" };
            AddProperty(foc, "Accuracy", "Accuracy", ECObjects.IntegerType, FormatterSortPriority.Precision, true, accuracyChoices, accuracyIntChoices);

            // Only True and False are offered, with no default entry.
            AddBooleanProperty(foc, "LeadingZero", "Use Leading Zero", false, FormatterSortPriority.LeadingZero);
            AddBooleanProperty(foc, "TrailingZeros", "Use Trailing Zeros", false, FormatterSortPriority.TrailingZeros);

            AddSeparatorProperties(foc);
            AddCaseProperty(foc);

            // Create a category
            IECInstance category = ECPropertyPane.CreateCategory("DistanceFormatCategory", Localization.GetLocalizedString("Numeric Format"), Localization.GetLocalizedString("Numeric Format"), 500000, true);

            // And assign all our properties to it.
            foreach (IECProperty prop in foc)
            {
                // Puts the hidden Name, Description and Type into the Numeric Format category
                // along with the visible properties.
                ECPropertyPane.SetCategory(prop, category);
            }

            s_distanceClass = foc;
            return foc;
        }

        public static IECInstance CreateFormatControllerInstance()
        {
            IECClass foc = GetFormatControllerClass();
            IECInstance instance = foc.CreateInstance();

            IECPropertyValue propValue;

            // Set the default values
            propValue = instance["Name"];
            propValue.StringValue = Localization.GetLocalizedString("Default");

            propValue = instance["Description"];
            propValue.StringValue = Localization.GetLocalizedString("Default Coordinate style");

            propValue = instance["UseWorkingUnits"];
            propValue.IntValue = 1;

            propValue = instance["MasterUnits"];
            // 1 is a unit number, not a list position, because AddUnitsInfo stores UnitNumber
            // values.
            propValue.IntValue = 1;

            propValue = instance["SecondaryUnits"];
            propValue.IntValue = 1;

            propValue = instance["LabelFormat"];
            propValue.IntValue = 0;

            propValue = instance["Accuracy"];
            // 0 is the whole-number accuracy, shown as "0".
            propValue.IntValue = 0;

            propValue = instance["LeadingZero"];
            propValue.IntValue = 1;

            propValue = instance["TrailingZeros"];
            propValue.IntValue = 1;

            propValue = instance["DecimalSeparator"];
            // Stores 0, not the character code of a comma or period.
            propValue.IntValue = 0;

            propValue = instance["Case"];
            propValue.IntValue = 0;

            return instance;
        }
    }
}
