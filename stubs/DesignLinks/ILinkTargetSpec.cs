// Stand-in for the design-links framework: how a link's target is described (name, type, location).
namespace Bentley.DesignLinks
{
    public interface ILinkTargetSpec
    {
        string GetNameString ();
        string GetTypeString ();
        string GetLocationString ();
    }
}
