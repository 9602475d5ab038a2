// Stand-in for the EC framework: a handler of the persistence layer's event hooks, asked for the applications
// (event kinds) it listens to.
namespace Bentley.EC.Persistence
{
    public interface IEventHookHandler
    {
        string[] ApplicationTypes { get; }

        /// <summary>True when the handler took the event.</summary>
        bool EventCallback (string application, int hookCode, object args, ref int returncode);
    }
}
