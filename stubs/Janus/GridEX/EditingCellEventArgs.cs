// Stand-in for the Janus controls: a cell about to be edited; the handler may cancel the edit.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class EditingCellEventArgs : CancelEventArgs
    {
        public GridEXColumn Column { get; private set; }

        /// <summary>The cell's value when editing starts.</summary>
        public object Value { get; private set; }

        public EditingCellEventArgs (GridEXColumn column, object value)
        {
            Column = column;
            Value = value;
        }
    }
}
