namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Indicates whether to show the treeview single-select or multi-select with or without check boxes.
    /// </summary>
    public enum TreeDisplayMode : int
        {
        /// <summary>
        /// Show single-select nodes. Does not show check-boxes
        /// </summary>
        SingleSelectNoCheckBoxes,
        /// <summary>
        /// Show single-select nodes. Shows nodes with check boxes.
        /// </summary>
        SingleSelectCheckBoxes,
        /// <summary>
        /// Show multi-select nodes. Shows nodes with check boxes.
        /// </summary>
        MultiSelectCheckBoxes
        }
    }
