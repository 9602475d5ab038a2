// Stand-in for the EC framework: the event hook application under which instance changes of a repository are raised.
namespace Bentley.EC.Persistence
{
    public class InstanceChangedEvent
    {
        public const string ApplicationKey = "Bentley.EC.Persistence.InstanceChangedEvent";

        public InstanceChangedEvent (InstanceChangedEventArgs arguments)
        {
            Arguments = arguments;
        }

        public InstanceChangedEventArgs Arguments { get; private set; }
    }
}
