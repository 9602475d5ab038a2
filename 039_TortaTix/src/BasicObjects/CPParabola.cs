using System;
using System.Collections.Generic;
using System.IO;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.BasicObjects
{
    ///<summary>
    /// Vertical parabola in the (station, elevation) plane: y = A·x² + B·x, with x the distance
    /// from the PCV and y the rise over the PCV elevation; B is the incoming gradient and
    /// A = (outgoing − incoming) / (2·L).
    ///</summary>
    public class CPParabola : CPGeomObject
    {
        private const int Samples = 512;

        #region Properties

        /// <summary>Start point: X is the station, Y the elevation.</summary>
        public CPPoint3D PCV { get; set; }

        public double IncomingGradient { get; set; }

        public double OutgoingGradient { get; set; }

        public double HorizontalLength { get; set; }

        public double A
        {
            get { return (OutgoingGradient - IncomingGradient) / (2.0 * HorizontalLength); }
        }

        public double B
        {
            get { return IncomingGradient; }
        }

        /// <summary>End point, from the PCV and the length.</summary>
        public CPPoint3D PTV
        {
            get { return new CPPoint3D(PCV.X + HorizontalLength, PCV.Y + GetY(HorizontalLength), 0); }
        }

        /// <summary>Radius as L / |g2 − g1|; setting it changes the length.</summary>
        public double Radius
        {
            get { return HorizontalLength / Math.Abs(OutgoingGradient - IncomingGradient); }
            set { HorizontalLength = value * Math.Abs(OutgoingGradient - IncomingGradient); }
        }

        #endregion

        #region Constructors

        public CPParabola()
            : base(GeometricType.Parabola)
        {
            PCV = new CPPoint3D();
            IncomingGradient = OutgoingGradient = HorizontalLength = double.PositiveInfinity;
        }

        public CPParabola(CPParabola parabola)
            : base(parabola)
        {
            PCV = new CPPoint3D(parabola.PCV);
            IncomingGradient = parabola.IncomingGradient;
            OutgoingGradient = parabola.OutgoingGradient;
            HorizontalLength = parabola.HorizontalLength;
        }

        /// <summary>
        /// Parabola from its gradients and one parameter. Without a PCV it is placed by the
        /// vertex point (position) when given, else at (0, 0). Maximum/minimum elevation and the
        /// station of the maximum/minimum need the vertex point.
        /// </summary>
        public CPParabola(CPPoint3D pcv, double incomingGradient, double outgoingGradient,
            ParabolaParamType paramType, double value, CPPoint3D position = null)
            : base(GeometricType.Parabola)
        {
            IncomingGradient = incomingGradient;
            OutgoingGradient = outgoingGradient;
            double dg = outgoingGradient - incomingGradient;
            switch (paramType)
            {
                case ParabolaParamType.HorizontalLength:
                    HorizontalLength = value;
                    break;
                case ParabolaParamType.Radius:
                    HorizontalLength = value * Math.Abs(dg);
                    break;
                case ParabolaParamType.MaximumElevation:
                case ParabolaParamType.MinimumElevation:
                    if (position == null || incomingGradient * outgoingGradient >= 0)
                        throw new Exception(TortaTixStringTable.GradientNotDefineParabolaMaxMin);
                    // The extreme lies (g1·L/2)·g2/(g2 − g1) below the vertex elevation.
                    HorizontalLength = 2.0 * (position.Y - value) * dg / (incomingGradient * outgoingGradient);
                    break;
                case ParabolaParamType.StationMaxMin:
                    if (position == null || incomingGradient * outgoingGradient >= 0)
                        throw new Exception(TortaTixStringTable.GradientNotDefineParabolaMaxMin);
                    // The extreme lies L·(g1 + g2)/(2·(g2 − g1)) before the vertex station.
                    HorizontalLength = 2.0 * (position.X - value) * dg / (incomingGradient + outgoingGradient);
                    break;
                default:
                    throw new Exception(TortaTixStringTable.ParabolaMandatoryPoint);
            }
            if (dg == 0 || double.IsNaN(HorizontalLength) || double.IsInfinity(HorizontalLength) || HorizontalLength <= 0)
                throw new Exception(TortaTixStringTable.ParabolaCannotBeCalculated);

            if (pcv != null)
                PCV = new CPPoint3D(pcv.X, pcv.Y, 0);
            else if (position != null)
                PCV = new CPPoint3D(position.X - HorizontalLength / 2.0, position.Y - incomingGradient * HorizontalLength / 2.0, 0);
            else
                PCV = new CPPoint3D(0, 0, 0);
        }

        #endregion

        #region Methods

        /// <summary>Rise over the PCV at distance x from it.</summary>
        public double GetY(double x)
        {
            return A * x * x + B * x;
        }

        private CPPoint3D PointAt(double x)
        {
            return new CPPoint3D(PCV.X + x, PCV.Y + GetY(x), 0);
        }

        /// <summary>Intersections with a line segment; returns how many were added.</summary>
        public byte Intersection(CPLine line, IList<CPPoint3D> intersections)
        {
            double a = line.EndPoint.Y - line.StartPoint.Y;
            double b = line.StartPoint.X - line.EndPoint.X;
            double c = -(a * line.StartPoint.X + b * line.StartPoint.Y);
            // a·x + b·y + c = 0 with x = x0 + t and y = y0 + A·t² + B·t.
            double qa = b * A, qb = a + b * B, qc = a * PCV.X + b * PCV.Y + c;
            List<double> roots = new List<double>();
            if (Math.Abs(qa) < 1e-15)
            {
                if (Math.Abs(qb) > 1e-15)
                    roots.Add(-qc / qb);
            }
            else
            {
                double disc = qb * qb - 4 * qa * qc;
                if (disc >= 0)
                {
                    double sq = Math.Sqrt(disc);
                    roots.Add((-qb + sq) / (2 * qa));
                    if (sq > 0)
                        roots.Add((-qb - sq) / (2 * qa));
                }
            }
            byte count = 0;
            foreach (double t in roots)
            {
                if (t < 0 || t > HorizontalLength)
                    continue;
                CPPoint3D pt = PointAt(t);
                if (line.CheckPointIsOverSegment(pt))
                {
                    intersections.Add(pt);
                    count++;
                }
            }
            return count;
        }

        /// <summary>Intersections with an arc; returns how many were added.</summary>
        public byte Intersection(CPArc arc, IList<CPPoint3D> intersections)
        {
            Func<double, double> f = t =>
            {
                double dx = PCV.X + t - arc.Center.X, dy = PCV.Y + GetY(t) - arc.Center.Y;
                return dx * dx + dy * dy - arc.Radius * arc.Radius;
            };
            byte count = 0;
            double step = HorizontalLength / Samples;
            for (int i = 0; i < Samples; i++)
            {
                double t0 = i * step, t1 = t0 + step;
                double f0 = f(t0), f1 = f(t1);
                if (f0 == 0 || f0 * f1 < 0 || (i == Samples - 1 && f1 == 0))
                {
                    double t = f0 == 0 ? t0 : (f1 == 0 ? t1 : Bisect(f, t0, t1));
                    CPPoint3D pt = PointAt(t);
                    if (arc.CheckPointInArcLimit(pt))
                    {
                        intersections.Add(pt);
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>Intersections with each segment of a polyline; returns how many were added.</summary>
        public byte Intersection(CPPolyline polyline, IList<CPPoint3D> intersections)
        {
            int count = 0;
            for (int i = 0; i < polyline.Points.Count - 1; i++)
                count += Intersection(polyline.GetLineAt(i), intersections);
            return (byte)count;
        }

        private static double Bisect(Func<double, double> f, double t0, double t1)
        {
            double f0 = f(t0);
            for (int i = 0; i < 60; i++)
            {
                double tm = (t0 + t1) / 2, fm = f(tm);
                if (f0 * fm <= 0)
                    t1 = tm;
                else
                {
                    t0 = tm;
                    f0 = fm;
                }
            }
            return (t0 + t1) / 2;
        }

        public override CPGeomObject Copy()
        {
            return new CPParabola(this);
        }

        public override string ToString()
        {
            return base.ToString() +
                "PCV= " + this.PCV + "\n" +
                "IncomingGradient= " + this.IncomingGradient + "\n" +
                "OutgoingGradient= " + this.OutgoingGradient + "\n" +
                "HorizontalLength= " + this.HorizontalLength + "\n";
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            this.PCV.SerializeIn(binStream);
            this.IncomingGradient = binStream.ReadDouble();
            this.OutgoingGradient = binStream.ReadDouble();
            this.HorizontalLength = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            this.PCV.SerializeOut(binStream);
            binStream.Write(this.IncomingGradient);
            binStream.Write(this.OutgoingGradient);
            binStream.Write(this.HorizontalLength);
        }

        #endregion
    }
}
