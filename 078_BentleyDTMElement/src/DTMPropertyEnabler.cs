/*
 * Builds the lightweight EC schema that the property pane uses to show and edit terrain-model
 * element properties. One enabler object is stored in a static field when it is constructed, and
 * it registers with PropertyManager when one exists. It lazily creates the schema, the pane
 * categories and several property classes, caching each on first access so later reads reuse it.
 * Each class getter adds its class to Schema before filling it, and Schema creates itself on first
 * read. FillDisplayCategory, FillFeatureCategory, FillSourceCategory, FillEdgeMethodCategory and
 * AddPointCellStructProperty fill a caller's class through AddProperty overloads; each overload
 * attaches a label, category, sort priority, read-only flag and an optional format or extended
 * type before adding the property.
 */
namespace Bentley.DTM.Element
{
    using System;

    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Lightweight;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.UI;
    using Bentley.Geometry;
    using Bentley.MicroStation.Templates.Support;
    using Bentley.Properties;
    using Bentley.Properties.TextProperties;
    using Bentley.Civil.DTM;
    using Bentley.Civil.DTM.ECCategory;
    using Bentley.MicroStation.Templates;
    using PropertyExtendedType = Bentley.ECObjects.UI.ECPropertyPane.PropertyExtendedType;
    using PropertyCategory = Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory;

    [InstanceOnLoad]
    internal partial class DTMPropertyEnabler : BaseElementPropertyEnabler
    {
        #region Fields and Constructors
        /// <summary>
        /// Holds the enabler; the constructor writes it and Instance reads it, creating an enabler
        /// only when the field is still null.
        /// </summary>
        static DTMPropertyEnabler s_instance;

        /// <summary>
        /// Extended types created once in the constructor for color, line style and weight values;
        /// each pairs a WinForms editor and type converter with the pane's built-in formatter of
        /// the same kind.
        /// </summary>
        IECInstance m_colorET;

        IECInstance m_styleET;

        IECInstance m_weightET;

        /// <summary>
        /// Created on first read of Schema; each lazily built class below is added to it as soon as
        /// it is created.
        /// </summary>
        IECSchema m_schema;

        /// <summary>
        /// Category caches, so that every class and Fill call that asks for a group gets the same
        /// category instance instead of a new one each time.
        /// </summary>
        IECInstance m_sourceCat;

        IECInstance m_referenceFileCat;

        IECInstance m_terrainModelFeaturesCat;

        IECInstance m_edgeMethodCat;

        LightweightClass m_DTMFeaturePropertiesClass;

        LightweightClass m_DTMSourcePropertiesClass;

        LightweightClass m_DTMPropertiesClass;

        LightweightClass m_DTMInformationClass;

        LightweightClass m_DTMEdgeMethodClass;

        LightweightClass m_DTMRegionsClass;

        LightweightClass m_DTMGeneralContoursClass;

        LightweightClass m_DTMGeneralContoursMajorClass;

        LightweightClass m_DTMGeneralContoursMinorClass;

        LightweightClass m_DTMContoursClass;

        LightweightClass m_DTMSpotsClass;

        LightweightClass m_DTMTrianglesClass;

        LightweightClass m_DTMRasterDrapingClass;

        /// <summary>
        /// Class caches that stay null until their getter first runs; the getter then builds,
        /// registers and fills the class and keeps it here for later reads.
        /// </summary>
        LightweightClass m_MrDTMClass;

        LightweightClass m_subElementDisplayPropertiesClass;

        LightweightClass m_DTMFlowArrowsClass;

        LightweightClass m_DTMLowPointsClass;

        LightweightClass m_DTMHighPointsClass;

        LightweightClass m_DTMFeaturesClass;

        LightweightClass m_DTMOverrideSymbologyClass;

        LightweightClass m_DTMOSTemplateClass;

        LightweightClass m_DTMCatchmentAreasClass;

        LightweightClass m_DTMFeatureSpotsClass;

        LightweightClass m_DTMPondsClass;

        /// <summary>
        /// Shared PointCell struct class, built by the first AddPointCellStructProperty call and
        /// reused as the value type for every later point-cell property.
        /// </summary>
        LightweightClass m_DTMPointCellStruct;

        /// <summary>
        /// Passes the two identifiers to the base enabler, stores itself as the instance, prepares
        /// the three symbology extended types and finally registers with PropertyManager.
        /// </summary>
        public DTMPropertyEnabler()
            : base("Bentley.Civil.DTM.PropertyEnabler", "CivilDTMPropertyEnabler")
        {
            // Assigned before anything else, so Instance returns this object even when it was not
            // created through Instance; a later construction replaces the stored object.
            s_instance = this;

            // A property given this extended type is edited with ColorEditor, converted with
            // ColorTypeConverter and displayed with the pane's Color formatter; the type must
            // exist before the three setters can be applied to it.
            m_colorET = ECPropertyPane.CreateExtendedType("TMColor");
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(m_colorET, typeof(ColorEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(m_colorET, typeof(ColorTypeConverter));
            ECPropertyPane.SetExtendedTypePropertyValueFormatter(m_colorET, ECPropertyPane.GetPropertyValueFormatter("Color"));

            m_styleET = ECPropertyPane.CreateExtendedType("TMStyle");
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(m_styleET, typeof(LineStyleEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(m_styleET, typeof(LineStyleTypeConverter));
            ECPropertyPane.SetExtendedTypePropertyValueFormatter(m_styleET, ECPropertyPane.GetPropertyValueFormatter("Style"));

            m_weightET = ECPropertyPane.CreateExtendedType("TMWeight");
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(m_weightET, typeof(WeightEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(m_weightET, typeof(WeightTypeConverter));
            ECPropertyPane.SetExtendedTypePropertyValueFormatter(m_weightET, ECPropertyPane.GetPropertyValueFormatter("Weight"));

            // Registration is skipped when PropertyManager.Instance is null; the enabler is still
            // fully built, but this constructor does not add it to a manager.
            if (null != PropertyManager.Instance)
            {
                PropertyManager.Instance.AddElementPropertyEnabler(this);
            }
        }

        /// <summary>
        /// Returns the stored enabler, building one on first use; because the constructor also
        /// assigns s_instance, both routes leave the same object in the field.
        /// </summary>
        public static DTMPropertyEnabler Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new DTMPropertyEnabler();
                }

                return s_instance;
            }
        }
        #endregion Fields and Constructors

        #region Properties
        public override IECSchema Schema
        {
            get
            {
                // A null check alone guards creation, so the first reader builds the schema and
                // later readers get the cached object.
                if (null == m_schema)
                {
                    // Built with the name DTMElementSchema, the numbers 1 and 0 and the prefix
                    // cshm, and DTMPropertiesClass is added at once, so the schema is never
                    // returned without that class.
                    m_schema = new ECSchema("DTMElementSchema", 1, 0, "cshm");
                    m_schema.AddClass(DTMPropertiesClass);
                }

                return m_schema;
            }
        }

        /// <summary>
        /// Category for source feature display switches, created once with a localized label and
        /// its sort priority; FillSourceCategory places its properties here.
        /// </summary>
        internal IECInstance SourceCatagory
        {
            get
            {
                if (null == m_sourceCat)
                {
                    m_sourceCat = ECPropertyPane.CreateCategory("SourceFeaturesDisplay", StringLocalizer.Instance.GetLocalizedString("SourceFeaturesDisplay"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_SourceFeaturesDisplay, true);
                }

                return m_sourceCat;
            }
        }

        /// <summary>
        /// Category that receives the override-symbology switch from DTMOverrideSymbologyClass.
        /// </summary>
        internal IECInstance ReferenceFileCatagory
        {
            get
            {
                if (null == m_referenceFileCat)
                {
                    m_referenceFileCat = ECPropertyPane.CreateCategory("Reference", StringLocalizer.Instance.GetLocalizedString("Reference"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_ReferenceCategory, true);
                }

                return m_referenceFileCat;
            }
        }

        /// <summary>
        /// Category for calculated feature switches added by FillFeatureCategory.
        /// </summary>
        internal IECInstance FeaturesCatagory
        {
            get
            {
                if (null == m_terrainModelFeaturesCat)
                {
                    m_terrainModelFeaturesCat = ECPropertyPane.CreateCategory("CalculatedFeaturesDisplay", StringLocalizer.Instance.GetLocalizedString("CalculatedFeaturesDisplay"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_CalculatedFeaturesDisplay, true);
                }

                return m_terrainModelFeaturesCat;
            }
        }

        /// <summary>
        /// Edge-method category used by FillEdgeMethodCategory; unlike the other three category
        /// getters, it passes no trailing boolean to CreateCategory.
        /// </summary>
        internal IECInstance EdgeMethodCatagory
        {
            get
            {
                if (null == m_edgeMethodCat)
                {
                    m_edgeMethodCat = ECPropertyPane.CreateCategory("EdgeMethod", StringLocalizer.Instance.GetLocalizedString("EdgeMethod"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_EdgeMethod);
                }

                return m_edgeMethodCat;
            }
        }

        /// <summary>
        /// Builds the STM class on first read: it is added to Schema, given an element read-only
        /// delegate, and filled with Locate, Clip, two view point density values and Views, all in
        /// one STM category. Locate and Clip are built inline, while the last three go through
        /// AddProperty and then receive their own extended type with a dedicated WinForms editor.
        /// </summary>
        internal LightweightClass MrDTMClass
        {
            get
            {
                if (null == m_MrDTMClass)
                {
                    m_MrDTMClass = new LightweightClass("STM", true);
                    this.Schema.AddClass(m_MrDTMClass);

                    PropertyManager.SetElementReadOnlyDelegate(m_MrDTMClass);

                    // Type objects bind the enabler's getter and setter delegates; the
                    // DTMPropertySelector given to each property is what those delegates later
                    // receive as propertyData to pick the value to read or write.
                    LightweightDoubleType mrdtmDoubleType_General = new LightweightDoubleType(this.GetDoubleDelegate, this.SetDoubleDelegate);
                    LightweightBooleanType mrdtmBoolType_General = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);
                    LightweightStringType mrdtmStringType_General = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
                    LightweightInt32Type mrdtmIntType_General = new LightweightInt32Type(this.GetIntDelegate, this.SetIntDelegate);

                    IECInstance stmCategory = ECPropertyPane.CreateCategory("STM", StringLocalizer.Instance.GetLocalizedString("Scalable Terrain Model"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_STM);

                    // The third constructor argument is the selector passed back to the delegates
                    // as propertyData, as HeaderPropertyNullDelegate shows by casting it back to
                    // DTMPropertySelector.
                    LightweightProperty locateProperty = new LightweightProperty("Locate", mrdtmBoolType_General, DTMPropertySelector.Locate);
                    ECPropertyPane.SetCategory(locateProperty, stmCategory);
                    ECPropertyPane.SetPriority(locateProperty, (int)DTMSortProperty.Locate);
                    locateProperty.DisplayLabel = StringLocalizer.Instance.GetLocalizedString("Locate");
                    m_MrDTMClass.Add(locateProperty);
                    LightweightProperty clipProperty = new LightweightProperty("Clip", mrdtmBoolType_General, DTMPropertySelector.Clip);
                    ECPropertyPane.SetCategory(clipProperty, stmCategory);
                    ECPropertyPane.SetPriority(clipProperty, (int)DTMSortProperty.Clip);
                    clipProperty.DisplayLabel = StringLocalizer.Instance.GetLocalizedString("Clip");
                    m_MrDTMClass.Add(clipProperty);

                    string unshadedViewPointDensityDisplayLabel = StringLocalizer.Instance.GetLocalizedString("UnshadedViewPointDensity");
                    // Passing PropertyExtendedType.None makes AddProperty skip its own extended
                    // type, which leaves room for the custom one set just below.
                    LightweightProperty unshadedViewPointDensityProperty = this.AddProperty(m_MrDTMClass, "UnshadedViewPointDensity", PropertyExtendedType.None, DTMSortProperty.UnshadedViewPointDensity, stmCategory, DTMPropertySelector.UnshadedViewPointDensity, false, mrdtmIntType_General, unshadedViewPointDensityDisplayLabel);
                    // Each density property gets its own named extended type, and both types are
                    // wired to the same MrDTMViewPointDensityTypeEditor.
                    IECInstance extUnshadedViewPointDensity = ECPropertyPane.CreateExtendedType("MrDTMUnshadedViewPointDensity");
                    ECPropertyPane.SetExtendedType(unshadedViewPointDensityProperty, extUnshadedViewPointDensity);
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(extUnshadedViewPointDensity, typeof(Bentley.DTM.Element.MrDTMViewPointDensityTypeEditor));

                    string shadedViewPointDensityDisplayLabel = StringLocalizer.Instance.GetLocalizedString("ShadedViewPointDensity");
                    LightweightProperty shadedViewPointDensityProperty = this.AddProperty(m_MrDTMClass, "ShadedViewPointDensity", PropertyExtendedType.None, DTMSortProperty.NumFeatures, stmCategory, DTMPropertySelector.ShadedViewPointDensity, false, mrdtmIntType_General, shadedViewPointDensityDisplayLabel);
                    IECInstance extShadedViewPointDensity = ECPropertyPane.CreateExtendedType("MrDTMShadedViewPointDensity");
                    ECPropertyPane.SetExtendedType(shadedViewPointDensityProperty, extShadedViewPointDensity);
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(extShadedViewPointDensity, typeof(Bentley.DTM.Element.MrDTMViewPointDensityTypeEditor));

                    string viewsDisplayLabel = StringLocalizer.Instance.GetLocalizedString("Views");
                    // Views holds a string value, but the pane edits it through
                    // MrDTMViewFlagsTypeEditor, attached via the MrDTMViewsFlags extended type.
                    LightweightProperty viewsProperty = this.AddProperty(m_MrDTMClass, "Views", PropertyExtendedType.None, DTMSortProperty.Views, stmCategory, DTMPropertySelector.Views, false, mrdtmStringType_General, viewsDisplayLabel);
                    IECInstance extViews = ECPropertyPane.CreateExtendedType("MrDTMViewsFlags");
                    ECPropertyPane.SetExtendedType(viewsProperty, extViews);
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor(extViews, typeof(Bentley.DTM.Element.MrDTMViewFlagsTypeEditor));
                }

                return m_MrDTMClass;
            }
        }

        /// <summary>
        /// Builds a one-property class on first read: a boolean override switch shown as Yes/No in
        /// the reference-file category.
        /// </summary>
        internal LightweightClass DTMOverrideSymbologyClass
        {
            get
            {
                if (null == m_DTMOverrideSymbologyClass)
                {
                    m_DTMOverrideSymbologyClass = new LightweightClass("DTMOverrideSymbology", true);
                    this.Schema.AddClass(m_DTMOverrideSymbologyClass);

                    LightweightBooleanType boolType_General = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);

                    LightweightProperty overrideSymbology = new LightweightProperty("OverrideSymbology", boolType_General, DTMPropertySelector.OverrideSymbology);
                    ECPropertyPane.SetCategory(overrideSymbology, this.ReferenceFileCatagory);
                    ECPropertyPane.SetPriority(overrideSymbology, (int)DTMSortProperty.OverrideSymbology);
                    overrideSymbology.DisplayLabel = StringLocalizer.Instance.GetLocalizedString("OverrideSymbology");
                    // The Yes/No strings replace the pane's default boolean text for this property
                    // only.
                    ECPropertyPane.SetBooleanDisplayStrings(overrideSymbology, StringLocalizer.Instance.GetLocalizedString("Yes"), StringLocalizer.Instance.GetLocalizedString("No"));
                    // Flagged through SetRequiresReload before it is added to the class;
                    // FillEdgeMethodCategory flags EdgeMethod the same way.
                    ECPropertyPane.SetRequiresReload(overrideSymbology);

                    m_DTMOverrideSymbologyClass.Add(overrideSymbology);
                }

                return m_DTMOverrideSymbologyClass;
            }
        }

        /// <summary>
        /// Gets DTMFeatureSpotsClass
        /// </summary>
        internal LightweightClass DTMFeatureSpotsClass
        {
            // Builds the spot class on first read: a text on/off switch, prefix and suffix
            // strings, a point-cell choice, a cell scale and a text style, all in one Spot
            // category.
            get
            {
                if (null == m_DTMFeatureSpotsClass)
                {
                    m_DTMFeatureSpotsClass = new LightweightClass("DTMFeatureSpots", true);
                    this.Schema.AddClass(m_DTMFeatureSpotsClass);

                    LightweightDoubleType doubleType_General = new LightweightDoubleType(this.GetDoubleDelegate, this.SetDoubleDelegate);
                    LightweightBooleanType boolType_General = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);
                    LightweightStringType stringType_General = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
                    IECInstance featureSpotCategory = ECPropertyPane.CreateCategory("DisplayDTMFeatureSpots", StringLocalizer.Instance.GetLocalizedString("Spot"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_DTMFeatureSpots, true);

                    // Built inline rather than through AddProperty, so its On/Off display strings
                    // are set before the property joins the class.
                    LightweightProperty wantFeatureSpotText = new LightweightProperty("WantFeatureSpotText", boolType_General, DTMPropertySelector.WantFeatureSpotText);
                    ECPropertyPane.SetCategory(wantFeatureSpotText, featureSpotCategory);
                    ECPropertyPane.SetPriority(wantFeatureSpotText, (int)DTMSortProperty.WantSpotText);
                    wantFeatureSpotText.DisplayLabel = StringLocalizer.Instance.GetLocalizedString("DisplayText");
                    ECPropertyPane.SetBooleanDisplayStrings(wantFeatureSpotText, StringLocalizer.Instance.GetLocalizedString("On"), StringLocalizer.Instance.GetLocalizedString("Off"));
                    m_DTMFeatureSpotsClass.Add(wantFeatureSpotText);

                    // This eight-argument call resolves to the IECInstance overload without a
                    // format string, so the last argument becomes the display label.
                    this.AddProperty(m_DTMFeatureSpotsClass, "PrefixText", DTMSortProperty.FeatureSpotTextPrefix, featureSpotCategory, DTMPropertySelector.FeatureSpotTextPrefix, false, stringType_General, StringLocalizer.Instance.GetLocalizedString("TextPrefix"));

                    this.AddProperty(m_DTMFeatureSpotsClass, "SuffixText", DTMSortProperty.FeatureSpotTextSuffix, featureSpotCategory, DTMPropertySelector.FeatureSpotTextSuffix, false, stringType_General, StringLocalizer.Instance.GetLocalizedString("TextSuffix"));

                    // Builds the shared PointCell struct on the first call, or reuses it, and adds
                    // a struct-valued property edited by the active point specification editor.
                    this.AddPointCellStructProperty(m_DTMFeatureSpotsClass, "SpotCellName", DTMSortProperty.FeatureSpotCellName, featureSpotCategory, DTMPropertySelector.FeatureSpotCellName, StringLocalizer.Instance.GetLocalizedString("PointType"));

                    this.AddProperty(m_DTMFeatureSpotsClass, "SpotCellScale", DTMSortProperty.FeatureSpotCellScale, featureSpotCategory, DTMPropertySelector.SpotCellScale, false, doubleType_General, StringLocalizer.Instance.GetLocalizedString("CellScale"));

                    // Text style needs its own type object because it is read and written through
                    // the text-style delegates rather than the string ones.
                    LightWeightTextStyleType lwTextStyleType = new LightWeightTextStyleType(this.GetTextElementStyleDelegate, this.SetTextElementStyleDelegate);
                    this.AddProperty(m_DTMFeatureSpotsClass, "TextStyle", PropertyExtendedType.TextStyle, DTMSortProperty.FeatureSpotTextStyle, featureSpotCategory, DTMPropertySelector.FeatureSpotTextStyle, false, lwTextStyleType, StringLocalizer.Instance.GetLocalizedString("TextStyle"));
                }

                return m_DTMFeatureSpotsClass;
            }
        }
        #endregion Properties

        #region Methods

        internal void FillProperties(LightweightClass propertiesClassIn)
        {
        }

        /// <summary>
        /// Adds Name plus a read-only Information group of counts and range corners to the caller's
        /// class. The counts share one Int64 type object with a null delegate, and null properties
        /// are hidden, so the pane can leave out counts that report null.
        /// </summary>
        internal void FillDisplayCategory(LightweightClass propertiesClassIn)
        {
            LightweightStringType stringType_General = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
            LightweightDoubleType doubleType_General = new LightweightDoubleType(this.GetDoubleDelegate, this.SetDoubleDelegate);
            LightweightInt64Type longType_ReadOnly = new LightweightInt64Type(this.GetInt64Delegate, this.SetInt64Delegate);

            // Hides properties that report null; this relies on the IsNull delegates assigned to
            // the type objects just below.
            ECPropertyPane.SetDontShowNullProperties(propertiesClassIn);
            IECInstance informationCategory = ECPropertyPane.CreateCategory("Information", StringLocalizer.Instance.GetLocalizedString("Information"), null, (int)DTMPropertySortPriority.RH_DTMPropCat_Information);

            LightweightInt32Type intType_General = new LightweightInt32Type(this.GetIntDelegate, null);
            // The null delegates go on the shared type objects before any property below is
            // created from them.
            longType_ReadOnly.IsNullDelegate = this.Int64PropertyNullDelegate;
            stringType_General.IsNullDelegate = this.StringPropertyNullDelegate;

            // Name goes into the built-in Description category, and that PropertyCategory argument
            // selects the PropertyCategory overload.
            this.AddProperty(propertiesClassIn, "Name", DTMSortProperty.Name, PropertyCategory.Description, DTMPropertySelector.Name, false, stringType_General, StringLocalizer.Instance.GetLocalizedString("Name"));
            // Standard .NET numeric format with group separators and no decimals; under an en-US
            // culture a count of 1234567 shows as 1,234,567.
            string numFormatString = "{0:N0}";
            // Nine arguments with an IECInstance category resolve to the overload that also
            // applies the format string; readOnly true keeps the count from being edited in the
            // pane.
            this.AddProperty(propertiesClassIn, "NumTriangles", DTMSortProperty.Material, informationCategory, DTMPropertySelector.NumTriangles, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumTriangles"));
            this.AddProperty(propertiesClassIn, "NumBreaklines", DTMSortProperty.Views, informationCategory, DTMPropertySelector.NumBreaklines, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumBreakLines"));
            this.AddProperty(propertiesClassIn, "NumContours", DTMSortProperty.UnshadedViewPointDensity, informationCategory, DTMPropertySelector.NumContours, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumContours"));
            this.AddProperty(propertiesClassIn, "NumFeatures", DTMSortProperty.NumFeatures, informationCategory, DTMPropertySelector.NumFeatures, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumFeatures"));

            this.AddProperty(propertiesClassIn, "NumVoids", DTMSortProperty.NumVoids, informationCategory, DTMPropertySelector.NumVoids, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumVoids"));
            this.AddProperty(propertiesClassIn, "NumHoles", DTMSortProperty.NumHoles, informationCategory, DTMPropertySelector.NumHoles, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumHoles"));
            this.AddProperty(propertiesClassIn, "NumIslands", DTMSortProperty.NumIslands, informationCategory, DTMPropertySelector.NumIslands, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumIslands"));

            this.AddProperty(propertiesClassIn, "NumPointFeatures", DTMSortProperty.NumPointFeatures, informationCategory, DTMPropertySelector.NumPointFeatures, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumPointFeatures"));
            this.AddProperty(propertiesClassIn, "NumPoints", DTMSortProperty.RegionTag, informationCategory, DTMPropertySelector.NumPoints, true, longType_ReadOnly, numFormatString, StringLocalizer.Instance.GetLocalizedString("NumPoints"));
            // The setter is null, so the range corners can only be read; both corners share the
            // Coordinates extended type and GetRangeDelegate, and their selectors tell them apart.
            LightweightDPoint3dType dpType_ReadOnly = new LightweightDPoint3dType(this.GetRangeDelegate, null);
            this.AddProperty(propertiesClassIn, "RangeLow", PropertyExtendedType.Coordinates, DTMSortProperty.ContourLabelPrecision, informationCategory, DTMPropertySelector.RangeLow, true, dpType_ReadOnly, StringLocalizer.Instance.GetLocalizedString("RangeLow"));
            this.AddProperty(propertiesClassIn, "RangeHigh", PropertyExtendedType.Coordinates, DTMSortProperty.RangeHigh, informationCategory, DTMPropertySelector.RangeHigh, true, dpType_ReadOnly, StringLocalizer.Instance.GetLocalizedString("RangeHigh"));
        }

        /// <summary>
        /// Adds On/Off switches for calculated features to the shared calculated-features category;
        /// each AddProperty result is passed straight to SetBooleanDisplayStrings.
        /// </summary>
        internal void FillFeatureCategory(LightweightClass propertiesClassIn)
        {
            LightweightBooleanType boolType_General = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);
            IECInstance featuresCategory = this.FeaturesCatagory;

            // AddProperty returns the property it created, so the call nests directly inside
            // SetBooleanDisplayStrings.
            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantTriangles", DTMSortProperty.ContourLabelPrecision, featuresCategory, DTMPropertySelector.WantTriangles, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Triangles")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantContours", DTMSortProperty.ContourTextInterval, featuresCategory, DTMPropertySelector.WantContours, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Contours")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantRasterDraping", DTMSortProperty.WantRasterDraping, featuresCategory, DTMPropertySelector.WantRasterDraping, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("DisplayRasterDraping")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            // Null hiding and the boolean null delegate are set after the first three switches are
            // added; all eight switches here are built from the same boolType_General object.
            ECPropertyPane.SetDontShowNullProperties(propertiesClassIn);
            boolType_General.IsNullDelegate = this.BooleanPropertyNullDelegate;

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantSpots", DTMSortProperty.Views, featuresCategory, DTMPropertySelector.WantSpots, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("TriangleVertices")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantRegions", DTMSortProperty.Material, featuresCategory, DTMPropertySelector.WantRegions, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Regions")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantFlowArrows", DTMSortProperty.WantFlowArrows, featuresCategory, DTMPropertySelector.WantFlowArrows, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("FlowArrows")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantLowPoints", DTMSortProperty.WantLowPoints, featuresCategory, DTMPropertySelector.WantLowPoints, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("LowPoints")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantHighPoints", DTMSortProperty.WantHighPoints, featuresCategory, DTMPropertySelector.WantHighPoints, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("HighPoints")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));
        }

        /// <summary>
        /// Adds seven On/Off switches for source feature types to the shared source category, then
        /// turns on null hiding and sets the boolean null delegate on the type object they share.
        /// </summary>
        internal void FillSourceCategory(LightweightClass propertiesClassIn)
        {
            LightweightBooleanType boolType_General = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);

            IECInstance sourcesCategory = this.SourceCatagory;

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantBreaklineFeatures", DTMSortProperty.WantBreaklineFeatures, sourcesCategory, DTMPropertySelector.WantBreaklineFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Breakline")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantBoundaryFeatures", DTMSortProperty.WantBoundaryFeatures, sourcesCategory, DTMPropertySelector.WantBoundaryFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Boundary")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantContourFeatures", DTMSortProperty.WantContourFeatures, sourcesCategory, DTMPropertySelector.WantContourFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("ImportedContours")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantIslandFeatures", DTMSortProperty.WantIslandFeatures, sourcesCategory, DTMPropertySelector.WantIslandFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Island")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantHoleFeatures", DTMSortProperty.WantHoleFeatures, sourcesCategory, DTMPropertySelector.WantHoleFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Hole")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantVoidFeatures", DTMSortProperty.WantVoidFeatures, sourcesCategory, DTMPropertySelector.WantVoidFeatures, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Void")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            ECPropertyPane.SetBooleanDisplayStrings(
                this.AddProperty(propertiesClassIn, "WantSpotFeatures", DTMSortProperty.WantFeatureSpots, sourcesCategory, DTMPropertySelector.WantFeatureSpots, false, boolType_General, StringLocalizer.Instance.GetLocalizedString("Spot")),
                StringLocalizer.Instance.GetLocalizedString("On"),
                StringLocalizer.Instance.GetLocalizedString("Off"));

            // Applied once all switches exist; the delegate is set on the shared type object, not
            // on each property.
            ECPropertyPane.SetDontShowNullProperties(propertiesClassIn);
            boolType_General.IsNullDelegate = this.BooleanPropertyNullDelegate;
        }

        internal void FillSymbologyCategory(LightweightClass propertiesClassIn)
        {
        }

        /// <summary>
        /// Adds the edge method choice and its length value. EdgeMethod is an integer shown through
        /// EdgeOptionTypeConverter and flagged with SetRequiresReload; LengthValue is a distance
        /// double whose type object gets the double null delegate.
        /// </summary>
        internal void FillEdgeMethodCategory(LightweightClass propertiesClassIn)
        {
            LightweightDoubleType doubleType_General = new LightweightDoubleType(this.GetDoubleDelegate, this.SetDoubleDelegate);
            LightweightInt32Type intType_General = new LightweightInt32Type(this.GetIntDelegate, this.SetIntDelegate);
            IECInstance edgeMethodCategory = this.EdgeMethodCatagory;

            LightweightProperty edgeMethod = this.AddProperty(propertiesClassIn, "EdgeMethod", DTMSortProperty.SpotTextStyle, edgeMethodCategory, DTMPropertySelector.EdgeMethod, false, intType_General, StringLocalizer.Instance.GetLocalizedString("EdgeMethod"));
            ECPropertyPane.SetRequiresReload(edgeMethod);
            // A dedicated extended type lets the integer be shown and parsed through
            // EdgeOptionTypeConverter instead of as a plain number.
            IECInstance DTMEdgeOptionTypeExtendedType = ECPropertyPane.CreateExtendedType("DTMEdgeOptionType");
            ECPropertyPane.SetExtendedType(edgeMethod, DTMEdgeOptionTypeExtendedType);
            ECPropertyPane.SetExtendedTypeTypeConverter(DTMEdgeOptionTypeExtendedType, typeof(Bentley.DTM.Element.EdgeOptionTypeConverter));
            ECPropertyPane.SetDontShowNullProperties(propertiesClassIn);

            // The DistanceDouble extended type marks the value as a distance.
            this.AddProperty(propertiesClassIn, "LengthValue", PropertyExtendedType.DistanceDouble, DTMSortProperty.SpotTextPrefix, edgeMethodCategory, DTMPropertySelector.EdgeMethodLength, false, doubleType_General, StringLocalizer.Instance.GetLocalizedString("Length"));
            doubleType_General.IsNullDelegate = this.DoublePropertyNullDelegate;
        }

        /// <summary>
        /// Adds to ecClass a property whose value is the shared PointCell struct, with a Type
        /// integer, a Value string and a Criteria string. The struct class is built and added to
        /// Schema only on the first call, and later calls reuse it. Each call then gives the new
        /// property its own DTMCellDefExtType extended type with the active point editor and
        /// converter.
        /// </summary>
        internal void AddPointCellStructProperty(LightweightClass ecClass, string name, DTMSortProperty sortPriority, IECInstance category, DTMPropertySelector index, string displayLabel)
        {
            if (null == m_DTMPointCellStruct)
            {
                m_DTMPointCellStruct = new LightweightClass("PointCell", true);
                this.Schema.AddClass(m_DTMPointCellStruct);

                LightweightInt32Type intType = new LightweightInt32Type(this.GetIntDelegate, this.SetIntDelegate);
                // Struct members take no category; the IECInstance overload skips SetCategory when
                // the category is null.
                AddProperty(m_DTMPointCellStruct, "Type", DTMSortProperty.PointCellType, null, DTMPropertySelector.PointCellType, false, intType, "__Type__");

                LightweightStringType stringType = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
                AddProperty(m_DTMPointCellStruct, "Value", DTMSortProperty.PointCellValue, null, DTMPropertySelector.PointCellValue, false, stringType, "__Type__");

                LightweightStringType criteriaType = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
                // Criteria gets a null delegate that always answers Undefined.
                IsNullDelegate criteriaIsNull = new IsNullDelegate(this.CriteriaPropertyNullDelegate);
                criteriaType.IsNullDelegate = criteriaIsNull;

                AddProperty(m_DTMPointCellStruct, "Criteria", DTMSortProperty.PointCellCriteria, null, DTMPropertySelector.PointCellCriteria, false, criteriaType, "__Criteria__");
            }

            // Uses the caller's priority and selector.
            LightweightProperty wantNamedCellsProp = AddProperty(ecClass, name, sortPriority, category, index, false, m_DTMPointCellStruct, displayLabel);
            // A new extended type instance is created on every call, each with the same editor and
            // converter.
            IECInstance ext = ECPropertyPane.CreateExtendedType("DTMCellDefExtType");
            ECPropertyPane.SetExtendedType(wantNamedCellsProp, ext);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(ext, typeof(Bentley.MicroStation.Templates.Support.ActivePointSpecificationEditor));
            ECPropertyPane.SetExtendedTypeTypeConverter(ext, typeof(Bentley.MicroStation.Templates.Support.ActivePointStructTypeConverter));
        }

        #region General Add Property

        /// <summary>
        /// Creates a property bound to lwType and the selector, applies the label, an optional
        /// category and the sort priority, and sets the read-only flag. The dwgName argument is
        /// used as the display label; a null label or null category simply skips that step.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, DTMSortProperty sortPriority, IECInstance category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string dwgName)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (null != dwgName)
            {
                lp.DisplayLabel = dwgName;
            }

            if (null != category)
            {
                ECPropertyPane.SetCategory(lp, category);
            }

            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            lp.IsReadOnly = readOnly;
            // Added last, so the property is fully configured before the class receives it.
            targetClass.Add(lp);

            return lp;
        }

        /// <summary>
        /// Same as the eight-argument IECInstance overload, but it also applies formatting through
        /// SetFormatString when that argument is not null; FillDisplayCategory passes {0:N0} for
        /// its counts.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, DTMSortProperty sortPriority, IECInstance category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string formatting, string dwgName)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (null != dwgName)
            {
                lp.DisplayLabel = dwgName;
            }

            if (null != category)
            {
                ECPropertyPane.SetCategory(lp, category);
            }

            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            lp.IsReadOnly = readOnly;

            if (formatting != null)
            {
                ECPropertyPane.SetFormatString(lp, formatting);
            }

            targetClass.Add(lp);

            return lp;
        }

        /// <summary>
        /// Variant for IECInstance categories that first applies a PropertyExtendedType unless it
        /// is None. This lets callers such as MrDTMClass pass None and attach a custom extended
        /// type afterwards.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, DTMSortProperty sortPriority, IECInstance category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string displayLabel)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (PropertyExtendedType.None != extendedType)
            {
                ECPropertyPane.SetExtendedType(lp, extendedType);
            }

            if (null != displayLabel)
            {
                lp.DisplayLabel = displayLabel;
            }

            if (null != category)
            {
                ECPropertyPane.SetCategory(lp, category);
            }

            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            lp.IsReadOnly = readOnly;
            targetClass.Add(lp);

            return lp;
        }

        /// <summary>
        /// PropertyCategory variant that sets both a DWG property name and a separate display
        /// label; SetCategory is called unconditionally because a PropertyCategory value is passed.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, DTMSortProperty sortPriority, PropertyCategory category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string dwgName, string displayLabel)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (PropertyExtendedType.None != extendedType)
            {
                ECPropertyPane.SetExtendedType(lp, extendedType);
            }

            if (null != displayLabel)
            {
                lp.DisplayLabel = displayLabel;
            }

            ECPropertyPane.SetCategory(lp, category);
            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            ECPropertyPane.SetDWGPropertyName(lp, dwgName);
            lp.IsReadOnly = readOnly;
            targetClass.Add(lp);

            return lp;
        }

        /// <summary>
        /// Like the previous overload but without a display label argument; dwgName goes only to
        /// SetDWGPropertyName, and no DisplayLabel is assigned.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, PropertyExtendedType extendedType, DTMSortProperty sortPriority, PropertyCategory category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string dwgName)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (PropertyExtendedType.None != extendedType)
            {
                ECPropertyPane.SetExtendedType(lp, extendedType);
            }

            ECPropertyPane.SetCategory(lp, category);
            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            ECPropertyPane.SetDWGPropertyName(lp, dwgName);
            lp.IsReadOnly = readOnly;
            targetClass.Add(lp);

            return lp;
        }

        /// <summary>
        /// PropertyCategory variant without an extended type or DWG name; displayLabel is applied
        /// only when it is not null.
        /// </summary>
        internal LightweightProperty AddProperty(LightweightClass targetClass, string name, DTMSortProperty sortPriority, PropertyCategory category, DTMPropertySelector index, bool readOnly, IECLightweightType lwType, string displayLabel)
        {
            LightweightProperty lp = new LightweightProperty(name, lwType, index);
            if (null != displayLabel)
            {
                lp.DisplayLabel = displayLabel;
            }

            ECPropertyPane.SetCategory(lp, category);
            ECPropertyPane.SetPriority(lp, (int)sortPriority);
            lp.IsReadOnly = readOnly;
            targetClass.Add(lp);

            return lp;
        }

        #endregion

        #region Custom Delegates

        /// <summary>
        /// Null delegate for the PointCell Criteria member; it answers Undefined for every
        /// instance, selector and array index.
        /// </summary>
        LWIsNullReturnValue CriteriaPropertyNullDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            return LWIsNullReturnValue.Undefined;
        }

        /// <summary>
        /// Answers False by default, and Undefined only for the four raster-draping header
        /// selectors on a DTMRasterDrapingElement. For example, RasterDrapingHeaderEnhancement on a
        /// DTMRasterDrapingElement gives Undefined, while the same selector on any other instance,
        /// or Name on the raster element, gives False.
        /// </summary>
        LWIsNullReturnValue HeaderPropertyNullDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            LWIsNullReturnValue returnValue = LWIsNullReturnValue.False;
            if (instanceData is DTMRasterDrapingElement)
            {
                // The cast expects propertyData to hold a DTMPropertySelector; it runs only after
                // instanceData is known to be a DTMRasterDrapingElement.
                switch ((DTMPropertySelector)propertyData)
                {
                    case DTMPropertySelector.RasterDrapingHeaderLocateVertices:
                    case DTMPropertySelector.RasterDrapingHeaderEnhancement:
                    case DTMPropertySelector.RasterDrapingHeaderBandCombination:
                    case DTMPropertySelector.RasterDrapingHeaderDrapeCells:
                    {
                        returnValue = LWIsNullReturnValue.Undefined;
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Reports every property it is asked about as editable, whatever the instance, selector or
        /// value.
        /// </summary>
        bool HeaderPropertyReadOnlyDelegate(object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal)
        {
            return false;
        }

        void SetInt64Delegate(object instanceDataIn, object propertyDataIn, int arrayIndex, IECPropertyValue propValueIn, long valueIn)
        {
        }

        #endregion
        #endregion Methods
    }
}
