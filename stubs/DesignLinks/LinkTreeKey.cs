// Stand-in for the design-links framework: the key a link tree is told apart by.
namespace Bentley.DesignLinks
{
    public enum LinkTreeKey
    {
        DesignFile = 0,
        Dgn = DesignFile,
        HierarchicalLinkTree = 1,
        BookmarkTree = 2,
        ProxyDgnFile = 3,
        Project = 4,
        /// <summary>The link sets the project panel and the link set manager show (older spellings of Project).</summary>
        MANAGE_TREE = Project,
        PROJECT = Project,
        Collection = Project,
        LT_Tag = 7,
        LT_Temporary = 8,
        PROXIMITY_PRIMARY = 9,
    }
}
