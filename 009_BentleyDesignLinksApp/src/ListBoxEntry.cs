/*
 * Wraps a value for a list box so that the list shows a resource-looked-up display text while
 * callers read the original object back through Value.
 */
namespace Bentley.DesignLinksApp
{
    class ListBoxEntry
    {
        private string m_displayText;
        private object m_value;

        public ListBoxEntry(string displayText, object value)
        {
            m_displayText = DesignLinksApp.GetResourceString(displayText);
            m_value = value;
        }

        public object Value
        {
            get
            {
                return m_value;
            }
        }

        public override string ToString()
        {
            return m_displayText;
        }
    }
}
