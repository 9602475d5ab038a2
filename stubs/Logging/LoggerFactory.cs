// Stand-in for the framework's logging library: the older factory spelling some parts call; loggers come from the
// registered provider, else from LoggerRegistry.
namespace Bentley.Logging
{
    public static class LoggerFactory
    {
        public static ILogger createLogger (string name)
        {
            return LoggerConfig.Provider != null ? LoggerConfig.Provider.CreateLogger (name) : LoggerRegistry.CreateLogger (name);
        }
    }
}
