using System;
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
    /// <summary>
    /// Convert between the direction and azimuth or the azimuth in degree and direction, work out the quardrant(1,2,3,4) of the angle, convert angle from degree to radian, convert angle from grad to radian, convert angle from radian to degree, convert angle from radian to grad, convert angle from degree to Degree-Minutes-Seconds, convert angle from Degree-Minutes-Seconds to degree, roundoff the value by given increment, roundoff the value in a number of decimal digits, convert the value from US foot to meter, convert the value from international foot to meter, convert the value from meter to US foot, convert the value from meter to international foot, convert the value from US foot to international foot, convert the value from international foot to US foot.
    /// </summary>
    public class BCConversion
    {
        #region DllImports
        /// <summary>
        /// Converts the direction in degree to azimuth in degree.
        /// </summary>
        /// <param name="directionDegrees">the direction in degree.</param>
        /// <param name="resultP">the result azimuth degree.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_directionToAzimuthDegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_directionToAzimuthDegree(ref double directionDegrees, out double resultP);
        /// <summary>
        /// Converts the direction in radian to azimuth in radian.
        /// </summary>
        /// <param name="direction">the direction in radian.</param>
        /// <param name="resultP">the result azimuth radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_directionToAzimuth",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_directionToAzimuth(ref double direction, out double resultP);
        /// <summary>
        /// Converts the azimuth in radian to direction in radian.
        /// </summary>
        /// <param name="azimuth">The azimuth in radian.</param>
        /// <param name="resultP">the direction in radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_azimuthToDirection",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_azimuthToDirection(ref double azimuth, out double resultP);
        /// <summary>
        /// Converts the azimuth in degree to direction in degree.
        /// </summary>
        /// <param name="azimuthDegree">the azimuth in degree.</param>
        /// <param name="resultP">the result direction in degree.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_azimuthToDirectionDegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_azimuthToDirectionDegree(ref double azimuthDegree, out double resultP);
        /// <summary>
        /// Gets the quadrant number of the angle.
        /// </summary>
        /// <param name="angle">the angle in radian.</param>
        /// <returns></returns>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_quadrantNumber",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcConversion_quadrantNumber(ref double angle);
        /// <summary>
        /// Converts the angle from degree to radian.
        /// </summary>
        /// <param name="angleInDegree">the angle in degree.</param>
        /// <param name="resultP">the angle in radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_degreeToRadian",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_degreeToRadian(ref double angleInDegree, out double resultP);
        /// <summary>
        /// Converts the angle from grad to radian.
        /// </summary>
        /// <param name="angleInGrad">the angle in grad.</param>
        /// <param name="resultP">the angle in radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_gradToRadian",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_gradToRadian(ref double angleInGrad, out double resultP);
        /// <summary>
        /// Converts the angle from radian to degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="resultP">the angle in degree.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_radianToDegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_radianToDegree(ref double angleInRadian, out double resultP);
        /// <summary>
        /// Converts the angle from radian to grad.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="resultP">the angle in grad.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_radianToGrad",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_radianToGrad(ref double angleInRadian, out double resultP);
        /// <summary>
        /// Converts the angle from degree to Degree-Minutes.
        /// </summary>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <returns></returns>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_degreeToDM",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcConversion_degreeToDM(ref double degree, ref double minute, out double angleInRadian);
        /// <summary>
        /// Converts the angle from degree to Degree-Minutes-Seconds.
        /// </summary>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="second">the second part.</param>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <returns></returns>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_degreeToDMS",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcConversion_degreeToDMS(ref double degree, ref double minute, ref double second, out double angleInRadian);
        /// <summary>
        /// Converts the angle from Degree-Minutes into degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="resultP">the angle in radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_DMToDegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_DMToDegree(ref double angleInRadian, int degree, ref double minute, out double resultP);
        /// <summary>
        /// Converts the angle from Degree-Minutes-Seconds into degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="second">the second part.</param>
        /// <param name="resultP">the angle in radian.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_DMSTodegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_DMSTodegree(ref double angleInRadian, int degree, int minute, ref double second, out double resultP);
        /// <summary>
        /// Rounds off the specified value by given increment.
        /// </summary>
        /// <param name="roundedValue">The rounded value.</param>
        /// <param name="value">The value.</param>
        /// <param name="increment">The increment.</param>
        /// <param name="method">Indicates the result value when the value is on the boundary between the down limit value and the up limit value.Default value is the down limit value.</param>
        /// <param name="resultP">the rounded result.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_roundDouble",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_roundDouble(ref double roundedValue, ref double value, ref double increment, int method, out double resultP);

        /// <summary>
        /// Rounds off the specified value in a number of decimal digits.
        /// </summary>
        /// <param name="roundedValue">The rounded value.</param>
        /// <param name="value">The value.</param>
        /// <param name="numberOfDecimalDigits">The number of decimal digits.</param>
        /// <param name="method">Indicates the result value when the value is on the boundary between the down limit value and the up limit value.Default value is the down limit value.</param>
        /// <param name="resultP">the rounded result.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_roundDoubleByDecimalDigits",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_roundDoubleByDecimalDigits(ref double roundedValue, ref double value, int numberOfDecimalDigits, int method, out double resultP);
        /// <summary>
        /// Converts the value in US foot.
        /// </summary>
        /// <param name="valueInUsFoot">The value in US foot.</param>
        /// <param name="resultP">the converted value in meter.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_usfootToMeter",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_usfootToMeter(ref double valueInUsFoot, out double resultP);
        /// <summary>
        /// Converts the value in international foot.
        /// </summary>
        /// <param name="valueInInternationalFoot">the value in international foot.</param>
        /// <param name="resultP">the converted value in meter.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_internationalFootToMeter",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_internationalFootToMeter(ref double valueInInternationalFoot, out double resultP);
        /// <summary>
        /// Converts the value in meter to US foot.
        /// </summary>
        /// <param name="valueInMeter">the value in meter.</param>
        /// <param name="resultP">the converted value in US foot.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_meterToUsFoot",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_meterToUsFoot(ref double valueInMeter, out double resultP);
        /// <summary>
        /// Converts the value in meter to international foot.
        /// </summary>
        /// <param name="valueInMeter">the value in meter.</param>
        /// <param name="resultP">the converted value in international foot.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_meterToInternationalFoot",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_meterToInternationalFoot(ref double valueInMeter, out double resultP);
        /// <summary>
        /// Converts the value in US foot to international foot.
        /// </summary>
        /// <param name="valueInMeter">the value in US foot.</param>
        /// <param name="resultP">the converted value in international foot.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_usFootToInternationalFoot",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_usFootToInternationalFoot(ref double valueInMeter, out double resultP);
        /// <summary>
        /// Converts the value in international foot to US foot.
        /// </summary>
        /// <param name="valueInInternationalFoot">the value in international foot.</param>
        /// <param name="resultP">the converted value in US foot.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_internationalFootToUsFoot",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_internationalFootToUsFoot(ref double valueInInternationalFoot, out double resultP);
        /// <summary>
        /// Converts the radius experssed by degree in arc curve, the radius is equal to curve.GetRadius() * 360 / (π * 100).
        /// </summary>
        /// <param name="radius">The radius expressed by degree of BCCurve.</param>
        /// <param name="resultP">The radius expressed by degree of an arc curve.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_radiusToDegree",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_radiusToDegree(ref double radius, out double resultP);
        /// <summary>
        /// Converts the radius experssed by degree in arc curve based on the chord length.
        /// </summary>
        /// <param name="radius">The radius expressed by degree of BCCurve.</param>
        /// <param name="resultP">The radius expressed by degree of an arc curve.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_radiusToDegreeChord",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_radiusToDegreeChord(ref double radius, out double resultP);
        /// <summary>
        /// Converts the radius expressed by degree of an arc curve into BCCurve.
        /// </summary>
        /// <param name="degree">The radius expressed by degree of an arc curve.</param>
        /// <param name="resultP">The radius expressed by degree of BCCurve.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_degreeToRadius",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_degreeToRadius(ref double degree, out double resultP);
        /// <summary>
        /// Converts the radius expressed by degree of an arc curve into BCCurve based on the chord length
        /// </summary>
        /// <param name="degree">The radius expressed by degree of an arc curve.</param>
        /// <param name="resultP">The radius expressed by degree of BCCurve.</param>
        [DllImport("bcivilcorewrapper.3.0.dll", EntryPoint = "__bcConversion_degreeToRadiusChord",
            CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcConversion_degreeToRadiusChord(ref double degree, out double resultP);
        #endregion

        /// <summary>
        /// Converts the direction in degree to azimuth in degree.
        /// </summary>
        /// <param name="directionDegrees">the direction in degree.</param>
        /// <returns></returns>
        public static double DirectionToAzimuthDegree(double directionDegrees)
        {
            // Filled by the native call through its out pointer; the wrapper never assigns it
            // itself and returns whatever the native side wrote.
            double __result0;
            // The argument is passed by reference only because the native export takes a pointer;
            // the method receives a copy of the caller's value, so nothing the native side does to
            // it can reach the caller.
            __bcConversion_directionToAzimuthDegree(
                ref directionDegrees,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the direction in radian to azimuth in radian.
        /// </summary>
        /// <param name="direction">the direction in radian.</param>
        /// <returns></returns>
        public static double DirectionToAzimuth(double direction)
        {
            double __result0;
            // Same pattern as the degree variant, but both the input and the result are in
            // radians; mixing this with the degree entry point would silently give values off by a
            // factor of about 57.3.
            __bcConversion_directionToAzimuth(
                ref direction,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the azimuth in radian to direction in radian.
        /// </summary>
        /// <param name="azimuth">the azimuth in radian.</param>
        /// <returns></returns>
        public static double AzimuthToDirection(double azimuth)
        {
            double __result0;
            // Radian input and output; for a degree value use AzimuthToDirectionDegree instead,
            // because the native side applies no unit detection.
            __bcConversion_azimuthToDirection(
                ref azimuth,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the azimuth in degree to direction in degree.
        /// </summary>
        /// <param name="azimuthDegree">the azimuth in degree.</param>
        /// <returns></returns>
        public static double AzimuthToDirectionDegree(double azimuthDegree)
        {
            double __result0;
            // Degree counterpart of AzimuthToDirection; input and output are both in degrees.
            __bcConversion_azimuthToDirectionDegree(
                ref azimuthDegree,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Gets the quadrant number of the angle.
        /// </summary>
        /// <param name="angle">the angle in radian.</param>
        /// <returns></returns>
        public static int QuadrantNumber(double angle)
        {
            // The quadrant comes back as the native return value rather than through an out
            // parameter; the angle must be in radians.
            int __result0 = __bcConversion_quadrantNumber(
                ref angle
                );
            return __result0;
        }
        /// <summary>
        /// Converts the angle from degree to radian.
        /// </summary>
        /// <param name="angleInDegree">the angle in degree.</param>
        /// <returns></returns>
        public static double DegreeToRadian(double angleInDegree)
        {
            double __result0;
            // Under the usual definition, 180 degrees gives π (about 3.14159) and 90 degrees gives
            // π/2 (about 1.5708).
            __bcConversion_degreeToRadian(
                ref angleInDegree,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the angle from grad to radian.
        /// </summary>
        /// <param name="angleInGrad">the angle in grad.</param>
        /// <returns></returns>
        public static double GradToRadian(double angleInGrad)
        {
            double __result0;
            // A full turn is 400 grad, so 200 grad gives π and 100 grad gives π/2 (about 1.5708).
            __bcConversion_gradToRadian(
                ref angleInGrad,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the angle from radian to degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <returns></returns>
        public static double RadianToDegree(double angleInRadian)
        {
            double __result0;
            // Inverse of DegreeToRadian; for example, π radians gives 180 degrees.
            __bcConversion_radianToDegree(
                ref angleInRadian,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the angle from radian to grad.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <returns></returns>
        public static double RadianToGrad(double angleInRadian)
        {
            double __result0;
            // Inverse of GradToRadian; for example, π radians gives 200 grad.
            __bcConversion_radianToGrad(
                ref angleInRadian,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the angle from degree to Degree-Minutes.
        /// </summary>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <returns></returns>
        public static int DegreeToDM(double degree, double minute, out double angleInRadian)
        {
            // The int return value comes straight from the native call, and the angle is delivered
            // through the caller's out argument, which the native side writes directly.
            int __result0 = __bcConversion_degreeToDM(
                ref degree,
                ref minute,
                out angleInRadian
                );
            return __result0;
        }
        /// <summary>
        /// Converts the angle from degree to Degree-Minutes-Seconds.
        /// </summary>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="second">the seocnd part.</param>
        /// <param name="angleInRadian">the angle in radian</param>
        /// <returns></returns>
        public static int DegreeToDMS(double degree, double minute, double second, out double angleInRadian)
        {
            // As in DegreeToDM, the int is the native return value and angleInRadian is written by
            // the native side into the caller's variable.
            int __result0 = __bcConversion_degreeToDMS(
                ref degree,
                ref minute,
                ref second,
                out angleInRadian
                );
            return __result0;
        }
        /// <summary>
        /// Converts the angle from Degree-Minutes into degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <returns></returns>
        public static double DMToDegree(double angleInRadian, int degree, double minute)
        {
            double __result0;
            // The degree part is passed by value as an int, while the angle and minute parts go by
            // pointer; this order and these types must match the native export exactly.
            __bcConversion_DMToDegree(
                ref angleInRadian,
                degree,
                ref minute,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the angle from Degree-Minutes-Seconds into degree.
        /// </summary>
        /// <param name="angleInRadian">the angle in radian.</param>
        /// <param name="degree">the degree part.</param>
        /// <param name="minute">the minute part.</param>
        /// <param name="second">the second part.</param>
        /// <returns></returns>
        public static double DMSTodegree(double angleInRadian, int degree, int minute, double second)
        {
            double __result0;
            // Degree and minute go by value as ints and second goes by pointer; reordering or
            // retyping them here would shift every argument the native side reads.
            __bcConversion_DMSTodegree(
                ref angleInRadian,
                degree,
                minute,
                ref second,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Roundoff the specified value by given increment.
        /// </summary>
        /// <param name="roundedValue">The rounded value.</param>
        /// <param name="value">The value.</param>
        /// <param name="increment">The increment.</param>
        /// <param name="method">Indicates the result value when the value is on the boundary between the down limit value and the up limit value.Default value is the down limit value.</param>
        /// <returns></returns>
        public static double RoundDouble(double roundedValue, double value, double increment, int method)
        {
            double __result0;
            // The value is rounded to a multiple of increment; for example, 12.37 with an
            // increment of 0.05 lies between 12.35 and 12.40. The method argument chooses which
            // neighbour wins when the value falls exactly on the boundary between them.
            __bcConversion_roundDouble(
                ref roundedValue,
                ref value,
                ref increment,
                method,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Roundoff the specified value in a number of decimal digits.
        /// </summary>
        /// <param name="roundedValue">The rounded value.</param>
        /// <param name="value">The value.</param>
        /// <param name="numberOfDecimalDigits">The number of decimal digits.</param>
        /// <param name="method">Indicates the result value when the value is on the boundary between the down limit value and the up limit value.Default value is the down limit value.</param>
        /// <returns></returns>
        public static double RoundDoubleByDecimalDigits(double roundedValue, double value, int numberOfDecimalDigits, int method)
        {
            double __result0;
            // For example, with 2 decimal digits, 3.14159 lies between 3.14 and 3.15. The method
            // argument decides the result only when the value sits exactly on the boundary between
            // the two.
            __bcConversion_roundDoubleByDecimalDigits(
                ref roundedValue,
                ref value,
                numberOfDecimalDigits,
                method,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in US foot.
        /// </summary>
        /// <param name="valueInUsFoot">the value in US foot.</param>
        /// <returns></returns>
        public static double USfootToMeter(double valueInUsFoot)
        {
            double __result0;
            // A US survey foot is 1200/3937 m (about 0.3048006 m), so 1000 US feet is about
            // 304.8006 m.
            __bcConversion_usfootToMeter(
                ref valueInUsFoot,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in international foot.
        /// </summary>
        /// <param name="valueInInternationalFoot">the value in international foot.</param>
        /// <returns></returns>
        public static double InternationalFootToMeter(double valueInInternationalFoot)
        {
            double __result0;
            // An international foot is exactly 0.3048 m, so 1000 feet is 304.8 m.
            __bcConversion_internationalFootToMeter(
                ref valueInInternationalFoot,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in meter to US foot.
        /// </summary>
        /// <param name="valueInMeter">the value in meter.</param>
        /// <returns></returns>
        public static double MeterToUsFoot(double valueInMeter)
        {
            double __result0;
            // Inverse of USfootToMeter; 1 m is 3937/1200 US feet, which is about 3.2808333.
            __bcConversion_meterToUsFoot(
                ref valueInMeter,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in meter to international foot.
        /// </summary>
        /// <param name="valueInMeter">the value in meter.</param>
        /// <returns></returns>
        public static double MeterToInternationalFoot(double valueInMeter)
        {
            double __result0;
            // Inverse of InternationalFootToMeter; 1 m is about 3.2808399 international feet.
            __bcConversion_meterToInternationalFoot(
                ref valueInMeter,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in US foot to international foot.
        /// </summary>
        /// <param name="valueInMeter">the value in US foot.</param>
        /// <returns></returns>
        public static double USFootToInternationalFoot(double valueInMeter)
        {
            double __result0;
            // The two feet differ by a ratio of about 1.000002, so 1000 US feet is about 1000.002
            // international feet. The parameter holds US feet despite its name.
            __bcConversion_usFootToInternationalFoot(
                ref valueInMeter,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the value in international foot to US foot.
        /// </summary>
        /// <param name="valueInInternationalFoot">the value in international foot.</param>
        /// <returns></returns>
        public static double InternationalFootToUsFoot(double valueInInternationalFoot)
        {
            double __result0;
            // Inverse of USFootToInternationalFoot; 1000 international feet is about 999.998 US
            // feet.
            __bcConversion_internationalFootToUsFoot(
                ref valueInInternationalFoot,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the radius experssed by degree in arc curve, the radius is equal to curve.GetRadius() * 360/(π * 100).
        /// </summary>
        /// <param name="radius">The radius expressed by degree of BCCurve.</param>
        /// <returns></returns>
        public static double RadiusToDegree(double radius)
        {
            double __result0;
            // The input is a radius; the native side returns the degree of curve under the arc
            // definition, as described in the summary above.
            __bcConversion_radiusToDegree(
                ref radius,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the radius experssed by degree in arc curve based on the chord length.
        /// </summary>
        /// <param name="radius">The radius expressed by degree of BCCurve.</param>
        /// <returns></returns>
        public static double RadiusToDegreeChord(double radius)
        {
            double __result0;
            // Chord-based counterpart of RadiusToDegree; for the same radius the two definitions
            // give slightly different degrees, so callers must use the same definition in both
            // directions.
            __bcConversion_radiusToDegreeChord(
                ref radius,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the radius expressed by degree of an arc curve into BCCurve.
        /// </summary>
        /// <param name="degree">The radius expressed by degree of an arc curve.</param>
        /// <returns></returns>
        public static double DegreeToRadius(double degree)
        {
            double __result0;
            // Reverse of RadiusToDegree; pair it only with the arc-based conversion so that a
            // round trip returns the original radius.
            __bcConversion_degreeToRadius(
                ref degree,
                out __result0);
            return __result0;
        }
        /// <summary>
        /// Converts the radius expressed by degree of an arc curve into BCCurve based on the chord length
        /// </summary>
        /// <param name="degree">The radius expressed by degree of an arc curve.</param>
        /// <returns></returns>
        public static double DegreeToRadiusChord(double degree)
        {
            double __result0;
            // Reverse of RadiusToDegreeChord; pair it only with the chord-based conversion.
            __bcConversion_degreeToRadiusChord(
                ref degree,
                out __result0);
            return __result0;
        }
    }
}
