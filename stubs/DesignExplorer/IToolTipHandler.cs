// Stand-in for the design-explorer framework: what gives a node's tool tip.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IToolTipHandler
    {
        string GetToolTip (NavigatorNode nodeIn);
    }
}
