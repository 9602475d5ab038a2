using System;

namespace Bentley.Rules.UI
    {
    /// <summary>
    /// An enumeration of flags that constrol how expressions are parsed in code snippets.
    /// </summary>
    [Flags]
    public enum SnippetParsingOptions : int
        {
        /// <summary>
        /// Specifies no parsing options to be used.
        /// </summary>
        None = 0,
        /// <summary>
        /// Specifies if parenthesis snippets should be skipped during the parsing.
        /// </summary>
        SkipParenthesisSnippets = 0x01,
        /// <summary>
        /// Specifies if duplicate parsed snippets should be skipped during the parsing.
        /// </summary>
        SkipDuplicateSnippets = 0x02,
        /// <summary>
        /// Specifies if code replacements should be copied from parent BOs to the rule BO.
        /// </summary>
        CopyParametersToSnippets = 0x04,
        /// <summary>
        /// Specifies if all parsed snippets should be duplicated during parse.
        /// </summary>
        DuplicateParsedSnippets = 0x08,
        /// <summary>
        /// Specifies that all the flags are set.
        /// </summary>
        All = SnippetParsingOptions.SkipParenthesisSnippets
            | SnippetParsingOptions.SkipDuplicateSnippets
            | SnippetParsingOptions.CopyParametersToSnippets
            | SnippetParsingOptions.DuplicateParsedSnippets
        }
    }
