// Stand-in for the design-explorer framework: what gives a node's children.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IChildHandler
    {
        bool CanHaveChildren (NavigatorNode nodeIn);
        List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn);
    }
}
