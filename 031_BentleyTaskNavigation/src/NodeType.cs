namespace Bentley.TaskNavigation
    {
    using System;

    /// <summary>
    /// Enumeration of TaskNavigation node types.
    /// </summary>
    [Flags]
    public enum NodeType
        {
        /// <summary>
        /// No node type (inactive).
        /// </summary>
        // ReSharper disable once InconsistentNaming
        None = 0,

        /// <summary>
        /// An unknown node type.
        /// </summary>
        Unknown = 0, // synonym for none

        /// <summary>
        /// A Container of tasks.
        /// </summary>
        ToolContainer = 0x1,

        /// <summary>
        /// Reference to an Application tool.
        /// </summary>
        ApplicationToolReference = 0x2,

        /// <summary>
        /// A Named Tool (a tool that is usable in an application.
        /// </summary>
        NamedTool = 0x4,

        /// <summary>
        /// Reference to a New Tool
        /// </summary>
        NamedToolReference = 0x8,

        /// <summary>
        /// Separator between groups of tasks.
        /// </summary>
        Separator = 0x10,

        /// <summary>
        /// Reference to a Task Dialog (old style)
        /// </summary>
        TaskReference = 0x20,

        /// <summary>
        /// Reference to a Main Task Frame
        /// </summary>
        MainTaskReference = 0x40,
        };
    }
