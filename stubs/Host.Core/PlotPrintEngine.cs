// Stand-in for the host program: the native print engine (Bentley::Ustn::Plot::PrintEngine), kept by the plot
// engine stand-in in stubs/native/PrintCadHandler.c.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Plot
{
    public unsafe struct PrintEngine
    {
        [DllImport("PrintCadHandler")] private static extern PrintEngine* plotEngine_create();
        [DllImport("PrintCadHandler")] private static extern void plotEngine_free(PrintEngine* engine);
        [DllImport("PrintCadHandler")] private static extern void plotEngine_delete(PrintEngine* engine);
        [DllImport("PrintCadHandler")] private static extern void plotEngine_setJob(PrintEngine* engine, string output, int preview, int copies);
        [DllImport("PrintCadHandler")] private static extern int plotEngine_getPlotSize(PrintEngine* engine);
        [DllImport("PrintCadHandler")] private static extern int plotEngine_getPageCount(PrintEngine* engine);
        [DllImport("PrintCadHandler")] private static extern void plotEngine_copyPlot(PrintEngine* engine, byte[] buffer, int bufferSize);

        public static PrintEngine* Create()
        {
            return plotEngine_create();
        }

        public static void Delete(PrintEngine* engine)
        {
            plotEngine_delete(engine);
        }

        /// <summary>Releases the plot the engine holds.</summary>
        public void Free()
        {
            fixed (PrintEngine* self = &this)
                plotEngine_free(self);
        }

        /// <summary>Sets up the next job: the output file (print) or preview, and the number of copies.</summary>
        public void SetJob(string outputHfs, bool isPreview, int numCopies)
        {
            fixed (PrintEngine* self = &this)
                plotEngine_setJob(self, outputHfs, isPreview ? 1 : 0, numCopies);
        }

        public int PageCount
        {
            get { fixed (PrintEngine* self = &this) return plotEngine_getPageCount(self); }
        }

        /// <summary>The plot of the last job, as written to the output file or shown in a preview.</summary>
        public byte[] GetPlotBytes()
        {
            fixed (PrintEngine* self = &this)
            {
                byte[] bytes = new byte[plotEngine_getPlotSize(self)];
                plotEngine_copyPlot(self, bytes, bytes.Length);
                return bytes;
            }
        }
    }
}
