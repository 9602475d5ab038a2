// Stand-in for the Janus controls: a cell's drop-down list closing.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class DropDownHideEventArgs : EventArgs
    {
        public GridEXColumn Column { get; private set; }

        public DropDownHideEventArgs (GridEXColumn column)
        {
            Column = column;
        }
    }
}
