using System;
using System.Globalization;
using System.Resources;
using Bentley.Geometry;

namespace Bentley.GeoCoordinates
    {
    public partial class BaseGeoCoordinateSystem
        {
        /// <summary>
        /// Opens a coordinate system of the library by its key name (e.g. "UTM84-32N") or as "EPSG:n".
        /// The object holds its own copy of the definition. An unknown name throws ArgumentException.
        /// </summary>
        unsafe public BaseGeoCoordinateSystem (string keyName)
            {
            this.m_baseGCSPeer = Module1.cs_geocoord_wrap__BaseGCS_FromName (keyName);
            if (null == this.m_baseGCSPeer)
                throw new ArgumentException (GeoCoordinateLocalization.GetLocalizedString ("UnknownCoordinateSystem") + " " + keyName, "keyName");
            }

        /// <summary>
        /// Wraps the native coordinate system at peer; edits through this object reach the caller's system.
        /// </summary>
        unsafe public BaseGeoCoordinateSystem (IntPtr peer)
            {
            if (IntPtr.Zero == peer)
                throw new ArgumentNullException ("peer");
            this.m_baseGCSPeer = Module1.cs_geocoord_wrap__BaseGCS_AddRef ((BaseGCS*) peer.ToPointer ());
            }

        unsafe private void Cleanup ()
            {
            if (null != this.m_baseGCSPeer)
                Module1.cs_geocoord_wrap__BaseGCS_DeleteMe (this.m_baseGCSPeer);
            this.m_baseGCSPeer = null;
            }

        /// <summary>
        /// Cartesian coordinates (in the system's units) of a longitude/latitude in this system's datum. Returns 0,
        /// 1 when the point lies outside the useful range, 2 outside the mathematical domain, negative on error.
        /// </summary>
        unsafe public int CartesianFromLatLong (ref DPoint3d outCartesian, ref GeoPoint inLatLong)
            {
            fixed (DPoint3d* outP = &outCartesian)
            fixed (GeoPoint* inP = &inLatLong)
                return Module1.cs_geocoord_wrap__BaseGCS_CartesianFromLatLong (this.m_baseGCSPeer, outP, inP);
            }

        /// <summary>Longitude/latitude in this system's datum of cartesian coordinates; statuses as CartesianFromLatLong.</summary>
        unsafe public int LatLongFromCartesian (ref GeoPoint outLatLong, ref DPoint3d inCartesian)
            {
            fixed (GeoPoint* outP = &outLatLong)
            fixed (DPoint3d* inP = &inCartesian)
                return Module1.cs_geocoord_wrap__BaseGCS_LatLongFromCartesian (this.m_baseGCSPeer, outP, inP);
            }

        /// <summary>Converts a longitude/latitude from this system's datum to destGCS's datum.</summary>
        unsafe public int LatLongFromLatLong (ref GeoPoint outLatLong, ref GeoPoint inLatLong, BaseGeoCoordinateSystem destGCS)
            {
            fixed (GeoPoint* outP = &outLatLong)
            fixed (GeoPoint* inP = &inLatLong)
                return Module1.cs_geocoord_wrap__BaseGCS_LatLongFromLatLong (this.m_baseGCSPeer, outP, inP, destGCS.m_baseGCSPeer);
            }

        /// <summary>The datum of the coordinate system, from the library.</summary>
        unsafe public GeoDatum Datum
            { get { return new GeoDatum (Module1.cs_geocoord_wrap__GeoDatum_FromName (this.DatumName)); } }
        }

    public partial class GCSNameEnumerator
        {
        unsafe public virtual bool MoveNext ()
            {
            int next = this.m_currentIndex + 1;
            string name = GCSGroup.GetMemberName (this.m_group, this.m_library, next);
            if (null == name)
                {
                this.m_current = null;
                return false;
                }
            this.m_currentIndex = next;
            this.m_current = name;
            return true;
            }
        }

    public partial class GCSMemberEnumerator
        {
        unsafe public virtual bool MoveNext ()
            {
            int next = this.m_currentIndex + 1;
            string name = GCSGroup.GetMemberName (this.m_group, this.m_library, next);
            if (null == name)
                {
                this.m_current = null;
                return false;
                }
            this.m_currentIndex = next;
            this.m_current = new BaseGeoCoordinateSystem (name);
            return true;
            }
        }

    public partial class GeoEllipsoid
        {
        /// <summary>The library's ellipsoid of that name; Valid is false when there is none.</summary>
        unsafe public GeoEllipsoid (string name)
            {
            this.m_ellipsoid = Module1.cs_geocoord_wrap__GeoEllipsoid_FromName (name);
            this.m_canEdit = false;
            }
        }

    public partial class GeoCoordinateManager
        {
        /// <summary>The library of coordinate systems that ships with the program.</summary>
        unsafe public static Library* SystemLibrary
            { get { return Module1.cs_geocoord_wrap__Library_GetSystemLibrary (); } }

        internal static ResourceManager StringResourceManager
            {
            get
                {
                if (null == s_stringResourceManager)
                    s_stringResourceManager = new ResourceManager ("Bentley.GeoCoordinates.Strings", typeof (GeoCoordinateManager).Assembly);
                return s_stringResourceManager;
                }
            }

        /// <summary>Copies the localized text of inKey (or the key itself) into outString, at most outSize chars with the 0.</summary>
        unsafe public static char* GetLocalizedString (char* outString, char* inKey, int outSize)
            {
            string text = GeoCoordinateLocalization.GetLocalizedString (new string (inKey));
            int count = Math.Min (text.Length, outSize - 1);
            for (int i = 0; i < count; i++)
                outString[i] = text[i];
            if (outSize > 0)
                outString[Math.Max (count, 0)] = '\0';
            return outString;
            }

        unsafe public static sbyte* GetLocalizedString (sbyte* outString, sbyte* inKey, int outSize)
            {
            string text = GeoCoordinateLocalization.GetLocalizedString (new string (inKey));
            int count = Math.Min (text.Length, outSize - 1);
            for (int i = 0; i < count; i++)
                outString[i] = (sbyte) (text[i] < 128 ? text[i] : '?');
            if (outSize > 0)
                outString[Math.Max (count, 0)] = 0;
            return outString;
            }
        }

    /// <summary>The library's localized strings (Strings.resx).</summary>
    public static class GeoCoordinateLocalization
        {
        /// <summary>The text of key; the key itself when there is none.</summary>
        public static string GetLocalizedString (string key)
            {
            return GetLocalizedStringNoSubst (key) ?? key;
            }

        /// <summary>The text of key, or null when the resources have none.</summary>
        public static string GetLocalizedStringNoSubst (string key)
            {
            if (string.IsNullOrEmpty (key))
                return null;
            return GeoCoordinateManager.StringResourceManager.GetString (key, CultureInfo.CurrentUICulture);
            }
        }
    }
