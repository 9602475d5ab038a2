// Stand-in for the host program: where a message from a host call goes (none, the error field, the message center...).
namespace Bentley.MicroStation
{
    public enum MessageDestination
    {
        None = 0,
        Error = 1,
        Message = 2,
        Prompt = 3,
        Status = 4,
        Command = 5,
        MessageCenter = 10,
    }
}
