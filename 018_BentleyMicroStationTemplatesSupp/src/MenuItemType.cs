namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The Types of Menu entries in the MenuTemplate template
    /// </summary>
    public enum MenuItemType
    {
    /// <summary>
    /// Separator is zero, so an unset value reads as a separator.
    /// </summary>
    Separator =0,
    Menu = 1,
    ToolMenuItem=2,
    CmdMenuItem=3,
    ApplicationToolRef=4,
    }
    }
