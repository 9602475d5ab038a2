// Stand-in for the framework's logging library: creates loggers that write to standard error when the
// environment variable BENTLEY_LOG names a level (error or debug).
using System;

namespace Bentley.Logging
{
    public static class LoggerRegistry
    {
        public static ILogger CreateLogger (string name)
        {
            return new ConsoleLogger (name, Environment.GetEnvironmentVariable ("BENTLEY_LOG"));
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
        }
    }
}
