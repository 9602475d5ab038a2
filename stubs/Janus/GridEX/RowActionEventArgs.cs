// Stand-in for the Janus controls: what the grid tells about an action on a row.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class RowActionEventArgs : EventArgs
    {
        public GridEXRow Row { get; private set; }

        public RowActionEventArgs (GridEXRow row)
        {
            Row = row;
        }
    }
}
