// Stand-in for the Janus controls: what the grid tells about an action on a column's cell.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class ColumnActionEventArgs : EventArgs
    {
        public GridEXColumn Column { get; private set; }

        public ColumnActionEventArgs (GridEXColumn column)
        {
            Column = column;
        }
    }
}
