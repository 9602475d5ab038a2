namespace Bentley.Rules
    {
    /// <summary>
    /// Enumeration used for distinguishing between the various types of
    /// action lists that exist with an EC version of the rule on which it
    /// is operating.
    /// </summary>
    public enum ActionType : int
        {
        /// <summary>
        /// Specifies the then action list.
        /// </summary>
        Then,
        /// <summary>
        /// Specifies the else action list.
        /// </summary>
        Else
        }
    }
