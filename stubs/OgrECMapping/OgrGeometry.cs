// Stand-in for the OGR-to-EC mapping library: the geometry of a feature, as the EC geometry value; its text is the
// well-known text.
using Bentley.Geometry.Common;

namespace Bentley.OgrECMapping
{
    public class OgrGeometry : IGeometry
    {
        private readonly NetTopologySuite.Geometries.Geometry m_geometry;

        public OgrGeometry (NetTopologySuite.Geometries.Geometry geometry)
        {
            m_geometry = geometry;
        }

        public override string ToString ()
        {
            return m_geometry.AsText ();
        }
    }
}
