namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Enumeration of possible types of Tools that a Task may refer to.
    /// </summary>
    public enum TaskItemToolType
        {
        /// <summary>
        /// Refer to regular Tools that can be keyed-in.
        /// </summary>
        StandardToggle,

        /// <summary>
        /// Refer to Push-Button Commands
        /// </summary>
        PushButton
        }
    }
