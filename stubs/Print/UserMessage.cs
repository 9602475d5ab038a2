// Stand-in for the print API: a message for the user, with its severity, details and key.
using System;

namespace Bentley.Print
{
    [Serializable]
    public class UserMessage : IUserMessage
    {
        public UserMessage(UserMessageSeverity severity, string text, string key)
            : this(severity, text, null, key, false)
        {
        }

        public UserMessage(UserMessageSeverity severity, string text, string details, string key)
            : this(severity, text, details, key, false)
        {
        }

        public UserMessage(UserMessageSeverity severity, string text, string details, string key, bool isAlert)
            : this(severity, text, details, key, -1, isAlert)
        {
        }

        /// <summary>A message tagged with the name of what it tells of (a print definition's "{i}.{n}.{name}").</summary>
        public UserMessage(UserMessageSeverity severity, string text, string details, string key, string tag, bool isAlert)
            : this(severity, text, details, key, -1, isAlert)
        {
            Tag = tag;
        }

        public UserMessage(UserMessageSeverity severity, string text, string details, string key, int index, bool isAlert)
        {
            Severity = severity;
            Text = text;
            Details = details;
            Key = key;
            Index = index;
            IsAlert = isAlert;
        }

        public UserMessageSeverity Severity { get; set; }
        public string Text { get; set; }
        public string Details { get; set; }
        public string Key { get; set; }
        public int Index { get; set; }
        public string Tag { get; set; }
        public bool IsAlert { get; set; }

        public override string ToString()
        {
            return Details == null ? Text : Text + " " + Details;
        }
    }
}
