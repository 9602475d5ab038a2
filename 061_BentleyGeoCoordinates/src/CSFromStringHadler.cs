using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using Bentley.GeoCoordinates;

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Longitude comes first, then latitude, then elevation. The wrapper's C# values are in
    /// degrees.
    /// </summary>
    public struct GeoPoint
        {
        public double longitude;
        public double latitude;
        public double elevation;

        /// <summary>
        /// Values are stored as given. Longitude and latitude are not checked or wrapped.
        /// </summary>
        public void Init (double inLong, double inLat, double inElev)
            {
            this.longitude = inLong;
            this.latitude = inLat;
            this.elevation = inElev;
            }

        }

    /// <summary>
    /// This is the two-dimensional form of GeoPoint, with longitude before latitude.
    /// </summary>
    public struct GeoPoint2d
        {
        public double longitude;
        public double latitude;

        public void Init (double inLong, double inLat)
            {
            this.longitude = inLong;
            this.latitude = inLat;
            }

        }
    /// <summary>
    /// Manages global settings for geo coordinate system services
    /// </summary>
    public partial class GeoCoordinateManager
        {
        static System.Resources.ResourceManager s_stringResourceManager;
        } // GeoCoordinateManager

    /// <summary>
    /// Enumerates the coordinate system definitions of a library or of a group.
    /// </summary>
    public partial class GCSMemberEnumerator : IEnumerator<BaseGeoCoordinateSystem>
        {
        /// <summary>
        /// Constructs an enumerator for coordinate systems in a library.
        /// </summary>
        /// <param name="library">Library to search</param>
        unsafe public GCSMemberEnumerator (Library* library)
            {
            // An index of -1 means the enumerator is before the first element and Current is null
            // until the enumerator advances.
            this.m_currentIndex = -1;
            this.m_current = null;

            // Only one source is ever set: with a library m_group is null, and with a group
            // m_library is null.
            this.m_group = null;
            this.m_library = library;
            }

        /// <summary>
        /// Constructs an enumerator for the members of a coordinate system group.
        /// </summary>
        /// <param name="group">Group to enumerate.</param>
        unsafe public GCSMemberEnumerator (GCSGroup group)
            {
            this.m_currentIndex = -1;
            this.m_current = null;

            this.m_group = group;
            this.m_library = null;
            }

        public virtual BaseGeoCoordinateSystem Current
            { get { return this.m_current; } }

        object System.Collections.IEnumerator.Current
            { get { return this.Current; } }

        /// <summary>
        /// Resets the enumerator to its initial position.
        /// </summary>
        public virtual void Reset()
            {
            // Reset goes back to the same state as the constructor but keeps the library or group
            // chosen at construction.
            this.m_currentIndex = -1;
            this.m_current = null;
            }

        /// <summary>
        /// The finalizer calls Dispose(false), and Dispose(false) does nothing here.
        /// </summary>
        ~GCSMemberEnumerator() { this.Dispose(false); }

        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
            {
            }

        // Disposable pattern:
        public void Dispose()
            {
            Dispose (true);
            // Once disposed, the finalizer is suppressed, so Dispose(false) is not also reached
            // through finalization.
            System.GC.SuppressFinalize (this); // So that GC doesn't disturb already disposed object.
            }

        private int m_currentIndex;

        private BaseGeoCoordinateSystem m_current;

        private GCSGroup m_group;
        private unsafe Library* m_library;
        }   // End GCSMemberEnumerator

    public partial class GCSNameEnumerator : IEnumerator<string>
        {
        /// <summary>
        /// Constructs an enumerator to enumerate names in a library.
        /// </summary>
        /// <param name="library">Library to enumerate</param>
        unsafe public GCSNameEnumerator (Library* library)
            {
            // An index of -1 means no name has been read yet, and Current is null.
            this.m_currentIndex = -1;
            this.m_current = null;

            // A name enumerator reads from either a library or a group, never both. The other
            // field is left null.
            this.m_library = library;
            this.m_group = null;
            }

        /// <summary>
        /// Constructs an enumerator to enumerate names in a coordinate system group.
        /// </summary>
        /// <param name="group">Group to enumerate.</param>
        unsafe public GCSNameEnumerator (GCSGroup group)
            {
            this.m_currentIndex = -1;
            this.m_current = null;

            this.m_library = null;
            this.m_group = group;
            }

        public virtual string Current
            { get { return this.m_current; } }

        object System.Collections.IEnumerator.Current
            { get { return this.Current; } }

        /// <summary>
        /// Resets the enumerator to its initial position.
        /// </summary>
        public virtual void Reset()
            {
            // Reset keeps the chosen library or group and only clears the position.
            this.m_currentIndex = -1;
            this.m_current = null;
            }

        /// <summary>
        /// The finalizer calls Dispose(false), and Dispose(false) does nothing here.
        /// </summary>
        ~GCSNameEnumerator() { this.Dispose(false); }

        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
            {
            }

        // Disposable pattern:
        public void Dispose()
            {
            Dispose (true);
            System.GC.SuppressFinalize (this); // So that GC doesn't disturb already disposed object.
            }


        private int     m_currentIndex;

        private string  m_current;

        private unsafe Library*    m_library;
        private GCSGroup m_group;
        }

    /// <summary>
    /// Base class for cs_Cparm with interfaces to C# that require access to C++ objects.  For an overview of
    /// this namespace, see the GeoCoordinateSystems namespace in the Managed Services Reference.
    /// 
    /// WARNING: All coordinate values in C# are in Degrees (longitude/latitude). All values in C++ are in
    /// radians, and the C# wrapper is responsible for converting to/from degrees to radians.
    /// </summary>
    public partial class BaseGeoCoordinateSystem : IDisposable
        {
        private unsafe BaseGCS* m_baseGCSPeer;

        public enum ProjectionCodeValue
            {
            /// <summary>
            /// Several members set an explicit value and the ones after them count up from it. For
            /// example, pcvHotineObliqueMercator1UV is 1281 and pcvRectifiedSkewOrthomorphicOrigin
            /// is 1287.
            /// </summary>
            pcvInvalid = 0x0000,    // Not a valid projection code = 0
            pcvUnity,               // Identity
            pcvTransverseMercator = 3,
            pcvAlbersEqualArea,
            pcvHotineObliqueMercator,
            pcvMercator,
            pcvLambertTangential = 8,
            pcvLambertEquidistantAzimuthal = 7,
            pcvModifiedPolyconic = 10,
            pcvAmericanPolyconic = 9,
            pcvLambertEqualAreaAzimuthal = 11,
            pcvEquidistantConic,
            pcvMillerCylindrical = 13,
            pcvModifiedStereographic = 15,
            pcvNewZealandNationalGrid,
            pcvSinusoidal,
            pcvOrthographic,
            pcvGnomonic,
            pcvEquidistantCylindrical,
            pcvVanderGrinten,
            pcvCassini,
            pcvRobinsonCylindrical,
            pcvBonne,
            pcvEckertIV,
            pcvEckertVI,
            pcvMollweide,
            pcvGoodeHomolosine,
            pcvEqualAreaAuthalicNormal,
            pcvEqualAreaAuthalicTransverse,
            pcvBipolarObliqueConformalConic,
            pcvObliqueCylindricalSwiss,
            pcvPolarStereographic,
            pcvObliqueStereographic,
            pcvSnyderObliqueStereographic,
            pcvLambertConformalConicOneParallel,
            pcvLambertConformalConicTwoParallel,
            pcvLambertConformalConicBelgian,
            pcvLambertConformalConicWisconsin,
            pcvTransverseMercatorWisconsin,
            pcvLambertConformalConicMinnesota,
            pcvTransverseMercatorMinnesota,
            pcvSouthOrientedTransverseMercator,
            pcvUniversalTransverseMercator,
            pcvSnyderTransverseMercator,
            pcvGaussKrugerTranverseMercator,
            pcvCzechKrovak,
            pcvCzechKrovakObsolete,     // Deprecated. Similar to pcvCzechKrovak, except that the formula for H0 does not contain the tangent function.
                                        // In other words, pnt->projection.ccKrovak.H0 = 9500.0 + pnt->projection.ccKrovak.FalseNorthing - uk0 * A;
                                        // instead of 
                                        // pnt->projection.ccKrovak.H0 = 9500.0 + pnt->projection.ccKrovak.FalseNorthing - tan (alphac) * (uk0 * A);
            pcvMercatorScaleReduction,
            pcvObliqueConformalConic,
            pcvCzechKrovak95,
            pcvCzechKrovak95Obsolete,
            pcvPolarStereographicStandardLatitude,
            pcvTransverseMercatorAffinePostProcess,
            pcvNonEarth,
            pcvObliqueCylindricalHungary,
            pcvTransverseMercatorDenmarkSys34,
            pcvTransverseMercatorOstn97,
            pcvAzimuthalEquidistantElevatedEllipsoid,
            pcvTransverseMercatorOstn02,
            pcvTransverseMercatorDenmarkSys3499,
            pcvTransverseMercatorKruger,
            pcvWinkelTripel,
            pcvNonEarthScaleRotation,
            pcvLambertConformalConicAffinePostProcess,
            /// <summary>
            /// Members from here down sit outside the run of consecutive numbers above and are
            /// given their values explicitly.
            /// </summary>
            pcvHotineObliqueMercator1UV = 1281,    // Computed as if xy already in UV
            pcvHotineObliqueMercator1XY,    // Computed as if uv in XY
            pcvHotineObliqueMercator2UV,    // Model xy must first be computed
            pcvHotineObliqueMercator2XY,    // Model uv must first be computed
            pcvRectifiedSkewOrthomorphic,
            pcvRectifiedSkewOrthomorphicCentered,
            pcvRectifiedSkewOrthomorphicOrigin,
            pcvTotalUniversalTransverseMercator = 490,
            pcvTotalTransverseMercatorBF,
            pcvObliqueMercatorMinnesota = 0x1EC,
            pcvTransverseMercatorDenmarkSys3401 = 0x42,
            pcvEquidistantCylindricalEllipsoid = 0x043,
            pcvPlateCarree = 0x044,
            pcvPopularVisualizationPseudoMercator = 0x045,
            }// projectionCodeValue;

        /// <summary>
        /// The members are listed from 9 down to 1, and no member has the value 0.
        /// </summary>
        public enum WellKnownTextFlavor
            { 
            wktFlavorLclAlt = 9,
            wktFlavorAppAlt = 8,
            wktFlavorUnknown = 7,
            wktFlavorEPSG = 6,
            wktFlavorGeoTools = 5,
            wktFlavorOracle = 4,
            wktFlavorESRI = 3,
            wktFlavorGeoTiff = 2,
            wktFlavorOGC = 1,
            }

        /// <summary>
        /// Larger values mean worse results: 0 is inside the range, 1 is outside the useful range,
        /// and 2 is outside the mathematical domain.
        /// </summary>
        public enum
            RangeTestResult
            {
            RangeTestOutsideMathDomain = 2,
            RangeTestOutsideRange = 1,
            RangeTestOk = 0,
            }

        /// <summary>
        /// Vertical datum code values
        /// </summary>
        public enum VerticalDatumCode
            {
            /// <summary>
            /// vdcFromDatum is the first member and so has the value 0.
            /// </summary>
            vdcFromDatum,
            vdcNGVD29,
            vdcNAVD88
            }

        /// <summary>
        /// The IntPtr wraps the native peer without taking ownership, so it is valid only while
        /// this object is alive.
        /// </summary>
        unsafe public IntPtr Peer
            {get {return new IntPtr (this.m_baseGCSPeer); }}

        unsafe public int DefinitionComplete()
            {
            return Module1.cs_geocoord_wrap__BaseGCS_DefinitionComplete (this.m_baseGCSPeer);
            }

        /// <summary>
        /// compareTo is dereferenced to reach its peer, so a null argument throws before the native
        /// call is made.
        /// </summary>
        unsafe public bool IsEquivalent            ( BaseGeoCoordinateSystem compareTo )
            {
            return Module1.cs_geocoord_wrap__BaseGCS_IsEquivalent (this.m_baseGCSPeer, compareTo.m_baseGCSPeer);
            }
        /// <summary>
        /// As with IsEquivalent, compareTo must not be null.
        /// </summary>
        unsafe public bool HasEquivalentDatum       ( BaseGeoCoordinateSystem compareTo )
            {
            return Module1.cs_geocoord_wrap__BaseGCS_HasEquivalentDatum (this.m_baseGCSPeer, compareTo.m_baseGCSPeer);
            }

        /// <summary>
        /// dontSearch is passed through to the native lookup unchanged.
        /// </summary>
        unsafe public int GetEPSGCode( bool dontSearch )
            {
            return Module1.cs_geocoord_wrap__BaseGCS_GetEPSGCode (this.m_baseGCSPeer, dontSearch);
            }

        unsafe public int GetEPSGDatumCode ( bool dontSearch )
            {
            return Module1.cs_geocoord_wrap__BaseGCS_GetEPSGDatumCode (this.m_baseGCSPeer, dontSearch);
            }

        unsafe public bool CanSaveToGeoTiffKeys ()
            {
            return Module1.cs_geocoord_wrap__BaseGCS_CanSaveToGeoTiffKeys (this.m_baseGCSPeer);
            }

        /// <summary>
        /// The six coefficients are sent in one native call and its status code is returned. Each
        /// value can also be set on its own through the AffineA0 to AffineB2 properties.
        /// </summary>
        unsafe public int SetAffineParameters (double A0, double A1, double A2, double B0, double B1, double B2)
            {
            return Module1.cs_geocoord_wrap__BaseGCS_SetAffineParameters (this.m_baseGCSPeer, A0, A1, A2, B0, B1, B2);
            }
     #region		Properties

        /// <summary>
        /// Name identification for the coordinate system.
        /// </summary>
        unsafe public string    Name
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_name (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Description of the coordinate system.
        /// </summary>
        unsafe public string    Description
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_description (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Mathematical projection used in the coordinate system (Transverse Mercator, UTM, etc.)
        /// </summary>
        unsafe public string    Projection
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_projection (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Projection code for the coordinate system.
        /// </summary>
        unsafe public ProjectionCodeValue    ProjectionCode
            {
            // The native integer is cast directly to ProjectionCodeValue. A code with no matching
            // member still comes through as an unnamed enum value.
            get { return (BaseGeoCoordinateSystem.ProjectionCodeValue)Module1.cs_geocoord_wrap__BaseGCS_ProjectionCode_get (this.m_baseGCSPeer); }
            // The setter casts to the native BaseGCS.ProjectionCodeValue, so the managed and
            // native enums have to keep the same numbers. The managed members are not in numeric
            // order: for example, 7 comes after 8 and 0x42 comes after 490.
            set { Module1.cs_geocoord_wrap__BaseGCS_ProjectionCode_set (this.m_baseGCSPeer, (BaseGCS.ProjectionCodeValue) value); }
            }

        /// <summary>
        /// Unit identification code, usually the name of the Units in English. 
        /// Use Units to get a localized display string.
        /// </summary>
        unsafe public int       UnitCode
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_cs_unit_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_cs_unit_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Group which own the coordinate system.
        /// </summary>
        unsafe public string    Group
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_group (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Origin or designer of the coordinate system.
        /// </summary>
        unsafe public string    Location
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_quadname (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Same as Location.
        /// </summary>
        unsafe public string    Source
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_source (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Units in which the parameters of the coordinate system are specified. Same as UnitCode, but localized to the  current display language.
        /// </summary>
        unsafe public string    Units
            {
            get
                {
                string  localized;

                // The native text is copied into a managed string.
                string    units = new string (Module1.cs_geocoord_wrap__BaseGCS_cs_units (this.m_baseGCSPeer));
                // The lookup uses the raw native unit name as its key.
                localized = GeoCoordinateLocalization.GetLocalizedStringNoSubst (units);
                // If no localized string is found, the raw unit name from the native definition is
                // returned instead.
                return  null == localized ? units : localized;
                }
            }

        /// <summary>
        /// Descriptive name of the datum used by the coordinate system.
        /// </summary>
        unsafe public string    DatumName
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_datum_name (this.m_baseGCSPeer)); } }
        /// <summary>
        /// Value indicating which of the three methods (position vector, coordinate frame rotation, molodensky)
        /// will be used to convert the datum of the coordinate system to WGS84.
        /// </summary>
        unsafe public GeoDatumToWGS84Method DatumConvertMethod
            { get { return (GeoDatumToWGS84Method)Module1.cs_geocoord_wrap__BaseGCS_DatumConvertMethod_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// The integer code number identifying the datum to the Coordinate System Library.
        /// </summary>
        unsafe public int       DatumCode
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_datum_code_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_datum_code_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Description of the datum used by the coordinate system.
        /// </summary>
        unsafe public string    DatumDescription
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_datum_desc (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Linear scale factor required to convert coordinate system units to meters for use when converting to WGS84.
        /// </summary>
        unsafe public double DatumScale
            { get { return Module1.cs_geocoord_wrap__BaseGCS_datum_scale (this.m_baseGCSPeer); } }

        /// <summary>
        /// Descriptive name of the vertical datum.
        /// </summary>
        unsafe public string     VerticalDatumName
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_VerticalDatumName (this.m_baseGCSPeer)); } }

        /// <summary>
        /// Vertical datum used by the coordinate system.
        /// </summary>
        unsafe public BaseGeoCoordinateSystem.VerticalDatumCode    VerticalDatum
            {
            get { return (BaseGeoCoordinateSystem.VerticalDatumCode)Module1.cs_geocoord_wrap__BaseGCS_VerticalDatum_get (this.m_baseGCSPeer); }
            // The value is cast to the native VertDatumCode with no range check, so the three
            // members have to match the native numbering.
            set { Module1.cs_geocoord_wrap__BaseGCS_VerticalDatum_set (this.m_baseGCSPeer, (VertDatumCode) value); }
            }

        /// <summary>
        /// Descriptive name of the ellipsoid.
        /// </summary>
        unsafe public string     EllipsoidName
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_ellipsoidName (this.m_baseGCSPeer)); } }

        /// <summary>
        ///  Integer code number identifying the ellipsoid of the Coordinate System Library..
        /// </summary>
        unsafe public int       EllipsoidCode
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_cs_ellipsoidCode_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_cs_ellipsoidCode_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Descriptive name of the ellipsoid.
        /// </summary>
        unsafe public string EllipsoidDescription
            { get { return new string (Module1.cs_geocoord_wrap__BaseGCS_cs_ellipsoidDesc (this.m_baseGCSPeer)); } }
        /// <summary>
        /// Latitude of the origin of the cartesian coordinate system in degrees.
        /// </summary>
        unsafe public double     OriginLatitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_OriginLatitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_OriginLatitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Longitude of the origin of the cartesian coordinate system. Degrees east of the Greenwich meridian.
        /// </summary>
        unsafe public double     OriginLongitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_OriginLongitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_OriginLongitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Easting value, in UORs, assigned to the false origin of the coordinate system.  This easting 
        /// value is added to the projection origin easting to form the actual true origin easting.
        /// </summary>
        unsafe public double     FalseEasting
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_FalseEasting_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_FalseEasting_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Northing value, in UORs, assigned to the false origin of the coordinate system.  This northing
        /// value is added to the projection origin northing to form the actual true origin northing.
        /// </summary>
        unsafe public double     FalseNorthing
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_FalseNorthing_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_FalseNorthing_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Value used to scale down a meridian arc for use with Mercator Quadratic.
        /// </summary>
        unsafe public double     ScaleReduction
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_ScaleReduction_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_ScaleReduction_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Polar radius of the ellipsoid in meters.
        /// </summary>
        unsafe public double EllipsoidPolarRadius
            { get { return Module1.cs_geocoord_wrap__BaseGCS_EllipsoidPolarRadius_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// Equatorial radius of the ellipsoid in meters.
        /// </summary>
        unsafe public double EllipsoidEquatorialRadius
            { get { return Module1.cs_geocoord_wrap__BaseGCS_EllipsoidEquatorialRadius_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// Eccentricity of the ellipsoid.
        /// </summary>
        unsafe public double EllipsoidEccentricity
            { get { return Module1.cs_geocoord_wrap__BaseGCS_EllipsoidEccentricity_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// The bounds here can be set, while the Useful bounds below are read-only and come from
        /// the native definition.
        /// </summary>
        unsafe public double     MinimumLongitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_MinimumLongitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_MinimumLongitude_set (this.m_baseGCSPeer, value); }
            }

        unsafe public double     MaximumLongitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_MaximumLongitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_MaximumLongitude_set (this.m_baseGCSPeer, value); }
            }

        unsafe public double     MinimumLatitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_MinimumLatitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_MinimumLatitude_set (this.m_baseGCSPeer, value); }
            }

        unsafe public double     MaximumLatitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_MaximumLatitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_MaximumLatitude_set (this.m_baseGCSPeer, value); }
            }

        unsafe public double    MinimumUsefulLongitude
            { get { return Module1.cs_geocoord_wrap__BaseGCS_MinimumUsefulLongitude_get (this.m_baseGCSPeer); } }

        unsafe public double     MaximumUsefulLongitude
            { get { return Module1.cs_geocoord_wrap__BaseGCS_MaximumUsefulLongitude_get (this.m_baseGCSPeer); } }

        unsafe public double    MinimumUsefulLatitude
            { get { return Module1.cs_geocoord_wrap__BaseGCS_MinimumUsefulLatitude_get (this.m_baseGCSPeer); } }

        unsafe public double     MaximumUsefulLatitude
            { get { return Module1.cs_geocoord_wrap__BaseGCS_MaximumUsefulLatitude_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// Latitude of the first standard parallel.
        /// </summary>
        unsafe public double     StandardParallel1
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_StandardParallel1_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_StandardParallel1_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Latitude of the second standard parallel.
        /// </summary>
        unsafe public double     StandardParallel2
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_StandardParallel2_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_StandardParallel2_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Longitude of the central meridian of the coordinate system.  Degrees east of the Greenwich meridian.
        /// </summary>
        unsafe public double     CentralMeridian
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_CentralMeridian_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_CentralMeridian_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Eastern boundary of a TransverseMercatorAffine.
        /// </summary>
        unsafe public double     EasternMeridian
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_EasternMeridian_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_EasternMeridian_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// For Hotine Oblique Mercator 1 and 2.
        /// </summary>
        unsafe public double     CentralPointLongitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_CentralPointLongitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_CentralPointLongitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// For Hotine Oblique Mercator 1 and 2.
        /// </summary>
        unsafe public double     CentralPointLatitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_CentralPointLatitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_CentralPointLatitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Providing the rotational offset for an oblique Mercator projection in an auxiliary space to the true Mercator in the Model space. For Hotine Oblique Mercator 1 and 2.
        /// </summary>
        unsafe public double     Azimuth
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Azimuth_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Azimuth_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        ///  The separation between the reference geoid and the ellipsoid, for Geoidal Grid Input.This is added to the value provided during the reverse transformation and subtracted to the value provided during the forward transformation.
        /// </summary>
        unsafe public double GeoidSeparation
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_GeoidSeparation_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_GeoidSeparation_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        ///  Geoid separation value for Geoidal Grid Input
        /// </summary>
        unsafe public double     ElevationAboveGeoid
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_ElevationAboveGeoid_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_ElevationAboveGeoid_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Zone designation for UTM coordinate systems.
        /// </summary>
        unsafe public int        UTMZone
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_cs_UTMZone_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_cs_UTMZone_set (this.m_baseGCSPeer, value); }
            }
        /// <summary>
        /// Alternate hemisphere for UTM and Mercator quadratic coordinate systems. The hemisphere should be
        /// Northern or Southern (defined in csdefs.h).  This value is ignored for all other projections.
        /// </summary>
        unsafe public int        Hemisphere
            {
            get
                {
                    return Module1.cs_geocoord_wrap__BaseGCS_cs_Hemisphere_get (this.m_baseGCSPeer);
                }
            set
                {
                    Module1.cs_geocoord_wrap__BaseGCS_cs_Hemisphere_set (this.m_baseGCSPeer, value);
                }
            }

        /// <summary>
        /// Designator of any other system.
        /// </summary>
        unsafe public int        Quadrant
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Quadrant_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Quadrant_set (this.m_baseGCSPeer, value); }
            }

        unsafe public int       DanishSys34Region
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_DanishSys34Region_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_DanishSys34Region_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Grid longitude of the first known point, in degrees, for affines.
        /// </summary>
        unsafe public double     Point1Longitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Point1Longitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Point1Longitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Grid latitude of the first known point, in degrees, for affines.
        /// </summary>
        unsafe public double     Point1Latitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Point1Latitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Point1Latitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Grid longitude of the second known point, in degrees, for affines.
        /// </summary>
        unsafe public double     Point2Longitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Point2Longitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Point2Longitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Grid latitude of the second known point, in degrees, for affines.
        /// </summary>
        unsafe public double     Point2Latitude
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_Point2Latitude_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_Point2Latitude_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// affine constant.
        /// </summary>
        unsafe public double    AffineA0
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineA0_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineA0_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// coefficient of x for affine.
        /// </summary>
        unsafe public double     AffineA1
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineA1_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineA1_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// coefficient of y for affines.
        /// </summary>
        unsafe public double     AffineA2
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineA2_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineA2_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// affine constant.
        /// </summary>
        unsafe public double AffineB0
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineB0_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineB0_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// coefficient of x for affines.
        /// </summary>
        unsafe public double     AffineB1
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineB1_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineB1_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// coefficient of y for affines.
        /// </summary>
        unsafe public double     AffineB2
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_AffineB2_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_AffineB2_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Flag specifying conversion of normal height above international ellipsoid (ellipsoidal height) to geoid height (NGVD 29 or NAVD 88).
        /// </summary>
        unsafe public bool ReprojectElevation
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_reprjelev_get (this.m_baseGCSPeer); }
            set { Module1.cs_geocoord_wrap__BaseGCS_reprjelev_set (this.m_baseGCSPeer, value); }
            }

        /// <summary>
        /// Controls whether this coordinate system can be modified, and avoids the overhead of allocating and freeing a cs_Csdef structure on each reprojection.
        /// </summary>
        unsafe public bool CanEdit
        {
        get { 
            return  Module1.cs_geocoord_wrap__BaseGCS_CanEdit_get (this.m_baseGCSPeer);
            }
        // This changes the native edit flag, unlike GeoEllipsoid.CanEdit, which only stores a
        // managed field.
        set { Module1.cs_geocoord_wrap__BaseGCS_CanEdit_set (this.m_baseGCSPeer, value); }
        }

        /// <summary>
        /// Returns true if the datum requires NAD27 shifts
        /// </summary>
        unsafe public bool        IsNAD27
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_IsNAD27 (this.m_baseGCSPeer); }
            }

        /// <summary>
        /// Returns true if the datum requires HARN transformation.
        /// </summary>
        unsafe public bool       IsNAD83
            {
            get { return Module1.cs_geocoord_wrap__BaseGCS_IsNAD83 (this.m_baseGCSPeer); }
            }

        unsafe public Library* SourceLibrary
            { get { return Module1.cs_geocoord_wrap__BaseGCS_SourceLibrary_get (this.m_baseGCSPeer); } }

        /// <summary>
        /// This property can only be set. No getter reports the current transformer.
        /// </summary>
        unsafe public int LocalTransformType
            {
            set
                {
                // The value selects which local transformer the native system holds: 0 clears it
                // with null, giving the identity, and 1 installs a new affine transformer. Any
                // other value is ignored and leaves the current transformer in place.
                if (0 == value)             // 0 --> Identity
                    Module1.cs_geocoord_wrap__BaseGCS_LocalTransformer_set (this.m_baseGCSPeer, null);
                else if (1 == value)        // 1 --> Affine
                    {
                    // The affine is created with arguments 1.0, 0.0, 0.0, 0.0, 0.0, so only the
                    // first coefficient is non-zero. The pointer is handed straight to the native
                    // setter and this object keeps no reference to it.
                    LocalTransformer*  xform = Module1.cs_geocoord_wrap__newAffineLocalTransformer(1.0, 0.0, 0.0, 0.0, 0.0);
                    Module1.cs_geocoord_wrap__BaseGCS_LocalTransformer_set (this.m_baseGCSPeer, xform);
                    }
                }
            }
        #endregion
        /// <summary>
        /// Cleanup runs only when disposing is true. No finalizer is declared in this file, so a
        /// finalizer call with false would do nothing here.
        /// </summary>
        protected virtual void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
            {
            if (disposing)
                this.Cleanup();
            }

        public void Dispose()
            {
            Dispose (true);
            // After an explicit Dispose the finalizer is suppressed, so cleanup is not repeated.
            System.GC.SuppressFinalize (this); // So that GC doesn't disturb already disposed object.
            }
        } // End of class BaseGeoCoordinateSystem

        /// <summary>
    /// Represents an ellipsoid definition in the coordinate system library.
    /// </summary>
        public partial class GeoEllipsoid : IDisposable
            {
            private unsafe Ellipsoid*  m_ellipsoid;
            private bool    m_canEdit;

            unsafe public GeoEllipsoid (GeoEllipsoid sourceEllipsoid)
                {
                // The copy starts with m_canEdit false, whatever the source's setting was.
                this.m_ellipsoid = Module1.cs_geocoord_wrap__GeoEllipsoid_CopyCtor (sourceEllipsoid.m_ellipsoid);
                this.m_canEdit = false;
                }
            unsafe public GeoEllipsoid (cs_Eldef_* ellipsoidDef, Library* library)
                {
                // The native constructor can return null. Valid reports that case.
                this.m_ellipsoid = Module1.cs_geocoord_wrap__GeoEllipsoid_InstanceConstructor (ellipsoidDef, library);
                this.m_canEdit = false;
                }

            /// <summary>
            /// Valid is false when the native constructor returned null. The other accessors pass
            /// the pointer on without checking it, so test Valid first.
            /// </summary>
            unsafe public bool      Valid
                { get { return this.m_ellipsoid != null ? true : false; } }

            unsafe public int       Error
                { get { return Module1.cs_geocoord_wrap__GeoEllipsoid_ErrorGet (this.m_ellipsoid); } }

            unsafe public string    Name
                { get { return new string (Module1.cs_geocoord_wrap__GeoEllipsoid_NameGet (this.m_ellipsoid)); } }

            unsafe public string    Description
                { get { return new string (Module1.cs_geocoord_wrap__GeoEllipsoid_DescriptionGet (this.m_ellipsoid)); } }

            unsafe public string    Source
                { get { return new string (Module1.cs_geocoord_wrap__GeoEllipsoid_SourceGet (this.m_ellipsoid)); } }

            unsafe public double    PolarRadius
                {
                get { return Module1.cs_geocoord_wrap__GeoEllipsoid_PolarRadiusGet (this.m_ellipsoid); }
                set { Module1.cs_geocoord_wrap__GeoEllipsoid_PolarRadiusSet (this.m_ellipsoid, value); }
                }

            unsafe public double    EquatorialRadius
                {
                get { return Module1.cs_geocoord_wrap__GeoEllipsoid_EquatorialRadiusGet (this.m_ellipsoid); }
                set { Module1.cs_geocoord_wrap__GeoEllipsoid_EquatorialRadiusSet (this.m_ellipsoid, value); }
                }

            unsafe public double    Eccentricity
                { get { return Module1.cs_geocoord_wrap__GeoEllipsoid_EccentricityGet (this.m_ellipsoid); } }

            unsafe public int       EPSGCode
                { get { return Module1.cs_geocoord_wrap__GeoEllipsoid_EPSGCodeGet (this.m_ellipsoid); } }

            /// <summary>
            /// This flag is held only on the managed side and is never passed to the native
            /// ellipsoid.
            /// </summary>
            public bool CanEdit
                {
                get { return this.m_canEdit; }
                set{ this.m_canEdit = value; }
                }

            /// <summary>
            /// replacement is dereferenced for its native pointer, so it must not be null. The
            /// native status code is returned unchanged.
            /// </summary>
            unsafe public int ReplaceInLibrary (GeoEllipsoid replacement)
                {
                return Module1.cs_geocoord_wrap__GeoEllipsoid_ReplaceInLibrary (this.m_ellipsoid, replacement.m_ellipsoid);
                }

            /// <summary>
            /// The native status code is returned unchanged.
            /// </summary>
            unsafe public int AddToLibrary ()
                {
                return Module1.cs_geocoord_wrap__GeoEllipsoid_AddToLibrary (this.m_ellipsoid);
                }

            unsafe ~GeoEllipsoid() { this.ejectEllipsoid(); }

            unsafe private void ejectEllipsoid()
                {
                // The finalizer and Dispose(true) both pass m_ellipsoid to GeoEllipsoid_DeleteMe.
                // Dispose suppresses finalization, so a normal Dispose reaches this call only
                // once.
                Module1.cs_geocoord_wrap__GeoEllipsoid_DeleteMe (this.m_ellipsoid);   // derefs and destroys ellipsoid pointer if last reference
                }

            /// <summary>
            /// Only the disposing path releases the native ellipsoid here. The finalizer path goes
            /// through ejectEllipsoid.
            /// </summary>
            unsafe protected virtual void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
                {
                if (disposing)
                    {
                    Module1.cs_geocoord_wrap__GeoEllipsoid_DeleteMe (this.m_ellipsoid);    // "This" has been disposed. Don't access any of its members after this.
                    }
                }

            // Disposable pattern:
            public void Dispose()
                {
                this.Dispose (true);
                // After an explicit Dispose the finalizer is suppressed, so ejectEllipsoid does
                // not release the ellipsoid a second time.
                System.GC.SuppressFinalize (this); // So that GC doesn't disturb already disposed object.
                }
            }   // End of class GeoEllipsoid

    /// <summary>
    /// Data for a geodetic datum definition,  See my library for detailed information of datums.
    /// </summary>
    public partial class GeoDatum : IDisposable
        {
        private unsafe Datum*   m_datum;
        private bool    m_canEdit;

        /// <summary>
        /// Constructs a datum by copying another datum
        /// </summary>
        /// <param name="sourceDatum">the datum</param>
        internal unsafe GeoDatum (GeoDatum sourceDatum)
            {
            // The copy constructor asks the native side for a separate datum, so later edits
            // through this object go to the copy and not to the source.
            this.m_datum = Module1.cs_geocoord_wrap__GeoDatum_CopyCtor (sourceDatum.m_datum);
            this.m_canEdit = false;
            }

        /// <summary>
        /// Constructs a datum using the passed pointer directly.
        /// </summary>
        /// <param name="datum">the datum</param>
        internal unsafe GeoDatum (Datum* datum)
            {
            // The passed pointer is stored as is, with no copy, so this object and the caller
            // share one native datum. The finalizer and Dispose both pass this pointer to
            // GeoDatum_DeleteMe.
            this.m_datum = datum;      // Use datum directly!!!
            this.m_canEdit = false;
            }

        /// <summary>
        /// Constructs a datum from the passed datum csdef information
        /// </summary>
        /// <param name="datumDef">datum def</param>
        /// <param name="library">library</param>
        internal unsafe GeoDatum (cs_Dtdef_* datumDef, Library* library)
            {
            // The native constructor can return null. Valid reports that case.
            this.m_datum = Module1.cs_geocoord_wrap__GeoDatum_InstanceConstructor (datumDef, library);
            this.m_canEdit = false;
            }

        /// <summary>
        /// True if constructor succeeded
        /// </summary>
        unsafe public bool      Valid
            { get { return null != this.m_datum; } }

        /// <summary>
        /// Indicates whether or not the object has been instantiated from member object and can editted.
        /// </summary>
        unsafe public bool      CanEdit
            {
            // CanEdit reports false while the native datum is null, even after the flag has been
            // set to true, so a failed constructor never shows as editable.
            get { return (null == this.m_datum || !this.m_canEdit) ? false : true; }
            set
                {
                // Only the managed flag is stored. No native call is made, and the getter still
                // returns false while the datum pointer is null.
                this.m_canEdit = value;
                }
            }

        /// <summary>
        /// Error value from constructor
        /// </summary>
        unsafe public int       Error
            { get { return Module1.cs_geocoord_wrap__GeoDatum_ErrorGet (this.m_datum); } }

        /// <summary>
        /// Name identification for the datum.
        /// </summary>
        unsafe public string    Name
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_NameGet (this.m_datum)); } }

        /// <summary>
        /// Description of the datum.
        /// </summary>
        unsafe public string    Description
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_DescriptionGet (this.m_datum)); } }

        /// <summary>
        /// Source of the datum.
        /// </summary>
        unsafe public string    Source
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_SourceGet (this.m_datum)); } }

        /// <summary>
        /// Integer code number identifying the ellipsoid of the coordinate system library.
        /// </summary>
        unsafe public int       EllipsoidCode
            {
            get { return Module1.cs_geocoord_wrap__GeoDatum_EllipsoidCodeGet (this.m_datum); }
            set { Module1.cs_geocoord_wrap__GeoDatum_EllipsoidCodeSet (this.m_datum, value); }
            } 

        /// <summary>
        /// Description of the datum ellipsoid.
        /// </summary>
        unsafe public string    EllipsoidDescription
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_EllipsoidDescriptionGet (this.m_datum)); } }

        /// <summary>
        /// Source of the datum ellipsoid.
        /// </summary>
        unsafe public string    EllipsoidSource
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_EllipsoidSourceGet (this.m_datum)); } }
        
        /// <summary>
        /// Identifies which of the three methods (position vector, coordinate frame rotation, molodensky)
        /// will be used to convert the datum to WGS84.
        /// </summary>
        unsafe public GeoDatumToWGS84Method    ConvertToWGS84Method
            {
            get
                { return (GeoDatumToWGS84Method)Module1.cs_geocoord_wrap__GeoDatum_Method_get (this.m_datum); }
            // The managed method enum is cast straight to the native WGS84ConvertCode, so the two
            // have to keep the same numbers.
            set
                { Module1.cs_geocoord_wrap__GeoDatum_Method_set (this.m_datum, (WGS84ConvertCode)value); }
            }

        /// <summary>
        /// Linear scale factor required to convert the units of the coordinate system to meters for use when converting to WGS84.
        /// </summary>
        unsafe public double    Scale
            {
            get { return Module1.cs_geocoord_wrap__GeoDatum_Scale_get (this.m_datum); }
            set { Module1.cs_geocoord_wrap__GeoDatum_Scale_set (this.m_datum, value); }
            }

        /// <summary>
        ///  Non-zero if this is a standard datum in a standard EPSG library.
        /// </summary>
        unsafe public int       EPSGCode
            { get { return Module1.cs_geocoord_wrap__GeoDatum_EPSGCodeGet (this.m_datum); } }

        /// <summary>
        /// Library pointer.
        /// </summary>
        unsafe public Library*  SourceLibrary
            { get { return Module1.cs_geocoord_wrap__GeoDatum_SourceLibraryGet (this.m_datum); } }

        /// <summary>
        /// Name of the world ellipsoid associated with this datum.  It should not be modified directly but only through
        /// set methods provided by this class.  To set an ellipsoid on this datum, set the property @ref EllipsoidCode.
        /// </summary>
        unsafe public string    EllipsoidName
            { get { return new string (Module1.cs_geocoord_wrap__GeoDatum_EllipsoidNameGet (this.m_datum)); } }

        /// <summary>
        /// Polar radius of the ellipsoid
        /// </summary>
        unsafe public double EllipsoidPolarRadius
            { get { return Module1.cs_geocoord_wrap__GeoDatum_EllipsoidPolarRadiusGet (this.m_datum); } }

        /// <summary>
        /// Equatorial radius of the ellipsoid
        /// </summary>
        unsafe public double EllipsoidEquatorialRadius
            { get { return Module1.cs_geocoord_wrap__GeoDatum_EllipsoidEquatorialRadiusGet (this.m_datum); } }

        /// <summary>
        /// Eccentricity of the ellipsoid.
        /// </summary>
        unsafe public double EllipsoidEccentricity
            { get { return Module1.cs_geocoord_wrap__GeoDatum_EllipsoidEccentricityGet (this.m_datum); } }

        /// <summary>
        /// Returns a copy of my ellipsoid
        /// </summary>
        unsafe public GeoEllipsoid Ellipsoid
            { get { return new GeoEllipsoid (new string (Module1.cs_geocoord_wrap__GeoDatum_EllipsoidNameGet (this.m_datum))); } }

        unsafe private void ejectDatum ()
            {
            // The finalizer and Dispose(true) release the datum through the same native call.
            // Dispose suppresses the finalizer so the release happens once on that path.
            Module1.cs_geocoord_wrap__GeoDatum_DeleteMe (this.m_datum);   // derefs and destroys datum pointer if last reference (unlikely tho)
            }

        unsafe ~GeoDatum() { this.ejectDatum(); }

        /// <summary>
        /// The native status code is returned.
        /// </summary>
        unsafe internal int AddToLibrary ()
            {
            return Module1.cs_geocoord_wrap__GeoDatum_AddToLibrary (this.m_datum);
            }

        /// <summary>
        /// replacement must not be null, because its native pointer is read directly.
        /// </summary>
        unsafe internal int ReplaceInLibrary (GeoDatum replacement)
            {
            return Module1.cs_geocoord_wrap__GeoDatum_ReplaceInLibrary (this.m_datum, replacement.m_datum);
            }

        // Disposable pattern:
        unsafe protected virtual void Dispose ([MarshalAs (UnmanagedType.U1) ] bool disposing)
            {
            // Only an explicit Dispose releases here. When the object is finalized instead,
            // ejectDatum releases the datum.
            if (disposing)
                Module1.cs_geocoord_wrap__GeoDatum_DeleteMe (this.m_datum);    // "This" has been disposed. Don't access any of its members after this.
            }

        public void Dispose()
            {
            Dispose (true);
            // After an explicit Dispose the finalizer is suppressed, so ejectDatum does not
            // release the datum a second time.
            System.GC.SuppressFinalize (this); // So that GC doesn't disturb already disposed object.
            }
        }   // End of class GeoDatum
    }   // End of namespace Bentley.GeoCoordinates
