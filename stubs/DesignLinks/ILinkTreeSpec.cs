// Stand-in for the design-links framework: what a link tree is read against when user data is restored.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeSpec
    {
        string GetOwningFile ();
        string GetName ();
    }
}
