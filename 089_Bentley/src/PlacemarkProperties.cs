/*
 * Defines an EC schema named KmlPlacemark and makes it findable through a schema locater. The
 * schema has a Placemark base class and five derived placemark classes. PlacemarkECXAttributes is
 * a lazily created singleton, and its first access registers it as a locater; PlacemarkFactory's
 * constructor performs that access. The Schema getter builds every class on first request, and
 * each class getter caches its ECClass and reuses the shared base class, while a resource handle
 * is held open for the localized labels. LocateSchema answers requests for the schema by name, and
 * SetBaseValues fills the base-class properties of an instance from native data.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

using Bentley.GeoCoordinates;
using Bentley.Properties;
using Bentley.Ustn;
using Bentley.Ustn.Element;

namespace Bentley
{
    /// <summary>
    /// The constructor's only effect is reading PlacemarkECXAttributes.Instance, which creates the
    /// singleton and registers it as a schema locater.
    /// </summary>
    [InstanceOnLoad]
    public class PlacemarkFactory
    {
        public PlacemarkFactory() // force PlacemarkECXAttributes creation
        {
            PlacemarkECXAttributes placemarkECXAttributes = PlacemarkECXAttributes.Instance;
        }
    };

    public partial class PlacemarkECXAttributes : Bentley.ECObjects.Schema.IECSchemaLocater
    {
        /// <summary>
        /// Built once by the Schema getter and returned unchanged afterwards; the class, category
        /// and extended-type fields below are likewise filled on first use and then cached.
        /// </summary>
        private IECSchema m_schema;
        private IECClass m_baseClass;
        private IECClass m_fileClass;
        private IECClass m_datumClass;
        private IECClass m_gcsClass;
        private IECClass m_gpsClass;
        private IECClass m_referenceClass;
        private IECInstance m_category;
        private IECInstance m_angleET;
        /// <summary>
        /// Set by OpenResourceHandle while the schema is being built, and reset to 0 by
        /// CloseResourceHandle afterwards.
        /// </summary>
        private uint m_rscHandle;
        /// <summary>
        /// Used both as the schema's name and as the exact, case-sensitive key that LocateSchema
        /// matches against.
        /// </summary>
        private static string PLACEMARK_SCHEMA_NAME = "KmlPlacemark";

        /// <summary>
        /// Private, so Instance is the only way to obtain an object.
        /// </summary>
        private PlacemarkECXAttributes()
        {
        }

        private static PlacemarkECXAttributes s_instance;

        public static PlacemarkECXAttributes Instance
        {
            get
            {
                // Registration happens inside this branch, so the locater is added once, on first
                // access, rather than on every read.
                if (null == s_instance)
                {
                    s_instance = new PlacemarkECXAttributes();
                    ECObjects.ECObjects.AddSchemaLocater(s_instance);
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Builds a read-only property whose label is localized string number
        /// propertyLabelStringNum and whose pane priority is priority. displayAttribute is attached
        /// only when non-null, as the Source property does with its value list.
        /// </summary>
        private Bentley.ECObjects.Schema.ECProperty CreateProperty (string propertyName, int propertyLabelStringNum, Bentley.ECObjects.Schema.IECType propertyType, int priority, Bentley.ECObjects.Instance.IECInstance displayAttribute)
        {
            ECProperty property = new Bentley.ECObjects.Schema.ECProperty (propertyName, propertyType);

            property.DisplayLabel = GetLocalizedString (propertyLabelStringNum);

            Bentley.ECObjects.UI.ECPropertyPane.SetPriority (property, priority);

            if (null != displayAttribute)
            {
                property.SetCustomAttribute (displayAttribute);
            }

            property.IsReadOnly = true;

            return property;
        }
        /// <summary>
        /// Like CreateProperty, but always a double with the PlacemarkAngle extended type, so the
        /// value is shown through GCSAngleTypeConverter. It is used for longitudes and latitudes,
        /// while elevations stay plain doubles.
        /// </summary>
        private Bentley.ECObjects.Schema.ECProperty CreateLatLongProperty (string propertyName, int propertyLabelStringNum, int priority)
        {
            ECProperty property = new Bentley.ECObjects.Schema.ECProperty(propertyName, ECObjects.ECObjects.DoubleType);

            property.DisplayLabel = GetLocalizedString (propertyLabelStringNum);

            Bentley.ECObjects.UI.ECPropertyPane.SetPriority (property, priority);
            Bentley.ECObjects.UI.ECPropertyPane.SetExtendedType (property, AngleET);

            property.IsReadOnly = true;

            return property;
        }
        private Bentley.ECObjects.Instance.IECInstance PlacemarkCategory
        {
            get
            {
                if (null == m_category)
                {
                    // Localized string 0 supplies the category label, and this one cached category
                    // is applied to the base class.
                    m_category = Bentley.ECObjects.UI.ECPropertyPane.CreateCategory ("PlacemarkProperties", GetLocalizedString(0), null, 200000, true);
                }

                return m_category;
            }
        }
        private Bentley.ECObjects.Instance.IECInstance AngleET
        {
            get
            {
                if (null == m_angleET)
                {
                    m_angleET = Bentley.ECObjects.UI.ECPropertyPane.CreateExtendedType("PlacemarkAngle");
                    Bentley.ECObjects.UI.ECPropertyPane.SetExtendedTypeTypeConverter(m_angleET, typeof(GCSAngleTypeConverter));
                }

                return m_angleET;
            }
        }
        private Bentley.ECObjects.Schema.IECClass BaseClass
        {
            get
            {
                if (null == m_baseClass)
                {
                    // Each derived class getter passes this same cached object as its base, so all
                    // five subclasses share one Placemark class.
                    m_baseClass = new Bentley.ECObjects.Schema.ECClass("Placemark");
                    Bentley.ECObjects.UI.ECPropertyPane.SetCategory (m_baseClass, PlacemarkCategory);

                    m_baseClass.Add (CreateProperty ("Name", 7, ECObjects.ECObjects.StringType, 4000, null));

                    // Values and strings pair by index: a stored value of 2, for example, is
                    // displayed as localized string 3.
                    int[] sourceValues = new int[] { 0, 1, 2, 3, 4 };
                    string[] sourceStrings = new string[5];
                    sourceStrings[0] = GetLocalizedString (1);
                    sourceStrings[1] = GetLocalizedString (2);
                    sourceStrings[2] = GetLocalizedString (3);
                    sourceStrings[3] = GetLocalizedString (4);
                    sourceStrings[4] = GetLocalizedString (5);

                    Bentley.ECObjects.Instance.IECInstance standardValuesAttribute = Bentley.ECObjects.UI.ECPropertyPane.CreateStandardIntValuesAttribute(true, sourceStrings, sourceValues);

                    m_baseClass.Add (CreateProperty ("Source", 6, ECObjects.ECObjects.IntegerType, 3900, standardValuesAttribute));
                    // Base priorities step down from 4000 to 1800, and each subclass uses 3000 to
                    // 2700. Subclass properties therefore fall between Source at 3900 and
                    // WGS84Longitude at 2000 in the ordering.
                    m_baseClass.Add (CreateLatLongProperty ("WGS84Longitude", 8, 2000));
                    m_baseClass.Add (CreateLatLongProperty ("WGS84Latitude", 9, 1900));
                    m_baseClass.Add (CreateProperty ("WGS84Elevation", 10, ECObjects.ECObjects.DoubleType, 1800, null));
                }

                return m_baseClass;
            }
        }
        private Bentley.ECObjects.Schema.IECClass FileClass
        {
            get
            {
                if (null == m_fileClass)
                {
                    m_fileClass = new Bentley.ECObjects.Schema.ECClass("FilePlacemark", BaseClass);
                    // Uses label 11, while ReferenceClass's FileName uses label 21, so the two
                    // same-named properties can carry different labels.
                    m_fileClass.Add (CreateProperty ("FileName", 11, ECObjects.ECObjects.StringType, 3000, null));
                }

                return m_fileClass;
            }
        }
        private Bentley.ECObjects.Schema.IECClass DatumClass
        {
            get
            {
                if (null == m_datumClass)
                {
                    m_datumClass = new Bentley.ECObjects.Schema.ECClass("DatumPlacemark", BaseClass);
                    m_datumClass.Add (CreateProperty ("DatumName", 12, ECObjects.ECObjects.StringType, 3000, null));
                    m_datumClass.Add (CreateLatLongProperty ("InputLongitude", 13, 2900));
                    m_datumClass.Add (CreateLatLongProperty ("InputLatitude", 14, 2800));
                    m_datumClass.Add (CreateProperty ("InputElevation", 15, ECObjects.ECObjects.DoubleType, 2700, null));
                }

                return m_datumClass;
            }
        }
        private Bentley.ECObjects.Schema.IECClass GCSClass
        {
            get
            {
                if (null == m_gcsClass)
                {
                    m_gcsClass = new Bentley.ECObjects.Schema.ECClass("GCSPlacemark", BaseClass);
                    m_gcsClass.Add (CreateProperty ("GCSName", 16, ECObjects.ECObjects.StringType, 3000, null));
                    // Easting and northing are linear values, so they are built as plain double
                    // properties rather than through the angle converter.
                    m_gcsClass.Add (CreateProperty ("InputEasting", 17, ECObjects.ECObjects.DoubleType, 2900, null));
                    m_gcsClass.Add (CreateProperty ("InputNorthing", 18, ECObjects.ECObjects.DoubleType, 2800, null));
                    // Reuses label 15, the same string as DatumClass's InputElevation.
                    m_gcsClass.Add (CreateProperty ("InputElevation", 15, ECObjects.ECObjects.DoubleType, 2700, null));
                }

                return m_gcsClass;
            }
        }
        private Bentley.ECObjects.Schema.IECClass GPSClass
        {
            get
            {
                if (null == m_gpsClass)
                {
                    m_gpsClass = new Bentley.ECObjects.Schema.ECClass("GPSPlacemark", BaseClass);
                    m_gpsClass.Add (CreateProperty ("NumReadings", 19, ECObjects.ECObjects.IntegerType, 3000, null));
                    m_gpsClass.Add (CreateProperty ("ReadingTime", 20, ECObjects.ECObjects.DateTimeType, 2900, null));
                }

                return m_gpsClass;
            }
        }
        private Bentley.ECObjects.Schema.IECClass ReferenceClass
        {
            get
            {
                if (null == m_referenceClass)
                {
                    m_referenceClass = new Bentley.ECObjects.Schema.ECClass("ReferencePlacemark", BaseClass);
                    m_referenceClass.Add (CreateProperty ("FileName", 21, ECObjects.ECObjects.StringType, 3000, null));
                    m_referenceClass.Add (CreateProperty ("ModelName", 22, ECObjects.ECObjects.StringType, 2900, null));
                    m_referenceClass.Add (CreateProperty ("GCSName", 23, ECObjects.ECObjects.StringType, 2800, null));
                }

                return m_referenceClass;
            }
        }
        private void CloseResourceHandle (bool weOpened)
        {
            // Closes the file only when the caller opened it. The handle is zeroed in both cases,
            // so it no longer refers to a file this object holds.
            if (weOpened)
            {
                MdlResource.CloseFile (m_rscHandle);
            }
            m_rscHandle = 0;
        }
        public IECSchema Schema
        {
            get
            {
                if (null == m_schema)
                {
                    // Every label lookup happens while the classes are built below, so the
                    // resource file stays open across all the class getters and is closed right
                    // after them.
                    bool weOpened = OpenResourceHandle();

                    m_schema = new Bentley.ECObjects.Schema.ECSchema(PLACEMARK_SCHEMA_NAME, 1, 0, "Placemark");

                    // BaseClass is added before the classes derived from it. The derived getters
                    // also call BaseClass themselves, so it is fully built before any subclass is.
                    m_schema.AddClass(BaseClass);
                    m_schema.AddClass(FileClass);
                    m_schema.AddClass(DatumClass);
                    m_schema.AddClass(GCSClass);
                    m_schema.AddClass(GPSClass);
                    m_schema.AddClass(ReferenceClass);

                    CloseResourceHandle (weOpened);
                }
                return m_schema;
            }
        }
        public unsafe void SetBaseValues (IECInstance placemarkInstance, PlacementMode mode, char *placemarkName, GeoPoint *wgs84Point)
        {
            // Each key must name a property of the Placemark base class, so placemarkInstance must
            // be a Placemark or one of its subclasses. The placement mode is stored as its integer
            // value and displayed through the Source value list.
            placemarkInstance["Source"].NativeValue = (int) mode;
            // new string(char*) copies characters up to the first null, so placemarkName must
            // point to a null-terminated string.
            placemarkInstance["Name"].NativeValue = new string (placemarkName);
            // All three fields are read through the same GeoPoint pointer, which must therefore be
            // valid and non-null.
            placemarkInstance["WGS84Longitude"].NativeValue = wgs84Point->longitude;
            placemarkInstance["WGS84Latitude"].NativeValue = wgs84Point->latitude;
            placemarkInstance["WGS84Elevation"].NativeValue = wgs84Point->elevation;
        }

        #region IECSchemaLocater Members

        public virtual IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor, SchemaMatchType matchType, IECSchema parentSchema, object context)
        {
            IECSchema rtnSchema;
            // Only the name is compared; version numbers, match type, parent schema and context
            // are ignored. Any request for KmlPlacemark gets this version 1.0 schema, which Schema
            // builds on demand.
            if (schemaName.Equals (PLACEMARK_SCHEMA_NAME))
            {
                rtnSchema = Schema;
            }
            else
            {
                // Any other schema name yields null.
                rtnSchema = null;
            }

            return rtnSchema;
        }

        public virtual int GetPriority (object context)
        {
            // A fixed priority of 100, independent of context.
            return 100;
        }

        #endregion
    }
}
