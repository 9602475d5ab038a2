// Stand-in for the framework's logging library: a source of named loggers that a program registers.
namespace Bentley.Logging
{
    public interface ILogProvider
    {
        ILogger CreateLogger (string name);
    }
}
