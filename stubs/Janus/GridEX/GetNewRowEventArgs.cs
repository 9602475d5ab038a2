// Stand-in for the Janus controls: the object made for a new record.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class GetNewRowEventArgs : EventArgs
    {
        /// <summary>The object the grid adds to its data source as a new record; a handler may supply it.</summary>
        public object NewRow { get; set; }

        public GetNewRowEventArgs (object newRow)
        {
            NewRow = newRow;
        }
    }
}
