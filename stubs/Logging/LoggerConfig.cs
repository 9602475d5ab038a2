// Stand-in for the framework's logging library: the provider a program registers; LoggerFactory then uses it.
namespace Bentley.Logging
{
    public static class LoggerConfig
    {
        internal static ILogProvider Provider { get; private set; }

        public static void registerLogInterface (ILogProvider provider)
        {
            Provider = provider;
        }
    }
}
