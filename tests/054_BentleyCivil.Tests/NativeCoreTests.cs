using System;
using System.Globalization;
using System.Threading;
using Bentley.Civil.BCSystem.Base;
using Xunit;
using Units = Bentley.Civil.BCSystem.Base.Base;

namespace Civil.Base.Tests
{
    // The wrappers as their callers use them, through P/Invoke into the native core and formatting libraries.
    public class NativeCoreTests
    {
        const double Tol = 1e-9;

        [Fact]
        public void PlaneMathGivesExactValuesAndStatus ()
        {
            Assert.Equal (5.0, BCMath.Distance2d (0, 0, 3, 4), 12);
            Assert.Equal (Math.PI / 2, BCMath.Direction2d (0, 0, 0, 1), 12);
            double x, y;
            Assert.Equal (0, BCMath.LocateByDistanceDirection2d (out x, out y, 1, 1, 2, Math.PI / 2));
            Assert.Equal (1.0, x, 12);
            Assert.Equal (3.0, y, 12);
            Assert.Equal (0, BCMath.IntersectLineWithLine2d (out x, out y, 0, 0, 2, 2, 0, 2, 2, 0));
            Assert.Equal (1.0, x, 12);
            Assert.NotEqual (0, BCMath.IntersectLineWithLine2d (out x, out y, 0, 0, 1, 0, 0, 1, 1, 1));
            double offset;
            Assert.Equal (0, BCMath.ProjectOnLine2d (out x, out y, out offset, 1, -2, 0, 0, 4, 0));
            Assert.Equal (-2.0, offset, 12);
            Assert.Equal (1, BCMath.SideOfLine2d (0, 1, 0, 0, 1, 0));
            Assert.Equal (-1, BCMath.SideOfLine2d (0, -1, 0, 0, 1, 0));
            Assert.Equal (100.0, BCMath.SpiralLength (0, 0.1, 0, 500), 9);
            double inside, dif;
            BCMath.CompareDirectionToSector (out inside, out dif, 1.5, 0, 1, Tol);
            Assert.Equal (0.0, inside);
            double x1, y1, x2, y2;
            Assert.Equal (0, BCMath.ArcGetRange2d (out x1, out y1, out x2, out y2, 0, 0, 0, Math.PI, 1));
            Assert.Equal (new[] { -1.0, 0.0, 1.0, 1.0 }, new[] { x1, y1, x2, y2 }, new Tolerance (Tol));
            int count;
            BCMath.CalculateIntersectionCircleCircle2d (out x1, out y1, out x2, out y2, out count, 0, 0, 5, 8, 0, 5, Tol);
            Assert.Equal (2, count);
            Assert.Equal (new[] { 4.0, 3.0, 4.0, -3.0 }, new[] { x1, y1, x2, y2 }, new Tolerance (Tol));
            // the vector goes in and comes back normalized
            double vx = 3, vy = 4, vz = 12;
            Assert.Equal (0, BCMath.NormalizeVector2d (ref vx, ref vy));
            Assert.Equal (new[] { 0.6, 0.8 }, new[] { vx, vy }, new Tolerance (Tol));
            vx = 3; vy = 4;
            Assert.Equal (0, BCMath.NormalizeVector3d (ref vx, ref vy, ref vz));
            Assert.Equal (new[] { 3 / 13.0, 4 / 13.0, 12 / 13.0 }, new[] { vx, vy, vz }, new Tolerance (Tol));
        }

        [Fact]
        public void ConversionsGiveTheValue ()
        {
            Assert.Equal (Math.PI / 2, BCConversion.DirectionToAzimuth (0), 12);
            Assert.Equal (315.0, BCConversion.AzimuthToDirectionDegree (135), 12);
            Assert.Equal (Math.PI, BCConversion.GradToRadian (200), 12);
            Assert.Equal (45.51, BCConversion.DMSTodegree (0, 45, 30, 36), 12);
            Assert.Equal (2, BCConversion.QuadrantNumber (2.0));
            // on the boundary between two multiples the method picks the neighbour
            Assert.Equal (12.40, BCConversion.RoundDouble (0, 12.375, 0.05, Units.BC_ROUND_UP), 12);
            Assert.Equal (12.35, BCConversion.RoundDouble (0, 12.375, 0.05, Units.BC_ROUND_DOWN), 12);
            Assert.Equal (3.14, BCConversion.RoundDoubleByDecimalDigits (0, 3.14159, 2, Units.BC_ROUND_NEAREST), 12);
            Assert.Equal (304.8006096, BCConversion.USfootToMeter (1000), 6);
            Assert.Equal (1000.0, BCConversion.DegreeToRadius (BCConversion.RadiusToDegree (1000)), 9);
            Assert.Equal (1000.0, BCConversion.DegreeToRadiusChord (BCConversion.RadiusToDegreeChord (1000)), 9);
        }

        [Fact]
        public void FormattingWritesTheText ()
        {
            string text;
            Assert.Equal (0, BCFormat.GetFormattedStation (out text, 1234.56, 2, Units.BC_STATION_FORMAT_PLUS_2, 1));
            Assert.Equal ("12+34.56", text);
            BCFormat.GetFormattedStationRegion (out text, 1299.999, 2, 2, Units.BC_STATION_FORMAT_PLUS_3);
            Assert.Equal ("1+300.00 R2", text);
            BCFormat.GetFormattedAngle (out text, 45.51 * Math.PI / 180, Units.BC_ANGLE_FORMAT_DMS, 1, "^", "'", "\"");
            Assert.Equal ("45^30'36.0\"", text);
            BCFormat.GetFormattedAngleExt (out text, -Math.PI / 2, Units.BC_ANGLE_FORMAT_D, 2, Units.BC_ANGLEOPTIONS_ZEROTO2PI | Units.BC_ANGLEOPTIONS_LEADINGZEROS, "^", "'", "\"");
            Assert.Equal ("270.00^", text);
            BCFormat.GetFormattedDirection (out text, 3 * Math.PI / 4, Units.BC_ANGLE_FORMAT_DMS, Units.BC_DIRECTION_FORMAT_BEARING, 0, "^", "'", "\"");
            Assert.Equal ("N 45^00'00\" W", text);
            BCFormat.DoubleWithPrefixSuffix (out text, "L=", " m", 3, 12.3456);
            Assert.Equal ("L=12.346 m", text);
            BCFormat.DoubleByDecimalDigits (out text, 1.5, 3);
            Assert.Equal ("1.5", text);
            Assert.Equal ("2.00:1", BCFormat.SlopeToString (0.5, Units.BC_UNIT_SLOPE_RUNRISE, 2));
            Assert.Equal ("-2.0%", BCFormat.SlopeToString (-0.02, Units.BC_UNIT_SLOPE_PERCENT, 1));
            string l1, l2, l3;
            int quadrant, cardinal;
            BCFormat.FormatQuadrantNumber (out l1, out l2, out l3, out quadrant, out cardinal, -Math.PI / 4, Units.BC_ANGLE_FORMAT_D, Units.BC_DIRECTION_FORMAT_BEARING, 1, 0, 0, 0, 0);
            Assert.Equal (new[] { "S", "45.0\u00b0", "E" }, new[] { l1, l2, l3 });
            Assert.Equal (4, quadrant);
            Assert.Equal (0, cardinal);
        }

        [Fact]
        public void ParsingGivesTheValueAndRejectsBadText ()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal (1234.5, Parser.StringToDouble ("1,234.5"), 12);
                Assert.Equal (5.5, Parser.StringToLinear ("5' 6\"", 0.3048), 12);
                Assert.Equal (Math.PI / 2, Parser.StringToAngle ("100g", Units.BC_UNIT_ANGLE_DEGREE), 12);
                Assert.Equal (45.51 * Math.PI / 180, Parser.StringToAngle ("45-30-36", Units.BC_UNIT_ANGLE_DEGREE), 12);
                Assert.Equal (5 * Math.PI / 4, Parser.StringToDirection ("S 45 W", Units.BC_UNIT_ANGLE_DEGREE, Units.BC_UNIT_DIRMODE_AZIMUTH), 12);
                Assert.Equal (0.5, Parser.StringToSlope ("2:1", Units.BC_UNIT_SLOPE_RUNRISE, 0), 12);
                Assert.Equal (0.05, Parser.StringToSlope ("5%", Units.BC_UNIT_SLOPE_DECIMAL, 0), 12);
                Assert.Equal (100 / (5 * Math.PI / 180), Parser.StringToRadius ("5", 1, Units.BC_UNIT_CURVERADIUS_DEGREEARC, 100, Units.BC_UNIT_ANGLE_DEGREE), 9);
                double station = 0;
                string name = "";
                Parser.StringToStationByName (ref station, ref name, "AB 12+34.56", 1);
                Assert.Equal ("AB", name);
                Assert.Equal (1234.56, station, 9);
                Assert.Throws<FormatException> (() => Parser.StringToDouble ("abc"));
                Assert.Throws<FormatException> (() => Parser.StringToAngle ("45-75", Units.BC_UNIT_ANGLE_DEGREE));
                Assert.Throws<FormatException> (() => Parser.StringToLinear ("3 parsecs", 1));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BestFitsAndTransforms ()
        {
            double x, y, r, rms;
            Assert.Equal (0, BCBestFit.Horz3PtCurveCalc (out x, out y, out r, 1, 0, 0, 1, -1, 0));
            Assert.Equal (new[] { 0.0, 0.0, 1.0 }, new[] { x, y, r }, new Tolerance (Tol));
            Assert.NotEqual (0, BCBestFit.Horz3PtCurveCalc (out x, out y, out r, 0, 0, 1, 1, 2, 2));
            double[] onCircle = { 12, 5, 5, 12, -2, 5, 5, -2, 10, 10 };   // centre (5, 5), radius 7 except the last
            Assert.Equal (0, BCBestFit.HorzCurveCalc (out x, out y, out r, 4, onCircle));
            Assert.Equal (new[] { 5.0, 5.0, 7.0 }, new[] { x, y, r }, new Tolerance (Tol));
            double x1, y1, x2, y2;
            Assert.Equal (0, BCBestFit.LineCalc (out x1, out y1, out x2, out y2, out rms, 3, new double[] { 0, 1, 1, 2, 2, 3 }));
            Assert.Equal (new[] { 0.0, 1.0, 2.0, 3.0, 0.0 }, new[] { x1, y1, x2, y2, rms }, new Tolerance (Tol));
            double a, b, c, g1, g2, l, rad;
            double[] parabola = { 0, 10, 50, 11, 100, 12.5, 150, 14.5 };   // y = 0.0001 x^2 + 0.015 x + 10
            Assert.Equal (0, BCBestFit.VertCurveCalc (out a, out b, out c, out g1, out g2, out l, out rad, out rms, 4, parabola));
            Assert.Equal (new[] { 0.0001, 0.015, 10, 0.015, 0.045, 150, 5000 }, new[] { a, b, c, g1, g2, l, rad }, new Tolerance (1e-7));
            double d, refVar;
            double[] pairs = { 0, 0, 10, 20, 1, 0, 10, 21, 0, 1, 9, 20 };   // rotation by 90 degrees, then (10, 20)
            Assert.Equal (0, BCBestFit.Transform2d (out a, out b, out c, out d, out refVar, out rms, 3, pairs));
            BCBestFit.TransformPtBy2d (out x, out y, a, b, c, d, 2, 3);
            Assert.Equal (new[] { 7.0, 22.0, 0.0 }, new[] { x, y, rms }, new Tolerance (Tol));
            double e, f;   // the same rotation from three constant point pairs
            Assert.Equal (0, BCBestFit.TransformCalcParamAffine2d (out a, out b, out c, out d, out e, out f, 0, 0, 10, 20, 1, 0, 10, 21, 0, 1, 9, 20));
            Assert.Equal (new[] { 0.0, -1.0, 10.0, 1.0, 0.0, 20.0 }, new[] { a, b, c, d, e, f }, new Tolerance (Tol));
        }

        [Fact]
        public void StringTests ()
        {
            Assert.True (BCString.IsInteger ("-12"));
            Assert.False (BCString.IsInteger ("1.5"));
            Assert.True (BCString.IsReal ("1.5e3"));
            Assert.False (BCString.IsPositiveReal ("-1"));
            Assert.True (BCString.IsNegativeInteger ("-3"));
            Assert.False (BCString.IsDigit ("12a"));
            string alpha, compressed;
            long number;
            BCString.SplitPointName ("AB12", out alpha, out number);
            Assert.Equal (("AB", 12L), (alpha, number));
            BCString.CompressAlphaNumeric (out compressed, "1,2,3,5", ",");
            Assert.Equal ("1-3,5", compressed);
            BCString.CompressAlphaNumeric (out compressed, "A1,A2,A3,B7,B8,X", ",");
            Assert.Equal ("A1-A3,B7,B8,X", compressed);
            Assert.Equal (5, BCUtil.NumberOfDigit (-12345));
            Assert.Equal (2, BCUtil.NumberOfMantissaDigit (1.25));
            Assert.True (BCUtil.GreaterDouble (1.01, 1.0, 0.001));
            Assert.False (BCUtil.EqualDouble (1.0, 1.01, 0.001));
        }

        // Compares arrays element by element within a tolerance.
        class Tolerance : System.Collections.Generic.IEqualityComparer<double>
        {
            readonly double m_tol;
            public Tolerance (double tol) { m_tol = tol; }
            public bool Equals (double a, double b) { return Math.Abs (a - b) <= m_tol; }
            public int GetHashCode (double a) { return 0; }
        }
    }
}
