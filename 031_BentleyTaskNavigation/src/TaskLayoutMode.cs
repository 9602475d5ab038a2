namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Possible ways to display a task / taskpanel.
    /// </summary>
    public enum TaskLayoutMode
        {
        /// <summary>
        /// Display tasks as icons with no text labels.
        /// </summary>
        Icon,

        /// <summary>
        /// Display tasks as a list with icons and text labels.
        /// </summary>
        List,

        /// <summary>
        /// Display tasks as in previous versions, with all tasks displayed in
        /// panels with large buttons.
        /// </summary>
        Panel
        }
    }
