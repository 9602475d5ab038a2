/*
 * Models one line of a rule as shown in a rule box: it ties the containing rule to an optional
 * snippet plus an entry type, fallback text and indent depth. ToString is the display path. It
 * turns the snippet's statement into indented link text through RuleComponentLinkHelper, using the
 * entry's options, or returns the fallback text when there is no statement. The options object is
 * kept non-null by the field initializer, the second constructor and the setter.
 */
namespace Bentley.Rules.UI
{
    using System.Text;
    using System.Workflow.Activities.Rules;
    using Bentley.ECObjects.Instance;

    internal class RuleBoxEntry
    {
        private ECRule m_containingRule;
        private SnippetStatement m_snippet;
        private EntryType m_type;
        private string m_defaultString;
        private int m_indentLevel;
        /// <summary>
        /// Never null: the constructor that takes options keeps this default when passed null, and
        /// the setter swaps null for a fresh instance.
        /// </summary>
        private RuleOptions m_ruleOptions = new RuleOptions();

        public RuleBoxEntry(ECRule containingRule, SnippetStatement snippet, EntryType entryType, string defaultString, int indentLevel)
        {
            this.m_containingRule = containingRule;
            this.m_snippet = snippet;
            this.m_type = entryType;
            this.m_defaultString = defaultString;
            this.m_indentLevel = indentLevel;
        }
        /// <summary>
        /// Chains to the first constructor, so every other field is set before the options are
        /// considered.
        /// </summary>
        public RuleBoxEntry(ECRule containingRule, SnippetStatement snippet, EntryType entryType, string defaultString, int indentLevel, RuleOptions ruleOptions) : this(containingRule, snippet, entryType, defaultString, indentLevel)
        {
            if (ruleOptions != null)
            {
                m_ruleOptions = ruleOptions;
            }
        }

        public ECRule ContainingRule
        {
            get
            {
                return m_containingRule;
            }
            set
            {
                m_containingRule = value;
            }
        }

        public SnippetStatement Snippet
        {
            get
            {
                return m_snippet;
            }
            set
            {
                m_snippet = value;
            }
        }

        /// <summary>
        /// Null when there is no snippet, and otherwise whatever the snippet holds, which may
        /// itself be null; ToString treats both cases alike.
        /// </summary>
        public IECNamedValueContainer Statement
        {
            get
            {
                if (m_snippet == null)
                    return null;
                return m_snippet.Statement;
            }
        }

        public EntryType EntryType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public string DefaultString
        {
            get
            {
                return m_defaultString;
            }
            set
            {
                m_defaultString = value;
            }
        }

        public int IndentLevel
        {
            get
            {
                return m_indentLevel;
            }
            set
            {
                m_indentLevel = value;
            }
        }

        public RuleOptions RuleOptions
        {
            get
            {
                return m_ruleOptions;
            }
            set
            {
                if (value == null)
                {
                    value = new RuleOptions();
                }
                m_ruleOptions = value;
            }
        }

        /// <summary>
        /// Adds six spaces per indent level before the link text, so an IndentLevel of 2 yields
        /// twelve leading spaces; a level of zero or below adds none.
        /// </summary>
        public override string ToString()
        {
            if (Statement != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < IndentLevel; i++)
                    sb.Append("      ");
                
                sb.Append(RuleComponentLinkHelper.GetHtmlLinkNameString(ContainingRule, this.Statement, m_ruleOptions));
                return sb.ToString();
            }
            else
            {
                return DefaultString;
            }
        }
     }
}
