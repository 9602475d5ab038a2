// Stand-in for the design-explorer framework: what gives the object a node stands for.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IDomainObjectHandler
    {
        object GetDomainObject (NavigatorNode nodeIn);
    }
}
