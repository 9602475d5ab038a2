// Stand-in for the host program: the native print description (the named print parameters of one print), kept
// by the plot engine stand-in in stubs/native/PrintCadHandler.c.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Bentley.Ustn.Plot
{
    public unsafe struct PrintDescription
    {
        [DllImport("PrintCadHandler")] private static extern PrintDescription* printDesc_allocate();
        [DllImport("PrintCadHandler")] private static extern void printDesc_free(PrintDescription* desc);
        [DllImport("PrintCadHandler")] private static extern int printDesc_setValue(PrintDescription* desc, string name, string value);
        [DllImport("PrintCadHandler")] private static extern int printDesc_getValue(PrintDescription* desc, string name, StringBuilder buffer, int bufferSize);
        [DllImport("PrintCadHandler")] private static extern void printDesc_copy(PrintDescription* to, PrintDescription* from);

        public static PrintDescription* Allocate()
        {
            return printDesc_allocate();
        }

        public static void Free(PrintDescription* desc)
        {
            printDesc_free(desc);
        }

        public static void Copy(PrintDescription* to, PrintDescription* from)
        {
            printDesc_copy(to, from);
        }

        public void SetValue(string name, string value)
        {
            fixed (PrintDescription* self = &this)
                printDesc_setValue(self, name, value);
        }

        /// <summary>The parameter's value; null when the description has none.</summary>
        public string GetValue(string name)
        {
            fixed (PrintDescription* self = &this)
            {
                int length = printDesc_getValue(self, name, null, 0);
                if (length < 0)
                    return null;
                StringBuilder buffer = new StringBuilder(length + 1);
                printDesc_getValue(self, name, buffer, length + 1);
                return buffer.ToString();
            }
        }
    }
}
