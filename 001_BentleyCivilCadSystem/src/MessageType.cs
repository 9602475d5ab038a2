namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Specifies the type of the message.
    /// </summary>
        public enum MessageType
        {
            /// <summary>
            /// Indicates that the item being displayed is an error.
            /// </summary>
            Error = 10,

            /// <summary>
            /// Indicates that the item being displayed is a warning.
            /// </summary>
            Warning = 11,

            /// <summary>
            /// Indicates that the item being displayed is an informational message.
            /// </summary>
            Info = 12,

            /// <summary>
            /// Indicates that the item being displayed is a debug message.
            /// </summary>
            Debug = 13,

            /// <summary>
            /// Continues the 10 to 13 sequence. A new kind needs a number above 16 so the existing
            /// values keep their meaning.
            /// </summary>
            OldStyle = 14,

            TempRight = 15,

            TempLeft  = 16
        }
}
