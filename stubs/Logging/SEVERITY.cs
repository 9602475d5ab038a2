// Stand-in for the framework's logging library: the severity of a log line (every spelling the callers use).
namespace Bentley.Logging
{
    public enum SEVERITY
    {
        LOG_FATAL = 0,
        LOG_ERROR = 1,
        LOG_WARNING = 2,
        LOG_INFO = 3,
        LOG_DEBUG = 4,
        LOG_TRACE = 5,
        fatal = LOG_FATAL,
        error = LOG_ERROR,
        warning = LOG_WARNING,
        info = LOG_INFO,
        debug = LOG_DEBUG,
        trace = LOG_TRACE,
        SEVERITY_Fatal = LOG_FATAL,
        SEVERITY_Error = LOG_ERROR,
        SEVERITY_Warning = LOG_WARNING,
        SEVERITY_Info = LOG_INFO,
        SEVERITY_Debug = LOG_DEBUG,
        SEVERITY_Trace = LOG_TRACE,
    }
}
