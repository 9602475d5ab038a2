/*
 * Gives managed code static access to native best-fit routines in bcivilcorewrapper.3.0.dll,
 * covering curve, line and 2D transform fits over point arrays and the application of transform
 * coefficients to single points. Each public method passes its arguments, in the same order, to
 * one private extern declaration and returns the native int result untouched, with no checks or
 * conversion in between. Computed values come back through out doubles. The class keeps no state,
 * so calls are independent and may be made in any order.
 */
using System.Runtime.InteropServices;

namespace Bentley.Civil
{
    namespace BCSystem
    {
		namespace Base
		{
			/// <summary>
			/// Holds no fields and every member is static, so the type only groups the native calls
			/// under one name.
			/// </summary>
			public class BCBestFit {
							
				/// <summary>
				/// The Cdecl convention must match how the native export was built, or the stack is
				/// left unbalanced on return. The DLL is found and loaded on the first call into
				/// any of these declarations, so a missing file surfaces then as a
				/// DllNotFoundException, not at startup.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_horzCurveCalc(
					out double radN,
					out double radE,
					out double radius,
					int totalInputPts,
					double[] inputMatrixP);
										
				/// <summary>
				/// Takes the six coordinates by ref, that is as pointers to doubles, which is why
				/// the public wrapper hands over its own by-value parameters.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_horz3PtCurveCalc(
					out double radPtX,
					out double radPtY,
					out double radius,
					ref double x1,
					ref double y1,
					ref double x2,
					ref double y2,
					ref double x3,
					ref double y3);

				/// <summary>
				/// With no EntryPoint given, the exported symbol looked up is the method name
				/// itself, so renaming any extern here breaks the binding with an
				/// EntryPointNotFoundException at call time.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_lineCalc(
					out double x1,
					out double y1,
					out double x2,
					out double y2,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP);
											
				/// <summary>
				/// The double array is marshaled as a pointer to its first element and
				/// totalInputPts tells the native side how many points it holds; the layout of
				/// points inside the array is set by the native routine, not here.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_vertCurveCalc(
					out double A,
					out double B,
					out double C,
					out double G1,
					out double G2,
					out double L,
					out double R,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transform2d(
					out double a,
					out double b,
					out double c,
					out double d,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP);
													
				/// <summary>
				/// Unlike most imports here this one has no leading double underscore, so its
				/// exported symbol is spelled differently; keep the name exactly as it is.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int bcBestFit_transformCalcParam2d(
					out double a,
					out double b,
					out double c,
					out double d,
					ref double x1,
					ref double y1,
					ref double X1,
					ref double Y1,
					ref double x2,
					ref double y2,
					ref double X2,
					ref double Y2);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transformAffine2d(
					out double a,
					out double b,
					out double c,
					out double d,
					out double e,
					out double f,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transformProjective2d(
					out double a1,
					out double b1,
					out double c1,
					out double a2,
					out double b2,
					out double c2,
					out double a3,
					out double b3,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int bcBestFit_transformCalcParamAffine2d(
					out double a1,
					out double b1,
					out double c1,
					out double a2,
					out double b2,
					out double c2,
					ref double x1,
					ref double y1,
					ref double X1,
					ref double Y1,
					ref double x2,
					ref double y2,
					ref double X2,
					ref double Y2,
					ref double x3,
					ref double y3,
					ref double X3,
					ref double Y3);
													
				/// <summary>
				/// Takes the eight coefficients in the same order that TransformProjective2d
				/// returns them, a1 to b3, followed by x and y.
				/// </summary>
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transformPtByProjective2d(
					out double X,
					out double Y,
					ref double A1,
					ref double B1,
					ref double C1,
					ref double A2,
					ref double B2,
					ref double C2,
					ref double A3,
					ref double B3,
					ref double x,
					ref double y);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transformPtByAffine2d(
					out double X,
					out double Y,
					ref double A,
					ref double B,
					ref double C,
					ref double D,
					ref double E,
					ref double F,
					ref double x,
					ref double y);
													
				[DllImport("bcivilcorewrapper.3.0.dll",
					 CallingConvention=CallingConvention.Cdecl)]
				extern static int __bcBestFit_transformPtBy2d(
					out double X,
					out double Y,
					ref double A,
					ref double B,
					ref double C,
					ref double D,
					ref double x,
					ref double y);
													
				/// <summary>
				/// The int result is the native routine's own return value, passed back without
				/// interpretation, so callers must check it against the native library's
				/// convention.
				/// </summary>
				public static int HorzCurveCalc(
					out double radN,
					out double radE,
					out double radius,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_horzCurveCalc(out radN, out radE, out radius, 
							totalInputPts, inputMatrixP);
				}

				/// <summary>
				/// Parameters arrive by value and are handed on by ref, so even if the native
				/// routine writes through those pointers the caller's variables stay unchanged.
				/// </summary>
				public static int Horz3PtCurveCalc(
					out double radPtX,
					out double radPtY,
					out double radius,
					double x1,
					double y1,
					double x2,
					double y2,
					double x3,
					double y3)
				{
					return __bcBestFit_horz3PtCurveCalc(out radPtX, out radPtY, out radius,
						ref x1, ref y1, ref x2, ref y2, ref x3, ref y3);
				}

				/// <summary>
				/// A null inputMatrixP goes to the native side as a null pointer, and nothing ties
				/// totalInputPts to the array length, so the count must not exceed what the array
				/// holds.
				/// </summary>
				public static int LineCalc(
					out double x1,
					out double y1,
					out double x2,
					out double y2,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_lineCalc(out x1, out y1, out x2, out y2, 
									out rms, totalInputPts, inputMatrixP);
				}

				public static int VertCurveCalc(
					out double A,
					out double B,
					out double C,
					out double G1,
					out double G2,
					out double L,
					out double R,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_vertCurveCalc(out A, out B, out C,
								out G1, out G2, out L, out R, out rms,
								totalInputPts, inputMatrixP);
				}

				/// <summary>
				/// Produces the four coefficients a to d that TransformPtBy2d takes as A to D, plus
				/// refVar and rms from the native fit.
				/// </summary>
				public static int Transform2d(
					out double a,
					out double b,
					out double c,
					out double d,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_transform2d(out a, out b, out c, out d, 
						out refVar, out rms, totalInputPts, inputMatrixP);
				}

				public static int TransformCalcParam2d(
					out double a,
					out double b,
					out double c,
					out double d,
					double x1,
					double y1,
					double X1,
					double Y1,
					double x2,
					double y2,
					double X2,
					double Y2)
				{
					return bcBestFit_transformCalcParam2d(out a, out b, out c, out d,
						ref x1, ref y1, ref X1, ref Y1,
						ref x2, ref y2, ref X2, ref Y2);
				}

				public static int TransformAffine2d(
					out double a,
					out double b,
					out double c,
					out double d,
					out double e,
					out double f,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_transformAffine2d(out a, out b, out c, out d,
								out e, out f, out refVar, out rms,
								totalInputPts, inputMatrixP);
				}

				/// <summary>
				/// Returns eight coefficients, a1 to b3, then refVar and rms; the first eight feed
				/// TransformPtByProjective2d in the same order.
				/// </summary>
				public static int TransformProjective2d(
					out double a1,
					out double b1,
					out double c1,
					out double a2,
					out double b2,
					out double c2,
					out double a3,
					out double b3,
					out double refVar,
					out double rms,
					int totalInputPts,
					double[] inputMatrixP)
				{
					return __bcBestFit_transformProjective2d(out a1, out b1,
								out c1, out a2, out b2, out c2,
								out a3, out b3, out refVar, out rms,
								totalInputPts, inputMatrixP);
				}

				public static int TransformCalcParamAffine2d(
					out double a1,
					out double b1,
					out double c1,
					out double a2,
					out double b2,
					out double c2,
					double x1,
					double y1,
					double X1,
					double Y1,
					double x2,
					double y2,
					double X2,
					double Y2,
					double x3,
					double y3,
					double X3,
					double Y3)
				{
					return bcBestFit_transformCalcParamAffine2d(out a1, out b1, 
								out c1, out a2, out b2, out c2,
								ref x1, ref y1, ref X1, ref Y1,
								ref x2, ref y2, ref X2, ref Y2,
								ref x3, ref y3, ref X3, ref Y3);
				}

				/// <summary>
				/// Nothing from an earlier fit is remembered, so all eight coefficients must be
				/// supplied on every call.
				/// </summary>
				public static int TransformPtByProjective2d(
					out double X,
					out double Y,
					double A1,
					double B1,
					double C1,
					double A2,
					double B2,
					double C2,
					double A3,
					double B3,
					double x,
					double y)
				{
					return __bcBestFit_transformPtByProjective2d(out X, out Y, 
						ref A1, ref B1, ref C1, ref A2, ref B2, ref C2, ref A3, ref B3,
						ref x, ref y);
				}

				/// <summary>
				/// The six inputs A to F line up in order with the a to f outputs of
				/// TransformAffine2d.
				/// </summary>
				public static int TransformPtByAffine2d(
					out double X,
					out double Y,
					double A,
					double B,
					double C,
					double D,
					double E,
					double F,
					double x,
					double y)
				{
					return __bcBestFit_transformPtByAffine2d(out X, out Y,
						ref A, ref B, ref C, ref D, ref E, ref F, ref x, ref y);
				}

				/// <summary>
				/// Uses the four-coefficient form, so A to D come from Transform2d or
				/// TransformCalcParam2d.
				/// </summary>
				public static int TransformPtBy2d(
					out double X,
					out double Y,
					double A,
					double B,
					double C,
					double D,
					double x,
					double y)
				{
					return __bcBestFit_transformPtBy2d(out X, out Y, ref A, ref B,
								ref C, ref D, ref x, ref y);
				}
			}// end BCBestFit
		}
	}
}
