// Stand-in for the Janus controls: an action on a row that the handler may cancel.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class RowActionCancelEventArgs : CancelEventArgs
    {
        public GridEXRow Row { get; private set; }

        public RowActionCancelEventArgs (GridEXRow row)
        {
            Row = row;
        }
    }
}
