namespace Bentley.Rules
    {
    /// <summary>
    /// Enumeration of the operators used for combining rule conditions.
    /// </summary>
    public enum CombinationOperator : int
        {
        /// <summary>
        /// Conditions are combined with a logical and.
        /// </summary>
        And = 0,
        /// <summary>
        /// Conditions are combined with a logical or.
        /// </summary>
        Or = 1,
        /// <summary>
        /// No combination operator.
        /// </summary>
        None = 2
        }
    }
