// Stand-in for the design-links framework: the description of a folder a link targets.
namespace Bentley.DesignLinks
{
    public interface IFolderDescriptor
    {
    }
}
