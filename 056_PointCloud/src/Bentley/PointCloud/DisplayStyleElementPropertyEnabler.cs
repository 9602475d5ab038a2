/*
 * Exposes the properties of a point cloud display style element, and of its classification
 * entries, to the property pane as lightweight EC properties. The constructor builds one typed
 * value handler for each data kind: int, double, string, boolean and element color. Each handler
 * is wired to this class's own get and set delegates, all five share one read-only delegate, and
 * the enabler then registers itself with the property manager. The two property classes are built
 * lazily on first read, which also creates the categories they use, and Schema in turn lazily
 * wraps the display-style class in a schema. Each property is created with a key from
 * DisplayStyleElementProperty or ClassificationProperty and a priority from the matching priority
 * enum.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;

using Bentley.Properties;

#endregion

namespace Bentley.PointCloud
    {
#pragma warning disable 1591    // Disable warning for missing XML comment for non-public type or member
    [InstanceOnLoad]
    public partial class DisplayStyleElementPropertyEnabler : BaseElementPropertyEnabler
        {
        #region Fields

        /// <summary>
        /// Set only at the end of the constructor. Instance has no lazy creation, so it stays null
        /// until an enabler has been constructed.
        /// </summary>
        private static DisplayStyleElementPropertyEnabler s_instance;

        // ECClasses
        private IECSchema m_schema;
        /// <summary>
        /// Both classes stay null until their property getter is first read; see
        /// DisplayStyleProperties and ClassificationProperties below.
        /// </summary>
        private LightweightClass m_displayStyleProperties;
        private LightweightClass m_classificationProperties;

        // ECTypes
        private LightweightInt32Type m_intType;
        private LightweightStringType m_stringType;
        private LightweightBooleanType m_boolType;
        private LightweightDoubleType m_doubleType;

        private LightweightElementColorType m_colorType;

        private IsNullDelegate m_propertyNullDelegate;
        private ReadOnlyDelegate m_propertyReadOnlyDelegate;

        // Category
        private IECInstance           m_RGBCat;
        /// <summary>
        /// These categories are created in FillProperties and FillClassifProperties, so each stays
        /// null until the matching property class is first built.
        /// </summary>
        private IECInstance           m_IntensityCat;
        private IECInstance           m_ClassificationCat;
        private IECInstance           m_ElevationCat;
        private IECInstance           m_DSNameCat;
        private IECInstance           m_ClassifPropertyCat;

        #endregion

        public DisplayStyleElementPropertyEnabler() : base("DisplayStyleElementPropertyEnabler", "DisplayStyle Element Properties")
            {
            // Each type is built from a getter and setter pair of this class, and every property
            // of that data kind created later shares that pair.
            m_intType = new LightweightInt32Type(new LightweightInt32Type.ValueDelegate(GetIntDelegate), new LightweightInt32Type.SetDelegate(SetIntDelegate));
            m_doubleType = new LightweightDoubleType(new LightweightDoubleType.ValueDelegate(GetDoubleDelegate), new LightweightDoubleType.SetDelegate(SetDoubleDelegate));
            m_stringType = new LightweightStringType(new LightweightStringType.ValueDelegate(GetStringDelegate), new LightweightStringType.SetDelegate(SetStringDelegate));
            m_boolType = new LightweightBooleanType(new LightweightBooleanType.ValueDelegate(GetBooleanDelegate), new LightweightBooleanType.SetDelegate(SetBooleanDelegate));

            m_colorType = new LightweightElementColorType(new LightweightElementColorType.ValueDelegate(GetColorDelegate), new LightweightElementColorType.SetDelegate(SetColorDelegate));

            m_propertyNullDelegate = new IsNullDelegate(this.PropertyNullDelegate);
            m_propertyReadOnlyDelegate = new ReadOnlyDelegate(this.PropertyReadOnlyDelegate);

            // All five value types share one read-only delegate. The property classes get their
            // own class-level read-only delegates when they are built.
            m_intType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            m_doubleType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            m_stringType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            m_boolType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            m_colorType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;

            // Registration runs before s_instance is set, so Instance still returns the previous
            // value, or null, during registration.
            Bentley.Properties.PropertyManager.Instance.AddElementPropertyEnabler(this);
            s_instance = this;
            }

        #region Protected methods
        public override IECSchema Schema
            {
            get
                {
                // Only the display-style class goes into the schema. Reading
                // DisplayStyleProperties here builds and fills it if this is its first use.
                if (null == m_schema)
                    {
                    m_schema = new ECSchema("DisplayStyleElementSchema", 1, 0, "DisplayStyleElement");
                    m_schema.AddClass(DisplayStyleProperties);
                    }
                return m_schema;
                }
            }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reports every property as not null, regardless of instance, property or array index.
        /// </summary>
        private LWIsNullReturnValue PropertyClassesNullDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
            {
            return LWIsNullReturnValue.DACP_PropertyIsNotNull;
            }

        /// <summary>
        /// The MarshalAs attribute makes the bool return marshal as a one-byte value for interop
        /// callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool DisplayStylePropertiesReadOnlyDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
            {
            // Instance data that is not a DisplayStyleNavObject, null included, is treated as
            // editable and gets false.
            DisplayStyleNavObject displayStyleProperty = instanceDataIn as DisplayStyleNavObject;
            if (null != displayStyleProperty)
                {
                return Utilities.IsElementReadOnly(displayStyleProperty.GetElement());
                }

            return false;
            }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool ClassifPropertiesReadOnlyDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
            {
            // Same rule as the display-style check: editability follows the classification's
            // element, and any other data, null included, is editable.
            ClassifNavObject classifProperty = instanceDataIn as ClassifNavObject;
            if (null != classifProperty)
                {
                return Utilities.IsElementReadOnly(classifProperty.GetElement());
                }
            return false;
            }

        private void FillProperties(LightweightClass propertiesClassIn)
            {
            // These two lists hold the labels and values of the elevation axis enumeration. They
            // are filled in step, so index i of one matches index i of the other.
            List<string> enumStrings = new List<string>();
            List<int> enumInts = new List<int>();

            // Categories 
            m_DSNameCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("General", Utilities.GetLocalizedString("General"), null, (int)Bentley.ECObjects.UI.ECDisplayPriority.Low + 4, true);
            // The offsets from Low give the five categories distinct priorities: General Low+4,
            // RGB Low+3, Intensity Low+2, Elevation Low+1 and Classification Low.
            m_ElevationCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("Elevation", Utilities.GetLocalizedString("Elevation"), null, (int)Bentley.ECObjects.UI.ECDisplayPriority.Low + 1, true);
            m_ClassificationCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("Classification", Utilities.GetLocalizedString("Classification"), null, (int)Bentley.ECObjects.UI.ECDisplayPriority.Low, true);
            m_IntensityCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("Intensity", Utilities.GetLocalizedString("Intensity"), null, (int)Bentley.ECObjects.UI.ECDisplayPriority.Low + 2, true);
            m_RGBCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("RGB", Utilities.GetLocalizedString("RGB"), null, (int)Bentley.ECObjects.UI.ECDisplayPriority.Low + 3, true);

            // Properties.

            LightweightProperty DSName = LightweightPropertyHelper.CreateStringProperty("StyleName", Utilities.GetLocalizedString("Name"),
                                    m_stringType, DisplayStyleElementProperty.StyleName, (int)DisplayStyleElementEnablerPropertyPriority.StyleName, m_DSNameCat, false);
            // Name, classification activation and RGB activation are added as soon as they are
            // built. The intensity and elevation properties are added together at the end.
            propertiesClassIn.Add(DSName);

            LightweightProperty cl_activation = LightweightPropertyHelper.CreateBooleanProperty("ClassifActivation", Utilities.GetLocalizedString("Active"),
                                    m_boolType, DisplayStyleElementProperty.ClassifActivation, (int)DisplayStyleElementEnablerPropertyPriority.ClassifActivation, m_ClassificationCat, false, "On", "Off");
            propertiesClassIn.Add(cl_activation);

            LightweightProperty rgb_activation = LightweightPropertyHelper.CreateBooleanProperty("RGBActivation", Utilities.GetLocalizedString("Active"),
                                    m_boolType, DisplayStyleElementProperty.RGBActivation, (int)DisplayStyleElementEnablerPropertyPriority.RGBActivation, m_RGBCat, false, "On", "Off");
            propertiesClassIn.Add(rgb_activation);

            LightweightProperty int_activation = LightweightPropertyHelper.CreateBooleanProperty("IntensityActivation", Utilities.GetLocalizedString("Active"),
                                    m_boolType, DisplayStyleElementProperty.IntensityActivation, (int)DisplayStyleElementEnablerPropertyPriority.IntensityActivation, m_IntensityCat, false, "On", "Off");            
            // int_activation is flagged to require reload here, but it joins the class only with
            // the other intensity properties below.
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(int_activation);

            // Range and Offset each get their own extended type so that a dedicated WinForms
            // editor, RangeEditor or OffSetEditor, handles the integer value.
            LightweightProperty Intrange = LightweightPropertyHelper.CreateProperty("Range", Utilities.GetLocalizedString("Range"),
                                    m_intType, DisplayStyleElementProperty.IntensityRange, (int)DisplayStyleElementEnablerPropertyPriority.IntensityRange, m_IntensityCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(Intrange);
            IECInstance Intrange_extentedType = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType("RangeValue");
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(Intrange, Intrange_extentedType);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeWinFormUIEditor(Intrange_extentedType, typeof(RangeEditor));

            LightweightProperty IntOffset = LightweightPropertyHelper.CreateProperty("Offset", Utilities.GetLocalizedString("Offset"),
                                    m_intType, DisplayStyleElementProperty.IntensityOffset, (int)DisplayStyleElementEnablerPropertyPriority.IntensityOffset, m_IntensityCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(IntOffset);
            IECInstance Intoffset_extendedType = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType("OffsetValue");
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(IntOffset, Intoffset_extendedType);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeWinFormUIEditor(Intoffset_extendedType, typeof(OffSetEditor));

            // Colorization uses a type converter rather than a UI editor. The extended type is
            // created before the property and attached to it afterwards.
            IECInstance int_extended_type = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType("IntensityColorization");
            LightweightProperty Intcolor = LightweightPropertyHelper.CreateProperty("IntensityColorization", Utilities.GetLocalizedString("Colorization"),
                                    m_intType, DisplayStyleElementProperty.IntensityColorization, (int)DisplayStyleElementEnablerPropertyPriority.IntensityColorization, 
                                    m_IntensityCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(Intcolor, int_extended_type);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter(int_extended_type, typeof(IntensityRampListConverter));
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(Intcolor);

            // ELEVATION
            enumStrings.Clear();
            enumInts.Clear();
            // Four entries are added. Labels X, Y and Z map to the matching PCDDataOrientation
            // values, and the ACS label maps to ViewZ.
            enumStrings.Add(Utilities.GetLocalizedString("X"));
            enumInts.Add((int)PCDDataOrientation.X);
            enumStrings.Add(Utilities.GetLocalizedString("Y"));
            enumInts.Add((int)PCDDataOrientation.Y);
            enumStrings.Add(Utilities.GetLocalizedString("Z"));
            enumInts.Add((int)PCDDataOrientation.Z);
            enumStrings.Add(Utilities.GetLocalizedString("ACS"));
            enumInts.Add((int)PCDDataOrientation.ViewZ);

            LightweightProperty ElevAct = LightweightPropertyHelper.CreateBooleanProperty("ElevationActivation", Utilities.GetLocalizedString("Active"),
                                    m_boolType, DisplayStyleElementProperty.ElevationActivation, (int)DisplayStyleElementEnablerPropertyPriority.ElevationActivation, m_ElevationCat, false, "On", "Off");
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(ElevAct);

            // Depth and start are the only properties in this class that use the double type.
            LightweightProperty ElevDepth = LightweightPropertyHelper.CreateDoubleProperty("ElevationDepth", Utilities.GetLocalizedString("Depth"),
                                    m_doubleType, DisplayStyleElementProperty.ElevationDepth, (int)DisplayStyleElementEnablerPropertyPriority.ElevationDepth, m_ElevationCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(ElevDepth);

            LightweightProperty ElevStart = LightweightPropertyHelper.CreateDoubleProperty("ElevationStart", Utilities.GetLocalizedString("Start"),
                                    m_doubleType, DisplayStyleElementProperty.ElevationStart, (int)DisplayStyleElementEnablerPropertyPriority.ElevationStart, m_ElevationCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(ElevStart);

            // The labels and values go in as parallel arrays taken from the two lists, in the
            // order they were added.
            LightweightProperty Elevaxis = LightweightPropertyHelper.CreateIntProperty("ElevationAxis", Utilities.GetLocalizedString("Axis"),
                                    m_intType, DisplayStyleElementProperty.ElevationAxis, (int)DisplayStyleElementEnablerPropertyPriority.ElevationAxis,
                                    m_ElevationCat, Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, false, enumStrings.ToArray(), enumInts.ToArray());
            // ToArray copies each list, so the axis property keeps its entries even though the
            // lists are cleared here.
            enumStrings.Clear();
            enumInts.Clear();

            // Elevation colorization mirrors intensity colorization, with
            // ElevationRampListConverter as its converter.
            IECInstance Elev_extended_type = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType("ElevationColorization");
            LightweightProperty Elevcolor = LightweightPropertyHelper.CreateProperty("ElevationColorization", Utilities.GetLocalizedString("Colorization"),
                                    m_intType, DisplayStyleElementProperty.ElevationColorization, (int)DisplayStyleElementEnablerPropertyPriority.ElevationColorization, m_ElevationCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(Elevcolor, Elev_extended_type);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter(Elev_extended_type, typeof(ElevationRampListConverter));
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(Elevcolor);

            LightweightProperty Clamped = LightweightPropertyHelper.CreateBooleanProperty("ElevationClamped", Utilities.GetLocalizedString("Clamped"),
                                    m_boolType, DisplayStyleElementProperty.ElevationClamped, (int)DisplayStyleElementEnablerPropertyPriority.ElevationClamped, m_ElevationCat, false, "Yes", "No");
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(Clamped);

            // The ten intensity and elevation properties are added here, after the three added
            // earlier, so the class ends with thirteen properties.
            propertiesClassIn.Add(int_activation);
            propertiesClassIn.Add(IntOffset);
            propertiesClassIn.Add(Intrange);
            propertiesClassIn.Add(Intcolor);
            propertiesClassIn.Add(ElevDepth);
            propertiesClassIn.Add(ElevStart);
            propertiesClassIn.Add(ElevAct);
            propertiesClassIn.Add(Elevaxis);
            propertiesClassIn.Add(Elevcolor);
            propertiesClassIn.Add(Clamped);          
            }

        /// <summary>
        /// Builds the four properties of one classification entry under a single category. That
        /// category has a fixed priority of 200 rather than an offset from ECDisplayPriority.Low.
        /// </summary>
        private void FillClassifProperties(LightweightClass propertiesClassIn)
            {   
            m_ClassifPropertyCat = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory("ClassificationProperty", Utilities.GetLocalizedString("Class"), null, 200, true);

            // Name and Id pass true for the final flag, where Color and ClassChecked pass false.
            LightweightProperty cl_name = LightweightPropertyHelper.CreateStringProperty("ClassifName", Utilities.GetLocalizedString("Name"),
                                    m_stringType, ClassificationProperty.ClassifName, (int)ClassificationPropertyEnablerPriority.ClassifName, m_ClassifPropertyCat, true);
            propertiesClassIn.Add(cl_name);

            // The null label and value arrays give the id property no enumeration list.
            LightweightProperty cl_Id = LightweightPropertyHelper.CreateIntProperty("ClassifId", Utilities.GetLocalizedString("ClassifId"),
                                    m_intType, ClassificationProperty.ClassifId, (int)ClassificationPropertyEnablerPriority.ClassifId, m_ClassifPropertyCat, Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType.None, true, null, null);
            propertiesClassIn.Add(cl_Id);

            // Color uses the element color type and the built-in Color extended type instead of a
            // custom one.
            LightweightProperty cl_color = LightweightPropertyHelper.CreateProperty("ClassifColor", Utilities.GetLocalizedString("Color"),
                                    m_colorType, ClassificationProperty.ClassifColor, (int)ClassificationPropertyEnablerPriority.ClassifColor, m_ClassifPropertyCat, false);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType(cl_color, Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType.Color);
            propertiesClassIn.Add(cl_color);

            LightweightProperty cl_checked = LightweightPropertyHelper.CreateBooleanProperty("ClassChecked", Utilities.GetLocalizedString("ClassChecked"),
                                    m_boolType, ClassificationProperty.ClassifChecked, (int)ClassificationPropertyEnablerPriority.ClassifChecked, m_ClassifPropertyCat, false, "On", "Off");
            // Of the four classification properties, only ClassChecked is flagged to require
            // reload.
            Bentley.ECObjects.UI.ECPropertyPane.SetRequiresReload(cl_checked);
            propertiesClassIn.Add(cl_checked);            
            }
        #endregion



        public static DisplayStyleElementPropertyEnabler Instance
            {
            get { return s_instance; }
            }

        internal LightweightClass DisplayStyleProperties
            {
            get
                {
                // The field is assigned before FillProperties runs. A read of this property during
                // the fill therefore returns the same object instead of building a second one.
                if (null == m_displayStyleProperties)
                    {
                    LightweightClass displayStyleProperties = new LightweightClass("DisplayStyleElement");
                    this.m_displayStyleProperties = displayStyleProperties;
                    FillProperties(displayStyleProperties);
                    // The class-level read-only delegate is attached once the properties are
                    // filled. It decides editability from the DisplayStyleNavObject's element.
                    m_displayStyleProperties.IsReadOnlyDelegate = new ReadOnlyDelegate(this.DisplayStylePropertiesReadOnlyDelegate);

                    Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties(m_displayStyleProperties);
                    }
                return m_displayStyleProperties;
                }
            }

        internal LightweightClass ClassificationProperties
            {
            get
                {
                // Built the same way as DisplayStyleProperties, but this class is not added to the
                // schema returned by Schema.
                if (null == m_classificationProperties)
                    {
                    LightweightClass classificationProperties = new LightweightClass("ClassifProperty");
                    this.m_classificationProperties = classificationProperties;
                    FillClassifProperties(classificationProperties);
                    // Editability for the whole class follows the element of the ClassifNavObject
                    // the values come from.
                    m_classificationProperties.IsReadOnlyDelegate = new ReadOnlyDelegate(this.ClassifPropertiesReadOnlyDelegate);

                    Bentley.ECObjects.UI.ECPropertyPane.SetDontShowNullProperties(m_classificationProperties);
                    }
                return m_classificationProperties;
                }
            }    
        }
    }
