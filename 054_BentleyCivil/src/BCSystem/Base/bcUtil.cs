/*
 * Thin wrappers over native numeric helpers: digit counting and tolerance-based double
 * comparisons, with nonzero native results mapped to true.
 */
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
	public class BCUtil
	{

        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcUtil_numberOfDigit(int intVal);

        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcUtil_numberOfMantissaDigit(ref double val);

        /// <summary>
        /// The doubles are passed by reference, so the native routines receive pointers; because
        /// the wrapper's parameters are local copies, native code cannot change the caller's
        /// variables.
        /// </summary>
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcUtil_equalDouble(ref double val1, ref double val2, ref double eps);

        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcUtil_greaterDouble(ref double val1, ref double val2, ref double eps);

		public static int NumberOfDigit(int intVal)
		{
			return __bcUtil_numberOfDigit(intVal); 			
		}

		public static int NumberOfMantissaDigit(double val)
		{
			return __bcUtil_numberOfMantissaDigit(ref val); 			
		}

		/// <summary>
		/// The native routine decides whether the comparison against eps is inclusive; the wrapper
		/// only converts its status to a bool.
		/// </summary>
		public static bool EqualDouble(double val1, double val2, double eps)
		{
			int retVal = __bcUtil_equalDouble(ref val1, ref val2, ref eps); 			
			if (retVal != 0)
				return true;
			else
				return false;
		}

		public static bool GreaterDouble(double val1, double val2, double eps)
		{
			int retVal = __bcUtil_greaterDouble(ref val1, ref val2, ref eps); 			
			if (retVal != 0)
				return true;
			else
				return false;
		}
	}
}
