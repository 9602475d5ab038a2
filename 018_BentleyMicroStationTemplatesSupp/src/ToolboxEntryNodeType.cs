namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The type of a ToolBox entry node.
    /// </summary>
    public enum ToolBoxEntryNodeType
        {
        /// <summary>
        /// Unknown is zero, so an unset node reads as Unknown.
        /// </summary>
        Unknown = 0,
        DgnLib = 1,
        ToolContainer = 2,
        NamedTool = 3,
        NamedToolRef = 4,
        ApplicationToolRef = 5,
        ToolSeparator = 6,
        TaskRef = 7,
        MainTaskRef = 8
        }
    }
