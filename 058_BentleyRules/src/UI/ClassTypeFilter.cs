namespace Bentley.Rules.UI
    {
    /// <summary>
    /// An enumeration that is used to indicate whether to display 
    /// relationship classes in class-type selector for a set of ECClasses.
    /// </summary>
    public enum ClassTypeFilter : int
        {
        /// <summary>
        /// Shows both relationship and non-relationship ECClasses.
        /// </summary>
        ShowAll = 0,
        /// <summary>
        /// Shows none of the relationship classes.
        /// </summary>
        DoNotShowRelationships = 1,
        /// <summary>
        /// Shows only relationship classes.
        /// </summary>
        OnlyShowRelationships = 2
        }

    }
