namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// Indicates if the trail is to be saved.  This setting is unused.
    /// </summary>
    internal enum TrailPersistence
        {
        /// <summary>
        /// WhileOn and Session differ only in whether the trail outlives stopping the tracking.
        /// </summary>
        WhileOn             = 0,          // Not saved after stopped or app terminated
        Session             = 1,          // Not saved after app terminated
        Permanent           = 2           // Saved into file
        }
    }
