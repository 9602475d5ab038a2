// Stand-in for the VisualHint smart property grid: asks for the values a row offers and their texts, as pairs
// (value, text, value, text, ...).
using System;

namespace VisualHint.SmartPropertyGrid
{
    public class DisplayedValuesNeededEventArgs : EventArgs
    {
        public DisplayedValuesNeededEventArgs(PropertyEnumerator propEnum)
        {
            PropertyEnum = propEnum;
        }

        public PropertyEnumerator PropertyEnum { get; private set; }

        public object[] DisplayedValuePairs { get; set; }
    }
}
