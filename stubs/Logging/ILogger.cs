// Stand-in for the framework's logging library: a named logger.
namespace Bentley.Logging
{
    public interface ILogger
    {
        void error (string message);
        void debug (string message);
        void info (string message);
        void warning (string message);
        void trace (string message);
        void trace (string format, params object[] args);
        bool isSeverityEnabled (SEVERITY severity);
        void message (SEVERITY severity, string message);
        void message (SEVERITY severity, string format, params object[] args);
    }
}
