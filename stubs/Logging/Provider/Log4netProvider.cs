// Stand-in for the framework's logging library: loggers on log4net, written to the given log file (all levels).
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Bentley.Logging.Provider
{
    public class Log4netProvider : ILogProvider
    {
        private readonly string m_repository;

        public Log4netProvider (string logFilePath)
        {
            m_repository = "Bentley.Logging:" + logFilePath;
            Hierarchy hierarchy;
            try
            {
                hierarchy = (Hierarchy) LogManager.GetRepository (m_repository);
                return;
            }
            catch (log4net.Core.LogException)
            {
                hierarchy = (Hierarchy) LogManager.CreateRepository (m_repository);
            }
            string folder = Path.GetDirectoryName (logFilePath);
            if (!string.IsNullOrEmpty (folder))
                Directory.CreateDirectory (folder);
            PatternLayout layout = new PatternLayout ("%date %-5level %logger - %message%newline");
            layout.ActivateOptions ();
            FileAppender appender = new FileAppender { File = logFilePath, AppendToFile = true, Layout = layout };
            appender.ActivateOptions ();
            hierarchy.Root.AddAppender (appender);
            hierarchy.Root.Level = log4net.Core.Level.All;
            hierarchy.Configured = true;
        }

        public ILogger CreateLogger (string name)
        {
            return new Logger (LogManager.GetLogger (m_repository, name));
        }

        private class Logger : ILogger
        {
            private readonly ILog m_log;

            internal Logger (ILog log)
            {
                m_log = log;
            }

            public void error (string message) { m_log.Error (message); }
            public void debug (string message) { m_log.Debug (message); }
            public void info (string message) { m_log.Info (message); }
            public void warning (string message) { m_log.Warn (message); }
            public void trace (string message) { m_log.Debug (message); }

            public void trace (string format, params object[] args) { trace (null == args || 0 == args.Length ? format : string.Format (format, args)); }

            public void message (SEVERITY severity, string format, params object[] args)
            {
                message (severity, string.Format (format, args));
            }

            public void message (SEVERITY severity, string message)
            {
                if (severity <= SEVERITY.LOG_ERROR)
                    m_log.Error (message);
                else if (severity == SEVERITY.LOG_WARNING)
                    m_log.Warn (message);
                else if (severity == SEVERITY.LOG_INFO)
                    m_log.Info (message);
                else
                    m_log.Debug (message);
            }

            public bool isSeverityEnabled (SEVERITY severity)
            {
                return true;
            }
        }
    }
}
