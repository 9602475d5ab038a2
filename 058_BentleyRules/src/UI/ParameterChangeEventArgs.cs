using System;
using System.Workflow.Activities.Rules;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// ParameterChangeEventArgs contain information about the state of a rule
    /// </summary>
    public class ParameterChangeEventArgs : EventArgs
    {
        /// <summary>
        /// All three fields are assigned only in the constructor and have no setters, so handlers
        /// read exactly what the raiser supplied.
        /// </summary>
        private RuleValidation m_ruleValidation;
        /// <summary>
        /// Stored as passed, with no range check against the validation object.
        /// </summary>
        private int m_ruleIndex;
        /// <summary>
        /// Supplied by the caller, not computed from the validation object, so it reflects whatever
        /// the raiser determined.
        /// </summary>
        private bool m_allParametersSet;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ruleValidation">validation object for chnaged rule</param>
        /// <param name="ruleIndex">index in rule validation of changed rule</param>
        /// <param name="allParametersSet">flag indicating weather or not all rule parameters have been set</param>
        public ParameterChangeEventArgs(RuleValidation ruleValidation, int ruleIndex, bool allParametersSet)
        {
            m_ruleValidation = ruleValidation;
            m_ruleIndex = ruleIndex;
            m_allParametersSet = allParametersSet;
        }

        /// <summary>
        /// Validation object for changed rule
        /// </summary>
        public RuleValidation Validation
        {
            get
            {
                return m_ruleValidation;
            }
        }

        /// <summary>
        /// index in rule validation of changed rule
        /// </summary>
        public int Index
        {
            get
            {
                return m_ruleIndex;
            }
        }

        /// <summary>
        /// flag indicating weather or not all rule parameters have been set
        /// </summary>
        public bool AllParametersSet
        {
            get
            {
                return m_allParametersSet;
            }
        }
    }
}
