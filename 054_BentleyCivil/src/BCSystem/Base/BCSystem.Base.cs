/*
 * Exposes native geometry routines from bcivilcorewrapper.3.0.dll as static methods of BCMath,
 * with one private extern per exported entry point and one public method forwarding to it. Most
 * wrappers whose native routine returns nothing declare a local double, pass it as the out
 * argument and return it; PassTangentCurveThruPoint instead hands its out parameter straight to
 * the caller. Wrappers over int-returning routines pass that int back unchanged and expose further
 * results as out parameters in the native order. No state is kept between calls, so they can be
 * made in any order.
 */
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
/// <summary>
/// Static wrappers over native geometry routines. Each public method copies its arguments into
/// locals and passes them by reference, so the native side can never change a caller's variables;
/// only the out parameters, and the vectors the Normalize methods take by ref, come back.
/// </summary>
public class BCMath
   {
   /// <summary>
   /// The runtime loads bcivilcorewrapper.3.0.dll on the first call to any of these externs and
   /// looks up each EntryPoint by exact name when that extern is first called. A missing library or
   /// export shows up as DllNotFoundException or EntryPointNotFoundException at that call, not when
   /// BCMath is loaded. Cdecl has to match how the native functions were exported, since under
   /// Cdecl the caller clears the arguments from the stack.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_doubleMax", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_doubleMax (ref double value1, ref double value2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_doubleMin", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_doubleMin (ref double value1, ref double value2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_normalizeAngle", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_normalizeAngle (ref double angle, out double resultP);
   /// <summary>
   /// Like every int-returning routine here, the near-equal tests hand back a raw 32-bit int rather
   /// than a bool. The public wrappers keep that type, so no bool marshaling rules apply and
   /// callers interpret the value themselves.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_doublesNearEqual", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_doublesNearEqual (ref double value1, ref double value2, ref double tolerance);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_atan2", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_atan2 (ref double value1, ref double value2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_anglesNearEqual", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_anglesNearEqual (ref double angle1, ref double angle2, ref double tolerance);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_distance2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_distance2d (ref double x1, ref double y1, ref double x2, ref double y2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_distance3d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_distance3d (ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_direction2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_direction2d (ref double x1, ref double y1, ref double x2, ref double y2, out double resultP);
   /// <summary>
   /// In each int-returning routine with outputs, the out parameters come first and the inputs
   /// follow. The public wrapper keeps exactly this order, so a call lists its targets first, e.g.
   /// LocateByDistanceDirection2d(out x, out y, x1, y1, distance, direction).
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_locateByDistanceDirection2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_locateByDistanceDirection2d (out double x2P, out double y2P, ref double x1, ref double y1, ref double distance, ref double direction);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_locateByDistanceTangent2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_locateByDistanceTangent2d (out double x2P, out double y2P, ref double x1, ref double y1, ref double distance, ref double tgX, ref double tgY);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_locateByTranslationRotation2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_locateByTranslationRotation2d (out double xPtP, out double yPtP, ref double xPt, ref double yPt, ref double xTr, ref double yTr, ref double angle);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_angleBetweenDirections", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_angleBetweenDirections (ref double direction1, ref double direction2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_intersectLineWithLine2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_intersectLineWithLine2d (out double xP, out double yP, ref double x1, ref double y1, ref double x2, ref double y2, ref double x3, ref double y3, ref double x4, ref double y4);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_offsetToLine2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_offsetToLine2d (out double offsetP, ref double x, ref double y, ref double x1, ref double y1, ref double x2, ref double y2);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_sideOfLine2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_sideOfLine2d (ref double x, ref double y, ref double x1, ref double y1, ref double x2, ref double y2);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_projectOnLine2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_projectOnLine2d (out double xP, out double yP, out double offsetP, ref double x, ref double y, ref double x1, ref double y1, ref double x2, ref double y2);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_projectOnLineDefinedByPointAndTangent2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_projectOnLineDefinedByPointAndTangent2d (out double xP, out double yP, out double positP, out double powerP, ref double x, ref double y, ref double x1, ref double y1, ref double xDir, ref double yDir);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_spiralLength", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_spiralLength (ref double db, ref double da, ref double r1, ref double r2, out double resultP);
   /// <summary>
   /// n, like a and b in the division variant, is a plain int and so travels by value, while every
   /// double in this class travels by address.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_factorial", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_factorial (int n, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_factorialDivision", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_factorialDivision (int a, int b, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_scalarProduct2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_scalarProduct2d (ref double x1, ref double y1, ref double x2, ref double y2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_crossProduct2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_crossProduct2d (ref double x1, ref double y1, ref double x2, ref double y2, out double resultP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_calculateLineEquationFromOriginAndDirection2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_calculateLineEquationFromOriginAndDirection2d (out double aP, out double bP, out double cP, ref double x, ref double y, ref double xDir, ref double yDir);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_projectPointOnCircle2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_projectPointOnCircle2d (out double xProjP, out double yProjP, out double alphaP, ref double x, ref double y, ref double xC, ref double yC, ref double radius);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_compareDirectionToSector", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_compareDirectionToSector (out double inP, out double angleDifP, ref double direction, ref double startDir, ref double sweepAngle, ref double tolerance);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_solvePolynomialEquation", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_solvePolynomialEquation (ref double a, out double x, ref double tolerance);
   /// <summary>
   /// Each coordinate pair is declared y before x, and the public wrapper keeps that order, so
   /// callers must pass tangent1y before tangent1x and likewise for the other three points; passing
   /// x first would hand the native routine swapped axes.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_passTangentCurveThruPoint", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_passTangentCurveThruPoint (out double radiusP, ref double tangent1y, ref double tangent1x, ref double tangent2y, ref double tangent2x, ref double curvePiy, ref double curvePix, ref double pointy, ref double pointx);
   /// <summary>
   /// nbsolP is an out int separate from the function's own int return, so the intersection
   /// routines report two integers per call plus two candidate points in x1P, y1P and x2P, y2P.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_calculateIntersectionCircleCircle2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_calculateIntersectionCircleCircle2d (out double x1P, out double y1P, out double x2P, out double y2P, out int nbsolP, ref double ctr1X, ref double ctr1Y, ref double radius1, ref double ctr2X, ref double ctr2Y, ref double radius2, ref double tol);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_calculateIntersectionLineCircle2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_calculateIntersectionLineCircle2d (out double x1P, out double y1P, out double x2P, out double y2P, out int nbsolP, ref double a, ref double b, ref double c, ref double ctrX, ref double ctrY, ref double radius, ref double tol);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_calculateAngularSectorProduct", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_calculateAngularSectorProduct (out double vecDebXP, out double vecDebYP, out double angCenP, out int resultP, ref double vecDeb1X, ref double vecDeb1Y, ref double angCen1, ref double vecDeb2X, ref double vecDeb2Y, ref double angCen2);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_isDivisionPossible", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_isDivisionPossible (ref double numer, ref double denom);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_calculateAngularSectorSum", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_calculateAngularSectorSum (out double vecDebXP, out double vecDebYP, out double angCenP, ref double vecDeb1X, ref double vecDeb1Y, ref double angCen1, ref double vecDeb2X, ref double vecDeb2Y, ref double angCen2);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_getSweepAngleBetweenVectors2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern void __bcMath_getSweepAngleBetweenVectors2d (ref double v1x, ref double v1y, ref double v2x, ref double v2y, out double resultP);
   /// <summary>
   /// The normalize routines are the only ones whose public wrappers pass the caller's variables by
   /// ref, so those variables serve as both input and output.
   /// </summary>
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_normalizeVector2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_normalizeVector2d (ref double vxP, ref double vyP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_normalizeVector3d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_normalizeVector3d (ref double vxP, ref double vyP, ref double vzP);
   [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcMath_arcGetRange2d", CallingConvention = CallingConvention.Cdecl)]
   private static extern int __bcMath_arcGetRange2d (out double xBLCornerP, out double yBLCornerP, out double xTRCornerP, out double yTRCornerP, ref double xCenter, ref double yCenter, ref double startDir, ref double sweepAngle, ref double radius);

        /// <summary>
        /// result starts unassigned; out lets the native call fill it through its address, and the
        /// compiler treats it as assigned once an extern returns, so the wrapper returns whatever
        /// the native routine stored.
        /// </summary>
        public static double DoubleMax(double value1, double value2)
        {
            double result;
            __bcMath_doubleMax(ref value1, ref value2, out result);
            return result;
        }

        /// <summary>
        /// Same shape as DoubleMax; the comparison itself happens natively.
        /// </summary>
        public static double DoubleMin(double value1, double value2)
        {
            double result;
            __bcMath_doubleMin(ref value1, ref value2, out result);
            return result;
        }

        /// <summary>
        /// The target range of the angle is decided by the native routine; the wrapper adds no
        /// wrap-around step of its own and returns the native result as is.
        /// </summary>
        public static double NormalizeAngle(double angle)
        {
            double result;
            __bcMath_normalizeAngle(ref angle, out result);
            return result;
        }

        /// <summary>
        /// The tolerance goes to the native routine by address like the two values, and no
        /// comparison happens on the managed side.
        /// </summary>
        public static int DoublesNearEqual(double value1, double value2, double tolerance)
        {
            return __bcMath_doublesNearEqual(ref value1, ref value2, ref tolerance);
        }

        /// <summary>
        /// value1 and value2 reach the native routine in the order given, with no swap and no
        /// mapping to Math.Atan2, so argument order must follow the native routine's convention.
        /// </summary>
        public static double Atan2(double value1, double value2)
        {
            double result;
            __bcMath_atan2(ref value1, ref value2, out result);
            return result;
        }

        /// <summary>
        /// No NormalizeAngle call is made here first, so any wrap-around handling between the two
        /// angles belongs to the native routine.
        /// </summary>
        public static int AnglesNearEqual(double angle1, double angle2, double tolerance)
        {
            return __bcMath_anglesNearEqual(ref angle1, ref angle2, ref tolerance);
        }

        public static double Distance2d(double x1, double y1, double x2, double y2)
        {
            double result;
            __bcMath_distance2d(ref x1, ref y1, ref x2, ref y2, out result);
            return result;
        }

        /// <summary>
        /// Arguments are grouped by point, x1, y1, z1 then x2, y2, z2, not by axis; a caller who
        /// groups them by axis describes a different pair of points.
        /// </summary>
        public static double Distance3d(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double result;
            __bcMath_distance3d(ref x1, ref y1, ref z1, ref x2, ref y2, ref z2, out result);
            return result;
        }

        /// <summary>
        /// The start point (x1, y1) is passed first and the end point second, exactly as given; the
        /// angle convention and range of the result come from the native routine.
        /// </summary>
        public static double Direction2d(double x1, double y1, double x2, double y2)
        {
            double result;
            __bcMath_direction2d(ref x1, ref y1, ref x2, ref y2, out result);
            return result;
        }

        /// <summary>
        /// The caller's out variables are passed straight through, so the native routine writes the
        /// located point directly into them.
        /// </summary>
        public static int LocateByDistanceDirection2d(out double x2P, out double y2P, double x1, double y1, double distance, double direction)
        {
            return __bcMath_locateByDistanceDirection2d(out x2P, out y2P, ref x1, ref y1, ref distance, ref direction);
        }

        /// <summary>
        /// Takes the heading as a vector (tgX, tgY) instead of the single direction value that
        /// LocateByDistanceDirection2d takes; the wrapper forwards the components as given and does
        /// not call NormalizeVector2d first.
        /// </summary>
        public static int LocateByDistanceTangent2d(out double x2P, out double y2P, double x1, double y1, double distance, double tgX, double tgY)
        {
            return __bcMath_locateByDistanceTangent2d(out x2P, out y2P, ref x1, ref y1, ref distance, ref tgX, ref tgY);
        }

        /// <summary>
        /// The point (xPt, yPt), the translation (xTr, yTr) and the angle are forwarded in that
        /// order; the order in which translation and rotation are applied is set natively.
        /// </summary>
        public static int LocateByTranslationRotation2d(out double xPtP, out double yPtP, double xPt, double yPt, double xTr, double yTr, double angle)
        {
            return __bcMath_locateByTranslationRotation2d(out xPtP, out yPtP, ref xPt, ref yPt, ref xTr, ref yTr, ref angle);
        }

        public static double AngleBetweenDirections(double direction1, double direction2)
        {
            double result;
            __bcMath_angleBetweenDirections(ref direction1, ref direction2, out result);
            return result;
        }

        /// <summary>
        /// The first line is given by (x1, y1), (x2, y2) and the second by (x3, y3), (x4, y4); all
        /// eight coordinates are forwarded in that order and the intersection comes back in xP, yP.
        /// </summary>
        public static int IntersectLineWithLine2d(out double xP, out double yP, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            return __bcMath_intersectLineWithLine2d(out xP, out yP, ref x1, ref y1, ref x2, ref y2, ref x3, ref y3, ref x4, ref y4);
        }

        /// <summary>
        /// The point (x, y) comes first, then the two points of the line; the offset comes back
        /// through offsetP, with the int return beside it.
        /// </summary>
        public static int OffsetToLine2d(out double offsetP, double x, double y, double x1, double y1, double x2, double y2)
        {
            return __bcMath_offsetToLine2d(out offsetP, ref x, ref y, ref x1, ref y1, ref x2, ref y2);
        }

        /// <summary>
        /// Unlike OffsetToLine2d, this has no out parameter: the whole answer is the returned int.
        /// </summary>
        public static int SideOfLine2d(double x, double y, double x1, double y1, double x2, double y2)
        {
            return __bcMath_sideOfLine2d(ref x, ref y, ref x1, ref y1, ref x2, ref y2);
        }

        /// <summary>
        /// Three outputs come back from one native call: the projected point in xP, yP and the
        /// offset in offsetP.
        /// </summary>
        public static int ProjectOnLine2d(out double xP, out double yP, out double offsetP, double x, double y, double x1, double y1, double x2, double y2)
        {
            return __bcMath_projectOnLine2d(out xP, out yP, out offsetP, ref x, ref y, ref x1, ref y1, ref x2, ref y2);
        }

        /// <summary>
        /// The line is given by a point (x1, y1) and a direction (xDir, yDir) rather than two
        /// points; the point, positP and powerP are all written by the native routine.
        /// </summary>
        public static int ProjectOnLineDefinedByPointAndTangent2d(out double xP, out double yP, out double positP, out double powerP, double x, double y, double x1, double y1, double xDir, double yDir)
        {
            return __bcMath_projectOnLineDefinedByPointAndTangent2d(out xP, out yP, out positP, out powerP, ref x, ref y, ref x1, ref y1, ref xDir, ref yDir);
        }

        /// <summary>
        /// The four inputs go to the native routine in the order db, da, r1, r2 and the length is
        /// computed there.
        /// </summary>
        public static double SpiralLength(double db, double da, double r1, double r2)
        {
            double result;
            __bcMath_spiralLength(ref db, ref da, ref r1, ref r2, out result);
            return result;
        }

        /// <summary>
        /// The factorial comes back as a double rather than an integer type; n is forwarded without
        /// any range check on the managed side.
        /// </summary>
        public static double Factorial(int n)
        {
            double result;
            __bcMath_factorial(n, out result);
            return result;
        }

        public static double FactorialDivision(int a, int b)
        {
            double result;
            __bcMath_factorialDivision(a, b, out result);
            return result;
        }

        public static double ScalarProduct2d(double x1, double y1, double x2, double y2)
        {
            double result;
            __bcMath_scalarProduct2d(ref x1, ref y1, ref x2, ref y2, out result);
            return result;
        }

        /// <summary>
        /// In 2D the cross product is a scalar, so one double carries the whole result; argument
        /// order is kept, which matters because swapping the two vectors flips its sign.
        /// </summary>
        public static double CrossProduct2d(double x1, double y1, double x2, double y2)
        {
            double result;
            __bcMath_crossProduct2d(ref x1, ref y1, ref x2, ref y2, out result);
            return result;
        }

        /// <summary>
        /// The three outputs aP, bP and cP match by name and position the a, b and c inputs of
        /// CalculateIntersectionLineCircle2d.
        /// </summary>
        public static int CalculateLineEquationFromOriginAndDirection2d(out double aP, out double bP, out double cP, double x, double y, double xDir, double yDir)
        {
            return __bcMath_calculateLineEquationFromOriginAndDirection2d(out aP, out bP, out cP, ref x, ref y, ref xDir, ref yDir);
        }

        public static int ProjectPointOnCircle2d(out double xProjP, out double yProjP, out double alphaP, double x, double y, double xC, double yC, double radius)
        {
            return __bcMath_projectPointOnCircle2d(out xProjP, out yProjP, out alphaP, ref x, ref y, ref xC, ref yC, ref radius);
        }

        /// <summary>
        /// inP comes back as a double, not an int or bool, with angleDifP beside it; both are
        /// filled natively.
        /// </summary>
        public static int CompareDirectionToSector(out double inP, out double angleDifP, double direction, double startDir, double sweepAngle, double tolerance)
        {
            return __bcMath_compareDirectionToSector(out inP, out angleDifP, ref direction, ref startDir, ref sweepAngle, ref tolerance);
        }

        public static int SolvePolynomialEquation(double a, out double x, double tolerance)
        {
            return __bcMath_solvePolynomialEquation(ref a, out x, ref tolerance);
        }

        /// <summary>
        /// This wrapper returns void and passes radiusP straight through, so the result reaches the
        /// caller only through that out parameter and no status value is available.
        /// </summary>
        public static void PassTangentCurveThruPoint(out double radiusP, double tangent1y, double tangent1x, double tangent2y, double tangent2x, double curvePiy, double curvePix, double pointy, double pointx)
        {
            __bcMath_passTangentCurveThruPoint(out radiusP, ref tangent1y, ref tangent1x, ref tangent2y, ref tangent2x, ref curvePiy, ref curvePix, ref pointy, ref pointx);
        }

        /// <summary>
        /// Both circles are given as centre and radius, followed by the tolerance.
        /// </summary>
        public static int CalculateIntersectionCircleCircle2d(out double x1P, out double y1P, out double x2P, out double y2P, out int nbsolP, double ctr1X, double ctr1Y, double radius1, double ctr2X, double ctr2Y, double radius2, double tol)
        {
            return __bcMath_calculateIntersectionCircleCircle2d(out x1P, out y1P, out x2P, out y2P, out nbsolP, ref ctr1X, ref ctr1Y, ref radius1, ref ctr2X, ref ctr2Y, ref radius2, ref tol);
        }

        /// <summary>
        /// The line is described by the three coefficients a, b and c rather than by points, and
        /// the circle by centre and radius.
        /// </summary>
        public static int CalculateIntersectionLineCircle2d(out double x1P, out double y1P, out double x2P, out double y2P, out int nbsolP, double a, double b, double c, double ctrX, double ctrY, double radius, double tol)
        {
            return __bcMath_calculateIntersectionLineCircle2d(out x1P, out y1P, out x2P, out y2P, out nbsolP, ref a, ref b, ref c, ref ctrX, ref ctrY, ref radius, ref tol);
        }

        /// <summary>
        /// Two integers come back, resultP and the return value, plus three doubles; the inputs are
        /// two sectors, each as two vector components and one angle.
        /// </summary>
        public static int CalculateAngularSectorProduct(out double vecDebXP, out double vecDebYP, out double angCenP, out int resultP, double vecDeb1X, double vecDeb1Y, double angCen1, double vecDeb2X, double vecDeb2Y, double angCen2)
        {
            return __bcMath_calculateAngularSectorProduct(out vecDebXP, out vecDebYP, out angCenP, out resultP, ref vecDeb1X, ref vecDeb1Y, ref angCen1, ref vecDeb2X, ref vecDeb2Y, ref angCen2);
        }

        /// <summary>
        /// Reports only through its int; no division is carried out here, so a caller that wants
        /// the quotient still computes it itself.
        /// </summary>
        public static int IsDivisionPossible(double numer, double denom)
        {
            return __bcMath_isDivisionPossible(ref numer, ref denom);
        }

        public static int CalculateAngularSectorSum(out double vecDebXP, out double vecDebYP, out double angCenP, double vecDeb1X, double vecDeb1Y, double angCen1, double vecDeb2X, double vecDeb2Y, double angCen2)
        {
            return __bcMath_calculateAngularSectorSum(out vecDebXP, out vecDebYP, out angCenP, ref vecDeb1X, ref vecDeb1Y, ref angCen1, ref vecDeb2X, ref vecDeb2Y, ref angCen2);
        }

        /// <summary>
        /// Vectors are taken as components (v1x, v1y) and (v2x, v2y); AngleBetweenDirections takes
        /// single direction values instead.
        /// </summary>
        public static double GetSweepAngleBetweenVectors2d(double v1x, double v1y, double v2x, double v2y)
        {
            double result;
            __bcMath_getSweepAngleBetweenVectors2d(ref v1x, ref v1y, ref v2x, ref v2y, out result);
            return result;
        }

        /// <summary>
        /// Both parameters are ref parameters: the caller supplies the vector and gets it back
        /// normalized in place.
        /// </summary>
        public static int NormalizeVector2d(ref double vxP, ref double vyP)
        {
            // vxP and vyP must be definitely assigned before the call, since as ref parameters
            // they also carry the input.
            return __bcMath_normalizeVector2d(ref vxP, ref vyP);
        }

        /// <summary>
        /// All three parameters are ref parameters: the caller supplies the vector and gets it back
        /// normalized in place.
        /// </summary>
        public static int NormalizeVector3d(ref double vxP, ref double vyP, ref double vzP)
        {
            return __bcMath_normalizeVector3d(ref vxP, ref vyP, ref vzP);
        }

        /// <summary>
        /// The arc is given by centre, startDir, sweepAngle and radius; four doubles come back as
        /// two corner points, written natively.
        /// </summary>
        public static int ArcGetRange2d(out double xBLCornerP, out double yBLCornerP, out double xTRCornerP, out double yTRCornerP, double xCenter, double yCenter, double startDir, double sweepAngle, double radius)
        {
            return __bcMath_arcGetRange2d(out xBLCornerP, out yBLCornerP, out xTRCornerP, out yTRCornerP, ref xCenter, ref yCenter, ref startDir, ref sweepAngle, ref radius);
        }
   }
}
