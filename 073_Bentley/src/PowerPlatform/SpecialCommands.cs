using System.Runtime.CompilerServices;

namespace Bentley.PowerPlatform
    {
    /// <summary>
    /// Special command numbers used in the feature tracking strings for command usage.
    /// </summary>
    public enum SpecialCommands
        {
        /// <summary>
        /// Matches any command number.
        /// </summary>
        MatchAny = 0
        } // SpecialCommands

    }
