// Stand-in for the print API: the print trace log, written to the trace listeners.
namespace Bentley.Print
{
    public static class PrintLogger
    {
        public static void Trace(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }
    }
}
