/*
 * Models an ellipse by centre, two semi-axes and a rotation, and keeps a sampled outline in Points
 * that is rebuilt after construction, after deserialization and whenever a geometry property is
 * set. Area and Perimeter use closed formulas on A and B, while Centroid comes from the sampled
 * Points. Only A, B, the angle and the centre are stored in a stream; the outline is recomputed on
 * read.
 */
using System;
using System.Collections.Generic;
using TortaTix.Point;
using System.IO;
using TortaTix.General;

namespace TortaTix.BasicObjects
{
    ///<summary>
    /// Represents a TortaTix.BasicObjects.CPEllipse
    ///</summary>
    public class CPEllipse : CPGeomObject
    {
        // number of steps to get an ellipse discretization (36 point witch means that the angle should be 10 degrees)
       
        private const Int32 steps = 360 / 10;

        private Double a;
        private Double b;
        CPPoint3D ptOrigin;
        /// <summary>
        /// Rotation of the A axis away from the x axis; CalculatePoints and GetXY read its Radian
        /// value.
        /// </summary>
        CPAngle angle;

        #region Properties


        public CPPoint3D PtOrigin
        {
            get { return ptOrigin; }
            set
            {
                // Setting null here makes the CalculatePoints call throw, because it reads X, Y
                // and Z of the origin.
                ptOrigin = value;
                CalculatePoints();
            }
        }

        public double A
        {
            get { return a; }
            set
            {
                a = value;
                CalculatePoints();
            }
        }

        public double B
        {
            get { return b; }
            set
            {
                b = value;
                CalculatePoints();
            }
        }

        public CPAngle Angle
        {
            get { return angle; }
            set
            {
                angle = value;
                CalculatePoints();
            }
        }

        /// <summary>
        /// Calculates Ellipse area
        /// </summary>
        public Double Area
        {
            // Example: A = 2 and B = 1 give 2 * 1 * π ≈ 6.283.
            get { return (this.A * this.B) * Math.PI; }
        }

        /// <summary>
        /// Calculates Ellipse perimeter
        /// </summary>
        public Double Perimeter
        {
            // A is passed as the larger axis; with B greater than A, or both zero as the
            // constructor defaults give, the series returns NaN.
            get { return CalculatePerimeter(this.A, this.B); }
        }

        /// <summary>
        /// Calcuates the centroid of the ellipse
        /// </summary>
        public CPPoint3D Centroid
        {
            get { return CalculateCentroid(); }
        }

        /// <summary>
        /// Array that has all points of polygon
        /// </summary>
        public CPPoint3D[] Points { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Fields are set directly rather than through the properties so the outline is computed
        /// only once, at the end; ptOrigin must not be null or that call throws.
        /// </summary>
        public CPEllipse(CPPoint3D ptOrigin, double paramA = 0.0, double paramB = 0.0, double angle = 0.0) : base(GeometricType.Ellipse, 1)
        {
            this.a = paramA;
            this.b = paramB;
            this.ptOrigin = ptOrigin;
            this.angle = new CPAngle(angle);
            this.Points = new CPPoint3D[steps + 1];
            this.CalculatePoints();
        }

        public CPEllipse(CPEllipse ellipse) : base(ellipse)
        {
            this.a = ellipse.a;
            this.b = ellipse.b;
            this.ptOrigin = new CPPoint3D(ellipse.ptOrigin);
            // The CPAngle and origin instances are copied so the source ellipse is not shared.
            this.angle = new CPAngle(ellipse.Angle);
            this.Points = new CPPoint3D[steps + 1];

            this.CalculatePoints();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Fills X and Y with the outline point at the given parametric angle in radians, using the
        /// formula of CalculatePoints; no Z is produced.
        /// </summary>
        public void GetXY(double angle, ref double X, ref double Y)
        {
            X = 0.0;
            Y = 0.0;

            double sinPhi = Math.Sin(this.Angle.Radian);
            double cosPhi = Math.Cos(this.Angle.Radian);
            double sinTheta = Math.Sin(angle);
            double cosTheta = Math.Cos(angle);
            // Rotates the axis-aligned point (A cos θ, B sin θ) by φ and moves it to the centre.
            // Example: centre (0,0), A = 2, B = 1, φ = 0 gives (2,0) at θ = 0 and (0,1) at θ =
            // π/2; with φ = 90° the θ = 0 point becomes (0,2).
            X = PtOrigin.X + (A * cosTheta * cosPhi - B * sinTheta * sinPhi);
            Y = PtOrigin.Y + (A * cosTheta * sinPhi + B * sinTheta * cosPhi);
        }

        public void CalculatePoints()
        {
            // Build the array of points
            this.Points = new CPPoint3D[steps + 1];

            double sinPhi = Math.Sin(this.Angle.Radian);
            double cosPhi = Math.Cos(this.Angle.Radian);
            Int32 i = 0;
            // 360 / 36 = 10 degrees, times π / 180, is about 0.1745 radians between samples.
            double angRad = 360.0 / steps * Math.PI / 180.0;
            // θ grows by repeated addition and the loop ends once it reaches 2π; the array holds
            // steps + 1 = 37 slots.
            for (double theta = 0; theta < 2 * Math.PI; theta += angRad)
            {
                double sinTheta = Math.Sin(theta);
                double cosTheta = Math.Cos(theta);

                double x = PtOrigin.X + (A * cosTheta * cosPhi - B * sinTheta * sinPhi);
                double y = PtOrigin.Y + (A * cosTheta * sinPhi + B * sinTheta * cosPhi);
                this.Points[i++] = new CPPoint3D(x, y, PtOrigin.Z);
            }
        }

        /// <summary>
        /// Sums 2πa[1 − Σ ((2n−1)!!/(2n)!!)² k^(2n)/(2n−1)] for n = 1 to iterations, with k the
        /// eccentricity.
        /// </summary>
        public static Double CalculatePerimeter(double a, double b, Int32 iterations = 30)
        {
            double aux = 2 * Math.PI * a;
            double numeratorH, denominatorH, denominatorK, helperH, helperK;
            double deductionSum = 1;

            // Requires b ≤ a, otherwise the root of a negative number gives NaN. A circle (a = b)
            // gives k = 0, every term vanishes and the result is 2πa.
            double k = Math.Sqrt(1 - Math.Pow(b / a, 2));
            for (Int32 n = 1; n <= iterations; n++)
            {
                helperH = 1;
                helperK = 2;
                denominatorK = 2 * n;
                // Builds helperH = 1·3·…·(2n−1) and helperK = 2·4·…·2n; n = 1 skips the loop
                // (ratio 1/2, term k²/4) and n = 2 gives 3/8 (term 9k⁴/192).
                for (Int32 j = 1; j < n; j++)
                {
                    helperH *= j * 2 + 1;
                    helperK *= j * 2 + 2;
                }
                numeratorH = Math.Pow(helperH / helperK, 2);

                denominatorH = Math.Pow(k, denominatorK) / (denominatorK - 1);
                deductionSum -= numeratorH * denominatorH;

            }

            aux *= deductionSum;
            return aux;
        }

        private CPPoint3D CalculateCentroid()
        {
            // Taken from the sampled outline through CPPoint3DCollection.Centroid, not from
            // PtOrigin.
            CPPoint3DCollection polyPoints = new CPPoint3DCollection();
            polyPoints.AddRange(this.Points);

            return polyPoints.Centroid();
        }

        #endregion

        #region Overrride methods

        public override string ToString()
        {
            return base.ToString() +
                "X= " + this.PtOrigin.X + "\n" +
                "Y= " + this.PtOrigin.Y + "\n" +
                "A= " + this.A + "\n" +
                "B= " + this.B + "\n" +
                "AngleRadian= " + this.Angle + "\n";
        }
        #endregion

        #region Serializable methods

        public override CPGeomObject Copy()
        {
            CPEllipse ellipse = new CPEllipse(this);
            return ellipse;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (this.Version == 1)
            {
                // Angle and PtOrigin are filled in place, so no setter fires and both must already
                // exist; the outline is then rebuilt explicitly. The read order must match
                // SerializeOut.
                this.a = binStream.ReadDouble();
                this.b = binStream.ReadDouble();
                this.Angle.SerializeIn(binStream);
                this.PtOrigin.SerializeIn(binStream);

                this.Points = new CPPoint3D[steps + 1];
                this.CalculatePoints();

                return;
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(this.a);
            binStream.Write(this.b);
            this.Angle.SerializeOut(binStream);
            this.PtOrigin.SerializeOut(binStream);
        }
        #endregion
    }
}
