// Stand-in for the design-explorer framework: what gives a node's text color.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IDisplayForeColorHandler
    {
        System.Drawing.Color GetForegroundColor (NavigatorNode nodeIn);
    }
}
