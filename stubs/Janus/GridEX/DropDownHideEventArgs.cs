// Stand-in for the Janus controls: a cell's drop-down list closing.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class DropDownHideEventArgs : EventArgs
    {
        public GridEXColumn Column { get; private set; }

        /// <summary>Whether the list closed on a chosen value (not cancelled).</summary>
        public bool ValueSelected { get; private set; }

        public DropDownHideEventArgs (GridEXColumn column)
        {
            Column = column;
        }

        public DropDownHideEventArgs (GridEXColumn column, bool valueSelected) : this (column)
        {
            ValueSelected = valueSelected;
        }
    }
}
