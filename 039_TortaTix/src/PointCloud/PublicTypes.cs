/*
 * Node kinds X, Y, Z or Leaf for tree nodes, and whether triangulation covers All or a Selection.
 */
namespace TortaTix.PointCloud
{
    public enum TreeNodeType
    {
        X,
        Y,
        Z,
        Leaf
    }

    public enum TriangSel
    {
        All,
        Selection
    }
}
