// Stand-in for the framework's logging library: creates loggers that write to standard error when the
// environment variable LOG_LEVEL names a level (error or debug).
using System;

namespace Bentley.Logging
{
    public static class LoggerRegistry
    {
        public static ILogger CreateLogger (string name)
        {
            return new ConsoleLogger (name, Environment.GetEnvironmentVariable ("LOG_LEVEL"));
        }

        private class ConsoleLogger : ILogger
        {
            private readonly string m_name;
            private readonly string m_level;

            internal ConsoleLogger (string name, string level)
            {
                m_name = name;
                m_level = level;
            }

            public void error (string message)
            {
                if (m_level == "error" || m_level == "debug")
                    Console.Error.WriteLine ("{0} ERROR: {1}", m_name, message);
            }

            public void debug (string message)
            {
                if (m_level == "debug")
                    Console.Error.WriteLine ("{0} DEBUG: {1}", m_name, message);
            }

            public void info (string message)
            {
                if (m_level == "debug")
                    Console.Error.WriteLine ("{0} INFO: {1}", m_name, message);
            }

            public void warning (string message)
            {
                if (m_level == "debug")
                    Console.Error.WriteLine ("{0} WARNING: {1}", m_name, message);
            }

            public void trace (string format, params object[] args)
            {
                trace (null == args || 0 == args.Length ? format : string.Format (format, args));
            }

            public void trace (string message)
            {
                if (m_level == "debug")
                    Console.Error.WriteLine ("{0} TRACE: {1}", m_name, message);
            }

            public void message (SEVERITY severity, string format, params object[] args)
            {
                message (severity, string.Format (format, args));
            }

            public void message (SEVERITY severity, string message)
            {
                if (isSeverityEnabled (severity))
                    Console.Error.WriteLine ("{0} {1}: {2}", m_name, (SEVERITY) (int) severity, message);
            }

            /// <summary>Errors show at level error; every severity at level debug.</summary>
            public bool isSeverityEnabled (SEVERITY severity)
            {
                return m_level == "debug" || (m_level == "error" && severity <= SEVERITY.LOG_ERROR);
            }
        }
    }
}
