namespace SysaNix
{
    /// <summary>
    /// Types of Message
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Kind of message shown to the user; it drives icon and buttons.
        /// </summary>
        Message,
        Warning,
        Error,
        Question,
        Confirmation,
        QuestionCancel
    }
}
