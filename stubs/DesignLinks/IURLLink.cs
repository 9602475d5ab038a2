// Stand-in for the design-links framework: a link to a web address.
namespace Bentley.DesignLinks
{
    public interface IURLLink : ILink
    {
    }
}
