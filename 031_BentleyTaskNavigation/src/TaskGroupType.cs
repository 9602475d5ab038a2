namespace Bentley.TaskNavigation
{
    /// <summary>
    /// Enumeration of possible Task Group types.
    /// </summary>
    internal enum TaskGroupType
        {
        /// <summary>
        /// A normal groups of tasks
        /// </summary>
        Normal,

        /// <summary>
        /// A group of Main Tasks.
        /// </summary>
        Main,

        /// <summary>
        /// A workflow group.
        /// </summary>
        Workflow 
        }
    }
