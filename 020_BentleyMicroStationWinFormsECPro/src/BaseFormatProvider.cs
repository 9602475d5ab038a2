/*
 * Shared static helpers that the format providers use to build their ECClass descriptions and to
 * apply format settings to strings. The AddProperty overloads create a property, set its pane
 * priority, add it to the class, hide it when its priority is NotDisplayed, and localize its
 * label. The list overload and the Boolean, Case and separator helpers build on this by attaching
 * integer standard values with display strings. At format time, ConvertCase reads the Case setting
 * through GetOptionalPropertyValue and hands off to the title or first-letter converters.
 * GetAttribute reads XML attributes for providers that load their choices from a file.
 */
namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using System;
    using System.Text;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;
    using System.Xml;

    /// <summary>
    /// Common helpers for the format providers
    /// </summary>
    public class BaseFormatProvider
    {
        #region Class methods

        /// <summary>
        /// Internal, so only code in this assembly, such as the derived providers, can construct
        /// it.
        /// </summary>
        internal BaseFormatProvider()
        {

        }

        // Helper method for creating and setting up a property
        internal static ECProperty AddProperty(IECClass theClass, string name, string displayLabel, IECType type, FormatterSortPriority priority)
        {
            ECProperty property = new ECProperty(name, type);

            ECPropertyPane.SetPriority(property, (int)priority);

            theClass.Add(property);

            // Hide it if it's not displayable
            if (priority == (int)FormatterSortPriority.NotDisplayed)
                ECPropertyPane.HideProperty(property);

            // The displayLabel passed in is a lookup key; the localized text is what the pane
            // shows.
            string localizedDisplayLabel = Localization.GetLocalizedString(displayLabel);
            property.DisplayLabel = localizedDisplayLabel;

            return property;
        }

        /// <summary>
        /// Works like the basic overload, then restricts the integer value to standardValues, which
        /// the user sees as displayStrings paired by position.
        /// </summary>
        internal static ECProperty AddProperty(IECClass theClass, string name, string displayLabel, IECType type, FormatterSortPriority priority, bool mustBeFromList, string[] displayStrings, int[] standardValues)
        {
            ECProperty property = AddProperty(theClass, name, displayLabel, type, priority);

            ECPropertyPane.SetStandardIntValues(property, mustBeFromList, displayStrings, standardValues);

            return property;
        }

        // Generic boolean choice creator
        internal static ECProperty AddBooleanProperty(IECClass theClass, string name, string displayLabel, bool allowDefault, FormatterSortPriority priority)
        {
            int[] intChoices;
            string[] stringChoices;

            // With a default entry the choices are -1, 1 and 0, shown as (Default), True and
            // False; without it, only 1 and 0. Both cases store integers, not bool, and always
            // pass mustBeFromList as true.
            if (allowDefault)
            {
                intChoices = new int[] { -1, 1, 0 };
                stringChoices = new string[] { Localization.GetLocalizedString("(Default)"), Localization.GetLocalizedString("True"), Localization.GetLocalizedString("False") };
                return AddProperty(theClass, name, displayLabel, ECObjects.IntegerType, priority, true, stringChoices, intChoices);
            }
            else
            {
                intChoices = new int[] { 1, 0 };
                stringChoices = new string[] { Localization.GetLocalizedString("True"), Localization.GetLocalizedString("False") };
                return AddProperty(theClass, name, displayLabel, ECObjects.IntegerType, priority, true, stringChoices, intChoices);
            }
        }

        internal static void AddStandardProperties(IECClass theClass)
        {
            // Name and Description get NotDisplayed priority, so AddProperty hides them in the
            // pane.
            AddProperty(theClass, "Name", "Name", ECObjects.StringType, FormatterSortPriority.NotDisplayed);
            AddProperty(theClass, "Description", "Description", ECObjects.StringType, FormatterSortPriority.NotDisplayed);
        }

        // all the classes use these properties
        internal static void AddCaseProperty(IECClass theClass)
        {
            // The standard values are the CaseConversion members, paired by position with the
            // labels, so (Default) stores None.
            int[] formatIntChoices = new int[] { (int)CaseConversion.None, (int)CaseConversion.Upper, (int)CaseConversion.Lower, (int)CaseConversion.First, (int)CaseConversion.Title };
            string[] caseFormatChoices = new string[] { Localization.GetLocalizedString("(Default)"), Localization.GetLocalizedString("Upper"), Localization.GetLocalizedString("Lower"), Localization.GetLocalizedString("First Capital"), Localization.GetLocalizedString("Title") };
            AddProperty(theClass, "Case", "Case", ECObjects.IntegerType, FormatterSortPriority.Case, true, caseFormatChoices, formatIntChoices);
        }

        internal static void AddLocaleProperty( IECClass theClass)
        {
            // Unlike the other helpers, this adds a plain string property with no priority,
            // localized label or hiding.
            theClass.Add(new ECProperty("Locale", ECObjects.StringType));
        }

        internal static void AddSeparatorProperties(IECClass theClass)
        {
            // The comma and period entries store the character codes of ',' and '.', which are 44
            // and 46, so the stored integer is the separator character itself; Default stores the
            // enum value.
            int[] decimalSepIntChoices = new int[] { (int)DecimalSeparator.Default, ',' /* Comma */, '.' /* Period */ };
            string[] decimalSepStringChoices = new string[] { Localization.GetLocalizedString("(Default)"), Localization.GetLocalizedString("Comma"), Localization.GetLocalizedString("Period") };
            AddProperty(theClass, "DecimalSeparator", "Decimal Separator", ECObjects.IntegerType, FormatterSortPriority.DecimalSeparator, true, decimalSepStringChoices, decimalSepIntChoices);
        }

        // title case is defined as first letter of every word capitalized, all other letters left as they are
        internal static string ConvertToTitleCase(string input)
        {
            // first is true at the start and after each whitespace, punctuation or separator
            // character, so the next other character is uppercased: "north-east wall" becomes
            // "North-East Wall". All other characters keep their case.
            bool first = true;

            // Changes go into the builder; input is read only for its length.
            StringBuilder sb = new StringBuilder(input);

            for(int index=0; index<input.Length; index++)
            {
                char thisChar = sb[index];

                if (Char.IsWhiteSpace(thisChar) || Char.IsPunctuation(thisChar) || Char.IsSeparator(thisChar))
                {
                    first = true;
                }
                else
                {
                    if (first)
                        sb[index] = Char.ToUpper(thisChar);

                    first = false;
                }
            }

            return sb.ToString();
        }

        // first letter of first word capitalized, all other letters left as they are
        internal static string ConvertToFirstUpper (string input)
        {
            StringBuilder sb = new StringBuilder(input);


            // Skips leading whitespace, punctuation and separators, uppercases the first other
            // character and returns at once, so "  (left) side" becomes "  (Left) side". A leading
            // digit also ends the search unchanged, so "2nd floor" comes back as it was.
            for (int index = 0; index < input.Length; index++)
            {
                char thisChar = sb[index];

                if (!Char.IsWhiteSpace(thisChar) && !Char.IsPunctuation(thisChar) && !Char.IsSeparator(thisChar))
                {
                    sb[index] = Char.ToUpper(thisChar);
                    return sb.ToString();
                }
            }

            // Reached only for an empty string, or one made up entirely of whitespace, punctuation
            // or separators.
            return input;
        }

        // Does the convert based on the format control.
        internal static string ConvertCase(string input, IECInstance formatControl)
        {
            // A missing Case property falls back to None, which returns the input unchanged.
            CaseConversion caseConversion = (CaseConversion)GetOptionalPropertyValue(formatControl, "Case", CaseConversion.None);

            switch (caseConversion)
            {
                case CaseConversion.None:
                    return input;
                case CaseConversion.Upper:
                    return input.ToUpper();
                case CaseConversion.Lower:
                    return input.ToLower();
                case CaseConversion.First:
                    return ConvertToFirstUpper(input);
                case CaseConversion.Title:
                    return ConvertToTitleCase(input);
            }

            // Any value outside the listed cases also returns the input as it is.
            return input;
        }

        internal static object GetOptionalPropertyValue(IECInstance container, string accessString, object defaultValue)
        {
            // Returns the property's native value when the instance has one, otherwise
            // defaultValue; callers cast the result to int or an enum.
            IECPropertyValue propValue = container.GetPropertyValue(accessString);

            if (null != propValue)
                return propValue.NativeValue;
            else
                return defaultValue;
        }

        internal static string GetAttribute(XmlNode node, string name)
        {
            try
            {
                // The @ prefix makes the name an XPath attribute step relative to node, so "Name"
                // and "@Name" select the same attribute.
                if ('@' != name[0])
                    name = "@" + name;

                XmlAttribute attrib = node.SelectSingleNode(name) as XmlAttribute;

                // A missing attribute leaves attrib null; the exception that follows, like any
                // other here, including one from an empty name, is caught below and turned into an
                // empty string.
                return attrib.Value;
            }
            catch(Exception)
            {
                return "";
            }
        }
        #endregion
    }
}
