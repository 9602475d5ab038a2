namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Specifies where to look for the icon.
    /// </summary>
    public enum IconSources
        {
        /// <summary>
        /// These values are not in declaration order; Dgnlib is zero and therefore the default.
        /// </summary>
        MdlResource = 1,
        Dgnlib = 0,
        IcoFile = 3,
        Application = 2,
        }
    }
