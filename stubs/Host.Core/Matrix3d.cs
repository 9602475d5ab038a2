// Stand-in for the host program's COM-style object model: a 3x3 matrix by its rows.
namespace Bentley.Interop.MicroStationDGN
{
    public struct Matrix3d
    {
        public Point3d RowX;
        public Point3d RowY;
        public Point3d RowZ;

        internal static Matrix3d Identity
        {
            get { return new Matrix3d { RowX = new Point3d { X = 1 }, RowY = new Point3d { Y = 1 }, RowZ = new Point3d { Z = 1 } }; }
        }

        /// <summary>The matrix times the column vector (x, y, z).</summary>
        internal Point3d Multiply (double x, double y, double z)
        {
            return new Point3d { X = RowX.X * x + RowX.Y * y + RowX.Z * z, Y = RowY.X * x + RowY.Y * y + RowY.Z * z, Z = RowZ.X * x + RowZ.Y * y + RowZ.Z * z };
        }

        /// <summary>The angle the matrix turns the x axis about z.</summary>
        internal double AngleXY
        {
            get { return System.Math.Atan2 (RowY.X, RowX.X); }
        }
    }
}
