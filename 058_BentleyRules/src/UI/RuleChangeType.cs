using Bentley.Exceptions;

namespace Bentley.Rules.UI
{
    /// <summary>
    /// Enumeration used to indicate to the context rule converter below what type
    /// of change has occurred in a NamedValueTextBox to warrant this callback.
    /// </summary>
    public enum RuleChangeType : int
    {
        /// <summary>
        /// Specifies that a parameter value needs to be set or has changed.
        /// a new rule needs to be generated.
        /// </summary>
        ParameterValueSet,
        /// <summary>
        /// Specifies that during the parsing of the rule expression with actual
        /// names, new parameter pairs needed to be generated.
        /// </summary>
        ParameterIdsChanged,
        /// <summary>
        /// Specifies that the combination operator changed on the rule editor.
        /// , and the models need to be changed.
        /// </summary>
        CombinationOperatorSet,
        /// <summary>
        /// Specifies that a conditon or action was added or removed
        /// from the rule editor, and the rule needs to be regenerated.
        /// </summary>
        ConditionOrActionsChanged,
        /// <summary>
        /// Specifies that the rule expression was changed on the rule editor,
        /// and the parameter ids need to be re-generated.
        /// </summary>
        NewRule
    }
}
