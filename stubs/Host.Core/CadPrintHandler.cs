// Stand-in for the host program: the native CAD print handler, which renders a print description through a
// print engine; kept by the plot engine stand-in in stubs/native/PrintCadHandler.c.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Plot
{
    public unsafe struct CadPrintHandler
    {
        [DllImport("PrintCadHandler")] private static extern CadPrintHandler* cadHandler_create(PrintEngine* engine, PrintDescription* desc, double scaleX, double scaleY);
        [DllImport("PrintCadHandler")] private static extern void cadHandler_delete(CadPrintHandler* handler);
        [DllImport("PrintCadHandler")] private static extern void cadHandler_cancel(CadPrintHandler* handler);

        /// <summary>Null when the engine or the description is missing.</summary>
        public static CadPrintHandler* Create(PrintEngine* engine, PrintDescription* desc, double scaleX, double scaleY)
        {
            return cadHandler_create(engine, desc, scaleX, scaleY);
        }

        public static void Delete(CadPrintHandler* handler)
        {
            cadHandler_delete(handler);
        }

        public static void Cancel(CadPrintHandler* handler)
        {
            cadHandler_cancel(handler);
        }
    }
}
