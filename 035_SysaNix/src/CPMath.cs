using System;
using System.Linq;

namespace SysaNix
{
    public static class CPMath
    {
        public static double CosVers(double value)
        {
            return 1.0 - Math.Cos(value);
        }

        public static void Swap(ref double first, ref double second)
        {
            double temp = first;

            first = second;
            second = temp;
        }

        /// <summary>
        /// Rotates (X,Y) about (startX,startY) by an angle in radians, counterclockwise for
        /// positive angles in a y-up system.
        /// </summary>
        public static void Rotate2DPoint(Double startX, Double startY, ref Double X, ref Double Y, Double RotationAngle)
        {
            Double Senx = (Double)Math.Sin((RotationAngle));
            Double Coss = (Double)Math.Cos((RotationAngle));

            //Start Translation
            Double dx = X - startX;
            Double dy = Y - startY;

            X = (dx * Coss - dy * Senx) + startX;
            Y = (dx * Senx + dy * Coss) + startY;
        }

        public static double Fix(double value, double precision)
        {
            if (value == Double.PositiveInfinity)
                return Double.PositiveInfinity;

            Double tempValue = Math.Abs(value);

            // Values within double epsilon of zero are treated as exactly zero.
            if (tempValue < 2.220446049250313E-16)
                return 0.0;

            Double pow = Math.Pow(10, precision);

            // Anything under half a unit of the last kept decimal rounds to zero, e.g. precision 2
            // gives 0.004 -> 0.
            if (tempValue < (0.5 / pow))
                return 0.0;

            // Rounding is done on the absolute value with 0.501, so halves round away from zero:
            // 1.235 at precision 2 gives 1.24, and the sign is put back afterwards.
            tempValue = Math.Floor(tempValue * pow + 0.501) / pow;
            return value > 0.0 ? tempValue : -tempValue;
        }

        /// <summary>
        /// Returns the roots of the equation
        /// </summary>
        /// <param name="a"> Value for x^2 in ax^2 + bx + c  = 0. </param>
        /// <param name="b"> Value for x in ax^2 + bx + c  = 0. </param>
        /// <param name="c"> independent member value in ax^2 + bx + c  = 0. </param>
        /// <param name="x1"> Returns first root. </param>
        /// <param name="x2"> Returns second root. </param>
        /// <returns>Byte returning number of roots in the equation</returns>
        public static byte Baschara(Double a, Double b, Double c, ref Double x1, ref Double x2)
        {
            Double temp;
            Double delta = b * b - 4.0 * a * c;
            //  A tolerance of 1E-7 seams to be the appropriate value that represents in a correct manner the difference between
            //  zero and negative delta
            if (Math.Abs(delta) < 1E-7)
                delta = 0.0;
            if (delta < 0.0)
                return 0;

            byte retValue = 1;

            // The returned value counts roots, but x1 and x2 are set whenever delta >= 0; with one
            // root they are equal.
            if (delta > 0.0)
                retValue = 2;

            temp = Math.Sqrt(delta);

            // a must be non-zero, otherwise the roots are infinite or NaN.
            x1 = (-b + temp) / 2.0 / a;
            x2 = (-b - temp) / 2.0 / a;

            return retValue;
        }

        /// <summary>
        /// Calculates the hypot of a right-angled triangle from the 2 other cathetus
        /// without under/overflow problems
        /// </summary>
        /// <param name="dx">cathetus value</param>
        /// <param name="dy">cathetus value</param>
        /// <returns>Double returning the hypot</returns>
        public static Double Hypot(Double dx, Double dy)
        {
            Double r;

            if (dx == 0 && dy == 0)
            {
                return 0;
            }
            // Floating-point overflow gives infinity instead of OverflowException, so in practice
            // the first form is always used.
            try
            {
                r = Math.Sqrt(dx * dx + dy * dy);
            }
            catch (OverflowException)
            {
                if (Math.Abs(dx) >= Math.Abs(dy))
                {
                    Double yx = dy / dx;
                    r = Math.Abs(dx) * Math.Sqrt(1.0 + yx * yx);
                }
                else
                {
                    Double xy = dx / dy;
                    r = Math.Abs(dy) * Math.Sqrt(1.0 + xy * xy);
                }
            }
            return r;
        }

        /// <summary>
        /// Returns if a point is to the left of a line, to the right of a line or in the line
        /// </summary>
        public static PointPosition Side(Double startX, Double startY, Double endX, Double endY, Double x, Double y)
        {
            // Cross product of the vectors from the point to the start and end; a positive value
            // means Left, e.g. start (0,0), end (1,0), point (0,1) gives 1.
            Double retVal = ((startX - x) * (endY - y)) - ((startY - y) * (endX - x));

            // Compared exactly, with no tolerance, so near-collinear points still come out as Left
            // or Right.
            if (retVal == 0.0)
                return PointPosition.Aligned;
            else if (retVal > 0.0)
                return PointPosition.Left;
            else
                return PointPosition.Right;
        }


        /// <summary>
        /// Same test as Side, returned as 1, 0 or -1.
        /// </summary>
        public static int SignedSide(Double xStartSeg, Double yStartSeg, Double xEndSeg, Double yEndSeg, Double xPt, Double yPt)
        {
            Double position = ((xStartSeg - xPt) * (yEndSeg - yPt)) - ((yStartSeg - yPt) * (xEndSeg - xPt));

            if (position == 0.0)
            {
                return 0;
            }
            else if (position > 0.0)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        public static void ProjectPointOnTheLine(Double xi, Double yi, Double xf, Double yf, Double x, Double y, out Double xp, out Double yp)
        {
            Double deltaX = xf - xi;
            Double deltaY = yf - yi;

            // Lines within 1e-6 of vertical or horizontal take the axis-aligned shortcut, which
            // avoids an infinite or zero slope below.
            if (CPMath.Fix(deltaX, 6.0) == 0.0)
            {
                //vertical line
                xp = xi;
                yp = y;
                return;
            }

            if (CPMath.Fix(deltaY, 6.0) == 0.0)
            {
                //horizontal line
                xp = x;
                yp = yi;
                return;
            }

            //See wikipedia for formula
            Double m1 = deltaY / deltaX;
            Double m2 = -1.0 / m1;

            // Intersection of the line with the perpendicular through (x,y), with m2 as the
            // perpendicular slope.
            xp = (m2 * x - m1 * xi + yi - y) / (m2 - m1);
            yp = m1 * (xp - xi) + yi;
        }

        public static Double Remainder(Double x, Double y)
        {
            Double retVal = Math.IEEERemainder(x, y);

            // IEEERemainder can be negative, so y is added to keep the result in [0,y) when y is
            // positive; e.g. (5,4) gives 1 and (7,4) gives 3, not -1.
            if (retVal < 0.0)
                retVal += y;

            return retVal;
        }
    }
}
