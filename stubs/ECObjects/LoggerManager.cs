// Stand-in for the EC object framework: creates the framework's named loggers (on the logging library).
namespace Bentley.ECSystem.Logging
{
    public static class LoggerManager
    {
        public static Bentley.Logging.ILogger CreateLogger (string name)
        {
            return Bentley.Logging.LoggerRegistry.CreateLogger (name);
        }
    }
}
