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
        MANAGE_TREE = 5,
        PROJECT = Project,
        Collection = 6,
        LT_Tag = 7,
        LT_Temporary = 8,
        PROXIMITY_PRIMARY = 9,
    }
}
