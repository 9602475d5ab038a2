// Stand-in for the VisualHint smart property grid: a value of the grid was changed by the user.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(PropertyEnumerator propEnum)
        {
            PropertyEnum = propEnum;
        }

        public PropertyEnumerator PropertyEnum { get; private set; }
    }
}
