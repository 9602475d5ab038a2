using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo ("GeoCoordinates")]

namespace Bentley.GeoCoordinates
    {
    /// <summary>
    /// Native coordinate system of a design model: a BaseGCS (it starts with one, so a MstnGCS* is also a BaseGCS*)
    /// with the model's units per cartesian unit, its global origin and the paper scale.
    /// </summary>
    [StructLayout (LayoutKind.Sequential)]
    public struct MstnGCS
        {
        public BaseGCS  m_baseGCS;
        public double   m_uorsPerUnit;
        public double   m_globalOriginX;
        public double   m_globalOriginY;
        public double   m_globalOriginZ;
        public double   m_paperScale;

        /// <summary>A new model coordinate system holding a copy of source's definition.</summary>
        unsafe internal static MstnGCS* Create (BaseGCS* source, double uorsPerUnit)
            {
            MstnGCS* gcs = NativeHeap.Alloc<MstnGCS> (NativeHeap.Get<CsDef> (source).Copy ());
            gcs->m_uorsPerUnit = uorsPerUnit;
            gcs->m_globalOriginX = gcs->m_globalOriginY = gcs->m_globalOriginZ = 0.0;
            gcs->m_paperScale = 1.0;
            return gcs;
            }

        unsafe internal static MstnGCS* Copy (MstnGCS* source)
            {
            MstnGCS* gcs = Create (&source->m_baseGCS, source->m_uorsPerUnit);
            gcs->m_globalOriginX = source->m_globalOriginX;
            gcs->m_globalOriginY = source->m_globalOriginY;
            gcs->m_globalOriginZ = source->m_globalOriginZ;
            gcs->m_paperScale = source->m_paperScale;
            return gcs;
            }

        unsafe internal static int LatLongFromCartesian (BaseGCS* gcs, GeoPoint* outLatLong, Bentley.Geometry.DPoint3d* inCartesian)
            {
            return Module1.cs_geocoord_wrap__BaseGCS_LatLongFromCartesian (gcs, outLatLong, inCartesian);
            }

        unsafe internal static int CartesianFromLatLong (BaseGCS* gcs, Bentley.Geometry.DPoint3d* outCartesian, GeoPoint* inLatLong)
            {
            return Module1.cs_geocoord_wrap__BaseGCS_CartesianFromLatLong (gcs, outCartesian, inLatLong);
            }

        unsafe internal static void Free (MstnGCS* gcs)
            {
            NativeHeap.Free (gcs);
            }
        }
    }
