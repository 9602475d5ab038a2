using System;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.BasicObjects
{
    ///<summary>
    /// Spline through the control points (Points); CalculateSpLine fills SplinePoints, the
    /// polyline that draws it.
    ///</summary>
    public class CPSpline : CPPolyline
    {
        /// <summary>Points computed on each span between two control points.</summary>
        private const int StepsPerSpan = 10;

        #region Properties

        public SplineType SplineType { get; set; }

        /// <summary>Tension of a cardinal spline: 0.5 gives Catmull-Rom, 0 straight lines.</summary>
        public double Tension { get; set; }

        public double Smoothing { get; set; }

        public CPPoint3DCollection SplinePoints { get; set; }

        /// <summary>Length of the computed spline.</summary>
        public new double Perimeter
        {
            get
            {
                double length = 0;
                for (int i = 0; i < SplinePoints.Count - 1; i++)
                    length += SplinePoints[i].GetDistance(SplinePoints[i + 1]);
                return length;
            }
        }

        #endregion

        #region Constructors

        public CPSpline()
            : this(SplineType.Cardinal)
        {
        }

        public CPSpline(SplineType type)
            : base(GeometricType.Spline)
        {
            SplineType = type;
            Tension = 0.5;
            SplinePoints = new CPPoint3DCollection();
        }

        public CPSpline(CPSpline spline)
            : this(spline.SplineType)
        {
            Tension = spline.Tension;
            Smoothing = spline.Smoothing;
            PolylineType = spline.PolylineType;
            foreach (CPPoint3D pt in spline.Points)
                Points.Add(new CPPoint3D(pt));
            foreach (CPPoint3D pt in spline.SplinePoints)
                SplinePoints.Add(new CPPoint3D(pt));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes SplinePoints from the control points: straight spans for Linear and None, a
        /// uniform cubic B-spline for BspLine, a cardinal spline with Tension for the others.
        /// </summary>
        public CPStatus CalculateSpLine()
        {
            SplinePoints = new CPPoint3DCollection();
            int n = Points.Count;
            if (n < 2)
                return CPStatus.Generic;

            if (SplineType == SplineType.Linear || SplineType == SplineType.None || n == 2)
            {
                foreach (CPPoint3D pt in Points)
                    SplinePoints.Add(new CPPoint3D(pt));
                return CPStatus.OK;
            }

            for (int i = 0; i < n - 1; i++)
            {
                CPPoint3D p0 = Points[Math.Max(i - 1, 0)], p1 = Points[i], p2 = Points[i + 1], p3 = Points[Math.Min(i + 2, n - 1)];
                for (int s = 0; s < StepsPerSpan; s++)
                    SplinePoints.Add(SpanPoint(p0, p1, p2, p3, (double)s / StepsPerSpan));
            }
            if (SplineType == SplineType.BspLine)
                SplinePoints.Add(SpanPoint(Points[n - 3 < 0 ? 0 : n - 3], Points[n - 2], Points[n - 1], Points[n - 1], 1.0));
            else
                SplinePoints.Add(new CPPoint3D(Points[n - 1]));
            return CPStatus.OK;
        }

        private CPPoint3D SpanPoint(CPPoint3D p0, CPPoint3D p1, CPPoint3D p2, CPPoint3D p3, double t)
        {
            double t2 = t * t, t3 = t2 * t;
            double b0, b1, b2, b3;
            if (SplineType == SplineType.BspLine)
            {
                b0 = (1 - t) * (1 - t) * (1 - t) / 6.0;
                b1 = (3 * t3 - 6 * t2 + 4) / 6.0;
                b2 = (-3 * t3 + 3 * t2 + 3 * t + 1) / 6.0;
                b3 = t3 / 6.0;
            }
            else
            {
                double s = Tension;
                b0 = -s * t3 + 2 * s * t2 - s * t;
                b1 = (2 - s) * t3 + (s - 3) * t2 + 1;
                b2 = (s - 2) * t3 + (3 - 2 * s) * t2 + s * t;
                b3 = s * t3 - s * t2;
            }
            return new CPPoint3D(b0 * p0.X + b1 * p1.X + b2 * p2.X + b3 * p3.X,
                b0 * p0.Y + b1 * p1.Y + b2 * p2.Y + b3 * p3.Y,
                b0 * p0.Z + b1 * p1.Z + b2 * p2.Z + b3 * p3.Z);
        }

        /// <summary>Segment of the computed spline; null for the last point and beyond.</summary>
        public override CPLine GetLineAt(int index)
        {
            if (index + 1 >= SplinePoints.Count)
                return null;

            return new CPLine(SplinePoints[index], SplinePoints[index + 1]);
        }

        public override CPGeomObject Copy()
        {
            return new CPSpline(this);
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            SplineType = (SplineType)binStream.ReadInt32();
            Tension = binStream.ReadDouble();
            Smoothing = binStream.ReadDouble();
            CalculateSpLine();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)SplineType);
            binStream.Write(Tension);
            binStream.Write(Smoothing);
        }

        #endregion
    }
}
