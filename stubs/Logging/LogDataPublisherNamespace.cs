// Stand-in for the logging library: the parts import the namespace Bentley.Logging.LogDataPublisher and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.Logging.LogDataPublisher
{
    public static class LogDataPublisherNamespace
    {
    }
}
