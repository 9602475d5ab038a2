/*
 * Holds the class names used by the rule schema as internal string constants, so code in this
 * assembly refers to each class by one shared name.
 */
namespace Bentley.Rules
    {
    #region RuleClassNames

    internal static class RuleClassNames
        {
        internal const string Rule                  = "Rule";
        internal const string RuleConditionStatement= "RuleConditionStatement";
        internal const string RuleConditionGroup    = "RuleConditionGroup";
        internal const string RuleActionStatement   = "RuleActionStatement";
        internal const string RuleActionGroup       = "RuleActionGroup";
        internal const string CodeReplacementStatement = "CodeReplacementStatement";
        internal const string RuleSet               = "RuleSet";
        /// <summary>
        /// This has the same text as RulePropertyNames.ReplacementLocatorContextStruct, but the two
        /// constants are separate, so changing one leaves the other as it is.
        /// </summary>
        internal const string ReplacementLocatorContext = "ReplacementLocatorContext";
        }

    #endregion // RuleClassNames
    }
