/*
 * Holds a single process-wide ILogger, created once under this adapter's name and shared through
 * Instance. The private constructor prevents the class from being instantiated.
 */
using Bentley.Logging;

namespace Bentley.EC.SQLAdapter
    {
    internal class Logger
        {
        private static readonly ILogger m_logInstance = Bentley.Logging.LoggerRegistry.CreateLogger("Bentley.EC.SQLAdapter");

        private Logger ()
            {
            }

        internal static ILogger Instance
            {
            get
                {
                return m_logInstance;
                }
            }
        }
    }
