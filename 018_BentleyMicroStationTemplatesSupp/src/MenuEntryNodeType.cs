namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The type of a menu entry node.
    /// </summary>
    public enum MenuEntryNodeType
        {
        /// <summary>
        /// Values are explicit; add new kinds at the end rather than renumbering.
        /// </summary>
        Unknown = 0,
        AppMenu=1,
        AppMenuItem = 2,
        RscModMenu=3,
        RscModMenuItem=4,
        DgnLibMenu=5,
        DgnLibMenuItem=6,
        DeleteMenuItem=7,
        SystemDgnLibMenu=8,
        SystemDgnLibMenuItem=9,
        /// <summary>
        /// These last two are container kinds rather than menu or menu-item pairs.
        /// </summary>
        DgnFile = 10,
        ContextContainer = 11,

        }
    }
