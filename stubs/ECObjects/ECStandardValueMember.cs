// Stand-in for the EC property pane: one entry (display text and integer value) of a property's standard values.
namespace Bentley.ECObjects.UI
{
    public class ECStandardValueMember
    {
        private readonly string m_displayString;
        private readonly int m_value;

        public ECStandardValueMember (string displayString, int value)
        {
            m_displayString = displayString;
            m_value = value;
        }

        public string DisplayString
        {
            get { return m_displayString; }
        }

        public int Value
        {
            get { return m_value; }
        }

        public override string ToString ()
        {
            return m_displayString;
        }
    }
}
