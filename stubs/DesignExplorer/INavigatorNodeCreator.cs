// Stand-in for the design-explorer framework: a creator of nodes for domain objects, registered with a creator manager.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface INavigatorNodeCreator
    {
    }
}
