// Stand-in for the host program's template support: the children of a data-tree node, in order.
namespace Bentley.MicroStation.Templates.Support
{
    public class SimpleDataTreeNodeCollection : System.Collections.ObjectModel.Collection<SimpleDataTreeNode>
    {
    }
}
