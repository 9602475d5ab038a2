using System;
using System.IO;

namespace Bentley.PointCloud
{
    /// <summary>
    /// A trace file the import dialog writes while it is open: Init opens it in the temporary folder, Close ends it.
    /// </summary>
    public static class Log
    {
        private static StreamWriter s_writer;

        public static void Init(string fileName)
        {
            Close();
            s_writer = new StreamWriter(Path.Combine(Path.GetTempPath(), fileName), false);
        }

        public static void WriteLine(string text)
        {
            if (null != s_writer)
            {
                s_writer.WriteLine(text);
                s_writer.Flush();
            }
        }

        /// <summary>The calls that led here.</summary>
        public static string Backtrace()
        {
            return Environment.StackTrace;
        }

        public static void Close()
        {
            if (null != s_writer)
            {
                s_writer.Dispose();
                s_writer = null;
            }
        }
    }
}
