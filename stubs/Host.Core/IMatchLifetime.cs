// Stand-in for the host program: an object whose lifetime windows and resources are tied to.
namespace Bentley.ResourceManagement
{
    public interface IMatchLifetime
    {
    }
}
