// Stand-in for the civil base system: sends messages to the user.
namespace Bentley.Civil.BCSystem
{
    public interface IMessaging
    {
    }
}
