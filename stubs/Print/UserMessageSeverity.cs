// Stand-in for the print API: the severity of a user message; it holds the spellings every version of the parts uses.
namespace Bentley.Print
{
    public enum UserMessageSeverity
    {
        Info = 0,
        Information = 0,
        kInformation = 0,
        Warning = 1,
        kWarning = 1,
        Error = 2,
        kError = 2,
        usError = 2,
        Progress = 3,
        Debug = 4,
    }
}
