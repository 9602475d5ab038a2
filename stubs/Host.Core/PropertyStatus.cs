// Stand-in for the host program: what a property enabler answers when asked for an object's properties.
namespace Bentley.Properties
{
    public enum PropertyStatus
    {
        Success = 0,
        Error = 1,
        SourceObjectNotSupported = 2,
        PropertyNotRetrieved = 3,
        NoProperty = 4,
    }
}
