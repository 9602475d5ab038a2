namespace Bentley.Rules.UI
    {
    /// <summary>
    /// An enumeration that specifies whether to display related properties for a given set of ECProperties.
    /// </summary>
    public enum PropertyTypeFilter : int
        {
        /// <summary>
        /// Shows both related and non-related properties.
        /// </summary>
        ShowAll = 0,
        /// <summary>
        /// Shows only non-related properties.
        /// </summary>
        DoNotShowRelatedProperties = 1,
        /// <summary>
        /// Shows only related properties.
        /// </summary>
        OnlyShowRelatedProperties = 2
        }
    }
