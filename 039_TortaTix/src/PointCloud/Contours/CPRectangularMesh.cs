/*
 * Lays a regular grid of elevations over the point cloud, rotated by an azimuth about an origin
 * point. A cell (row, col) is mapped to world coordinates through the cached sine and cosine. Its
 * elevation is stored row-major in PointElevations, where positive infinity means the cell has no
 * value. Calculate checks its inputs, sets the grid geometry and then hands the filling to
 * CPCalculateRectangularMesh. Columns of -1 marks a mesh that is not calculated. The cached sine
 * and cosine must follow Azimuth, so Calculate, the copy constructor and SerializeIn all set them.
 */
using System;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class that holds information about RectangularMesh that can be generate 
    /// from a TriangularMesh.
    ///  This class must always be in the uv (azimuth, station instrument) coordinate system 
    /// </summary>
    public class CPRectangularMesh : CPObject
    {
        /// <summary>
        /// Cached trigonometry of Azimuth used by GetPointAtLineCol; these are not serialized and
        /// are recomputed on load.
        /// </summary>
        internal double cosAzimuth;
        internal double sinAzimuth;

        public CPPointsCloud PointsCloud { get; private set; }

        public int Columns { get; internal set; }

        public int Rows { get; internal set; }

        public RectangularMeshInterpolationMethod InterpolationMethod { get; internal set; }

        public double Interval { get; internal set; }

        public double OriginX { get; internal set; }

        public double OriginY { get; internal set; }

        public double MinimumElevation { get; internal set; }

        public double MaximumElevation { get; internal set; }

        public CPAzimuth Azimuth { get; internal set; }

        /// <summary>
        /// One value per cell, indexed row * Columns + col; cells with no elevation hold positive
        /// infinity.
        /// </summary>
        public double[] PointElevations { get; internal set; }

        public CPObject GraphRectangularMesh { get; set; }

        /// <summary>
        /// Columns is -1 until Calculate succeeds or a stream is loaded, and Clear sets it back to
        /// -1.
        /// </summary>
        public bool Calculated
        {
            get { return Columns > 0; }
        }

        #region constructors

        public CPRectangularMesh(CPPointsCloud pointCloud)
            : base(ObjectType.Geometric)
        {
            PointsCloud = pointCloud;
            PointElevations = null;
            GraphRectangularMesh = null;
            // -1 marks the mesh as not calculated for Calculated.
            Columns = Rows = -1;
            Azimuth = new CPAzimuth(Math.PI / 2);
        }


        /// <summary>
        /// The cached sine, cosine, origin and interval are copied here, so GetPointAtLineCol
        /// on the copy matches the source.
        /// </summary>
        public CPRectangularMesh(CPRectangularMesh terrain)
            : base(terrain)
        {
            // Elevations are copied into a new array, so the copy and the source don't share cell
            // values.
            if (terrain.PointElevations != null)
            {
                PointElevations = new double[terrain.PointElevations.Length];
                terrain.PointElevations.CopyTo(PointElevations, 0);
            }
            Columns = terrain.Columns;
            Rows = terrain.Rows;
            InterpolationMethod = terrain.InterpolationMethod;
            Interval = terrain.Interval;
            OriginX = terrain.OriginX;
            OriginY = terrain.OriginY;
            MinimumElevation = terrain.MinimumElevation;
            MaximumElevation = terrain.MaximumElevation;
            sinAzimuth = terrain.sinAzimuth;
            cosAzimuth = terrain.cosAzimuth;
            Azimuth = new CPAzimuth(terrain.Azimuth);
            GraphRectangularMesh = null; //copy of object not allowed
        }

        #endregion constructors

        /// <summary>
        /// The grid is a rotated rectangle, so its X and Y extents lie at its four corner cells; Z
        /// comes from scanning every cell. This needs a calculated mesh, because Rows - 1 and
        /// Columns - 1 must be valid indices.
        /// </summary>
        public void MaxMin(CPPoint3D ptMax, CPPoint3D ptMin)
        {
            CPPoint3D pt1 = GetPointAtLineCol(0, 0);
            CPPoint3D pt2 = GetPointAtLineCol(0, Columns - 1);
            CPPoint3D pt3 = GetPointAtLineCol(Rows - 1, Columns - 1);
            CPPoint3D pt4 = GetPointAtLineCol(Rows - 1, 0);

            ptMax.X = Math.Max(Math.Max(pt1.X, pt2.X), Math.Max(pt3.X, pt4.X));
            ptMax.Y = Math.Max(Math.Max(pt1.Y, pt2.Y), Math.Max(pt3.Y, pt4.Y));
            ptMin.X = Math.Min(Math.Min(pt1.X, pt2.X), Math.Min(pt3.X, pt4.X));
            ptMin.Y = Math.Min(Math.Min(pt1.Y, pt2.Y), Math.Min(pt3.Y, pt4.Y));

            double maxZ, minZ;
            MaxMinElevation(out maxZ, out minZ);
            ptMax.Z = maxZ;
            ptMin.Z = minZ;
        }

        /// <summary>
        /// Cells at positive infinity are skipped, so if no cell has an elevation maxZ stays
        /// negative infinity and minZ stays positive infinity.
        /// </summary>
        public void MaxMinElevation(out double maxZ, out double minZ)
        {
            maxZ = double.NegativeInfinity;
            minZ = double.PositiveInfinity;
            for (int i = 0; i < Columns * Rows; i++)
            {
                double z = PointElevations[i];
                if (z == double.PositiveInfinity) continue;
                maxZ = Math.Max(z, maxZ);
                minZ = Math.Min(z, minZ);
            }
        }

        /// <summary>
        /// Column steps run along (sin a, cos a) and row steps along (-cos a, sin a) from the
        /// origin. With the default azimuth of PI/2 (sin 1, cos 0), cell (2, 3) at interval 5 maps
        /// to (OriginX + 15, OriginY + 10). Only indices past the upper bounds return null.
        /// </summary>
        public CPPoint3D GetPointAtLineCol(int row, int col)
        {
            if (col >= Columns || row >= Rows) return null;
            double x = col * Interval;
            double y = row * Interval;
            return new CPPoint3D
            {
                X = x * sinAzimuth - y * cosAzimuth + OriginX,
                Y = y * sinAzimuth + x * cosAzimuth + OriginY,
                Z = PointElevations[row * Columns + col],
            };
        }

        /// <summary>
        /// Returns false without changing any state when the cloud is not a 2D triangulation, is
        /// empty, or a size or the interval is not positive.
        /// </summary>
        public bool Calculate(double originX, double originY,
                              double width, double height,
                              double azimuth, double interval,
                              RectangularMeshInterpolationMethod method)
        {
            if (PointsCloud.TriangularMesh.MeshType != CPCGALTriMethod.CPCGALTRI_2D
                || PointsCloud.Count <= 0 || width <= 0
                || height <= 0 || interval <= 0)
                return false;

            InterpolationMethod = method;
            OriginX = originX;
            OriginY = originY;
            Azimuth = new CPAzimuth(azimuth);
            Interval = interval;

            // Counts include both edges of the range: width 10 at interval 3 gives (int)3.33 + 1 =
            // 4 columns, at offsets 0, 3, 6 and 9.
            Columns = (int)(width / Interval) + 1;
            Rows = (int)(height / Interval) + 1;

			// The sine and cosine are set before the delegated calculation, so any use of
			// GetPointAtLineCol during it sees the new orientation.
			sinAzimuth = Math.Sin(azimuth);
            cosAzimuth = Math.Cos(azimuth);

            return CPCalculateRectangularMesh.Calculate(this);
        }

        public bool Interpolate(CPContourLineCollection contourCollection)
        {
            return CPInterpolateRectangularMesh.Interpolate(this, contourCollection);
        }

        /// <summary>
        /// Contour lines are cleared only when they were built from this rectangular mesh; contours
        /// from the triangular mesh are kept.
        /// </summary>
        public void Clear()
        {
            PointElevations = null;
            GraphRectangularMesh = null;
            Columns = Rows = -1;
            if (PointsCloud.ContourLines.BaseMeshType == ContoursBaseMesh.Rectangular)
                PointsCloud.ContourLines.Clear();
        }

        /// <summary>
        /// Writes one tab-separated line per cell: X and Y with 4 decimals, Z with 3. Cells without
        /// an elevation are left out, and rows are written before columns.
        /// </summary>
        public bool Export(string filename)
        {
           
            StreamWriter stream = new StreamWriter(filename);
            for (int r = 0; r < Rows; ++r)
                for (int c = 0; c < Columns; ++c)
                {
                    CPPoint3D pt = GetPointAtLineCol(r, c);
                    if (pt.Z == double.PositiveInfinity) continue;
                    string line = string.Format("{0:F4}\t{1:F4}\t{2:F3}", pt.X, pt.Y, pt.Z);
                    stream.WriteLine(line);
                }
            stream.Flush();
            stream.Close();
            return true;
        }

        #region serialization

        /// <summary>
        /// Only a version 1 body is read. Fields are read in exactly the order SerializeOut writes
        /// them, and a stored count of 0 restores a null elevation array.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                int num = binStream.ReadInt32();
                if (num > 0)
                {
                    PointElevations = new double[num];
                    for (int i = 0; i < num; i++)
                        PointElevations[i] = binStream.ReadDouble();
                }
                else PointElevations = null;
                InterpolationMethod = (RectangularMeshInterpolationMethod)binStream.ReadInt32();
                Columns = binStream.ReadInt32();
                Rows = binStream.ReadInt32();
                Interval = binStream.ReadDouble();
                MaximumElevation = binStream.ReadDouble();
                MinimumElevation = binStream.ReadDouble();
                OriginX = binStream.ReadDouble();
                OriginY = binStream.ReadDouble();
                Azimuth.SerializeIn(binStream);
                // The sine and cosine are not in the stream, so they are rebuilt from the loaded
                // azimuth.
                cosAzimuth = Math.Cos(Azimuth.Radian);
                sinAzimuth = Math.Sin(Azimuth.Radian);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // A null elevation array is written as a count of 0, which SerializeIn reads back as
            // null.
            if (PointElevations != null)
            {
                binStream.Write(PointElevations.Length);
                for (int i = 0; i < PointElevations.Length; i++)
                    binStream.Write(PointElevations[i]);
            }
            else binStream.Write(0);
            binStream.Write((int)InterpolationMethod);
            binStream.Write(Columns);
            binStream.Write(Rows);
            binStream.Write(Interval);
            binStream.Write(MaximumElevation);
            binStream.Write(MinimumElevation);
            binStream.Write(OriginX);
            binStream.Write(OriginY);
            Azimuth.SerializeOut(binStream);
        }
        #endregion serialization
    }
}
