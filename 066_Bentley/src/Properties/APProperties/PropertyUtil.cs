/*
 * Builds lightweight EC properties for a property pane and attaches the extended types that set
 * how each value is converted and edited. Each extended-type instance pairs a name with a type
 * converter, a WinForms UI editor, a value UI handler or a mix of these, and is created on first
 * read and cached in a static field. Each Create helper calls CreateProperty for the shared
 * settings, then attaches one of these instances or sets other pane options.
 * CreateFilePickerProperty also turns a filter string and a default path into file picker
 * settings. AutoHandle wraps one value and disposes it, if it is IDisposable, on replacement,
 * Dispose or finalization.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.CustomSelection;
using Bentley.MicroStation.InteropServices;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Internal;
using Bentley.Geometry;
using Bentley.Geometry.Common;
using Bentley.DGNECPlugin;
using Bentley.DGNECPlugin.LineStyleECObjects;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Utils;
using Bentley.ECObjects.UI;
using Bentley.ECObjectsInterop;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Serialization;
using Bentley.EC.Persistence.Domain;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Persistence.Operations;

namespace Bentley.Properties.APProperties {
    internal sealed partial class PropertyUtil {

        /// <summary>
        /// The private constructor keeps code outside the class from creating instances; every
        /// member shown is static.
        /// </summary>
        private PropertyUtil()
        {
        }

        /// <summary>
        /// Stays null until AngleConverter is first read; after that every read returns this same
        /// instance.
        /// </summary>
        private static IECInstance s_angleConverter;
        /// <summary>
        /// Registers AngleTypeConverter as the type converter and attaches no UI editor, unlike
        /// AngleTypeEditor.
        /// </summary>
        private static IECInstance AngleConverter
        {
            get
            {
                if ( null == s_angleConverter)
                {
                    s_angleConverter = ECPropertyPane.CreateExtendedType("AngleTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_angleConverter, typeof(AngleTypeConverter));
                }

                return s_angleConverter;
            }
        }

        private static IECInstance s_angleTypeEditor;
        /// <summary>
        /// Uses the same converter as AngleConverter and adds StandardUITypeEditor as the WinForms
        /// editor, under its own extended-type name.
        /// </summary>
        private static IECInstance AngleTypeEditor
        {
            get
            {
                if (null == s_angleTypeEditor)
                {
                    s_angleTypeEditor = ECPropertyPane.CreateExtendedType("AngleTypeEditor");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_angleTypeEditor, typeof(AngleTypeConverter));
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_angleTypeEditor, typeof(StandardUITypeEditor));
                }

                return s_angleTypeEditor;
            }
        }

        private static IECInstance s_integerConverter;
        /// <summary>
        /// Integer converter only; CreateIntProperty attaches this one, not IntegerTypeEditor.
        /// </summary>
        private static IECInstance IntegerConverter
        {
            get
            {
                if (null == s_integerConverter)
                {
                    s_integerConverter = ECPropertyPane.CreateExtendedType("IntegerTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_integerConverter, typeof(IntegerTypeConverter));
                }

                return s_integerConverter;
            }
        }

        private static IECInstance s_integerTypeEditor;
        /// <summary>
        /// Same converter as IntegerConverter, plus StandardUITypeEditor.
        /// </summary>
        private static IECInstance IntegerTypeEditor
        {
            get
            {
                if (null == s_integerTypeEditor)
                {
                    s_integerTypeEditor = ECPropertyPane.CreateExtendedType("IntegerTypeEditor");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_integerTypeEditor, typeof(IntegerTypeConverter));
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_integerTypeEditor, typeof(StandardUITypeEditor));
                }

                return s_integerTypeEditor;
            }
        }

        private static IECInstance s_distanceConverter;
        /// <summary>
        /// Distance converter only; CreateDistanceProperty attaches it.
        /// </summary>
        private static IECInstance DistanceConverter
        {
            get
            {
                if (null == s_distanceConverter)
                {
                    s_distanceConverter = ECPropertyPane.CreateExtendedType("DistanceTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_distanceConverter, typeof(DistanceTypeConverter));
                }

                return s_distanceConverter;
            }
        }

        private static IECInstance s_distanceTypeEditor;
        private static IECInstance DistanceTypeEditor
        {
            get
            {
                if (null == s_distanceTypeEditor)
                {
                    s_distanceTypeEditor = ECPropertyPane.CreateExtendedType("DistanceTypeEditor");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_distanceTypeEditor, typeof(DistanceTypeConverter));
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_distanceTypeEditor, typeof(StandardUITypeEditor));
                }

                return s_distanceTypeEditor;
            }
        }

        private static IECInstance s_doubleConverter;
        /// <summary>
        /// Double converter only; both CreateDoubleProperty and CreateScale3dProperty attach it.
        /// </summary>
        private static IECInstance DoubleConverter
        {
            get
            {
                if (null == s_doubleConverter)
                {
                    s_doubleConverter = ECPropertyPane.CreateExtendedType("DoubleTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_doubleConverter, typeof(DoubleTypeConverter));
                }

                return s_doubleConverter;
            }
        }

        private static IECInstance s_doubleTypeEditor;
        private static IECInstance DoubleTypeEditor
        {
            get
            {
                if (null == s_doubleTypeEditor)
                {
                    s_doubleTypeEditor = ECPropertyPane.CreateExtendedType("DoubleTypeEditor");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_doubleTypeEditor, typeof(DoubleTypeConverter));
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_doubleTypeEditor, typeof(StandardUITypeEditor));
                }

                return s_doubleTypeEditor;
            }
        }

        private static IECInstance s_point3dConverter;
        /// <summary>
        /// Point3dConverter and Vector3dConverter each carry only a type converter;
        /// CreatePoint3dProperty and CreateVector3dProperty attach them.
        /// </summary>
        private static IECInstance Point3dConverter
        {
            get
            {
                if (null == s_point3dConverter)
                {
                    s_point3dConverter = ECPropertyPane.CreateExtendedType("Point3dTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_point3dConverter, typeof(Point3dTypeConverter));
                }

                return s_point3dConverter;
            }
        }

        private static IECInstance s_vector3dConverter;
        private static IECInstance Vector3dConverter
        {
            get
            {
                if (null == s_vector3dConverter)
                {
                    s_vector3dConverter = ECPropertyPane.CreateExtendedType("Vector3dTypeConverter");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_vector3dConverter, typeof(Vector3dTypeConverter));
                }

                return s_vector3dConverter;
            }
        }

        private static IECInstance s_expressionTypeEditor;
        /// <summary>
        /// Sets no type converter. It registers ExpressionUITypeEditor as the editor and wraps
        /// Module1.GetPropertyValueUI in a PropertyValueUIHandler as the value UI handler.
        /// </summary>
        private static IECInstance ExpressionTypeEditor
        {
            get
            {
                if (null == s_expressionTypeEditor)
                {
                    s_expressionTypeEditor = ECPropertyPane.CreateExtendedType("ExpressionTypeEditor");
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_expressionTypeEditor, typeof(ExpressionUITypeEditor));
                    ECPropertyPane.SetExtendedTypePropertyValueUIHandler(s_expressionTypeEditor, new PropertyValueUIHandler(global::Module1.GetPropertyValueUI));
                }

                return s_expressionTypeEditor;
            }
        }

        private static IECInstance s_filePickerTypeEditor;
        /// <summary>
        /// Carries only a UI editor, ECFilePickerEditor. The filters and start folder are set per
        /// property by SetFilePickerInfo in CreateFilePickerProperty.
        /// </summary>
        private static IECInstance FilePickerTypeEditor
        {
            get
            {
                if (null == s_filePickerTypeEditor)
                {
                    s_filePickerTypeEditor = ECPropertyPane.CreateExtendedType("FilePickerTypeEditor");
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(s_filePickerTypeEditor, typeof(ECFilePickerEditor));
                }

                return s_filePickerTypeEditor;
            }
        }

        private static IECInstance s_baseCSTypeEditor = null;
        /// <summary>
        /// Registers BaseCSConverter as the type converter and attaches no UI editor;
        /// CreateBaseCSProperty attaches it.
        /// </summary>
        private static IECInstance BaseCSTypeEditor
        {
            get
            {
                if (null == s_baseCSTypeEditor)
                {
                    s_baseCSTypeEditor = ECPropertyPane.CreateExtendedType("BaseCSTypeEditor");
                    ECPropertyPane.SetExtendedTypeTypeConverter(s_baseCSTypeEditor, typeof(BaseCSConverter));
                }

                return s_baseCSTypeEditor;
            }
        }

        /// <summary>
        /// Attaches the extended type to the elements of an array property when isArrayMember is
        /// true, otherwise to the property itself.
        /// </summary>
        public static void SetExtendedType(IECProperty prop, IECInstance extendedType, bool isArrayMember)
        {
            if (isArrayMember)
            {
                ECPropertyPane.SetMemberExtendedType(prop, extendedType);
            }
            else
            {
                ECPropertyPane.SetExtendedType(prop, extendedType);
            }
        }

        /// <summary>
        /// Shared first step of every Create helper here. It returns null, building nothing, when
        /// propName fails EC name validation. Otherwise it builds the property from its type and
        /// data, sets DisplayLabel only for a non-empty displayName, and then sets the read-only
        /// flag, sort priority and category.
        /// </summary>
        public static LightweightProperty CreateProperty(string propName, string displayName, IECLightweightType propType,
            object propData, int sortPriority, IECInstance category,
            bool isReadOnly)
        {
            if (!ECNameValidation.IsValid(propName))
            {
                return null;
            }

            LightweightProperty prop = new LightweightProperty(propName, propType, propData);

            if (!string.IsNullOrEmpty(displayName))
            {
                prop.DisplayLabel = displayName;
            }
            prop.IsReadOnly = isReadOnly;

            ECPropertyPane.SetPriority(prop, sortPriority);
            ECPropertyPane.SetCategory(prop, category);

            return prop;
        }

        public static LightweightProperty
        CreatePoint3dProperty(string propName, string displayName, LightweightPoint3dType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            // The base settings come from CreateProperty; this helper and the ones below it differ
            // only in what they attach afterward.
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = PropertyUtil.Point3dConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty
        CreateVector3dProperty(string propName, string displayName, LightweightPoint3dType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            // Takes the same point type as CreatePoint3dProperty but attaches the vector
            // converter.
            IECInstance ex = Vector3dConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }


        /// <summary>
        /// Takes a point type but attaches the angle converter, so all three components go through
        /// AngleTypeConverter.
        /// </summary>
        public static LightweightProperty
        CreateAngle3dProperty(string propName, string displayName, LightweightPoint3dType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = AngleConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        /// <summary>
        /// Scale values share the point type and attach the plain double converter, not the
        /// distance converter.
        /// </summary>
        public static LightweightProperty
        CreateScale3dProperty(string propName, string displayName, LightweightPoint3dType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = DoubleConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty
        CreateDoubleProperty(string propName, string displayName, LightweightDoubleExType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = DoubleConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty
        CreateDistanceProperty(string propName, string displayName, LightweightDoubleExType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            // Double-valued like CreateDoubleProperty, but attaches DistanceConverter.
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = DistanceConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty
        CreateAngleProperty(string propName, string displayName, LightweightDoubleExType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            // Same value type as CreateDistanceProperty, with AngleConverter attached instead.
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            IECInstance ex = AngleConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        /// <summary>
        /// Booleans get no extended type. The pane is told to allow the value in expressions and to
        /// show the localized BOOL_True and BOOL_False strings.
        /// </summary>
        public static LightweightProperty
        CreateBooleanProperty(string propName, string displayName, LightweightBooleanType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            ECPropertyPane.SetUseBooleanInExpressions(prop);
            ECPropertyPane.SetBooleanDisplayStrings(prop, LocalizableStrings.Get("BOOL_True"), LocalizableStrings.Get("BOOL_False"));

            return prop;
        }

        /// <summary>
        /// fileFilters is a '|'-separated list of name and pattern pairs. defaultPath sets the
        /// start folder and, when no filters were given, one filter built from its extension.
        /// </summary>
        public static LightweightProperty
        CreateFilePickerProperty(string propName, string displayName, LightweightStringType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly,
                            string defaultPath, string fileFilters)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);
            // A read-only property is returned at this point, so it gets neither picker settings
            // nor the file picker editor.
            if (isReadOnly)
            {
                return prop;
            }

            string[] filters = null;
            int filterMenuIndex = -1; // don't show filters
            if (!String.IsNullOrEmpty(fileFilters))
            {
                // Parse out filters
                string[] filterSplit = fileFilters.Split(new char[]{'|'});
                // Example: "Text|*.txt|All|*.*" splits into 4 parts, giving 2 filters,
                // "Text|*.txt" and "All|*.*". With an odd count, integer division drops the last
                // unpaired part. A string with no '|' gives 1 part and an empty filter array, yet
                // filterMenuIndex still becomes 0.
                int numFilters = filterSplit.Length/2;
                filters = new string[numFilters];
                for (int i=0; i<numFilters; ++i)
                {
                    // Merge the name and pattern into one filter
                    filters[i] = filterSplit[i*2] + "|" + filterSplit[i*2+1];
                }

                // This means we'll show filters, without this even if filters are
                // supplied they won't be shown.
                filterMenuIndex = 0;
            }

            string initDir = string.Empty;
            if (!String.IsNullOrEmpty(defaultPath))
            {
                // A path with no extension is taken as a folder and used as the start directory
                // unchanged.
                string ext = System.IO.Path.GetExtension(defaultPath);
                if (String.IsNullOrEmpty(ext))
                {
                    // This means default value is a directory.
                    initDir = defaultPath;
                }
                else
                {
                    // GetExtension keeps the leading dot, so for "models/plan.dgn" the extension
                    // ".dgn" becomes "dgn" and the start directory becomes "models".
                    ext = ext.Substring(1);

                    initDir = System.IO.Path.GetDirectoryName(defaultPath);
                    // An extension filter is made only when the caller supplied no filters. The
                    // localized TEMPLATE_Filter text is formatted with the extension as its
                    // argument and becomes the single filter only if the result is non-empty.
                    if ((null == filters) && (!String.IsNullOrEmpty(ext)))
                    {
                        fileFilters = String.Format(LocalizableStrings.Get("TEMPLATE_Filter"), ext);
                        if (!String.IsNullOrEmpty(fileFilters))
                        {
                            filters = new string[1];
                            filters[0] = fileFilters;

                            // This means we'll show filters, without this even if filters are
                            // supplied they won't be shown.
                            filterMenuIndex = 0;
                        }
                    }
                }
            }

            // Picker settings are stored on the property before FilePickerTypeEditor is attached.
            // The first argument is null, and the computed filters, menu index and start folder go
            // in.
            ECPropertyPane.SetFilePickerInfo(prop, null,
                filters,
                filterMenuIndex,
                initDir,
                false,   // Don't create directory if it doesn't exist
                false,    // Don't force relative paths
                false,    // Hide path in grid
                false);

            IECInstance ex = FilePickerTypeEditor;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty
        CreateIntProperty(string propName, string displayName, LightweightInt32ExType propType, object propData,
                            int sortPriority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName, propType, propData,
                            sortPriority, category, isReadOnly);

            // Attaches the converter-only IntegerConverter; IntegerTypeEditor is not used here.
            IECInstance ex = IntegerConverter;

            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

        public static LightweightProperty CreateBaseCSProperty(string propName, string displayName,
            LightweightBaseCSType propType, object propData, int sortPriority,
            IECInstance category, bool isReadOnly)
        {
            LightweightProperty prop = PropertyUtil.CreateProperty(propName, displayName,
                propType, propData, sortPriority, category, isReadOnly);

            // The coordinate-system property gets BaseCSTypeEditor, which carries BaseCSConverter.
            IECInstance ex = BaseCSTypeEditor;
            ECPropertyPane.SetExtendedType(prop, ex);

            return prop;
        }

    }

    /// <summary>
    /// Holds one value of type T. When that value is IDisposable, it is disposed on Dispose, on
    /// finalization, or when op_Assign replaces it. The op_ methods expose assignment, member
    /// access and implicit conversion as ordinary named methods.
    /// </summary>
    internal class AutoHandle<T> : IDisposable {

        /// <summary>
        /// The parameterless constructor leaves this as default(T). For a non-nullable value type,
        /// IsNull is therefore false.
        /// </summary>
        T m_val;

        public bool IsNull
        {
            get
            {
                return (null == m_val);
            }
        }

        public T Value
        {
            get
            {
                return m_val;
            }
        }

        public AutoHandle()
        {
        }

        public AutoHandle(T val)
        {
            m_val = val;
        }


        //
        // Dispose / destroy
        //
        ~AutoHandle()
        {
            // On the finalizer path, Dispose(false) runs dynamic_init, which disposes the held
            // value the same way the Dispose(true) path does.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the value when it is non-null and IDisposable. The reference is kept, so Value
        /// still returns the disposed object.
        /// </summary>
        private void do_dtor()
        {
            if ((null != m_val) && (m_val is IDisposable))
            {
                ((IDisposable)m_val).Dispose();
            }
        }


        /// <summary>
        /// Same test and call as do_dtor; within this class only the finalizer branch of
        /// Dispose(bool) calls it.
        /// </summary>
        private void dynamic_init()
        {
            if ((null != m_val) && (m_val is IDisposable))
            {
                ((IDisposable)m_val).Dispose();
            }
        }

        /// <summary>
        /// Disposes the current value before storing the new one, then returns the new value. If
        /// the same object is passed in, it is disposed and then stored again.
        /// </summary>
        public T op_Assign(T val)
        {
            if ((null != m_val) && (m_val is IDisposable))
            {
                ((IDisposable)m_val).Dispose();
            }
            m_val = val;
            return val;
        }

        //
        // Structure access
        //
        public T op_MemberSelection()
        {
            return m_val;
        }

        //
        // Convenience
        //
        public T op_Implicit()
        {
            return m_val;
        }


        /// <summary>
        /// True comes from Dispose() and runs do_dtor; false comes from the finalizer and runs
        /// dynamic_init. Both paths dispose the held value.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // dispose other managed objects here
                do_dtor();
            }

            if (!disposing) {
                dynamic_init();
            }
        }

        public void Dispose() {
            // we don't want to be double called
            Dispose(true);
            // Without this, the finalizer would later call Dispose(false) and dispose the held
            // value a second time.
            GC.SuppressFinalize(this);
        }
    }
}
