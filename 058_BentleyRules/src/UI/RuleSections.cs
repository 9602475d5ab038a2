using System;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// An enumeration of flags that specify sections of a rule.
    /// </summary>
    [Flags]
    public enum RuleSections : int
        {
        /// <summary>
        /// Specifies the condition section.
        /// </summary>
        If = 0x01,
        /// <summary>
        /// Specifies the then action section.
        /// </summary>
        Then = 0x02,
        /// <summary>
        /// Specifies the else action section.
        /// </summary>
        Else = 0x04,
        /// <summary>
        /// Specifies all sections.
        /// </summary>
        All = RuleSections.If
            | RuleSections.Then
            | RuleSections.Else
        }
    }
