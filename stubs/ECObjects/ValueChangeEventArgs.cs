// Stand-in for the EC controls: the value an editor had and the one it is given.
using System;

namespace Bentley.EC.Controls
{
    public class ValueChangeEventArgs : EventArgs
    {
        private readonly object m_oldValue;
        private readonly object m_newValue;

        public ValueChangeEventArgs (object oldValue, object newValue)
        {
            m_oldValue = oldValue;
            m_newValue = newValue;
        }

        public object OldValue
        {
            get { return m_oldValue; }
        }

        public object NewValue
        {
            get { return m_newValue; }
        }
    }
}
