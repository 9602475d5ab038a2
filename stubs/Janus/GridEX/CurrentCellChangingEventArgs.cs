// Stand-in for the Janus controls: the current cell about to move.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class CurrentCellChangingEventArgs : CancelEventArgs
    {
        public GridEXRow Row { get; private set; }

        public GridEXColumn Column { get; private set; }

        public CurrentCellChangingEventArgs (GridEXRow row, GridEXColumn column)
        {
            Row = row;
            Column = column;
        }
    }
}
