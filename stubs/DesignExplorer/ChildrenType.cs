// Stand-in for the design-explorer framework: which children are asked for.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public enum ChildrenType
    {
        All = 0,
        Visible = 1,
    }
}
