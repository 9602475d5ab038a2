// Stand-in for the EC property pane: the context-menu providers a pane asks, in order.
using System.Collections.Generic;

namespace Bentley.ECObjects.UI
{
    public class ECMenuProviderList : List<IECContextMenuProvider>
    {
    }
}
