using System.Runtime.CompilerServices;

namespace Bentley.PowerPlatform
    {
    /// <summary>
    /// Disposition of a command being executed by the user.
    /// A particular command may have different dispositions assigned to it by different ICommandDispositionProcessors.
    /// When the command disposition of a given command is requested by the application, the ICommandDispositionProcessors are first asked in reverse order, from highest to lowest priority.
    /// The first processor to return anything other than FeatureAspects.CommandDisposition.Allowed establishes the disposition of the command.
    /// If no ICommandDispositionProcessor returns a disposition other than FeatureAspects.CommandDisposition.Allowed, then the command is Allowed.
    /// </summary>
    public enum CommandDisposition : byte
        {
        /// <summary>
        /// Command execution is allowed.
        /// </summary>
        Allowed         = 0,

        /// <summary>
        /// Command execution is disallowed.
        /// </summary>
        Disallowed      = 1,

        /// <summary>
        /// Command is not visible to the user.
        /// </summary>
        Hidden          = 2,

        /// <summary>
        /// Command may be executed only by the privileged user
        /// </summary>
        Privileged      = 3,
        } // CommandDisposition

    }
