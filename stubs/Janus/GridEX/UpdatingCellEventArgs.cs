// Stand-in for the Janus controls: an edited value about to be written to its cell.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class UpdatingCellEventArgs : CancelEventArgs
    {
        public GridEXColumn Column { get; private set; }

        /// <summary>The value about to be written; a handler may change it.</summary>
        public object Value { get; set; }

        public UpdatingCellEventArgs (GridEXColumn column, object value)
        {
            Column = column;
            Value = value;
        }
    }
}
