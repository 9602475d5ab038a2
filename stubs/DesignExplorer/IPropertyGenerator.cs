// Stand-in for the design-explorer framework: what gives a node's properties.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IPropertyGenerator
    {
        Bentley.ECObjects.Instance.ECInstanceList GetPropertyList (NavigatorNode nodeIn);
        bool PassesThruChildrenProperties (NavigatorNode nodeIn);
    }
}
