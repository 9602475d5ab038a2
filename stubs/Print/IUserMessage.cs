// Stand-in for the print API: a message for the user.
namespace Bentley.Print
{
    public interface IUserMessage
    {
        UserMessageSeverity Severity { get; }
        string Text { get; }
        string Details { get; set; }
        string Key { get; }
        bool IsAlert { get; }
        string Tag { get; set; }
    }
}
