// Stand-in for the Janus controls: the selected rows of the grid, in row order.
using System.Collections.ObjectModel;

namespace Janus.Windows.GridEX
{
    public class GridEXSelectedItemCollection : Collection<GridEXSelectedItem>
    {
    }
}
