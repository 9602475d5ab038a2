// Stand-in for the Janus controls: a custom cell editor closing with its value.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class EndCustomEditEventArgs : EventArgs
    {
        public GridEXColumn Column { get; private set; }

        public object Value { get; set; }

        public EndCustomEditEventArgs (GridEXColumn column, object value)
        {
            Column = column;
            Value = value;
        }
    }
}
