// Stand-in for the design-explorer framework: what lists a node's actions; returns 0 on success.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IActionGenerator
    {
        int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut);
    }
}
