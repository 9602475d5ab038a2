// Stand-in for the design-links framework: what is told when link trees are added or removed.
namespace Bentley.DesignLinks
{
    public interface ITreeChangeHandler
    {
    }
}
