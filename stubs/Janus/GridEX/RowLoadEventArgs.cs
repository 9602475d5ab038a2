// Stand-in for the Janus controls: a row being loaded or formatted for display.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class RowLoadEventArgs : EventArgs
    {
        public GridEXRow Row { get; private set; }

        public RowLoadEventArgs (GridEXRow row)
        {
            Row = row;
        }
    }
}
