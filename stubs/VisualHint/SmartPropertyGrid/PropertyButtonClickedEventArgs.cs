// Stand-in for the VisualHint smart property grid: the button of a property row was clicked.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyButtonClickedEventArgs : EventArgs
    {
        public PropertyButtonClickedEventArgs(PropertyEnumerator propEnum)
        {
            PropertyEnum = propEnum;
        }

        public PropertyEnumerator PropertyEnum { get; private set; }

        /// <summary>Set by the handler when it changed the value.</summary>
        public bool PropertyChanged { get; set; }
    }
}
