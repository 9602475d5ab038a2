// Stand-in for the logging library: the parts import the namespace Bentley.Logging.LogPublisher and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.Logging.LogPublisher
{
    public static class LogPublisherNamespace
    {
    }
}
