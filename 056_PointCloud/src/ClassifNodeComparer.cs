/*
 * Orders navigator nodes for display by the classification behind each node, using a sort mode
 * held in a public field. The parameterless constructor picks value, then colour, ascending.
 */
using System.Collections.Generic;

using Bentley.DesignExplorer;

using PointCloudDisplayStyleListManager = Bentley.Ustn.PointCloud.PointCloudDisplayStyleListManager;

/// <summary>
/// A NavigatorNode Comparer
/// </summary>
public partial class ClassifNodeComparer : IComparer<NavigatorNode>
{
    /// <summary>
    /// Comparer using the given sort type
    /// </summary>
    public ClassifNodeComparer( PointCloudDisplayStyleListManager.SortType sort )
    {
        SortType = sort;
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ClassifNodeComparer()
    {
        SortType = PointCloudDisplayStyleListManager.SortType.ClassificationValueAndColorAsc;
    }

    /// <summary>
    /// Read on every Compare call, so changing it between sorts changes the next ordering.
    /// </summary>
    public PointCloudDisplayStyleListManager.SortType SortType;

    /// <summary>
    /// Orders class nodes by value, colour or name as SortType says; nodes that are not classes go last, in their order.
    /// </summary>
    public int Compare( NavigatorNode x, NavigatorNode y )
    {
        Bentley.PointCloud.ClassifNavObject left = null == x ? null : x.DomainAdapter as Bentley.PointCloud.ClassifNavObject;
        Bentley.PointCloud.ClassifNavObject right = null == y ? null : y.DomainAdapter as Bentley.PointCloud.ClassifNavObject;
        if (null == left || null == right)
            return (null == left ? 1 : 0) - (null == right ? 1 : 0);
        Bentley.Ustn.PointCloud.PointCloudClassification a = left.Classification, b = right.Classification;
        switch (SortType)
        {
            case PointCloudDisplayStyleListManager.SortType.ClassificationValueAsc:
                return a.Id.CompareTo( b.Id );
            case PointCloudDisplayStyleListManager.SortType.ClassificationValueDesc:
                return b.Id.CompareTo( a.Id );
            case PointCloudDisplayStyleListManager.SortType.ClassificationNameAsc:
                // Name order ignores case under the current culture, so names that differ only in
                // case compare equal.
                return string.Compare( a.Name, b.Name, System.StringComparison.CurrentCultureIgnoreCase );
            case PointCloudDisplayStyleListManager.SortType.ClassificationNameDesc:
                return string.Compare( b.Name, a.Name, System.StringComparison.CurrentCultureIgnoreCase );
            default:
                // Covers ClassificationValueAndColorAsc and any other mode. Ids 3 and 5 give -1,
                // and two nodes with equal ids fall back to comparing Color.
                return a.Id != b.Id ? a.Id.CompareTo( b.Id ) : a.Color.CompareTo( b.Color );
        }
    }
}
