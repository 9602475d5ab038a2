// Stand-in for the design-links framework: a link that targets a region (a view) of a document.
namespace Bentley.DesignLinks
{
    public interface IRegionDescriptor
    {
        RegionType GetTargetType ();
        string GetTargetName ();
    }
}
