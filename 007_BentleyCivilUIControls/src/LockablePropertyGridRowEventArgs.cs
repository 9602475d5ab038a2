/*
 * Carries a grid row name and its EC property value as event data. Both are fixed by an internal
 * constructor, so only this assembly can create instances, and handlers read them through
 * read-only properties.
 */
using System;

using Bentley.ECObjects.Instance;

namespace Bentley.Civil.UI.Controls
{
    public class LockablePropertyGridRowEventArgs : EventArgs
    {
        private string m_propertyGridRowName;
        private IECPropertyValue m_propertyValue;
        /// <summary>
        /// Neither argument is checked, so a null name or value is stored and later returned
        /// unchanged by the getters.
        /// </summary>
        internal LockablePropertyGridRowEventArgs(string propertyGridRowName, IECPropertyValue propertyValue)
        {
            m_propertyGridRowName = propertyGridRowName;
            m_propertyValue = propertyValue;
        }
        public string GridRowName
        {
            get
            {
                return m_propertyGridRowName;
            }
        }
        public IECPropertyValue PropertyValue
        {
            get
            {
                return m_propertyValue;
            }
        }
    }
}
