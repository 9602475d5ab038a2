// Stand-in for the Janus controls: the text typed in a cell and the value read from it.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class ParseEditValueEventArgs : EventArgs
    {
        public GridEXColumn Column { get; private set; }

        public string Text { get; private set; }

        /// <summary>The value parsed from Text; a handler may set it.</summary>
        public object Value { get; set; }

        public ParseEditValueEventArgs (GridEXColumn column, string text, object value)
        {
            Column = column;
            Text = text;
            Value = value;
        }
    }
}
