// Stand-in for the geometry library: a 3 x 3 matrix.
namespace Bentley.Geometry
{
    public struct DMatrix3d
    {
        private readonly double m_xx, m_xy, m_xz, m_yx, m_yy, m_yz, m_zx, m_zy, m_zz;

        /// <summary>The matrix of the rows (xx xy xz), (yx yy yz), (zx zy zz).</summary>
        public DMatrix3d (double xx, double xy, double xz, double yx, double yy, double yz, double zx, double zy, double zz)
        {
            m_xx = xx; m_xy = xy; m_xz = xz;
            m_yx = yx; m_yy = yy; m_yz = yz;
            m_zx = zx; m_zy = zy; m_zz = zz;
        }

        /// <summary>The entry at row, column (from 0).</summary>
        public double this[int row, int column]
        {
            get
            {
                double[] values = { m_xx, m_xy, m_xz, m_yx, m_yy, m_yz, m_zx, m_zy, m_zz };
                return values[row * 3 + column];
            }
        }
    }
}
