/*
 * Wraps a single logger named PrintPrep, created in a static field initializer, so every caller
 * shares the same logger. The LogMessage overloads check the severity first and skip the call when
 * that severity is disabled. Trace is a separate flag that this class only stores.
 */
using Bentley.Logging;

namespace Bentley.PrintPreparation
    {
    //****************************************************************************
    // PrintPrepLogging class. Interface to the logging library. Logger name is PrintPrep.
    //****************************************************************************
    public class PrintPrepLogging
        {
        /// <summary>
        /// With format arguments, checking the severity first keeps args from being passed to the
        /// logger for messages that would be dropped.
        /// </summary>
        public static void LogMessage(SEVERITY priority, string format, params object[] args)
            {
            if (s_logger.isSeverityEnabled(priority))
                {
                s_logger.message(priority, format, args);
                }
            }

        public static void LogMessage(SEVERITY priority, string message)
            {
            if (s_logger.isSeverityEnabled(priority))
                {
                s_logger.message(priority, message);
                }
            }

        public static bool IsSeverityEnabld(SEVERITY priority)
            {
            return s_logger.isSeverityEnabled(priority);
            }

        public static bool Trace
            {
            get { return s_trace; }
            set { s_trace = value; }
            }

        private static ILogger s_logger = LoggerFactory.createLogger("PrintPrep");
        private static int s_level = 0;
        private static bool s_trace = false;
		}
	}
