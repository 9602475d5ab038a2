/*
 * Creates one shared logger when the class is first used. The debug flag is read only at that
 * moment, so later changes to the severity setting are not reflected.
 */
using Bentley.Logging;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    public class Logger
        {
        static ILogger s_log = Bentley.Logging.LoggerRegistry.CreateLogger("TransformationControls");
        static bool isDebugEnabled = s_log.isSeverityEnabled(Bentley.Logging.SEVERITY.LOG_DEBUG);

        public static ILogger Log
            {
            get { return s_log; }
            }

        public static bool IsDebugEnabled
            {
            get { return isDebugEnabled; }
            }
        }
    }
