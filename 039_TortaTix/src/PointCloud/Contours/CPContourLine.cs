using System;
using System.IO;
using TortaTix.BasicObjects;
using TortaTix.General;

namespace TortaTix.PointCloud.Contours
{
    ///<summary>
    /// Contour line: the points at one elevation, drawn as a spline.
    ///</summary>
    public class CPContourLine : CPSpline
    {
        #region Properties

        public double Elevation { get; set; }

        /// <summary>Master (index) contour, drawn heavier.</summary>
        public bool IsMainLine { get; set; }

        public ContoursInterpolationMethod Method { get; set; }

        #endregion

        #region Constructors

        public CPContourLine(double elevation, bool isMainLine, ContoursInterpolationMethod method)
            : base(SplineType.Linear)
        {
            GeometricType = GeometricType.ContourLine;
            Elevation = elevation;
            IsMainLine = isMainLine;
            Method = method;
        }

        public CPContourLine(CPContourLine line)
            : base(line)
        {
            GeometricType = GeometricType.ContourLine;
            Elevation = line.Elevation;
            IsMainLine = line.IsMainLine;
            Method = line.Method;
        }

        #endregion

        #region Methods

        /// <summary>The elevation label sits at the line's first point, so a line with points has one.</summary>
        public bool HasQuotaLabels()
        {
            return Points.Count > 0;
        }

        public int GetQuotaLabelCount()
        {
            return HasQuotaLabels() ? 1 : 0;
        }

        public TortaTix.Point.CPPoint3D GetQuotaLabelPointAt(int index)
        {
            if (index < 0 || index >= GetQuotaLabelCount())
                throw new ArgumentOutOfRangeException("index");
            return Points[0];
        }

        public override CPGeomObject Copy()
        {
            return new CPContourLine(this);
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Elevation = binStream.ReadDouble();
            IsMainLine = binStream.ReadBoolean();
            Method = (ContoursInterpolationMethod)binStream.ReadInt32();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(Elevation);
            binStream.Write(IsMainLine);
            binStream.Write((int)Method);
        }

        #endregion
    }
}
