// Stand-in for the EC property pane: what a pane's before- and after-change handlers are told, the property
// (with its value in each shown instance) the user is changing.
using System;

namespace Bentley.ECObjects.UI
{
    public class ECMultiInstanceChangeEventArgs : EventArgs
    {
        public ECMultiInstanceChangeEventArgs (ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            PropertyDescriptor = propertyDescriptor;
        }

        public ECEnumerablePropertyDescriptor PropertyDescriptor { get; private set; }
    }
}
