// Stand-in for the host program: trace helpers of its WinForms layer.
namespace Bentley.MicroStation.WinForms
{
    public static class Utils
    {
        /// <summary>Writes a labelled line to the trace listeners.</summary>
        public static void TraceString (string label, string text)
        {
            System.Diagnostics.Trace.WriteLine (label + " " + text);
        }
    }
}
