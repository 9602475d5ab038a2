// Stand-in for the EC object framework: the argument of a property value's changed event.
using System;

namespace Bentley.ECObjects.Instance
{
    public class ECPropertyValueChangedEventArgs : EventArgs
    {
        private readonly IECPropertyValue m_propertyValue;

        public ECPropertyValueChangedEventArgs (IECPropertyValue propertyValue)
        {
            m_propertyValue = propertyValue;
        }

        public IECPropertyValue PropertyValue
        {
            get { return m_propertyValue; }
        }
    }
}
