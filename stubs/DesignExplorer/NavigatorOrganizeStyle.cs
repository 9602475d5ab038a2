// Stand-in for the design-explorer framework: how a node's children are grouped.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public enum NavigatorOrganizeStyle
    {
        Undefined = -1,
        NONE = 0,
        BY_TYPE = 1,
        BY_PROPERTY = 2,
    }
}
