// Stand-in for the Janus controls: an action on a column's cell that the handler may cancel.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class ColumnActionCancelEventArgs : CancelEventArgs
    {
        public GridEXColumn Column { get; private set; }

        public ColumnActionCancelEventArgs (GridEXColumn column)
        {
            Column = column;
        }
    }
}
