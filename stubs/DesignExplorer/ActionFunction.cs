// Stand-in for the design-explorer framework: what an action runs on the picked nodes; returns 0 on success.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public delegate int ActionFunction (List<NavigatorNode> nodesIn);
}
