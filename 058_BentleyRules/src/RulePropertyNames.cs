#region Using directives


#endregion // Using directives

namespace Bentley.Rules
    {
    #region RulePropertyNames

    /// <summary>
    /// Enumeration of property names in the schema.
    /// </summary>
    public static class RulePropertyNames
        {
        #region Constants

        /// <summary>
        /// Property name. 
        /// </summary>
        public const string CodeSnippet             = "CodeSnippet";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string LeftCodeSnippet         = "LeftCodeSnippet";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string RightCodeSnippet        = "RightCodeSnippet";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string IsAssignment            = "IsAssignment";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string Name = "Name";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Description = "Description";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string ReadOnly                = "ReadOnly";
        /// <summary>
        /// Property name. Rule.Condition class.
        /// </summary>
        public const string RuleConditions          = "Conditions.Conditions";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string Conditions              = "Conditions";
        /// <summary>
        /// Property name. 
        /// </summary>
        public const string ThenActions             = "ThenActions.Actions";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ElseActions             = "ElseActions.Actions";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Actions                 = "Actions";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string CodeReplacements        = "CodeReplacements";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Priority                = "Priority";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Reevaluate              = "Reevaluate";
        /// <summary> 
        /// Property name.
        /// </summary>
        public const string Active                  = "Active";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Validated               = "Validated";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string CombinationOperator     = "CombinationOperator";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Context                 = "Context";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ContextType             = "ContextType";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementId           = "ReplacementId";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string RelatedReplacementIds   = "RelatedReplacementIds";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementType         = "ReplacementType";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementLocatorContextStruct    = "ReplacementLocatorContext";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementLocatorContext   = "ReplacementLocatorContext.Context";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementLocatorContextType   = "ReplacementLocatorContext.ContextType";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string TypeReferences          = "TypeReferences";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string EnumReferences          = "EnumReferences";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string Rules                   = "Rules";
        /// <summary>
        /// Property name.
        /// </summary>
        internal const string Chaining                = "Chaining";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string ReplacementName         = "ReplacementName";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string SupportsAssignment      = "SupportsAssignment";
        /// <summary>
        /// Property name.
        /// </summary>
        public const string BaseQuery               = "BaseQuery";

        #endregion // Constants
        }

    #endregion // RulePropertyNames
    }
