using System;
using System.Collections;

using Bentley.Geometry;
using Bentley.GeoCoordinates;

namespace Bentley.WmsClient
{
    // A BaseGCSWrapper is an n-to-1 wrapper for a BaseGCS want to make sure 
    // unique base GCSs are used (that way no matter how many layers select them - 
    // it is only set up once).
    /// <summary>
    /// A BaseGCSWrapper is an n-to-1 wrapper for a BaseGCS want to make sure 
    /// unique base GCSs are used (that way no matter how many layers select them - 
    /// it is only set up once).
    /// </summary>
    class BaseGCSWrapper : IDisposable
    {
        /// <summary>
        /// Status returned when a conversion succeeded.
        /// </summary>
        private const int StatusSuccess = 0;

        /// <summary>
        /// Status returned when a conversion succeeded outside the useful range.
        /// </summary>
        private const int StatusOutOfUsefulRange = 1;

        /// <summary>
        /// The name of the BaseGCSWrapper.
        /// </summary>
        private string m_name;

        /// <summary>
        /// The BaseGCS class that defines the GCS itself. 
        /// </summary>
        private BaseGeoCoordinateSystem m_baseGCS;

        private string m_originalName;
        private bool m_nonEarthSRS;

        /// <summary>
        /// A boolean indicating whether or not this instance is even allowed by the 
        /// current BaseMap/ISM.
        /// </summary>
        private bool m_allowed;

        /// <summary>
        /// A count of how many times the table was locked.
        /// </summary>
        static private int s_tableLocks;

        /// <summary>
        /// A static Hashtable filled with unique instances of BaseGCSWrappers.
        /// </summary>
        static private Hashtable s_table;

        /// <summary>
        /// Every LockTable must be paired with an UnlockTable; only the first call creates the
        /// shared table.
        /// </summary>
        internal static void LockTable()
        {
            if (null != s_table)
                ++s_tableLocks;
            else
            {
                s_table = new Hashtable();
                s_tableLocks = 1;
            }
        }
        internal static void UnlockTable()
        {
            // The last unlock disposes every cached wrapper, so wrappers obtained while locked
            // must not be used afterwards.
            --s_tableLocks;
            if (s_tableLocks <= 0)
            {
                if (null != s_table)
                {
                    foreach (BaseGCSWrapper wrapper in s_table.Values)
                    {
                        wrapper.Dispose();
                    }
                }
                s_table = null;
            }
        }

        //------------------------------------------------------------------------------------------------
        // GetGCSWrapper
        //------------------------------------------------------------------------------------------------
        internal static BaseGCSWrapper GetGCSWrapper(string name)
        {
            BaseGCSWrapper result;

            // Without a locked table each call builds a new wrapper that is never cached or
            // disposed here.
            if (null != s_table)
            {
                result = s_table[name] as BaseGCSWrapper;
                if (null != result)
                    return result;
            }
            result = new BaseGCSWrapper(name);
            if (null != s_table)
                s_table[name] = result;

            return result;
        }

        //------------------------------------------------------------------------------------------------
        // Constructor
        //------------------------------------------------------------------------------------------------
        private BaseGCSWrapper(string name)
        {
            m_baseGCS = null;
            string internalName;
            // Names are stored in upper case, so "epsg:4326" and "EPSG:4326" share one wrapper
            // only if callers pass the same case as the table key.
            m_name = name.ToUpper();
            internalName = m_name;
            m_nonEarthSRS = false;
            // CRS:1 and NONE are planar with no earth model; coordinates pass through unchanged.
            if (m_name.Equals("CRS:1") || m_name.ToUpper().Equals("NONE"))
            {
                m_nonEarthSRS = true;
            }
            else if (m_name.Equals("CRS:83"))
            {
                // CRS:83 and CRS:84 use longitude-first axis order and map to the EPSG codes for
                // the same datums.
                internalName = "EPSG:4269";
            }
            else if (m_name.Equals("CRS:84"))
            {
                internalName = "EPSG:4326";
            }
            
            // A name the library does not recognise leaves m_baseGCS null, which IsValid reports
            // as invalid instead of throwing.
            try
            {
                m_baseGCS = new BaseGeoCoordinateSystem(internalName);
            }
            catch (System.Exception)
            {
            }
        }

        internal int CartesianFromLatLong(out DPoint3d outCartesian, ref GeoPoint inLatLong)
        {
            outCartesian = new DPoint3d();
            if (false == IsValid)
                return -1;

            if (m_nonEarthSRS)
            {
                outCartesian.x = inLatLong.longitude;
                outCartesian.y = inLatLong.latitude;
                outCartesian.z = inLatLong.elevation;
                return StatusSuccess;
            }
            else if (!m_name.Equals("EPSG:4326") &&
                     BaseGeoCoordinateSystem.ProjectionCodeValue.pcvUnity != m_baseGCS.ProjectionCode)
                return m_baseGCS.CartesianFromLatLong(ref outCartesian, ref inLatLong);
            else
            {
                outCartesian.x = inLatLong.longitude;
                outCartesian.y = inLatLong.latitude;
                outCartesian.z = inLatLong.elevation;
                return StatusSuccess;
            }
        }
        
        internal int LatLongFromCartesian(out GeoPoint outLatLong, ref DPoint3d inCartesian)
        {
            outLatLong = new GeoPoint();
            if (false == IsValid)
                return -1;

            if (m_nonEarthSRS)
            {
                outLatLong.longitude = inCartesian.x;
                outLatLong.latitude = inCartesian.y;
                outLatLong.elevation = inCartesian.z;
                return StatusSuccess;
            }
            else if (!m_name.Equals("EPSG:4326") &&
                     BaseGeoCoordinateSystem.ProjectionCodeValue.pcvUnity != m_baseGCS.ProjectionCode)
                return m_baseGCS.LatLongFromCartesian(ref outLatLong, ref inCartesian);
            else
            {
                outLatLong.longitude = inCartesian.x;
                outLatLong.latitude = inCartesian.y;
                outLatLong.elevation = inCartesian.z;
                return StatusSuccess;
            }
        }
        
        internal int LatLongFromLatLong(out GeoPoint outLatLong, ref GeoPoint inLatLong, BaseGCSWrapper destGCS)
        {
            // The input is copied first so the output holds a defined value even on failure.
            outLatLong = inLatLong;
            if (false == IsValid)
                return -1;

            if (m_nonEarthSRS)
            {
                outLatLong.longitude = inLatLong.longitude;
                outLatLong.latitude = inLatLong.latitude;
                outLatLong.elevation = inLatLong.elevation;
                return StatusSuccess;
            }
            // Throws if destGCS is a non-earth wrapper, since its m_baseGCS may be null.
            return m_baseGCS.LatLongFromLatLong(ref outLatLong, ref inLatLong, destGCS.m_baseGCS);
        }

        /// <summary>
        /// Converts in place: source cartesian to lat/long, to the target datum, then to target
        /// cartesian.
        /// </summary>
        internal unsafe int Reproject(double* x, double* y, BaseGCSWrapper destGCS)
        {
            int status;
            if (IsValid && destGCS.IsValid)
            {
                if (!m_nonEarthSRS && !destGCS.m_nonEarthSRS)
                {
                    DPoint3d inCartesian = new DPoint3d(*x, *y, 0);
                    GeoPoint latLong;

                    // Out of useful range still counts as converted, so points near the edges are
                    // still moved.
                    switch (status = LatLongFromCartesian(out latLong, ref inCartesian))
                    {
                        case StatusSuccess:
                        case StatusOutOfUsefulRange:
                            switch (status = LatLongFromLatLong(out latLong, ref latLong, destGCS))
                            {
                                case StatusSuccess:
                                case StatusOutOfUsefulRange:
                                    switch (status = destGCS.CartesianFromLatLong(out inCartesian, ref latLong))
                                    {
                                        case StatusSuccess: 
                                        case StatusOutOfUsefulRange:
                                            *x = inCartesian.x;
                                            *y = inCartesian.y;
                                            // Any other status leaves *x and *y unchanged and is
                                            // returned to the caller.
                                            return 0;
                                    }
                                    return status;
                            }
                            return status;
                    }
                    return status;
                }
                // If either system is non-earth, the coordinates are returned unchanged with
                // success.
                return 0; // If Non-Earth - no conversion is needed...
            }

            return -1;
        }

        /// <summary>
        /// A boolean indicating whether or not the instance was successfully constructed and valid.
        /// </summary>
        internal bool IsValid
        {
            // Non-earth wrappers are valid even though they have no underlying base GCS.
            get { return (m_nonEarthSRS || null != m_baseGCS); }
        }

        /// <summary>
        /// A boolean indicating whether or not this represents a non earth SRS - such as OnSnow/Mars/etc.
        /// </summary>
        internal bool IsNonEarth
        {
            get { return m_nonEarthSRS; }
        }

        /// <summary>
        /// The name of the BaseGCSWrapper.
        /// </summary>
        internal string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// A boolean indicating whether or not the underlying base GCS uses degrees - 
        /// an indication of whether or not the BaseGCS is a geo-coordinate system.
        /// </summary>
        internal bool IsGeo
        {
            // Compares against "degree"; a wrapper with no base GCS has empty units and so is
            // never geographic.
            get { return Units.ToLower().Equals("degree"); }
        }

        /// <summary>
        /// A boolean indicating whether or not the instance is allowed.
        /// </summary>
        internal bool Allowed
        {
            get { return m_allowed; }
            set { m_allowed = value; }
        }

        /// <summary>
        /// The textual description that comes from the underlying BaseGCS (if it is valid).
        /// </summary>
        internal string Description
        {
            get { return (null != m_baseGCS) ? m_baseGCS.Description : ""; }
        }

        /// <summary>
        /// Orthographic, transverse mercator, etc. The textual representation of the projection
        /// that is stored in the underlying base gcs.
        /// </summary>
        internal string Projection
        {
            get { return (null != m_baseGCS) ? m_baseGCS.Projection : ""; }
        }

        /// <summary>
        /// The units this GCS uses - if the base gcs is valid. 
        /// </summary>
        internal string Units
        {
            get { return (null != m_baseGCS) ? m_baseGCS.Units : ""; }
        }

        /// <summary>
        /// The minimum useful longitude as reported from the base gcs.
        /// </summary>
        internal double MinimumLongitude
        {
            get 
            {
                // Non-earth systems report the full globe range; invalid earth systems report 0.
                return (null != m_baseGCS) ? m_baseGCS.MinimumUsefulLongitude : ((m_nonEarthSRS) ? -180 : 0); 
            }
        }

        /// <summary>
        /// The maximum useful longitude as reported from the base gcs.
        /// </summary>
        internal double MaximumLongitude
        {
            get
            {
                return (null != m_baseGCS) ? m_baseGCS.MaximumUsefulLongitude : ((m_nonEarthSRS) ? 180 : 0);
            }
        }

        /// <summary>
        /// The minimum useful latitude as reported from the base gcs.
        /// </summary>
        internal double MinimumLatitude
        {
            get
            {
                return (null != m_baseGCS) ? m_baseGCS.MinimumUsefulLatitude : ((m_nonEarthSRS) ? -90 : 0);
            }
        }

        /// <summary>
        /// The maximum useful latitude as reported from the base gcs.
        /// </summary>
        internal double MaximumLatitude
        {
            get
            {
                return (null != m_baseGCS) ? m_baseGCS.MaximumUsefulLatitude : ((m_nonEarthSRS) ? 90 : 0);
            }
        }

        /// <summary>
        /// Gets a GeoRange that reflects the base gcs's outermost limits flipped on their 
        /// heads so minLat is really maxLat, and minLong is really maxLong, and vice versa.
        /// </summary>
        /// <returns>
        /// A GeoRange with the lats and longs flipped - for use in intersections and comparisons.
        /// </returns>
        internal GeoRange GetUsefulRange()
        {
            // The GeoRange constructor sorts min and max itself, so passing minimums first still
            // gives a correctly ordered range.
            return new GeoRange(MinimumLatitude, MinimumLongitude, MaximumLatitude, MaximumLongitude);
        }

        // IDisposable helper...

        protected virtual void Dispose(bool bDisposing)
        {
            // Only managed disposal is done; there is no finalizer, so a wrapper that is never
            // disposed keeps its base GCS until it is collected.
            if (bDisposing)
            {
                if (null != m_baseGCS)
                    m_baseGCS.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            // get rid of finalizer
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
