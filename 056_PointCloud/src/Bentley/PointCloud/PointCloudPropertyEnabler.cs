/*
 * Exposes point-cloud elements to the ECObjects property system so that their data can be shown
 * and edited in a property pane. The constructor registers the enabler with PropertyManager and
 * builds one shared lightweight type per value kind (bool, int, long, string, 3D point, distance),
 * each bound to this class's get and set delegates. It also creates the Geometry and Metadata
 * categories. Reading Schema builds, once, a schema holding a single "PointCloud" class. That
 * class is filled on first use with extended, geometry and metadata properties, several of them
 * nested struct classes that are also built lazily and cached in fields. Every lazy getter uses
 * the types and categories that the constructor creates, so they rely on it having run first.
 */
using Bentley.Properties;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.XML;

namespace Bentley.PointCloud
{
    [InstanceOnLoad]
    public partial class PointCloudPropertyEnabler : BaseElementPropertyEnabler
    {
        /// <summary>
        /// Each delegate is created before any type is handed it, because assigning a still-null
        /// delegate field would leave that type without the callback. Only the string type gets
        /// PropertyStringNullDelegate, so an empty string counts as null for string properties
        /// only. The int64 type gets no null delegate. Only the point and distance types get the
        /// per-property read-only delegate; the other kinds rely on the class-level delegate
        /// installed in PCPropertiesClass.
        /// </summary>
        public PointCloudPropertyEnabler()
            : base("PointCloudPropertyEnabler", "Point Cloud Properties")
        {
            // The enabler adds itself to the PropertyManager singleton, and [InstanceOnLoad] on
            // the class marks it for creation on load.
            PropertyManager.Instance.AddElementPropertyEnabler(this);
            m_propertyReadOnlyDelegate = new ReadOnlyDelegate(this.PropertyReadOnlyDelegate);
            m_propertyNullDelegate = new IsNullDelegate(this.PropertyNullDelegate);
            m_propertyStringNullDelegate = new IsNullDelegate(this.PropertyStringNullDelegate);
            m_boolType = new LightweightBooleanType(this.GetBooleanDelegate, this.SetBooleanDelegate);
            m_intType = new LightweightInt32Type(this.GetIntDelegate, this.SetIntDelegate);
            m_int64Type = new LightweightInt64Type(this.GetInt64Delegate, this.SetInt64Delegate);
            m_stringType = new LightweightStringType(this.GetStringDelegate, this.SetStringDelegate);
            m_point3dType = new LightweightDPoint3dType(this.GetDPoint3dDelegate, this.SetDPoint3dDelegate);
            m_dimensionType = new LightweightDoubleType(this.GetDimensionDelegate, this.SetDimensionDelegate);
            // The null and read-only hooks are attached after every type exists; these same shared
            // type objects are passed into every property built later.
            m_boolType.IsNullDelegate = m_propertyNullDelegate;
            m_intType.IsNullDelegate = m_propertyNullDelegate;
            m_stringType.IsNullDelegate = m_propertyStringNullDelegate;
            m_point3dType.IsNullDelegate = m_propertyNullDelegate;
            m_point3dType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            m_dimensionType.IsReadOnlyDelegate = m_propertyReadOnlyDelegate;
            // Both categories are created last in the constructor, but every struct getter and
            // Fill method reads m_geomCat or m_metadataCat, so Schema must not be read before
            // construction completes.
            m_geomCat = ECPropertyPane.CreateCategory("Geometry", Utilities.GetLocalizedString("Geometry"), null, 300000, true);
            m_metadataCat = ECPropertyPane.CreateCategory("Metadata", Utilities.GetLocalizedString("Metadata"), null, 320000, true);
        }
        /// <summary>
        /// Built on the first read and cached in m_schema. The schema is version 1.0 with the
        /// "PointCloud" prefix, and its single class is the cached PCPropertiesClass, so later
        /// reads return the same schema and class objects.
        /// </summary>
        public override IECSchema Schema
        {
            get
            {
                if (null == this.m_schema)
                {
                    m_schema = new ECSchema(PointCloudApp.POINTCLOUD_SCHEMA_NAME, 1, 0, "PointCloud");
                    m_schema.AddClass(PCPropertiesClass);
                }
                return m_schema;
            }
        }
        #region lazy init structs
        /// <summary>
        /// Reading this getter also triggers ScannerStruct and CameraStruct, which gives the
        /// nesting PointCloud → Instrument → Scanner/Camera; the nested struct is passed where a
        /// value type would otherwise go.
        /// </summary>
        private LightweightClass InstrumentStruct
        {
            get
            {
                if (null == m_instrumentStruct)
                {
                    m_instrumentStruct = new LightweightClass("Instrument", true);
                    m_instrumentStruct.Add(LightweightPropertyHelper.CreateProperty("Scanner",             Utilities.GetLocalizedString("Scanner"),             ScannerStruct,    PointCloudProperty.Scanner, (int)PointCloudProperty.Scanner, m_metadataCat, true));
                    m_instrumentStruct.Add(LightweightPropertyHelper.CreateProperty("Camera",              Utilities.GetLocalizedString("Camera"),              CameraStruct,     PointCloudProperty.Scanner, (int)PointCloudProperty.Scanner, m_metadataCat, true));
                }
                return m_instrumentStruct;
            }
        }
        /// <summary>
        /// Twelve string members, all in the Metadata category with the trailing flag set.
        /// Coordinates (SiteLong, SiteLat) and DateOfCapture are held as text too, so they pass
        /// through GetStringDelegate and the empty-string null check rather than any numeric or
        /// date type.
        /// </summary>
        private LightweightClass SurveyStruct
        {
            get
            {
                if (null == m_surveyStruct)
                {
                    m_surveyStruct = new LightweightClass("Survey", true);

                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("Company",          Utilities.GetLocalizedString("Company"),          this.m_stringType,     PointCloudProperty.Company,     (int)PointCloudProperty.Company, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("Operator",          Utilities.GetLocalizedString("Operator"),          this.m_stringType,     PointCloudProperty.Operator,     (int)PointCloudProperty.Operator, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("ProjectName",          Utilities.GetLocalizedString("ProjectName"),          this.m_stringType,     PointCloudProperty.ProjectName,     (int)PointCloudProperty.ProjectName, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("ProjectCode",          Utilities.GetLocalizedString("ProjectCode"),          this.m_stringType,     PointCloudProperty.ProjectCode,     (int)PointCloudProperty.ProjectCode, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("DateOfCapture",          Utilities.GetLocalizedString("DateOfCapture"),          this.m_stringType,     PointCloudProperty.DateOfCapture,     (int)PointCloudProperty.DateOfCapture, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("Location",          Utilities.GetLocalizedString("Location"),          this.m_stringType,     PointCloudProperty.Location,     (int)PointCloudProperty.Location, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("Site",          Utilities.GetLocalizedString("Site"),          this.m_stringType,     PointCloudProperty.Site,     (int)PointCloudProperty.Site, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("SiteLong",          Utilities.GetLocalizedString("SiteLong"),          this.m_stringType,     PointCloudProperty.SiteLong,     (int)PointCloudProperty.SiteLong, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("SiteLat",          Utilities.GetLocalizedString("SiteLat"),          this.m_stringType,     PointCloudProperty.SiteLat,     (int)PointCloudProperty.SiteLat, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("CoordinateSystem",          Utilities.GetLocalizedString("CoordinateSystem"),          this.m_stringType,     PointCloudProperty.CoordinateSystem,     (int)PointCloudProperty.CoordinateSystem, m_metadataCat, true));
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("GeoReference",          Utilities.GetLocalizedString("GeoReference"),          this.m_stringType,     PointCloudProperty.GeoReference,     (int)PointCloudProperty.GeoReference, m_metadataCat, true));   
                    m_surveyStruct.Add(LightweightPropertyHelper.CreateProperty("ZipCode",          Utilities.GetLocalizedString("ZipCode"),          this.m_stringType,     PointCloudProperty.ZipCode,     (int)PointCloudProperty.ZipCode, m_metadataCat, true));
                }
                return m_surveyStruct;
            }
        }
        /// <summary>
        /// Three string members under the Metadata category, built once and cached in
        /// m_descriptionStruct.
        /// </summary>
        private LightweightClass DescriptionStruct
        {
            get
            {
                if (null == m_descriptionStruct)
                {
                    m_descriptionStruct = new LightweightClass("Description", true);

                    m_descriptionStruct.Add(LightweightPropertyHelper.CreateProperty("Content",      Utilities.GetLocalizedString("Content"),          this.m_stringType,     PointCloudProperty.Content,     (int)PointCloudProperty.Content, m_metadataCat, true));
                    m_descriptionStruct.Add(LightweightPropertyHelper.CreateProperty("Keywords",      Utilities.GetLocalizedString("Keywords"),          this.m_stringType,     PointCloudProperty.Keywords,     (int)PointCloudProperty.Keywords, m_metadataCat, true));
                    m_descriptionStruct.Add(LightweightPropertyHelper.CreateProperty("Category",      Utilities.GetLocalizedString("Category"),          this.m_stringType,     PointCloudProperty.Category,     (int)PointCloudProperty.Category, m_metadataCat, true));
                }
                return m_descriptionStruct;
            }
        }
        /// <summary>
        /// Ten members, all typed as strings even where the name suggests a count or a flag
        /// (OriginalNumScans, CombinedOnImport), so their values go through the string getter and
        /// setter unchanged.
        /// </summary>
        private LightweightClass AuditStruct
        {
            get
            {
                if (null == m_auditStruct)
                {
                    m_auditStruct = new LightweightClass("Audit", true);
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("ScanPaths",      Utilities.GetLocalizedString("ScanPaths"),          this.m_stringType,     PointCloudProperty.ScanPaths,     (int)PointCloudProperty.ScanPaths, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("OriginalNumScans",      Utilities.GetLocalizedString("OriginalNumScans"),          this.m_stringType,     PointCloudProperty.OriginalNumScans,     (int)PointCloudProperty.OriginalNumScans, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("CreatorApp",      Utilities.GetLocalizedString("CreatorApp"),          this.m_stringType,     PointCloudProperty.CreatorApp,     (int)PointCloudProperty.CreatorApp, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("Generation",      Utilities.GetLocalizedString("Generation"),          this.m_stringType,     PointCloudProperty.Generation,     (int)PointCloudProperty.Generation, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("DateCreated",      Utilities.GetLocalizedString("DateCreated"),          this.m_stringType,     PointCloudProperty.DateCreated,     (int)PointCloudProperty.DateCreated, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("CompressionTolerance",      Utilities.GetLocalizedString("CompressionTolerance"),          this.m_stringType,     PointCloudProperty.CompressionTolerance,     (int)PointCloudProperty.CompressionTolerance, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("CombinedOnImport",      Utilities.GetLocalizedString("CombinedOnImport"),          this.m_stringType,     PointCloudProperty.CombinedOnImport,     (int)PointCloudProperty.CombinedOnImport, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("ChannelsInSource",      Utilities.GetLocalizedString("ChannelsInSource"),          this.m_stringType,     PointCloudProperty.ChannelsInSource,     (int)PointCloudProperty.ChannelsInSource, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("ChannelsImported",      Utilities.GetLocalizedString("ChannelsImported"),          this.m_stringType,     PointCloudProperty.ChannelsImported,     (int)PointCloudProperty.ChannelsImported, m_metadataCat, true));
                    m_auditStruct.Add(LightweightPropertyHelper.CreateProperty("SpatialFiltering",      Utilities.GetLocalizedString("SpatialFiltering"),          this.m_stringType,     PointCloudProperty.SpatialFiltering,     (int)PointCloudProperty.SpatialFiltering, m_metadataCat, true));
                }
                return m_auditStruct;
            }
        }
        /// <summary>
        /// Scanner and Camera members reuse the display names "Model" and "Serial" but are created
        /// with different PointCloudProperty values (ScannerModel vs CameraModel, and so on), so
        /// the two structs stay separate entries.
        /// </summary>
        private LightweightClass ScannerStruct
        {
            get
            {
                if (null == m_scannerStruct)
                {
                    m_scannerStruct = new LightweightClass("Scanner", true);

                    m_scannerStruct.Add(LightweightPropertyHelper.CreateProperty("Manufacturer",      Utilities.GetLocalizedString("Manufacturer"),          this.m_stringType,     PointCloudProperty.ScannerManufacturer,     (int)PointCloudProperty.ScannerManufacturer, m_metadataCat, true));
                    m_scannerStruct.Add(LightweightPropertyHelper.CreateProperty("Model",             Utilities.GetLocalizedString("Model"),                 this.m_stringType,     PointCloudProperty.ScannerModel,            (int)PointCloudProperty.ScannerModel, m_metadataCat, true));
                    m_scannerStruct.Add(LightweightPropertyHelper.CreateProperty("Serial",            Utilities.GetLocalizedString("Serial"),                this.m_stringType,     PointCloudProperty.ScannerSerial,           (int)PointCloudProperty.ScannerSerial, m_metadataCat, true));
                }
                return m_scannerStruct;
            }
        }
        private LightweightClass CameraStruct
        {
            get
            {
                if (null == m_cameraStruct)
                {
                    m_cameraStruct = new LightweightClass("Camera", true);
                    m_cameraStruct.Add(LightweightPropertyHelper.CreateProperty("Model",             Utilities.GetLocalizedString("Model"),                 this.m_stringType,     PointCloudProperty.CameraModel,            (int)PointCloudProperty.CameraModel, m_metadataCat, true));
                    m_cameraStruct.Add(LightweightPropertyHelper.CreateProperty("Serial",            Utilities.GetLocalizedString("Serial"),                this.m_stringType,     PointCloudProperty.CameraSerial,           (int)PointCloudProperty.CameraSerial, m_metadataCat, true));
                    m_cameraStruct.Add(LightweightPropertyHelper.CreateProperty("Lens",              Utilities.GetLocalizedString("Lens"),                  this.m_stringType,     PointCloudProperty.CameraLens,             (int)PointCloudProperty.CameraLens, m_metadataCat, true));
                }
                return m_cameraStruct;
            }
        }
        /// <summary>
        /// Four boolean flags shown as "Yes"/"No". Unlike the other structs, the members go in the
        /// Geometry category even though the Channels property that holds this struct is placed in
        /// Metadata.
        /// </summary>
        private LightweightClass ChannelStruct
        {
            get
            {
                if (null == m_channelStruct)
                {
                    m_channelStruct = new LightweightClass("Channels", true);
                    LightweightProperty rgbProperty, intensityProperty, normalProperty, classificationProperty;
                    rgbProperty =                  LightweightPropertyHelper.CreateBooleanProperty("Color",          Utilities.GetLocalizedString("Color"),          m_boolType, PointCloudProperty.RGBChannel,            (int)PointCloudProperty.RGBChannel, m_geomCat, true, "Yes", "No");
                    m_channelStruct.Add(rgbProperty);
                    intensityProperty  =           LightweightPropertyHelper.CreateBooleanProperty("Intensity",      Utilities.GetLocalizedString("Intensity"),      m_boolType, PointCloudProperty.IntensityChannel,      (int)PointCloudProperty.IntensityChannel, m_geomCat, true, "Yes", "No");
                    m_channelStruct.Add(intensityProperty);
                    normalProperty     =           LightweightPropertyHelper.CreateBooleanProperty("Normal",         Utilities.GetLocalizedString("Normal"),         m_boolType, PointCloudProperty.NormalChannel,         (int)PointCloudProperty.NormalChannel, m_geomCat, true, "Yes", "No");
                    m_channelStruct.Add(normalProperty);
                    classificationProperty  =      LightweightPropertyHelper.CreateBooleanProperty("Classification", Utilities.GetLocalizedString("Classification"), m_boolType, PointCloudProperty.ClassificationChannel,  (int)PointCloudProperty.ClassificationChannel, m_geomCat, true, "Yes", "No");
                    m_channelStruct.Add(classificationProperty);
                }
                return m_channelStruct;
            }
        }
        #endregion lazy init structs

        #region IsNull Delegates
        /// <summary>
        /// Fetches the value through GetStringDelegate with the same four arguments, so each null
        /// check reads the value once more. Both null and "" give True; for example a blank
        /// Operator reports null while "A" reports False. The PointCloud class is marked with
        /// SetDontShowNullProperties, and this result is what the string type reports for that
        /// setting.
        /// </summary>
        private LWIsNullReturnValue PropertyStringNullDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
	    {
		    string propertyValue = GetStringDelegate(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn);
		    if(null == propertyValue || (propertyValue == string.Empty))
			    return LWIsNullReturnValue.True;
		    return LWIsNullReturnValue.False;
	    }
        #endregion IsNull Delegates

        #region ReadOnly Delegates
        /// <summary>
        /// Installed as the class-level read-only delegate of the PointCloud class. It is a
        /// different method from PropertyReadOnlyDelegate, which the constructor hooks onto the
        /// point and distance types. Checks run in order and the first one that matches returns
        /// true. Example: an unlocked element in the active, writable model whose level is locked
        /// passes every model check and still returns true from the final line.
        /// </summary>
        bool PropertiesReadOnlyDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, IECPropertyValue propValIn)
	    {
            Element element = instanceDataIn as Element;

		    if(element.IsLocked)
			    return true;

		    // The model checks are skipped when the reference is null, so for such elements only
		    // the element and level locks decide the result.
		    ModelReference elementModelRef = element.GetModelReference();

		    if(null != elementModelRef) //top level models will be null
		    {
			    if(elementModelRef.IsReadOnly)
				    return true;

			    // An element seen through an attachment, meaning a model that isn't active or one
			    // attached to itself, is treated as read-only. This leaves only elements in the
			    // active model open to editing.
			    if(!elementModelRef.IsActive || elementModelRef.IsSelfAttachmentToActive)
				    return true;
		    }

		    return element.Level.IsLocked;
	    }
        #endregion ReadOnly Delegates
        #region Properties
        /// <summary>
        /// Properties are added to the class in this call order, extended ones first and metadata
        /// last; each property also gets its own priority value.
        /// </summary>
        private void FillProperties(LightweightClass propertiesClassIn)
        {
            FillExtendedCategory    (propertiesClassIn);
			FillGeometryCategory	(propertiesClassIn);
			FillMetadataCategory    (propertiesClassIn);
		}
        /// <summary>
        /// These properties go through AddProperty and so use the Extended category rather than
        /// m_geomCat or m_metadataCat. Locate's On/Off labels come from PropertyManager
        /// localization, unlike Anchored, which passes literal strings. Views (a string) and
        /// Density (an int) each get a named extended type bound to a custom WinForms editor, so
        /// their values are edited through PointCloudViewFlagsTypeEditor and DensityEditor instead
        /// of a plain text box.
        /// </summary>
        private void FillExtendedCategory(LightweightClass propertiesClassIn)
        {
			ECPropertyPane.SetBooleanDisplayStrings(AddProperty(propertiesClassIn, "Locate", 0, PointCloudProperty.CanLocate, ECPropertyPane.PropertyCategory.Extended, false, m_boolType, null), PropertyManager.GetLocalizedString("On"), PropertyManager.GetLocalizedString("Off"));
            LightweightProperty viewsProperty = AddProperty(propertiesClassIn, "Views", 0, PointCloudProperty.Views, ECPropertyPane.PropertyCategory.Extended, false, m_stringType, null);
            IECInstance viewsFlagsET = ECPropertyPane.CreateExtendedType("PointCloudViewsFlags");
            ECPropertyPane.SetExtendedType(viewsProperty, viewsFlagsET);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(viewsFlagsET, typeof(PointCloudViewFlagsTypeEditor));

            LightweightProperty densityProperty    = AddProperty(propertiesClassIn, "Density", 0, PointCloudProperty.Density, ECPropertyPane.PropertyCategory.Extended, false,  m_intType,  null);
            IECInstance densityET = ECPropertyPane.CreateExtendedType("Density");
            ECPropertyPane.SetExtendedType(densityProperty, densityET);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(densityET, typeof(DensityEditor));

        }
		/// <summary>
		/// The geometry properties depend on one feature-aspect check, made twice with the same id.
		/// When the standalone configuration is allowed, Anchored is added and the geometry values
		/// are created with geoPropsReadOnly false. Otherwise Anchored is absent and ScaleFactor,
		/// Origin, Length, Width and Height are all created read-only. Every property here is
		/// marked SetRequiresReload.
		/// </summary>
		private void FillGeometryCategory(LightweightClass propertiesClassIn)
		{
            LightweightProperty scaleProperty, originProperty, widthProperty, heightProperty, lengthProperty;
            string scaleString, originString, widthString, heightString, lengthString;

            if (PowerPlatform.FeatureAspects.IsAllowed(PowerPlatform.AspectID.PointCloudStandeAloneConfiguration))
            {
                LightweightProperty anchoredProperty;
                string anchoredString;
                anchoredString = Utilities.GetLocalizedString("Anchored");
                anchoredProperty = LightweightPropertyHelper.CreateBooleanProperty("Anchored", anchoredString, m_boolType, PointCloudProperty.Anchored, 601, m_geomCat, false, "On", "Off");
                ECPropertyPane.SetRequiresReload(anchoredProperty);
                propertiesClassIn.Add(anchoredProperty);
            }
            // Defaults to read-only, so only the allowed configuration unlocks the geometry
            // values.
            bool geoPropsReadOnly = true;
            if (PowerPlatform.FeatureAspects.IsAllowed(PowerPlatform.AspectID.PointCloudStandeAloneConfiguration))
            {
                geoPropsReadOnly = false;
            }
            scaleString     = Utilities.GetLocalizedString("Scale Factor");
			// Scale uses the 3D point type with the Scale extended type, so one property carries
			// three per-axis factors.
			scaleProperty   = LightweightPropertyHelper.CreateDPoint3dProperty("ScaleFactor", scaleString,    m_point3dType,  (PointCloudProperty.ScaleFactor),   (int)PointCloudProperty.ScaleFactor, m_geomCat, geoPropsReadOnly);
            ECPropertyPane.SetExtendedType(scaleProperty, ECPropertyPane.PropertyExtendedType.Scale);
            ECPropertyPane.SetRequiresReload(scaleProperty);
			propertiesClassIn.Add(scaleProperty);

            originString    = Utilities.GetLocalizedString("Origin");
            originProperty  = LightweightPropertyHelper.CreateDPoint3dProperty("Origin",    originString,    m_point3dType,  (PointCloudProperty.Origin),        (int)PointCloudProperty.Origin, m_geomCat, geoPropsReadOnly);
            ECPropertyPane.SetRequiresReload(originProperty);
			propertiesClassIn.Add(originProperty);

            lengthString    = Utilities.GetLocalizedString("Length");
            // Length, Width and Height use CreateDistanceProperty over the shared double type,
            // which also carries the per-property read-only delegate set in the constructor.
            lengthProperty  = LightweightPropertyHelper.CreateDistanceProperty("Length", lengthString,    m_dimensionType, (PointCloudProperty.Length),      (int)PointCloudProperty.Length, m_geomCat, geoPropsReadOnly);
            ECPropertyPane.SetRequiresReload(lengthProperty);
			propertiesClassIn.Add(lengthProperty);

            widthString     = Utilities.GetLocalizedString("Width");
            widthProperty   = LightweightPropertyHelper.CreateDistanceProperty("Width",  widthString,    m_dimensionType, (PointCloudProperty.Width),      (int)PointCloudProperty.Width, m_geomCat, geoPropsReadOnly);
            ECPropertyPane.SetRequiresReload(widthProperty);
			propertiesClassIn.Add(widthProperty);

            heightString    = Utilities.GetLocalizedString("Height");
            heightProperty  = LightweightPropertyHelper.CreateDistanceProperty("Height", heightString,    m_dimensionType, (PointCloudProperty.Height),     (int)PointCloudProperty.Height, m_geomCat, geoPropsReadOnly);
            ECPropertyPane.SetRequiresReload(heightProperty);
			propertiesClassIn.Add(heightProperty);
		}
		/// <summary>
		/// Scalar values (Name, counts, bounds) are created with the trailing flag true, the same
		/// slot that FillGeometryCategory fills from geoPropsReadOnly. The struct-valued properties
		/// (Channels, Instrument, Survey, Description, Audit) pass false, while their members pass
		/// true. Reading each struct getter here is what first builds that struct.
		/// </summary>
		private void FillMetadataCategory(LightweightClass propertiesClassIn)
		{
            LightweightProperty nameProperty, numCloudsProperty, numPointsProperty, instrumentProperty, channelsProperty, lowerExtentProperty, upperExtentProperty,
                                surveyProperty, descriptionProperty, auditProperty, userMetadataProperty;
            string              nameString,    numCloudsString,    numPointsString,   instrumentString,   channelsString,   lowerExtentString,   upperExtentString,
                                surveyString,   descriptionString,   auditString,   userMetadataString;
            
            nameString               = Utilities.GetLocalizedString("Name");
			nameProperty             = LightweightPropertyHelper.CreateProperty("Name", nameString, m_stringType, PointCloudProperty.Name, (int)PointCloudProperty.Name, m_metadataCat, true);
			propertiesClassIn.Add(nameProperty);

            numCloudsString          = Utilities.GetLocalizedString("Number of Clouds");
			// The point count uses the 64-bit type, while the cloud count uses the 32-bit type.
			numCloudsProperty        = LightweightPropertyHelper.CreateIntProperty("NumClouds", numCloudsString, m_intType, (PointCloudProperty.NumClouds), (int)PointCloudProperty.NumClouds, m_metadataCat, 0, true, null, null);
			propertiesClassIn.Add(numCloudsProperty);

            numPointsString          = Utilities.GetLocalizedString("Number of Points");
			numPointsProperty        = LightweightPropertyHelper.CreateInt64Property("NumPoints",  numPointsString,  m_int64Type,  (PointCloudProperty.NumPoints),  (int)PointCloudProperty.NumPoints, m_metadataCat, 0, true, null, null);
			// The .NET custom format "{0:0,0}" groups thousands, so 1234567 is shown as
			// "1,234,567" with the culture's group separator.
			ECPropertyPane.SetFormatString(numPointsProperty, "{0:0,0}");
			propertiesClassIn.Add(numPointsProperty);

            channelsString           = Utilities.GetLocalizedString("Channels");
            channelsProperty         = LightweightPropertyHelper.CreateProperty("Channels",      channelsString, ChannelStruct,  PointCloudProperty.Channels,    (int)PointCloudProperty.Channels, m_metadataCat, false);
			propertiesClassIn.Add(channelsProperty);

            lowerExtentString        = Utilities.GetLocalizedString("Lower Bound");
            // The lower and upper bounds share the 3D point type, so they also go through its null
            // and read-only hooks.
            lowerExtentProperty      = LightweightPropertyHelper.CreateDPoint3dProperty("LowerExtent", lowerExtentString,    m_point3dType,  (PointCloudProperty.LowerExtent),    (int)PointCloudProperty.LowerExtent, m_metadataCat, true);
			propertiesClassIn.Add(lowerExtentProperty);

            upperExtentString        = Utilities.GetLocalizedString("Upper Bound");
            upperExtentProperty      = LightweightPropertyHelper.CreateDPoint3dProperty("UpperExtent", upperExtentString,    m_point3dType,  (PointCloudProperty.UpperExtent),    (int)PointCloudProperty.UpperExtent, m_metadataCat, true);
			propertiesClassIn.Add(upperExtentProperty);

            instrumentString         = Utilities.GetLocalizedString("Instrument");
            instrumentProperty       = LightweightPropertyHelper.CreateProperty("Instrument", instrumentString,  InstrumentStruct,PointCloudProperty.Instrument, (int)PointCloudProperty.Instrument, m_metadataCat, false);
			propertiesClassIn.Add(instrumentProperty);

            surveyString             = Utilities.GetLocalizedString("Survey");
            surveyProperty           = LightweightPropertyHelper.CreateProperty("Survey",surveyString,SurveyStruct,PointCloudProperty.Survey, (int)PointCloudProperty.Survey, m_metadataCat, false);
			propertiesClassIn.Add(surveyProperty);

            descriptionString        = Utilities.GetLocalizedString("Description");
            descriptionProperty  = LightweightPropertyHelper.CreateProperty("Description",descriptionString,DescriptionStruct,PointCloudProperty.Description, (int)PointCloudProperty.Description, m_metadataCat, false);
            propertiesClassIn.Add(descriptionProperty);  

            auditString              = Utilities.GetLocalizedString("Audit");
            auditProperty            = LightweightPropertyHelper.CreateProperty("Audit",      auditString, AuditStruct,  PointCloudProperty.Audit, (int)PointCloudProperty.Audit, m_metadataCat, false);
			propertiesClassIn.Add(auditProperty);

            userMetadataString       = Utilities.GetLocalizedString("User Metadata");
            // UserMetadata is a plain string in storage, but its named extended type routes
            // editing to UserMetadataEditor.
            userMetadataProperty     = LightweightPropertyHelper.CreateProperty("UserMetadata", userMetadataString,  m_stringType,  PointCloudProperty.UserMetadata,  200, m_metadataCat, false);
            IECInstance userMetadataET = ECPropertyPane.CreateExtendedType("UserMetadataET");
            ECPropertyPane.SetExtendedType(userMetadataProperty, userMetadataET);
            ECPropertyPane.SetExtendedTypeWinFormUIEditor(userMetadataET, typeof(UserMetadataEditor));
			propertiesClassIn.Add(userMetadataProperty);
		}
        /// <summary>
        /// Builds one property, configures it and adds it to targetClass, then returns it so
        /// callers can attach display strings or extended types. The PointCloudProperty value
        /// serves as the constructor's sort argument and, cast to int, as the pane priority. The
        /// extended type is applied only when it differs from Default. Both callers pass null for
        /// dwgName, and it is forwarded unchanged.
        /// </summary>
        private LightweightProperty AddProperty(LightweightClass targetClass, string name, ECPropertyPane.PropertyExtendedType extendedType, PointCloudProperty sortPriority, ECPropertyPane.PropertyCategory category, bool readOnly, IECLightweightType lwType, string dwgName)
		{
			LightweightProperty property = new LightweightProperty(name, lwType, sortPriority);
			if (ECPropertyPane.PropertyExtendedType.Default != extendedType)
			{
				ECPropertyPane.SetExtendedType(property, extendedType);
			}

            // When the lookup returns null, the label assignment is skipped and the property keeps
            // whatever label its constructor gave it.
            string localizedString = Utilities.GetLocalizedString(name);

			if(localizedString != null)
				property.DisplayLabel = localizedString;

			ECPropertyPane.SetCategory(property,	category);
			ECPropertyPane.SetPriority(property,	(int)sortPriority);
			ECPropertyPane.SetDWGPropertyName(property, dwgName);
			property.IsReadOnly = readOnly;
			
			targetClass.Add(property);
			return property;
		}
        /// <summary>
        /// Built once: the class is filled first, then the class-level read-only delegate and the
        /// hide-null setting are applied to the finished class. Schema is the only reader shown, so
        /// this runs on the first Schema read.
        /// </summary>
        private LightweightClass PCPropertiesClass
        {
            get
            {
                if(null == m_pcPropertiesClass)
                {
					m_pcPropertiesClass = new LightweightClass("PointCloud");
                    FillProperties(m_pcPropertiesClass);
					m_pcPropertiesClass.IsReadOnlyDelegate = new ReadOnlyDelegate(this.PropertiesReadOnlyDelegate);
					ECPropertyPane.SetDontShowNullProperties(m_pcPropertiesClass);
                }
                return m_pcPropertiesClass;
            }
        }
        #endregion Properties
        #region Members
		PointCloudChangeHandler         m_changeHandler;
		/// <summary>
		/// Cached schema; null until Schema is first read.
		/// </summary>
		IECSchema                       m_schema;
		LightweightClass                m_pcPropertiesClass;
		/// <summary>
		/// Delegate fields hold the instances created in the constructor and shared by the
		/// lightweight types; they never change after construction.
		/// </summary>
		ReadOnlyDelegate                m_propertyReadOnlyDelegate;
		IsNullDelegate                  m_propertyNullDelegate;
        IsNullDelegate                  m_propertyStringNullDelegate;
        /// <summary>
        /// One instance per value kind, shared by every property of that kind across the class and
        /// all nested structs.
        /// </summary>
        LightweightBooleanType          m_boolType;
        LightweightInt32Type            m_intType;
        LightweightDoubleType           m_dimensionType;
        LightweightInt64Type            m_int64Type;
        LightweightStringType           m_stringType;
        LightweightDPoint3dType         m_point3dType;
        /// <summary>
        /// Category instances created in the constructor and passed to every struct and metadata
        /// property.
        /// </summary>
        IECInstance                     m_geomCat, m_metadataCat;
        /// <summary>
        /// Lazily built nested structs; each stays null until its getter is first read, then keeps
        /// one instance for the life of the enabler.
        /// </summary>
        LightweightClass                m_instrumentStruct;
        LightweightClass                m_surveyStruct;
        LightweightClass                m_descriptionStruct;
        LightweightClass                m_auditStruct;
        LightweightClass                m_scannerStruct;
        LightweightClass                m_cameraStruct;
        LightweightClass                m_channelStruct;
        #endregion Members
    }
}
