/*
 * Defines a design-model class that adds only disposal handling to its base, plus a set of
 * property-grid type converters. Each list converter builds a private list of allowed names when
 * the grid asks for standard values. The names come from a fixed array, the cell library, the
 * application's styles of one kind, element templates or text styles. ConvertFromString then
 * accepts only strings already in that list, so GetStandardValues must run on the same converter
 * instance first, or parsing throws. ConvertToString returns the value's ToString, or null for a
 * null value, and the angle converter only switches the drop-down off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using TortaTix;
using CPGraphic;
using CPGraphic.Style;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

using Bentley.DGNECPlugin.Common;
using Bentley.EC.Persistence.Operations;

using Bentley.Interop.MicroStationDGN;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Design model that passes its name to the TGModel base and overrides only Dispose, so all
    /// other model behaviour comes from the base class.
    /// </summary>
    public class TGDesignModel : TGModel, ITGDesignModel
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the instance.</param>
        public TGDesignModel(string name)
            : base(name)
        { }

        #region dispose
        /// <summary>
        /// Both branches end in base.Dispose with the same flag, so the base class releases its
        /// resources whether the call comes from Dispose() or from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag is true when the call comes from Dispose() and false when it comes from a
            // finalizer, following the standard dispose pattern.
            if (disposing)
            {
                // The try block is empty, so the finally clause always runs; it guarantees base
                // disposal even if code placed in the try later throws.
                try
                {
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
        #endregion
    }

    #region SheetMeshType Converter
    /// <summary>
    /// This class is SheetMeshType property converter to provide list of available SheetMeshTypes in a drop-down editor
    /// </summary>
    internal class SheetMeshTypeTypeConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Allowed names, written by GetStandardValues and read by ConvertFromString; it stays null
        /// until the drop-down list has been requested at least once on this instance.
        /// </summary>
        private ArrayList m_al;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A fresh list replaces the old one on every call instead of appending, so opening the
            // drop-down repeatedly does not duplicate entries.
            m_al = new ArrayList();

            // The names are copied one by one into the ArrayList; with the three built-in names,
            // m_al.Count is 3 after the loop.
            string[] meshTypes = determineSheetMeshTypes();
            for (int i = 0; i < meshTypes.Length; i++)
                m_al.Add(meshTypes[i]);

            return new StandardValuesCollection(m_al);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning true tells the property grid to offer the standard values as a drop-down
            // list.
            return true;
        }
        /// <summary>
        /// Validates typed or chosen text against the list built by the last GetStandardValues call
        /// and returns the string itself, not a converted object.
        /// </summary>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            // Null means GetStandardValues never ran on this instance, and an empty list means the
            // source had no names; both cases reject the input with a validation error.
            if (m_al == null || m_al.Count == 0)
                throw new ECObjectsException.Validation("No sheet mesh types.");

            // ArrayList.Contains compares with Equals, so the match is exact and case-sensitive;
            // for example, "Borda" is accepted and "borda" throws.
            if (m_al.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            // A null value is returned as null rather than as an empty string.
            if (null != @object)
                return @object.ToString();

            return null;
        }

        // default sheet mesh types
        private string[] determineSheetMeshTypes()
        {
            // built-in mesh types
            string[] myArray = new string[] { "Linhas", "Cruzeta", "Borda" };

            // A new array is built on each call, so callers may change it without affecting later
            // lists.
            return myArray;
        }
    }
    #endregion

    #region CellDefinitionTypeConverter Converter
    /// <summary>
    /// This class is CellDefinition property converter to provide list of available CellDefinitions in a drop-down editor
    /// </summary>
    internal class CellDefinitionTypeConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Cell names from the last GetStandardValues call; null until the drop-down has been
        /// requested on this instance.
        /// </summary>
        private ArrayList m_al;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is rebuilt on every request, so a cell added to the library since the last
            // call becomes valid input the next time the list is opened.
            m_al = new ArrayList();
            // create and populate the selection list
            CellInformation[] cellFile = topoGRAPH.Support.CellLibraryHelper.GetAllCellInformation(Bentley.MicroStation.InteropServices.Utilities.ComApp, false);
            // Only each cell's Name is kept, and duplicate names are added as they come because an
            // ArrayList does not reject repeats.
            foreach (CellInformation ci in cellFile)
                m_al.Add(ci.Name);

            return new StandardValuesCollection(m_al);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            // Fails when the list was never built or when the cell library query returned no
            // cells.
            if (m_al == null || m_al.Count == 0)
                throw new ECObjectsException.Validation("No cell definitions.");

            // Accepts only a name that exactly matches an entry from the last cell library query.
            if (m_al.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region StyleSheetStyleConverter Converter
    internal class StyleSheetConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Sheet style names used for validation, replaced on each GetStandardValues call.
        /// </summary>
        private ArrayList m_styles;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Styles are fetched before the list is replaced, so if GetStyles throws, the previous
            // list stays in place for validation.
            List<CPStyle> styles = TGApplicationBase.Instance.GetStyles(StyleType.Sheet);
            m_styles = new ArrayList();

            // The foreach casts each CPStyle to CPStyleSheetStyle, so an element of another style
            // class in the returned list raises InvalidCastException.
            foreach (CPStyleSheetStyle style in styles)
                m_styles.Add(style.Name);

            return new StandardValuesCollection(m_styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            // Rejects the input when no sheet styles were loaded or the list was never requested.
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No style.");

            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region StylePointStyleConverter Converter
    internal class StylePointConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Point style names used for validation, rebuilt from the application on every drop-down
        /// request.
        /// </summary>
        private ArrayList m_styles;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<CPStyle> styles = TGApplicationBase.Instance.GetStyles(StyleType.Point);
            m_styles = new ArrayList();

            // Each element is cast to CPStylePointStyle; an element of another type throws rather
            // than being skipped.
            foreach (CPStylePointStyle style in styles)
                m_styles.Add(style.Name);

            return new StandardValuesCollection(m_styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            // An empty point style list makes every input invalid, not just unknown names.
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No style.");

            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region StyleTableStyleConverter Converter
    internal class StyleTableConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Table style names, filled by GetStandardValues and consulted by ConvertFromString.
        /// </summary>
        private ArrayList m_styles;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<CPStyle> styles = TGApplicationBase.Instance.GetStyles(StyleType.Table);
            m_styles = new ArrayList();

            // The foreach casts each element to CPStyleTableStyle, so the list returned for the
            // table kind must contain only that type.
            foreach (CPStyleTableStyle style in styles)
                m_styles.Add(style.Name);

            return new StandardValuesCollection(m_styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No style.");

            // The name must match exactly, including case, one of the table styles loaded by the
            // last request.
            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region StyleRampConverter Converter
    internal class StyleRampConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Ramp style names, rebuilt from the application on every request.
        /// </summary>
        private ArrayList m_styles;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<CPStyle> styles = TGApplicationBase.Instance.GetStyles(StyleType.Ramp);
            m_styles = new ArrayList();

            // Each element is cast to CPStyleRampStyle; any other style type in the returned list
            // throws during the loop.
            foreach (CPStyleRampStyle style in styles)
                m_styles.Add(style.Name);

            return new StandardValuesCollection(m_styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No style.");

            // Returns the name itself as the property value when it is one of the loaded ramp
            // styles.
            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region StyleGraphicScaleConverter Converter
    internal class StyleGraphicScaleConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Graphic scale style names, replaced each time the drop-down list is built.
        /// </summary>
        private ArrayList m_styles;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<CPStyle> styles = TGApplicationBase.Instance.GetStyles(StyleType.GraphicScale);
            m_styles = new ArrayList();

            // Each element is cast to CPStyleGraphicScaleStyle, so the query for graphic scale
            // styles must return only that type.
            foreach (CPStyleGraphicScaleStyle style in styles)
                m_styles.Add(style.Name);

            return new StandardValuesCollection(m_styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No style.");

            // Validation uses only the names from the most recent request, not the application's
            // current style set.
            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region AngleConverter
    /// <summary>
    /// Keeps all base formatting behaviour and only reports that no fixed value list exists.
    /// </summary>
    internal class AngleConverter : ECCustomFormatTypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Returning false makes the property grid show a plain text field without a drop-down.
            return false;
        }
    }
    #endregion

    #region LineTemplateConverter Converter
    internal class LineTemplateConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Copy of the element template names from the last request, used only for validation.
        /// </summary>
        private ArrayList m_templates;
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The helper's list is copied into m_templates, while the grid receives the helper's
            // own list; both hold the same strings at that moment.
            List<string> templates = TGTemplateHelper.GetAllElementTemplates();
            m_templates = new ArrayList();

            foreach (string template in templates)
                m_templates.Add(template);

            return new StandardValuesCollection(templates);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            if (m_templates == null || m_templates.Count == 0)
                throw new ECObjectsException.Validation("No templates.");

            // Accepts only a template name that was returned by the last GetAllElementTemplates
            // call.
            if (m_templates.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

    #region TextStyleConverter Converter
    internal class TextStyleConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Copy of the text style names from the last request; validation reads this copy.
        /// </summary>
        private ArrayList m_styles;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<string> styles = TGApplicationBase.Instance.GetTextStyles();
            m_styles = new ArrayList();

            foreach (string style in styles)
                m_styles.Add(style);

            // The grid receives the list from GetTextStyles directly, while m_styles keeps its own
            // copy of the same names.
            return new StandardValuesCollection(styles);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
        {
            // Null before the first request, and empty when the application reports no text
            // styles; both reject every input.
            if (m_styles == null || m_styles.Count == 0)
                throw new ECObjectsException.Validation("No styles.");

            if (m_styles.Contains(value))
                return value;

            throw new ECObjectsException.Validation("Invalid property.");
        }
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object @object)
        {
            // Any non-null value is shown through its own ToString, so a string property value
            // comes back unchanged.
            if (null != @object)
                return @object.ToString();

            return null;
        }
    }
    #endregion

}  // namespace Bentley.topoGRAPH.Core
