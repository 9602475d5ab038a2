// Stand-in for the host program: the coordinate system of a design model (the native one the model keeps, see
// ModelReference.GeoCoordinateSystem), over part 061's coordinate systems, with the model's units and global origin.
using System;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;

namespace Bentley.GeoCoordinates
{
    public class MstnGeoCoordinateSystem : BaseGeoCoordinateSystem
    {
        private readonly double m_uorsPerUnit;
        private readonly DPoint3d m_globalOrigin;

        private unsafe MstnGeoCoordinateSystem (MstnGCS* gcs)
            : base ((IntPtr)gcs)
        {
            m_uorsPerUnit = gcs->m_uorsPerUnit;
            m_globalOrigin = new DPoint3d (gcs->m_globalOriginX, gcs->m_globalOriginY, gcs->m_globalOriginZ);
        }

        /// <summary>The model's coordinate system; null when the model has none.</summary>
        public static unsafe MstnGeoCoordinateSystem FromModel (ModelReference model, bool primaryCoordSys)
        {
            if (null == model || IntPtr.Zero == model.GeoCoordinateSystem)
                return null;
            return new MstnGeoCoordinateSystem ((MstnGCS*)model.GeoCoordinateSystem);
        }

        /// <summary>The model's coordinates (UORs) of a longitude/latitude; statuses as CartesianFromLatLong, outUors kept on error.</summary>
        public int UorsFromLatLong (ref DPoint3d outUors, ref GeoPoint inLatLong)
        {
            DPoint3d cartesian = new DPoint3d ();
            int status = CartesianFromLatLong (ref cartesian, ref inLatLong);
            if (status < 0)
                return status;
            outUors.x = cartesian.x * m_uorsPerUnit + m_globalOrigin.x;
            outUors.y = cartesian.y * m_uorsPerUnit + m_globalOrigin.y;
            outUors.z = cartesian.z * m_uorsPerUnit + m_globalOrigin.z;
            return status;
        }
    }
}
