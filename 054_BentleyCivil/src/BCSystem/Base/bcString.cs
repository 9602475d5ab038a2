/*
 * Wraps a native string library for point-name handling and numeric-text tests. Each method
 * converts its string arguments to byte arrays through Base.StringToByteArray, calls the matching
 * native routine, and converts any output buffer back with Base.ByteArrayToString. The
 * classification methods map a nonzero native result to true and zero to false. Output text is
 * written by native code into arrays the managed side allocates beforehand, so the size of those
 * arrays limits what can come back.
 */
using System.Runtime.InteropServices;

namespace Bentley.Civil.BCSystem.Base
{
    public class BCString
    {
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_compressAlphaNumeric(byte[] compressedList, byte[] expandedList, byte[] separatorStr);

        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void __bcString_splitPointName(byte[] point, byte[] alphaPart, ref long intVal);

        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isDigit(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcString_isNumeric(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int bcString_isReal(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isPositiveReal(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isNegativeReal(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isInteger(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isPositiveInteger(byte[] inByteArray);
        [DllImport("bcivilcorewrapper.3.0.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int __bcString_isNegativeInteger(byte[] inByteArray);

        /// <summary>
        /// The output buffer is built by converting expandedList itself, so it starts out holding
        /// the expanded text at the same byte length; the native compressor overwrites it in place,
        /// and the compressed text must fit in that length. The native status integer is returned
        /// unchanged.
        /// </summary>
        public static int CompressAlphaNumeric(out string compressedList, string expandedList, string separatorStr)
        {
            int retVal;
            byte[] bCompressedList = Base.StringToByteArray(expandedList);
            byte[] bExpandedList = Base.StringToByteArray(expandedList);
            byte[] bSeparatorStr = Base.StringToByteArray(separatorStr);

            retVal = __bcString_compressAlphaNumeric(bCompressedList, bExpandedList, bSeparatorStr);
            // The conversion back to a string runs after the native call has overwritten that
            // copy.
            compressedList = Base.ByteArrayToString(bCompressedList);
            return retVal;
        }

        /// <summary>
        /// Splits a point name into a text part and a number: the native routine fills a 256-byte
        /// text buffer and writes the number through a ref local, which is then copied to the out
        /// parameter.
        /// </summary>
        public static void SplitPointName(string point, out string alphaPart, out long intVal)
        {
            long v = 0;
            // The alpha part, including any terminator the native side writes, has to fit these
            // 256 bytes.
            byte[] bAlphaPart = new byte[256];
            byte[] bPoint = Base.StringToByteArray(point);

            __bcString_splitPointName(bPoint, bAlphaPart, ref v);
            alphaPart = Base.ByteArrayToString(bAlphaPart);
            intVal = v;
        }

        /// <summary>
        /// Nonzero means the native test passed; every predicate below uses the same mapping and
        /// differs only in which native routine it calls.
        /// </summary>
        public static bool IsDigit(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isDigit(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsNumeric(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            // This method and IsReal call native entry points named without the double-underscore
            // prefix that the other imports use.
            retVal = bcString_isNumeric(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsReal(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = bcString_isReal(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsPositiveReal(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isPositiveReal(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsNegativeReal(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isNegativeReal(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsInteger(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isInteger(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsPositiveInteger(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isPositiveInteger(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }

        public static bool IsNegativeInteger(string inString)
        {
            int retVal;
            byte[] bInString = Base.StringToByteArray(inString);

            retVal = __bcString_isNegativeInteger(bInString);
            if (retVal != 0)
                return true;
            else
                return false;
        }
    }
}
