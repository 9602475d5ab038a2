namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// enumeration defining what types of entries to add to a linkage selector control.
    /// </summary>
    public enum ItemTypesToDisplay
        {
        /// <summary>
        /// show only entries that match the property selected in the selector entries
        /// </summary>
        PropertySpecificEntries = 0,

        /// <summary>
        /// show only entries that match the schema and category selected in the selector entries
        /// </summary>
        CategorySpecificEntries = 1,

        /// <summary>
        /// show all possible entries values
        /// </summary>
        AllEntries = 2
        }
    }
