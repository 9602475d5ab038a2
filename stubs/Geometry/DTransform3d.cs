// Stand-in for the geometry library: an affine transform, a 3x3 matrix and a translation.
namespace Bentley.Geometry
{
    public struct DTransform3d
    {
        /// <summary>Row-major 3x3 matrix, then translation.</summary>
        public double M00, M01, M02, M10, M11, M12, M20, M21, M22;
        public double Tx, Ty, Tz;

        /// <summary>A uniform scale about the origin.</summary>
        public DTransform3d (double scale)
        {
            M00 = scale; M01 = 0; M02 = 0;
            M10 = 0; M11 = scale; M12 = 0;
            M20 = 0; M21 = 0; M22 = scale;
            Tx = 0; Ty = 0; Tz = 0;
        }

        public DPoint3d Multiply (DPoint3d p)
        {
            return new DPoint3d (M00 * p.x + M01 * p.y + M02 * p.z + Tx,
                                 M10 * p.x + M11 * p.y + M12 * p.z + Ty,
                                 M20 * p.x + M21 * p.y + M22 * p.z + Tz);
        }
    }
}
