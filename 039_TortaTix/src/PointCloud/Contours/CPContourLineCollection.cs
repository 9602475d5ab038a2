using System;
using System;
using System.IO;
using SysaNix;
using TortaTix.General;

namespace TortaTix.PointCloud.Contours
{
    ///<summary>
    /// Contour lines of a points cloud, traced from its triangular or rectangular mesh.
    ///</summary>
    public class CPContourLineCollection
    {
        /// <summary>Every fifth contour is a master contour.</summary>
        private const int MasterEvery = 5;

        #region Properties

        public CPPointsCloud PointsCloud { get; private set; }

        public CPGeomObjectCollection Contours { get; private set; }

        public double Interval { get; set; }

        public ContoursInterpolationMethod InterpolationMethod { get; set; }

        public ContoursBaseMesh BaseMeshType { get; set; }

        public double MaxElevation { get; set; }

        public double MinElevation { get; set; }

        public bool Visible { get; set; }

        public int Count
        {
            get { return Contours.Count; }
        }

        #endregion

        #region Constructors

        public CPContourLineCollection(CPPointsCloud pointsCloud)
        {
            PointsCloud = pointsCloud;
            Contours = new CPGeomObjectCollection();
            Interval = 1.0;
            InterpolationMethod = ContoursInterpolationMethod.Normal;
            BaseMeshType = ContoursBaseMesh.Triangular;
            Visible = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when the elevation is a multiple of five intervals (to the millimetre).
        /// </summary>
        public static bool IsMasterContour(double elevation, double interval)
        {
            double master = MasterEvery * interval;
            double rest = CPMath.Fix(CPMath.Remainder(elevation, master), 3);
            return rest == 0 || rest == CPMath.Fix(master, 3);
        }

        public CPContourLine GetContourLineAt(int index)
        {
            return Contours[index] as CPContourLine;
        }

        /// <summary>The contour line with this Guid, or null.</summary>
        public CPContourLine GetContourLine(Guid guid)
        {
            for (int i = 0; i < Contours.Count; i++)
            {
                CPContourLine line = Contours[i] as CPContourLine;
                if (line != null && line.Guid == guid)
                    return line;
            }
            return null;
        }

        /// <summary>
        /// Traces the contours from the triangular mesh, which must be calculated first.
        /// </summary>
        public CPStatus CreateContourLinesTriTerrain(double interval, ContoursInterpolationMethod method)
        {
            if (!PointsCloud.TriangularMesh.Calculated || interval <= 0)
                return CPStatus.TriangularMeshFail;
            Clear();
            Interval = interval;
            InterpolationMethod = method;
            BaseMeshType = ContoursBaseMesh.Triangular;
            MaxElevation = PointsCloud.PtMax.Z;
            MinElevation = PointsCloud.PtMin.Z;
            return PointsCloud.TriangularMesh.Interpolate(this) ? CPStatus.OK : CPStatus.TriangularMeshFail;
        }

        /// <summary>
        /// Traces the contours from the rectangular mesh, which must be calculated first.
        /// </summary>
        public CPStatus CreateContourLinesQuadTerrain(double interval)
        {
            if (!PointsCloud.RectangularMesh.Calculated || interval <= 0)
                return CPStatus.RectangularMeshFail;
            Clear();
            Interval = interval;
            BaseMeshType = ContoursBaseMesh.Rectangular;
            MaxElevation = PointsCloud.PtMax.Z;
            MinElevation = PointsCloud.PtMin.Z;
            return PointsCloud.RectangularMesh.Interpolate(this) ? CPStatus.OK : CPStatus.RectangularMeshFail;
        }

        public void Clear()
        {
            Contours.Clear();
        }

        public void SerializeIn(BinaryReader binStream)
        {
            Interval = binStream.ReadDouble();
            InterpolationMethod = (ContoursInterpolationMethod)binStream.ReadInt32();
            BaseMeshType = (ContoursBaseMesh)binStream.ReadInt32();
            MaxElevation = binStream.ReadDouble();
            MinElevation = binStream.ReadDouble();
            Contours = new CPGeomObjectCollection();
            Contours.SerializeIn(binStream);
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Interval);
            binStream.Write((int)InterpolationMethod);
            binStream.Write((int)BaseMeshType);
            binStream.Write(MaxElevation);
            binStream.Write(MinElevation);
            Contours.SerializeOut(binStream);
        }

        #endregion
    }
}
