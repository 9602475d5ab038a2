// Stand-in for the design-links framework: what is told of each link found invalid while links are checked.
namespace Bentley.DesignLinks
{
    public interface ILinkValidation
    {
        void OnInvalidLink (ILink link);
    }
}
