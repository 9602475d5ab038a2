// Stand-in for the EC property pane: the entries collected for a context menu, in the order they were added.
using System.Collections.Generic;

namespace Bentley.ECObjects.UI
{
    public class ContextMenuEntryArray : List<IECContextMenuEntry>
    {
    }
}
