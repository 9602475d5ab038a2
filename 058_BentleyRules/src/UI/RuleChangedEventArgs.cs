/*
 * Event data that carries the RuleChangeType given at construction; the value cannot be changed
 * afterward.
 */
namespace Bentley.Rules.UI
{
    public class RuleChangedEventArgs : System.EventArgs
    {
        private RuleChangeType m_changeType;
        public RuleChangedEventArgs(RuleChangeType changeType)
        {
            m_changeType = changeType;
        }

        public RuleChangeType ChangeType
        {
            get
            {
                return m_changeType;
            }
         }
     }
}
