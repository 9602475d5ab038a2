// Stand-in for the design-explorer framework: what names a node.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IGetNameHandler
    {
        string GetName (NavigatorNode nodeIn);
    }
}
