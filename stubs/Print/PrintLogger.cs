// Stand-in for the print API: the print trace log, written to the trace listeners.
namespace Bentley.Print
{
    public static class PrintLogger
    {
        public static void Trace(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>A call into the public print API, traced like any other line.</summary>
        public static void PublicAPITrace(string format, params object[] args)
        {
            Trace(format, args);
        }

        public static void Error(string format, params object[] args)
        {
            System.Diagnostics.Trace.TraceError(args == null || args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
