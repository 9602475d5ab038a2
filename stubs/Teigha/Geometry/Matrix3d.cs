// Stand-in for the DWG library: a 4x4 transform in space, with real math. The default value is the identity.
namespace Teigha.Geometry
{
    public struct Matrix3d
    {
        // Kept as the difference from the identity, so that the default struct is the identity.
        private double[] m_delta;

        public static Matrix3d Identity { get { return new Matrix3d(); } }

        public double this[int row, int column]
        {
            get { return (row == column ? 1.0 : 0.0) + (m_delta == null ? 0.0 : m_delta[row * 4 + column]); }
        }

        public static Matrix3d Displacement(Vector3d v)
        {
            Matrix3d m = new Matrix3d();
            m.m_delta = new double[16];
            m.m_delta[3] = v.x; m.m_delta[7] = v.y; m.m_delta[11] = v.z;
            return m;
        }

        public static Point3d operator *(Matrix3d m, Point3d p)
        {
            double w = m[3, 0] * p.x + m[3, 1] * p.y + m[3, 2] * p.z + m[3, 3];
            return new Point3d((m[0, 0] * p.x + m[0, 1] * p.y + m[0, 2] * p.z + m[0, 3]) / w,
                               (m[1, 0] * p.x + m[1, 1] * p.y + m[1, 2] * p.z + m[1, 3]) / w,
                               (m[2, 0] * p.x + m[2, 1] * p.y + m[2, 2] * p.z + m[2, 3]) / w);
        }

        public bool IsEqualTo(Matrix3d other)
        {
            for (int i = 0; i < 16; i++)
                if (this[i / 4, i % 4] != other[i / 4, i % 4])
                    return false;
            return true;
        }
    }
}
