/*
 * Event data carrying one flag that tells handlers whether a graph document was changed.
 */
using System;

namespace CPGraphic.Document
{
    public class CPGraphDocChangedEventArgs : EventArgs
    {
        public bool Changed { get; private set; }

        public CPGraphDocChangedEventArgs(bool changed)
        {
            this.Changed = changed;
        }
    }
}
