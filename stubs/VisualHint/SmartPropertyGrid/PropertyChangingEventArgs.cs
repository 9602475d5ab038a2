// Stand-in for the VisualHint smart property grid: a value is about to change; a handler may cancel it.
using System.ComponentModel;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyChangingEventArgs : CancelEventArgs
    {
        public PropertyChangingEventArgs(PropertyEnumerator propEnum, object newValue)
        {
            PropertyEnum = propEnum;
            NewValue = newValue;
        }

        public PropertyEnumerator PropertyEnum { get; private set; }

        public object NewValue { get; private set; }
    }
}
