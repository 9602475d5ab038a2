// Stand-in for the EC object framework: the argument of an instance's array-count changed event.
using System;

namespace Bentley.ECObjects.Instance
{
    public class ECArrayCountChangedEventArgs : EventArgs
    {
        private readonly IECPropertyValue m_arrayValue;

        public ECArrayCountChangedEventArgs (IECPropertyValue arrayValue)
        {
            m_arrayValue = arrayValue;
        }

        public IECPropertyValue ArrayValue
        {
            get { return m_arrayValue; }
        }
    }
}
