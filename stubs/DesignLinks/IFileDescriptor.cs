// Stand-in for the design-links framework: the description of a file a link targets.
namespace Bentley.DesignLinks
{
    public interface IFileDescriptor
    {
    }
}
