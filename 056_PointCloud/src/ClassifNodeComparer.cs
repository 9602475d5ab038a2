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
    /// A public field, so the sort order can be changed after construction.
    /// </summary>
    public PointCloudDisplayStyleListManager.SortType SortType;
}
