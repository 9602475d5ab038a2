// Stand-in for the EC property pane: the presentation filters a pane asks, in order.
using System.Collections.Generic;

namespace Bentley.ECObjects.UI
{
    public class ECFilterList : List<IECPresentationFilter>
    {
    }
}
