using System;
using System.Runtime.InteropServices;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// The C runtime and host calls the print style manager makes, and the order it sorts style names in.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        /// <summary>The C runtime's case-blind compare of two wide strings (a null string sorts first).</summary>
        internal static int wcsicmp(char* string1, char* string2)
        {
            return string.Compare(null == string1 ? null : new string(string1), null == string2 ? null : new string(string2), StringComparison.OrdinalIgnoreCase);
        }

        [DllImport("ustation.dll", EntryPoint = "dgnFileObj_wGetName", CallingConvention = CallingConvention.Cdecl)]
        internal static extern char* dgnFileObj_wGetName(DgnFile* dgnFile);

        [DllImport("ustation.dll", EntryPoint = "mdlDgnFileObj_getMasterFile", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr GetActiveDgnFile();

        /// <summary>Names compare without regard to case; equal names keep their file order.</summary>
        internal static int PrintStyleNameCompare(PrintStyleName name1, PrintStyleName name2)
        {
            return string.Compare(name1.Name, name2.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
