// Stand-in for the design-explorer framework: what renames a node; SetName returns 0 on success.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface ISetNameHandler
    {
        bool CanBeRenamed (NavigatorNode nodeIn);
        int SetName (NavigatorNode nodeIn, string nameIn);
    }
}
