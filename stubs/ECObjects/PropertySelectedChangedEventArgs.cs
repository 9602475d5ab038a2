// Stand-in for the EC property pane: the property value that became the selected one.
using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public class PropertySelectedChangedEventArgs : EventArgs
    {
        private readonly IECPropertyValue m_propertyValue;

        public PropertySelectedChangedEventArgs (IECPropertyValue propertyValue)
        {
            m_propertyValue = propertyValue;
        }

        public IECPropertyValue PropertyValue
        {
            get { return m_propertyValue; }
        }
    }
}
