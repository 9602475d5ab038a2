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

        /// <summary>A repository with the label and description shown for it.</summary>
        public RepositoryIdentifier (string ecPluginId, string location, string label, string description, string providerData) : this (ecPluginId, location)
        {
            Label = label;
            Description = description;
            ProviderData = providerData;
        }

        public string ECPluginId { get; private set; }

        public string ECPluginID
        {
            get { return ECPluginId; }
        }

        public string Label { get; private set; }

        public string Description { get; private set; }

        public string ProviderData { get; private set; }

        public string Location { get; private set; }
    }
}
