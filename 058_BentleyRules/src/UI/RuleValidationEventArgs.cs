using System;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// This class is used for the OnRuleValidation event of the <see cref="RulesPresentationManager"/>.  It is used for passing information before one or more rules are evaluated for validity.  This gives your host an opportunity to pass additional parameters in as needed.  For example, you may want to pass in the clicked on pipe as a parameter so that the PipeSizeIsValid rule can be processed.
    /// An empty object is passed in.  Fill in the object with the map of "fully qualified rule names" to "NameValueCollection object."  The NameValueCollection object is just a string-keyed map of any type of object.  The names should match up to the parameter names in the Rule as listed on the form.
    /// Note that the fully qualified rule name is not truly fully qualified.  It should be in the format ECSchemaName.ECClassName.
    /// </summary>
    public class RuleValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Assigned only in the constructor with no setter, so handlers can fill in the contents of
        /// this object but never replace it. A null argument is stored and returned as is.
        /// </summary>
        ECRuleValidationInformation m_ruleValidationInfo;

        /// <summary>
        /// RuleValidationEventArgs constructor
        /// </summary>
        public RuleValidationEventArgs(ECRuleValidationInformation ruleValidationInfo)
        {
            m_ruleValidationInfo = ruleValidationInfo;
        }

        /// <summary>
        /// The ECRuleValidationInformation instance that is passed around the RuleCreationForm and the RuleValidationForm.
        /// </summary>
        public ECRuleValidationInformation ValidationInfo
        {
            get
            {
                // Every handler of the event receives this same instance.
                return m_ruleValidationInfo;
            }
        }
    }
}
