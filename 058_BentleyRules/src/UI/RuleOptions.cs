/*
 * Display options for rule link text; IncludeParameterIdsInRuleHtmlString starts as true and
 * changes only through its setter.
 */
namespace Bentley.Rules.UI
{
    public class RuleOptions
    {
        private bool m_includeParameterIdsInRuleHtmlString = true;

        public RuleOptions() { }

        public bool IncludeParameterIdsInRuleHtmlString
        {
            get
            {
                return m_includeParameterIdsInRuleHtmlString;
            }
            set
            {
                m_includeParameterIdsInRuleHtmlString = value;
            }
        }
    }
}
