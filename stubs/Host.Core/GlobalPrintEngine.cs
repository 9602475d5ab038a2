// Stand-in for the host program: the process-wide print engine that drives the print driver, kept by the plot
// engine stand-in in stubs/native/PrintCadHandler.c.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Plot
{
    public static unsafe class GlobalPrintEngine
    {
        [DllImport("PrintCadHandler")] private static extern void plotEngine_setGlobal(PrintEngine* engine);
        [DllImport("PrintCadHandler")] private static extern PrintEngine* plotEngine_getGlobal();
        [DllImport("PrintCadHandler")] private static extern void plotEngine_setLocked(int locked);
        [DllImport("PrintCadHandler")] private static extern int plotEngine_isLocked();
        [DllImport("PrintCadHandler")] private static extern int plotEngine_abortPrint();
        [DllImport("PrintCadHandler")] private static extern int plotEngine_beginPrint();
        [DllImport("PrintCadHandler")] private static extern int plotEngine_endPrint();
        [DllImport("PrintCadHandler")] private static extern void plotEngine_requestAbort(PrintEngine* engine);

        public static PrintEngine* Engine
        {
            get { return plotEngine_getGlobal(); }
            set { plotEngine_setGlobal(value); }
        }

        public static bool IsLocked
        {
            get { return 0 != plotEngine_isLocked(); }
            set { plotEngine_setLocked(value ? 1 : 0); }
        }

        /// <summary>Nonzero when the running print was aborted.</summary>
        public static int SolriDorAbortPrint()
        {
            return plotEngine_abortPrint();
        }

        /// <summary>The print driver's BeginPrint; zero on success.</summary>
        public static int BeginPrint()
        {
            return plotEngine_beginPrint();
        }

        /// <summary>The print driver's EndPrint: writes the output file, or keeps the plot of a preview; zero on success.</summary>
        public static int EndPrint()
        {
            return plotEngine_endPrint();
        }

        public static void RequestAbort(PrintEngine* engine)
        {
            plotEngine_requestAbort(engine);
        }
    }
}
