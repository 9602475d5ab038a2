// Stand-in for the design-links framework: what is told when link trees are added or removed.
namespace Bentley.DesignLinks
{
    public interface ITreeChangeHandler
    {
        /// <summary>A stored tree was added or removed (the list of trees of its file changed).</summary>
        void OnTreeChange (ILinkTreeSpec treeSpec);
    }
}
