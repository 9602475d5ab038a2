// Stand-in for the EC object framework: names a repository: the plug-in that serves it and its location.
namespace Bentley.ECSystem.Repository
{
    public class RepositoryIdentifier
    {
        public RepositoryIdentifier (string ecPluginId, string location)
        {
            ECPluginId = ecPluginId;
            Location = location;
        }

        public string ECPluginId { get; private set; }

        public string Location { get; private set; }
    }
}
