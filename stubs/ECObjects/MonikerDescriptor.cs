// Stand-in for the EC object framework: the full location (moniker) of a repository item.
namespace Bentley.EC.Persistence
{
    public class MonikerDescriptor
    {
        public MonikerDescriptor (string moniker)
        {
            Moniker = moniker;
        }

        public string Moniker { get; private set; }
    }
}
