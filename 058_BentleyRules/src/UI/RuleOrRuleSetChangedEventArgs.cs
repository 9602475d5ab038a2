using System;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// This class contains the old and new values of a modified rule so that the old value can be stored and used if the user decides to not save the form.
    /// </summary>
    public class RuleOrRuleSetChangedEventArgs : EventArgs
    {
        private ECRule m_changedRule;
        /// <summary>
        /// Both statuses start as Unchanged, but the only constructor always overwrites them, so
        /// these defaults never show.
        /// </summary>
        private ChangeStatus m_ruleChangeStatus = ChangeStatus.Unchanged;
        private ECRuleSet m_changedRuleSet;
        private ChangeStatus m_ruleSetChangeStatus = ChangeStatus.Unchanged;

        /// <summary>
        /// Constructor for <see cref="RuleOrRuleSetChangedEventArgs"/>
        /// </summary>
        /// <param name="changedRule"></param>
        /// <param name="ruleChangeStatus"></param>
        /// <param name="changedRuleSet"></param>
        /// <param name="ruleSetChangeStatus"></param>
        public RuleOrRuleSetChangedEventArgs(ECRule changedRule,
                                              ChangeStatus ruleChangeStatus,
                                              ECRuleSet changedRuleSet,
                                              ChangeStatus ruleSetChangeStatus)
        {
            // The rule and rule-set parts are independent and either may be null. One event can
            // report a rule change, a rule-set change, both, or neither.
            m_changedRule = changedRule;
            m_ruleChangeStatus = ruleChangeStatus;
            m_changedRuleSet = changedRuleSet;
            m_ruleSetChangeStatus = ruleSetChangeStatus;
        }

        /// <summary>
        /// Rule that has had its status changed (which means that the rule has either been added, edited, or deleted)
        /// </summary>
        public ECRule ChangedRule
        {
            get
            {
                return m_changedRule;
            }
        }

        /// <summary>
        /// If this rule object is null, then the rule that has changed has been reverted.
        /// </summary>
        public bool RuleHasChanged
        {
            get
            {
                // Derived from the reference alone and never from RuleChangeStatus. A non-null
                // rule with status Unchanged still reports true.
                return (m_changedRule != null);
            }
        }

        /// <summary>
        /// The ChangeStatus of the rule, or not.
        /// </summary>
        public ChangeStatus RuleChangeStatus
        {
            get
            {
                return m_ruleChangeStatus;
            }
        }

        /// <summary>
        /// The rule set whose rules have changed
        /// </summary>
        public ECRuleSet ChangedRuleSet
        {
            get
            {
                return m_changedRuleSet;
            }
        }

        /// <summary>
        /// If this rule object is null, then no rule set has been changed.
        /// </summary>
        public bool RuleSetHasChanged
        {
            get
            {
                // As with RuleHasChanged, this is only a null check. RuleSetChangeStatus is read
                // separately.
                return (m_changedRuleSet != null);
            }
        }

        /// <summary>
        /// The ChangeStatus of the rule set, or not.
        /// </summary>
        public ChangeStatus RuleSetChangeStatus
        {
            get
            {
                return m_ruleSetChangeStatus;
            }
        }
    }
}
